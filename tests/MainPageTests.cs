using System;
using System.Collections.Generic;
using System.Linq;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace GenTrix.Tests
{
    public class MainPageTests
    {
        /// <summary>
        /// A new App replaces Window.Current, which drops the timers and content left by an earlier
        /// test.
        /// </summary>
        private static MainPage Launch()
        {
            new App().Launch(string.Empty);
            return (MainPage)((Frame)Window.Current.Content).Content;
        }

        /// <summary>
        /// Each step is 50 ms, the loop's interval, so each step fires the timer once: Start sets
        /// Due to clock + 50, and every tick sets it to the new clock + 50.
        /// </summary>
        private static void Tick(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Application.Advance(TimeSpan.FromMilliseconds(50));
            }
        }

        /// <summary>
        /// Tops come in the canvas's child order, so a landed piece comes before the falling one.
        /// </summary>
        private static List<double> Tops(MainPage page)
        {
            return ((Canvas)page.Content).Children.Select(Canvas.GetTop).ToList();
        }

        [Fact]
        public void APieceFallsFiveEachFiftyMilliseconds()
        {
            var page = Launch();
            Assert.Equal(new List<double> { 0 }, Tops(page));
            Assert.Equal(TimeSpan.FromMilliseconds(50), page.timerLoop.Interval);

            // 49 ms leaves the clock below Due (50), so nothing moves; the next 1 ms reaches it.
            Application.Advance(TimeSpan.FromMilliseconds(49));
            Assert.Equal(new List<double> { 0 }, Tops(page));
            Application.Advance(TimeSpan.FromMilliseconds(1));
            Assert.Equal(new List<double> { 5 }, Tops(page));
        }

        [Fact]
        public void ArrowKeysMoveThePieceOnTheNextDraw()
        {
            var page = Launch();
            // Keys arrive only through CoreWindow.KeyDown, since the stub never raises
            // UIElement.KeyDown; the test expects their net effect only after the next tick draws.
            page.PiecesStep = 1;
            Application.PressKey(VirtualKey.Right);
            Application.PressKey(VirtualKey.Right);
            Application.PressKey(VirtualKey.Left);
            Application.PressKey(VirtualKey.Down);
            Application.PressKey(VirtualKey.Up);
            Tick(1);

            var shape = ((Canvas)page.Content).Children.Single();
            Assert.Equal(page.PositionX + 5, Canvas.GetLeft(shape));
            Assert.Equal(page.PositionY + 5, Canvas.GetTop(shape));
        }

        [Fact]
        public void APieceLandsOnTheFloorAndTheNextStacksOnIt()
        {
            var page = Launch();
            // The tall rectangle keeps its column, so the next piece falls on it.
            page.PiecesStep = 4;
            // 138 ticks of 5 bring the tall rectangle's top to 690, where it lands and is
            // recorded.
            Tick(138);
            Assert.Equal(new List<int> { 675 }, page.Matrix[0]);
            Assert.Equal(0, page.PositionY);
            Assert.InRange(page.PiecesStep, 1, 4);

            // A tall rectangle checks the row 100 below its top: 575 + 100 is taken.
            page.PiecesStep = 4;
            // PiecesStep was picked anew at landing, so it is forced back to 4 before the next
            // piece is drawn.
            Tick(1);
            Assert.Equal(new List<double> { 690, 5 }, Tops(page));
            // 1 + 114 ticks of 5 give PositionY 575; the next tick finds row 675 taken and lands.
            Tick(114);
            Assert.Equal(575, page.PositionY);
            Tick(1);
            Assert.Equal(new List<int> { 675, 575 }, page.Matrix[0]);
            Assert.Equal(0, page.PositionY);
        }

        [Fact]
        public void AMovedPieceIsRecordedAndCheckedWhereItIsDrawn()
        {
            var page = Launch();
            page.PiecesStep = 4;
            Application.PressKey(VirtualKey.Right);
            Application.PressKey(VirtualKey.Down);
            Application.PressKey(VirtualKey.Down);
            // 136 ticks here reach the same landing as 138 above, as 136 × 5 + 10 from the two
            // Down presses is 690.
            Tick(136);
            Assert.Equal(new List<int> { 675 }, page.Matrix[5]);

            // Down presses count toward the checked row: 565 + 10 + 100 is taken.
            page.PiecesStep = 4;
            Application.PressKey(VirtualKey.Right);
            Application.PressKey(VirtualKey.Down);
            Application.PressKey(VirtualKey.Down);
            // 114 ticks land this one, against 116 for the unmoved piece above, as 114 × 5 + 10
            // equals 116 × 5 = 580.
            Tick(114);
            Assert.Equal(new List<int> { 675, 575 }, page.Matrix[5]);
        }

        /// <summary>
        /// Only Next(int, int) is fixed; any other Random call the page makes stays random.
        /// </summary>
        private class FixedRandom : Random
        {
            private readonly int value;

            public FixedRandom(int value)
            {
                this.value = value;
            }

            public override int Next(int minValue, int maxValue)
            {
                return this.value;
            }
        }

        [Fact]
        public void ASquareSnapsItsNextColumnDownToAMultipleOfFifty()
        {
            var page = Launch();
            // Every next column drawn is 720, which the test expects snapped down to 700.
            page.random = new FixedRandom(720);
            page.PiecesStep = 1;
            Tick(138);
            Assert.Equal(700, page.PositionX);
        }
    }
}
