// Stand-in for what the UWP XAML compiler generates from App.xaml and MainPage.xaml (the
// InitializeComponent methods, the x:Name field and the program's Main); that compiler is part of
// the Windows host's tools, which are not on Linux.
using Windows.UI.Xaml.Controls;

namespace GenTrix
{
    public static class Program
    {
        static void Main(string[] args)
        {
            global::Windows.UI.Xaml.Application.Start((p) => new App());
        }
    }

    partial class App
    {
        // App.xaml declares no resources, so there is nothing to load.
        public void InitializeComponent()
        {
        }
    }

    partial class MainPage
    {
        private Canvas CanvasMain;

        // MainPage.xaml holds one Canvas named CanvasMain as the page's content.
        public void InitializeComponent()
        {
            this.CanvasMain = new Canvas();
            this.Content = this.CanvasMain;
        }
    }
}
