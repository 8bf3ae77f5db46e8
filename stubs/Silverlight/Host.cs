// Stand-in for Silverlight 4's input, dispatcher and browser bridge, and for the plug-in that hosts an
// Application: it starts the App, runs the dispatcher in real time, delivers mouse input and media ends,
// and keeps what the App asked of the browser and the storyboards it began.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace System.Windows.Input
{
    public class MouseEventArgs : RoutedEventArgs
    {
        readonly Point position;
        internal MouseEventArgs(UIElement source, Point position) { OriginalSource = source; this.position = position; }

        /// <summary>There is no layout: the point is the one the host gave, whatever the element.</summary>
        public Point GetPosition(UIElement relativeTo) => position;
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(UIElement source, Point position) : base(source, position) { }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();
        internal readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();

        public void BeginInvoke(Action a) => Queue.Enqueue(a);
    }

    public class DispatcherTimer
    {
        readonly Dispatcher dispatcher = Deployment.Current.Dispatcher;
        internal DateTime Due;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            Due = DateTime.Now + Interval;
            if (!dispatcher.Timers.Contains(this)) dispatcher.Timers.Add(this);
        }

        internal void OnTick() => Tick?.Invoke(this, EventArgs.Empty);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            SilverlightStandIn.Plugin.Scripts.Add(code);
            Console.WriteLine("Eval: " + code);
            return null;
        }

        public void Navigate(Uri navigateToUri, string target)
        {
            SilverlightStandIn.Plugin.Navigations.Add((navigateToUri, target));
            Console.WriteLine("Navigate: " + navigateToUri + " " + target);
        }
    }
}

namespace SilverlightStandIn
{
    /// <summary>The plug-in's part. Each Start begins with a fresh dispatcher, timers and records.</summary>
    public static class Plugin
    {
        public static List<string> Scripts { get; } = new List<string>();
        public static List<(Uri Uri, string Target)> Navigations { get; } = new List<(Uri, string)>();
        public static List<Storyboard> Storyboards { get; } = new List<Storyboard>();

        public static Application Start(Func<Application> create)
        {
            Deployment.Current = new Deployment();
            Scripts.Clear();
            Navigations.Clear();
            Storyboards.Clear();
            Application app = create();
            Guard(() =>
            {
                app.OnStartup();
                Load(app.RootVisual);
            });
            return app;
        }

        /// <summary>Runs queued calls and due timer ticks until the time has passed, at least once.</summary>
        public static void Run(TimeSpan time)
        {
            Dispatcher dispatcher = Deployment.Current.Dispatcher;
            var clock = Stopwatch.StartNew();
            do
            {
                while (dispatcher.Queue.TryDequeue(out Action call)) Guard(call);
                foreach (DispatcherTimer timer in dispatcher.Timers.Where(t => t.Due <= DateTime.Now).ToList())
                {
                    timer.Due = DateTime.Now + timer.Interval;
                    Guard(timer.OnTick);
                }
                Thread.Sleep(5);
            } while (clock.Elapsed < time);
        }

        public static void MouseMove(UIElement element, Point position) =>
            Guard(() => element.OnMouseMove(new MouseEventArgs(element, position)));

        public static void MouseLeftButtonDown(UIElement element, Point position) =>
            Guard(() => element.OnMouseLeftButtonDown(new MouseButtonEventArgs(element, position)));

        public static void EndMedia(MediaElement media) => Guard(media.OnMediaEnded);

        public static void Exit() => Application.Current.OnExit();

        public static IEnumerable<UIElement> Children(UIElement element) => element.LogicalChildren;

        static void Load(UIElement element)
        {
            (element as FrameworkElement)?.OnLoaded();
            foreach (UIElement child in element.LogicalChildren.ToList()) Load(child);
        }

        /// <summary>An exception that escapes the App's code raises UnhandledException, and goes on when not handled.</summary>
        static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception ex)
            {
                var args = new ApplicationUnhandledExceptionEventArgs(ex, false);
                Application.Current.OnUnhandledException(args);
                if (!args.Handled) throw;
            }
        }
    }
}
