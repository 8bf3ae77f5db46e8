// Stand-in for Silverlight 4's System.Windows: the types and members that the project's code and XAML
// use. It draws nothing and has no layout: an element's actual size is its Width/Height where set.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public UIElement RootVisual { get; set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        /// <summary>Reads "/Assembly;component/File.xaml" from that assembly's resources onto the component.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]);
            XamlLoader.Load(component, XElement.Load(stream));
        }

        internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());
        internal void OnExit() => Exit?.Invoke(this, EventArgs.Empty);
        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e) => UnhandledException?.Invoke(this, e);
    }

    public class ResourceDictionary : Dictionary<object, object> { }
    public class StartupEventArgs : EventArgs { }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; internal set; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public record struct Point(double X, double Y);
    public readonly record struct Size(double Width, double Height);
    public readonly record struct Duration(TimeSpan TimeSpan);

    public class PropertyPath
    {
        public PropertyPath(string path) { Path = path; }
        public string Path { get; }
    }

    public class DependencyProperty
    {
        internal DependencyProperty() { }
    }

    public class DependencyObject
    {
        readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        public void SetValue(DependencyProperty dp, object value) => values[dp] = value;
        /// <summary>
        /// An unset property gives null here, where Silverlight returns the property's default
        /// value, such as 0 for Canvas.Left, so unboxing the result to a number throws.
        /// </summary>
        public object GetValue(DependencyProperty dp) => values.GetValueOrDefault(dp);
    }

    public class UIElement : DependencyObject
    {
        public Transform RenderTransform { get; set; }
        public Point RenderTransformOrigin { get; set; }
        public Projection Projection { get; set; }
        public Size RenderSize => this is FrameworkElement f ? new Size(f.ActualWidth, f.ActualHeight) : default;
        public event MouseEventHandler MouseMove;
        public event MouseButtonEventHandler MouseLeftButtonDown;

        internal virtual IEnumerable<UIElement> LogicalChildren => Enumerable.Empty<UIElement>();
        internal void OnMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        internal void OnMouseLeftButtonDown(MouseButtonEventArgs e) => MouseLeftButtonDown?.Invoke(this, e);
    }

    public class FrameworkElement : UIElement
    {
        object dataContext;
        bool hasDataContext;
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        internal readonly List<(PropertyInfo Property, string Path)> Bindings = new List<(PropertyInfo, string)>();

        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double ActualWidth => double.IsNaN(Width) ? 0 : Width;
        public double ActualHeight => double.IsNaN(Height) ? 0 : Height;
        public string Name { get; set; }
        public DependencyObject Parent { get; internal set; }
        public event RoutedEventHandler Loaded;

        /// <summary>Set here, or else the parent's.</summary>
        public object DataContext
        {
            get => hasDataContext ? dataContext : (Parent as FrameworkElement)?.DataContext;
            set { dataContext = value; hasDataContext = true; ApplyBindings(); }
        }

        public object FindName(string name) =>
            Names.TryGetValue(name, out object found) ? found : (Parent as FrameworkElement)?.FindName(name);

        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });

        /// <summary>Sets each {Binding Path} of this element and those below it from the DataContext.</summary>
        internal void ApplyBindings()
        {
            // Bindings are set only when DataContext is assigned or the component loads, and a
            // path the source lacks throws; Silverlight follows later PropertyChanged
            // notifications and reports a bad path without throwing.
            object source = DataContext;
            if (source != null)
                foreach (var (property, path) in Bindings)
                    property.SetValue(this, XamlLoader.Convert(source.GetType().GetProperty(path).GetValue(source), property.PropertyType));
            foreach (FrameworkElement child in LogicalChildren.OfType<FrameworkElement>())
                child.ApplyBindings();
        }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        readonly FrameworkElement owner;
        internal UIElementCollection(FrameworkElement owner) { this.owner = owner; }

        /// <summary>
        /// A child that already has a parent is taken again without complaint here; Silverlight
        /// throws when an element is added to a second parent.
        /// </summary>
        protected override void InsertItem(int index, UIElement item)
        {
            if (item is FrameworkElement f) f.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class DataTemplate
    {
        internal XElement Content;
        internal object Root;

        public DependencyObject LoadContent() => (DependencyObject)XamlLoader.Create(Content, Root);
    }
}

namespace System.Windows.Ink
{
    /// <summary>Placeholder: the project names this namespace in using directives only.</summary>
    public class Stroke { }
}
