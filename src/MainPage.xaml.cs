/*
 * Runs a falling-piece game on the CanvasMain canvas. A 50 ms DispatcherTimer moves the current
 * piece down 5 px per tick by removing its shape and drawing a new one, while arrow keys add 5 px
 * to left, right and down offsets that shift where it is drawn. Each tick looks up Matrix, a map
 * from drawn x to landed rows, and the piece lands on an exact match or when it reaches the floor.
 * Landing records the row, leaves the last shape on the canvas, resets PositionY, may pick a new
 * column and restarts the timer, then NextStep picks the next piece kind and clears the offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;

namespace GenTrix
{
    public sealed partial class MainPage : Page
    {
        public enum Step
        {
            Square = 1,
            Line = 2,
            Triangle = 3,
            Trigone = 4,
        }
        public enum Direction
        {
            Left = 0,
            Right = 1,
            Up = 2,
            Down = 3,
        }
        /// <summary>
        /// Created once in Wait and only restarted afterwards, so its Tick handler is attached a
        /// single time.
        /// </summary>
        public DispatcherTimer timerLoop;
        /// <summary>
        /// Piece kind from 1 to 4; CreateShape and TimerLoopTick both switch on it, and a value
        /// outside that range matches no case in either.
        /// </summary>
        public int PiecesStep { get; set; }
        /// <summary>
        /// Cumulative pixel offsets from arrow presses. The drawn x is PositionX + RightMoove -
        /// LeftMoove, so PositionX 100 after two Right presses and one Left press draws at 105.
        /// </summary>
        public int LeftMoove { get; set; } = 0;
        public int RightMoove { get; set; } = 0;
        public int DownMoove { get; set; } = 0;
        public int DirectionMove { get; set; } = 0;

        /// <summary>
        /// InitializeComponent must run first so CanvasMain exists, and NextStep must set
        /// PiecesStep before Wait's first CreateShape, since the default 0 draws nothing.
        /// </summary>
        public MainPage()
        {
            this.InitializeComponent();
            this.Matrix = new Dictionary<int, List<int>>();
            this.NextPieces = new Random();
            this.random = new Random();
            this.NextStep();
            this.KeyDown += MainPage_KeyDown;
            // The page handler gets keys routed through the page and this one gets the window's
            // key input; each handler that runs adds 5 px to the same offset.
            Window.Current.CoreWindow.KeyDown += MainPageCore_KeyDown;
            this.Wait();
        }

        private void MainPage_KeyDown(object sender, KeyRoutedEventArgs args)
        {
            if (args.Key == VirtualKey.Left)
            {
                LeftMoove += 5;
            } else if (args.Key == VirtualKey.Right)
            {
                RightMoove += 5;
            } else if (args.Key == VirtualKey.Down)
            {
                DownMoove += 5;
            }
        }

        private void MainPageCore_KeyDown(CoreWindow sender, KeyEventArgs args)
        {
            if(args.VirtualKey == VirtualKey.Left)
            {
                LeftMoove += 5;
            } else if(args.VirtualKey == VirtualKey.Right)
            {
                RightMoove += 5;
            } else if(args.VirtualKey == VirtualKey.Down)
            {
                DownMoove += 5;
            }
        }

        /// <summary>
        /// Next(1, 5) excludes its upper bound, so the kind is 1 to 4. The offsets are reset so the
        /// new piece starts at its PositionX without the previous piece's key shifts.
        /// </summary>
        public void NextStep()
        {
            PiecesStep = NextPieces.Next(1, 5);
            LeftMoove = 0;
            RightMoove = 0;
            DownMoove = 0;
        }
        /// <summary>
        /// Kind 1 is the 50 px square, 2 and 3 the two polygons, 4 the 25 by 100 rectangle. The new
        /// shape goes into Rect, which the next tick removes; nothing is removed here.
        /// </summary>
        private void CreateShape()
        {
            switch (PiecesStep)
            {
                case 1:
                    Rect = CreateCarre();
                    break;
                case 2:
                    Rect = CreateTrigone();
                    break;
                case 3:
                    Rect = CreatePolygon();
                    break;
                case 4:
                    Rect = CreateRectangle();
                    break;
            }
        }

        public void Wait()
        {
            CreateShape();
            timerLoop = new DispatcherTimer();
            // 50 ms ticks with 5 px steps move a piece 100 px per second, so a fall from 0 to 690
            // with no Down presses takes 138 ticks, about 6.9 seconds.
            timerLoop.Interval = TimeSpan.FromMilliseconds(50);
            timerLoop.Tick += TimerLoopTick;
            timerLoop.Start();
        }
        /// <summary>
        /// Top-left of the piece before key offsets; PositionY grows 5 per tick and returns to 0
        /// after each landing, and PositionX changes only in the strategy methods.
        /// </summary>
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        /// <summary>
        /// The falling shape. Replacing it without removing the old one from the canvas is what
        /// keeps a landed piece drawn.
        /// </summary>
        public Shape Rect;
        /// <summary>
        /// Key is a drawn x position, value the rows recorded as taken there; a falling piece stops
        /// only on an exact match of both.
        /// </summary>
        public Dictionary<int, List<int>> Matrix;
        public Random NextPieces;

        /// <summary>
        /// Canvas.Left and Canvas.Top include the key offsets directly, here and in CreateCarre,
        /// while the polygons build them into their points.
        /// </summary>
        public Shape CreateRectangle()
        {
            var rect = new Rectangle();
            var brush = new SolidColorBrush(Windows.UI.Colors.Maroon);

            rect.Fill = brush;
            rect.StrokeThickness = 2.0;
            rect.Stroke = new SolidColorBrush(Windows.UI.Colors.Black);
            rect.Width = 25;
            rect.Height = 100;

            CanvasMain.Children.Add(rect);

            Canvas.SetLeft(rect, PositionX + RightMoove - LeftMoove);
            Canvas.SetTop(rect, PositionY + DownMoove);
            return rect;
        }

        public Shape CreateCarre()
        {
            var rect = new Rectangle();
            var brush = new SolidColorBrush(Windows.UI.Colors.DeepSkyBlue);

            rect.Fill = brush;
            rect.StrokeThickness = 2.0;
            rect.Stroke = new SolidColorBrush(Windows.UI.Colors.Black);
            rect.Width = 50;
            rect.Height = 50;

            CanvasMain.Children.Add(rect);

            Canvas.SetLeft(rect, PositionX + RightMoove - LeftMoove);
            Canvas.SetTop(rect, PositionY + DownMoove);
            return rect;
        }

        /// <summary>
        /// Canvas.Left and Canvas.Top get the bare PositionX and PositionY because the offsets are
        /// already in the points. The outline is a 100 by 25 bar with a 25 by 25 block under its
        /// left end, starting 25 px below the top of its box.
        /// </summary>
        public Shape CreatePolygon()
        {
            var brush = new SolidColorBrush(Windows.UI.Colors.YellowGreen);
            var polygon = new Polygon();

            polygon.StrokeThickness = 2.0;
            polygon.Stroke = new SolidColorBrush(Windows.UI.Colors.Black);
            polygon.Points.Add(new Point(RightMoove - LeftMoove, 25 + DownMoove));
            polygon.Points.Add(new Point(100 + RightMoove - LeftMoove, 25 + DownMoove));
            polygon.Points.Add(new Point(100 + RightMoove - LeftMoove, 50 + DownMoove));
            polygon.Points.Add(new Point(RightMoove - LeftMoove, 50 + DownMoove));
            polygon.Points.Add(new Point(RightMoove - LeftMoove, 50 + DownMoove));
            polygon.Points.Add(new Point(25 + RightMoove - LeftMoove, 50 + DownMoove));
            polygon.Points.Add(new Point(25 + RightMoove - LeftMoove, 75 + DownMoove));
            polygon.Points.Add(new Point(RightMoove - LeftMoove, 75 + DownMoove));

            polygon.Fill = brush;

            CanvasMain.Children.Add(polygon);

            Canvas.SetLeft(polygon, PositionX);
            Canvas.SetTop(polygon, PositionY);
            return polygon;
        }

        /// <summary>
        /// Placed like CreatePolygon; the outline is a 75 by 25 bar with a 25 by 25 block under its
        /// middle, from x 25 to 50.
        /// </summary>
        public Shape CreateTrigone()
        {
            var brush = new SolidColorBrush(Windows.UI.Colors.OrangeRed);
            var polygon = new Polygon();

            polygon.StrokeThickness = 2.0;
            polygon.Stroke = new SolidColorBrush(Windows.UI.Colors.Black);
            polygon.Points.Add(new Point(RightMoove - LeftMoove, 25 + DownMoove));
            polygon.Points.Add(new Point(75 + RightMoove - LeftMoove, 25 + DownMoove));
            polygon.Points.Add(new Point(75 + RightMoove - LeftMoove, 50 + DownMoove));
            polygon.Points.Add(new Point(50 + RightMoove - LeftMoove, 50 + DownMoove));
            polygon.Points.Add(new Point(50 + RightMoove - LeftMoove, 75 + DownMoove));
            polygon.Points.Add(new Point(25 + RightMoove - LeftMoove, 75 + DownMoove));
            polygon.Points.Add(new Point(25 + RightMoove - LeftMoove, 50 + DownMoove));
            polygon.Points.Add(new Point(RightMoove - LeftMoove, 50 + DownMoove));

            polygon.Fill = brush;

            CanvasMain.Children.Add(polygon);

            Canvas.SetLeft(polygon, PositionX);
            Canvas.SetTop(polygon, PositionY);
            return polygon;
        }

        /// <summary>
        /// Drop amounts TimerLoopTick adds to PositionY for the checked row: 50 for kinds 1 to 3
        /// and 100 for kind 4, the height of the 25 by 100 rectangle.
        /// </summary>
        public int DecalageCarre()
        {
            return 50;
        }
        public int DecalageLine()
        {
            return 100;
        }
        public int DecalageTrigone()
        {
            return 50;
        }
        public int DecalageRectangle()
        {
            return 50;
        }

        public Random random;

        public void TimerLoopTick(object sender, object e)
        {
            // This is the row checked for a taken spot, which is PositionY plus Down presses plus
            // the piece's drop amount. A square at PositionY 100 checks 150.
            var vertification = PositionY;
            switch (PiecesStep)
            {
                case 1:
                    vertification = PositionY + DecalageCarre();
                    break;
                case 2:
                    vertification = PositionY + DecalageTrigone();
                    break;
                case 3:
                    vertification = PositionY + DecalageRectangle();
                    break;
                case 4:
                    vertification = PositionY + DecalageLine();
                    break;
                default:
                    break;
            }
            vertification += DownMoove;
            // The lookup uses the drawn x, so a piece moved sideways is checked against another
            // column. A square whose column holds 675 stops when PositionY plus DownMoove is 625.
            if (Matrix.ContainsKey(PositionX + RightMoove - LeftMoove) && Matrix[PositionX + RightMoove - LeftMoove].Contains(vertification))
            {
                // A match stops without moving, so the piece stays where the previous tick drew
                // it.
                StopAnimation();
            }
            else
            {
                // The piece moves by removing the old shape and drawing a new one 5 px lower, not
                // by moving the existing shape.
                CanvasMain.Children.Remove(Rect);
                PositionY += 5;
                CreateShape();
                // The floor test adds no drop amount: a piece lands once its drawn top, PositionY
                // plus DownMoove, reaches 690, after the shape at that spot is drawn.
                if (PositionY + DownMoove >= 690)
                {
                    StopAnimation();
                }
            }
        }

        public void StrategyCarre()
        {
            // Next(0, 750) gives 0 to 749, and each value in (k*50, k*50+50] becomes k*50, so 237
            // and 250 both give 200, 0 stays 0, and the largest result is 700.
            PositionX = random.Next(0, 750);

            if(PositionX > 0 && PositionX <= 50)
            {
                PositionX = 0;
            } else if(PositionX > 50 && PositionX <= 100){
                PositionX = 50;
            } else if (PositionX > 100 && PositionX <= 150)
            {
                PositionX = 100;
            }
            else if (PositionX > 150 && PositionX <= 200)
            {
                PositionX = 150;
            }
            else if (PositionX > 200 && PositionX <= 250)
            {
                PositionX = 200;
            }
            else if (PositionX > 250 && PositionX <= 300)
            {
                PositionX = 250;
            }
            else if (PositionX > 300 && PositionX <= 350)
            {
                PositionX = 300;
            }
            else if (PositionX > 350 && PositionX <= 400)
            {
                PositionX = 350;
            }
            else if (PositionX > 400 && PositionX <= 450)
            {
                PositionX = 400;
            }
            else if (PositionX > 450 && PositionX <= 500)
            {
                PositionX = 450;
            }
            else if (PositionX > 500 && PositionX <= 550)
            {
                PositionX = 500;
            }
            else if (PositionX > 550 && PositionX <= 600)
            {
                PositionX = 550;
            }
            else if (PositionX > 600 && PositionX <= 650)
            {
                PositionX = 600;
            }
            else if (PositionX > 650 && PositionX <= 700)
            {
                PositionX = 650;
            }
            else if (PositionX > 700 && PositionX <= 750)
            {
                PositionX = 700;
            }
        }
        public void StrategyLine()
        {
            // There are two passes, one for 0 to 400 and one for 400 to 800, each snapping to a
            // multiple of 25. For example, 63 becomes 50 and 437 becomes 425. A first-pass result
            // is at most 375, so the second pass never changes it.
            PositionX = random.Next(0, 750);
            for(int i = 0; i < 2; i+=1)
            {
                // Bounds are exclusive below and inclusive above, so an exact multiple drops a
                // step: 100 becomes 75, 400 becomes 375, and the largest result is 725.
                if (PositionX > 0 + (400 * i) && PositionX <= 25 + (400 * i))
                {
                    PositionX = 0 + (400 * i);
                }
                else if (PositionX > 25 + (400 * i) && PositionX <= 50 + (400 * i))
                {
                    PositionX = 25 + (400 * i);
                }
                else if (PositionX > 50 + (400 * i) && PositionX <= 75 + (400 * i))
                {
                    PositionX = 50 + (400 * i);
                }
                else if (PositionX > 75 + (400 * i) && PositionX <= 100 + (400 * i))
                {
                    PositionX = 75 + (400 * i);
                }
                else if (PositionX > 100 + (400 * i) && PositionX <= 125 + (400 * i))
                {
                    PositionX = 100 + (400 * i);
                }
                else if (PositionX > 125 + (400 * i) && PositionX <= 150 + (400 * i))
                {
                    PositionX = 125 + (400 * i);
                }
                else if (PositionX > 150 + (400 * i) && PositionX <= 175 + (400 * i))
                {
                    PositionX = 150 + (400 * i);
                }
                else if (PositionX > 175 + (400 * i) && PositionX <= 200 + (400 * i))
                {
                    PositionX = 175 + (400 * i);
                }
                else if (PositionX > 200 + (400 * i) && PositionX <= 225 + (400 * i))
                {
                    PositionX = 200 + (400 * i);
                }
                else if (PositionX > 225 + (400 * i) && PositionX <= 250 + (400 * i))
                {
                    PositionX = 225 + (400 * i);
                }
                else if (PositionX > 250 + (400 * i) && PositionX <= 275 + (400 * i))
                {
                    PositionX = 250 + (400 * i);
                }
                else if (PositionX > 275 + (400 * i) && PositionX <= 300 + (400 * i))
                {
                    PositionX = 275 + (400 * i);
                }
                else if (PositionX > 300 + (400 * i) && PositionX <= 325 + (400 * i))
                {
                    PositionX = 300 + (400 * i);
                }
                else if (PositionX > 325 + (400 * i) && PositionX <= 350 + (400 * i))
                {
                    PositionX = 325 + (400 * i);
                }
                else if (PositionX > 350 + (400 * i) && PositionX <= 375 + (400 * i))
                {
                    PositionX = 350 + (400 * i);
                }
                else if (PositionX > 375 + (400 * i) && PositionX <= 400 + (400 * i))
                {
                    PositionX = 375 + (400 * i);
                }
            }
        }

        /// <summary>
        /// Only kinds 1 and 2 get a new column; other kinds keep the last PositionX. StopAnimation
        /// calls this before NextStep, so the switch sees the kind that just landed.
        /// </summary>
        public void StartAnimation()
        {
            switch (PiecesStep)
            {
                case 1:
                    StrategyCarre();
                    break;
                case 2:
                    StrategyLine();
                    break;
            }
            timerLoop.Start();
        }

        public void StopAnimation()
        {
            timerLoop.Stop();
            // The drawn column gains the drawn row, PositionY plus Down presses, unless it is
            // already listed. A new column starts with that row - 15, so a landing at 690 stores
            // 675.
            if (Matrix.ContainsKey(PositionX + RightMoove - LeftMoove))
            {
                if (!Matrix[PositionX + RightMoove - LeftMoove].Contains(PositionY + DownMoove))
                {
                    Matrix[PositionX + RightMoove - LeftMoove].Add(PositionY + DownMoove);
                }
            }
            else
            {
                Matrix.Add(PositionX + RightMoove - LeftMoove, new List<int>
                {
                    PositionY + DownMoove - 15
                });
            }
            // This draws a copy at the landing spot and makes it Rect; the shape from the last
            // tick is no longer referenced, so it stays on the canvas, while the next tick removes
            // this copy.
            CreateShape();
            // The next piece is first drawn on the next tick, at PositionY 5.
            PositionY = 0;
            StartAnimation();
            // NextStep runs last, so the copy above and the column choice use the landed kind, and
            // the offsets are cleared only after the landing row is recorded.
            NextStep();
        }
    }
}
