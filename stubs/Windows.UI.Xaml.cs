// Stand-in for the Windows host (UWP): Windows.UI.Xaml is not on Linux and no registry serves it,
// so GenTrix builds and runs here against these plain types. Only the members that src/ and the
// stand-in host call are here; a namespace that src/ only names in a using is empty. No window is
// drawn: Application.Start is the host's loop, and when Esc closes the app it prints the shapes on
// the page's canvas.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;

namespace Windows.UI.Xaml
{
    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);

    public sealed class ApplicationInitializationCallbackParams
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            Window.Current = new Window();
        }

        public static Application Current { get; private set; }
        public DebugSettings DebugSettings { get; } = new DebugSettings();
        public event EventHandler<SuspendingEventArgs> Suspending;

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        /// <summary>
        /// The host's loop: makes the app, launches it, then on this one thread hands each key read
        /// from the console to the core window and raises the timers that are due, until Esc
        /// suspends the app and the shapes on the page's canvas are printed.
        /// </summary>
        public static void Start(ApplicationInitializationCallback callback)
        {
            callback(new ApplicationInitializationCallbackParams());
            Current.Launch(string.Empty);
            var clock = Stopwatch.StartNew();
            var last = clock.Elapsed;
            while (true)
            {
                while (Console.KeyAvailable)
                {
                    var key = (VirtualKey)Console.ReadKey(true).Key;
                    if (key == VirtualKey.Escape)
                    {
                        Current.Suspend();
                        Print();
                        return;
                    }
                    PressKey(key);
                }
                var now = clock.Elapsed;
                Advance(now - last);
                last = now;
                Thread.Sleep(5);
            }
        }

        public void Launch(string arguments)
        {
            this.OnLaunched(new LaunchActivatedEventArgs(arguments));
        }

        public static void PressKey(VirtualKey key)
        {
            Window.Current.CoreWindow.RaiseKeyDown(key);
        }

        /// <summary>
        /// Moves the host's clock on and raises Tick once on each started timer that is due; a
        /// timer may be stopped or started again inside its own Tick.
        /// </summary>
        public static void Advance(TimeSpan elapsed)
        {
            var window = Window.Current;
            window.Clock += elapsed;
            foreach (var timer in window.Timers.ToList())
            {
                if (window.Timers.Contains(timer) && timer.Due <= window.Clock)
                {
                    timer.Due = window.Clock + timer.Interval;
                    timer.RaiseTick();
                }
            }
        }

        /// <summary>
        /// Raises Suspending and tells whether every deferral taken in it was completed, as the
        /// host waits for them before it suspends the app.
        /// </summary>
        public bool Suspend()
        {
            var args = new SuspendingEventArgs();
            this.Suspending?.Invoke(this, args);
            return args.SuspendingOperation.Open == 0;
        }

        private static void Print()
        {
            var canvas = (Canvas)((Page)((Frame)Window.Current.Content).Content).Content;
            foreach (var shape in canvas.Children.OfType<Shape>())
            {
                double left = Canvas.GetLeft(shape), top = Canvas.GetTop(shape);
                double width = shape.Width, height = shape.Height;
                var polygon = shape as Polygon;
                if (polygon != null)
                {
                    double minX = polygon.Points.Min(p => p.X), minY = polygon.Points.Min(p => p.Y);
                    left += minX;
                    top += minY;
                    width = polygon.Points.Max(p => p.X) - minX;
                    height = polygon.Points.Max(p => p.Y) - minY;
                }
                var fill = ((SolidColorBrush)shape.Fill).Color;
                Console.WriteLine("{0} {1} {2} {3} {4} {5}", shape.GetType().Name, fill, left, top, width, height);
            }
        }
    }

    public sealed class DebugSettings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public sealed class Window
    {
        internal TimeSpan Clock;
        internal List<DispatcherTimer> Timers = new List<DispatcherTimer>();

        public static Window Current { get; internal set; }
        public UIElement Content { get; set; }
        public CoreWindow CoreWindow { get; } = new CoreWindow();
        public bool Visible { get; private set; }

        public void Activate()
        {
            this.Visible = true;
        }
    }

    public class DispatcherTimer
    {
        internal TimeSpan Due;

        public TimeSpan Interval { get; set; }
        public event EventHandler<object> Tick;

        public void Start()
        {
            this.Due = Window.Current.Clock + this.Interval;
            if (!Window.Current.Timers.Contains(this))
            {
                Window.Current.Timers.Add(this);
            }
        }

        public void Stop()
        {
            Window.Current.Timers.Remove(this);
        }

        internal void RaiseTick()
        {
            this.Tick?.Invoke(this, null);
        }
    }

    public class UIElement
    {
        internal double CanvasLeft;
        internal double CanvasTop;

        /// <summary>
        /// The host gives no element focus, so, as on Windows for an unfocused page, this is never
        /// raised.
        /// </summary>
        public event KeyEventHandler KeyDown
        {
            add { }
            remove { }
        }
    }

    public class FrameworkElement : UIElement
    {
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public string Language { get; set; }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Page : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Frame : FrameworkElement
    {
        public object Content { get; set; }
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Makes the page and shows it; when making it throws, NavigationFailed is raised for that
        /// page type.
        /// </summary>
        public bool Navigate(Type sourcePageType, object parameter)
        {
            object page;
            try
            {
                page = Activator.CreateInstance(sourcePageType);
            }
            catch (Exception)
            {
                this.NavigationFailed?.Invoke(this, new NavigationFailedEventArgs(sourcePageType));
                return false;
            }
            this.Content = page;
            return true;
        }
    }

    public class Canvas : FrameworkElement
    {
        public IList<UIElement> Children { get; } = new List<UIElement>();

        public static double GetLeft(UIElement element)
        {
            return element.CanvasLeft;
        }

        public static double GetTop(UIElement element)
        {
            return element.CanvasTop;
        }

        public static void SetLeft(UIElement element, double length)
        {
            element.CanvasLeft = length;
        }

        public static void SetTop(UIElement element, double length)
        {
            element.CanvasTop = length;
        }
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
}

namespace Windows.UI.Xaml.Data
{
}

namespace Windows.UI.Xaml.Input
{
    public delegate void KeyEventHandler(object sender, KeyRoutedEventArgs e);

    public sealed class KeyRoutedEventArgs
    {
        public VirtualKey Key { get; }
    }
}

namespace Windows.UI.Xaml.Media
{
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            this.Color = color;
        }

        public Color Color { get; set; }
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public sealed class NavigationFailedEventArgs
    {
        internal NavigationFailedEventArgs(Type sourcePageType)
        {
            this.SourcePageType = sourcePageType;
        }

        public Type SourcePageType { get; }
    }
}

namespace Windows.UI.Xaml.Shapes
{
    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }

    public sealed class Rectangle : Shape
    {
    }

    public sealed class Polygon : Shape
    {
        public IList<Point> Points { get; } = new List<Point>();
    }
}
