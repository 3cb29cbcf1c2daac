// Stand-in for the Windows host (UWP): the Windows Runtime API is not on Linux and no registry
// serves it, so GenTrix builds and runs here against these plain types. Only the members that
// src/ and the stand-in host call are here; a namespace that src/ only names in a using is empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using Windows.Foundation;
using Windows.System;

namespace Windows.ApplicationModel
{
    public sealed class SuspendingEventArgs
    {
        public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation();
    }

    public sealed class SuspendingOperation
    {
        internal int Open;

        public SuspendingDeferral GetDeferral()
        {
            this.Open++;
            return new SuspendingDeferral(this);
        }
    }

    public sealed class SuspendingDeferral
    {
        private SuspendingOperation operation;

        internal SuspendingDeferral(SuspendingOperation operation)
        {
            this.operation = operation;
        }

        public void Complete()
        {
            this.operation.Open--;
        }
    }
}

namespace Windows.ApplicationModel.Activation
{
    public sealed class LaunchActivatedEventArgs
    {
        internal LaunchActivatedEventArgs(string arguments)
        {
            this.Arguments = arguments;
        }

        public string Arguments { get; }
    }
}

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public struct Point
    {
        public Point(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace Windows.Foundation.Collections
{
}

namespace Windows.Globalization
{
    public static class ApplicationLanguages
    {
        /// <summary>
        /// This stub gives a single entry, the current UI culture's name. In UWP this is the app's
        /// ranked list of languages, matched from the user's preferences and the languages the app
        /// declares.
        /// </summary>
        public static IReadOnlyList<string> Languages
        {
            get { return new[] { CultureInfo.CurrentUICulture.Name }; }
        }
    }
}

namespace Windows.System
{
    public enum VirtualKey
    {
        Escape = 27,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
    }
}

namespace Windows.UI
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public override string ToString()
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", this.A, this.R, this.G, this.B);
        }
    }

    public static class Colors
    {
        public static Color Black { get { return FromRgb(0x00, 0x00, 0x00); } }
        public static Color Maroon { get { return FromRgb(0x80, 0x00, 0x00); } }
        public static Color DeepSkyBlue { get { return FromRgb(0x00, 0xBF, 0xFF); } }
        public static Color YellowGreen { get { return FromRgb(0x9A, 0xCD, 0x32); } }
        public static Color OrangeRed { get { return FromRgb(0xFF, 0x45, 0x00); } }

        private static Color FromRgb(byte r, byte g, byte b)
        {
            return new Color { A = 0xFF, R = r, G = g, B = b };
        }
    }
}

namespace Windows.UI.Core
{
    public sealed class CoreWindow
    {
        public event TypedEventHandler<CoreWindow, KeyEventArgs> KeyDown;

        internal void RaiseKeyDown(VirtualKey key)
        {
            this.KeyDown?.Invoke(this, new KeyEventArgs(key));
        }
    }

    public sealed class KeyEventArgs
    {
        internal KeyEventArgs(VirtualKey key)
        {
            this.VirtualKey = key;
        }

        public VirtualKey VirtualKey { get; }
    }
}
