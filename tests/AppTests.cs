using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

// The stand-in host is static (one Window.Current), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GenTrix.Tests
{
    public class AppTests
    {
        [Fact]
        public void LaunchShowsMainPageOnceAndActivatesTheWindow()
        {
            var app = new App();
            app.Launch(string.Empty);
            var frame = Assert.IsType<Frame>(Window.Current.Content);
            var page = Assert.IsType<MainPage>(frame.Content);
            Assert.True(Window.Current.Visible);

            // A second launch with content already shown must keep the same frame and page rather
            // than navigate again.
            app.Launch("again");
            Assert.Same(frame, Window.Current.Content);
            Assert.Same(page, frame.Content);
        }

        [Fact]
        public void SuspendingCompletesItsDeferral()
        {
            var app = new App();
            app.Launch(string.Empty);
            // Suspend is true only when the deferral count is back to zero, so every deferral the
            // handler takes must be completed.
            Assert.True(app.Suspend());
        }

        [Fact]
        public void APageThatCannotBeMadeFailsToLoad()
        {
            var app = new App();
            app.Launch(string.Empty);
            var frame = (Frame)Window.Current.Content;
            // The stub Frame catches the constructor's exception and raises NavigationFailed; the
            // test expects App's handler to turn that into this exception and message.
            var error = Assert.Throws<Exception>(() => frame.Navigate(typeof(BrokenPage), null));
            Assert.Equal("Failed to load Page " + typeof(BrokenPage).FullName, error.Message);
        }

        private class BrokenPage : Page
        {
            public BrokenPage()
            {
                throw new InvalidOperationException();
            }
        }
    }
}
