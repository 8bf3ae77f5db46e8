// Stand-in for Silverlight 4's controls and shapes: the ones that the project's code and XAML use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        UIElement content;

        public UIElement Content
        {
            get => content;
            set { content = value; if (value is FrameworkElement f) f.Parent = this; }
        }

        internal override IEnumerable<UIElement> LogicalChildren => content == null ? base.LogicalChildren : new[] { content };
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }

        public UIElementCollection Children { get; }
        public Brush Background { get; set; }
        internal override IEnumerable<UIElement> LogicalChildren => Children;
    }

    public class Grid : Panel { }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public Brush Foreground { get; set; }
    }

    public class Image : FrameworkElement
    {
        public Uri Source { get; set; }
    }

    public enum MediaElementState { Closed, Paused, Playing, Stopped }

    public class MediaElement : FrameworkElement
    {
        public Uri Source { get; set; }
        public bool AutoPlay { get; set; }
        public bool IsMuted { get; set; }
        public MediaElementState CurrentState { get; private set; }
        public event RoutedEventHandler MediaEnded;

        public void Play() => CurrentState = MediaElementState.Playing;
        public void Stop() => CurrentState = MediaElementState.Stopped;

        /// <summary>The clip has played to its end: it stays paused there unless a handler acts.</summary>
        internal void OnMediaEnded()
        {
            CurrentState = MediaElementState.Paused;
            MediaEnded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }
    }

    /// <summary>Each item is drawn by ItemTemplate, with the item as its DataContext.</summary>
    public class ListBox : FrameworkElement
    {
        IEnumerable itemsSource;
        DataTemplate itemTemplate;
        readonly List<UIElement> containers = new List<UIElement>();

        public IList<object> Items { get; } = new List<object>();
        public int SelectedIndex { get; set; } = -1;

        public object SelectedItem
        {
            get => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null;
            set => SelectedIndex = Items.IndexOf(value);
        }

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            // Items is cleared and refilled here and stays open to Add, and a null source throws;
            // Silverlight keeps Items read-only while ItemsSource is in use and accepts null.
            set
            {
                itemsSource = value;
                Items.Clear();
                foreach (object item in value) Items.Add(item);
                Generate();
            }
        }

        public DataTemplate ItemTemplate
        {
            get => itemTemplate;
            set { itemTemplate = value; Generate(); }
        }

        internal override IEnumerable<UIElement> LogicalChildren => containers.Concat(Items.OfType<UIElement>());

        void Generate()
        {
            containers.Clear();
            if (itemTemplate == null) return;
            foreach (object item in Items)
            {
                // The template's root is the item's container here, where Silverlight wraps each
                // item in a ListBoxItem.
                var container = (FrameworkElement)itemTemplate.LoadContent();
                container.Parent = this;
                container.DataContext = item;
                containers.Add(container);
            }
        }
    }
}

namespace System.Windows.Shapes
{
    public class Path : FrameworkElement { }
}
