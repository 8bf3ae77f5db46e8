// Stand-in for Silverlight 4's XAML parser behind Application.LoadComponent. It reads only what the
// project's .xaml files use: elements of the presentation namespace and of clr-namespace, x:Name,
// attributes as values, events bound to the root's methods, property elements, content, DataTemplate
// and {Binding Path}.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        const string X = "http://schemas.microsoft.com/winfx/2006/xaml";

        static readonly Type[] Types = typeof(XamlLoader).Assembly.GetExportedTypes();

        /// <summary>The root element is the component itself, whose x:Class the build step wrote.</summary>
        internal static void Load(object component, XElement root)
        {
            Fill(component, root, component);
            (component as FrameworkElement)?.ApplyBindings();
        }

        /// <summary>Events anywhere, templates included, go to methods of the root.</summary>
        internal static object Create(XElement element, object root)
        {
            object created = Activator.CreateInstance(TypeOf(element, root));
            Fill(created, element, root);
            return created;
        }

        static Type TypeOf(XElement element, object root)
        {
            string ns = element.Name.NamespaceName;
            if (ns == Presentation)
                return Types.Single(t => t.Name == element.Name.LocalName && t.Namespace.StartsWith("System.Windows"));
            string[] parts = ns.Substring("clr-namespace:".Length).Split(";assembly=");
            string assembly = parts.Length > 1 ? parts[1] : root.GetType().Assembly.FullName;
            return Type.GetType(parts[0] + "." + element.Name.LocalName + ", " + assembly, true);
        }

        static void Fill(object target, XElement element, object root)
        {
            Type type = target.GetType();
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName, value = attribute.Value;
                EventInfo evt = type.GetEvent(name);
                if (attribute.Name.NamespaceName == X)
                {
                    if (name == "Name")
                    {
                        ((FrameworkElement)target).Name = value;
                        // Names inside a DataTemplate land in the root's table too, so each
                        // generated item overwrites the one before; Silverlight gives each
                        // template instance its own namescope.
                        if (root is FrameworkElement scope) scope.Names[value] = target;
                    }
                }
                else if (evt != null)
                {
                    MethodInfo handler = root.GetType().GetMethod(value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    evt.AddEventHandler(target, Delegate.CreateDelegate(evt.EventHandlerType, root, handler));
                }
                else if (value.StartsWith("{Binding"))
                    ((FrameworkElement)target).Bindings.Add((type.GetProperty(name), value.Substring(8).TrimEnd('}').Replace("Path=", "").Trim()));
                else
                    type.GetProperty(name).SetValue(target, Convert(value, type.GetProperty(name).PropertyType));
            }

            if (target is DataTemplate template)
            {
                template.Content = element.Elements().Single();
                template.Root = root;
                return;
            }

            foreach (XElement child in element.Elements())
            {
                int dot = child.Name.LocalName.IndexOf('.');
                PropertyInfo property = dot < 0
                    ? type.GetProperty("Content") ?? type.GetProperty("Children") ?? type.GetProperty("Items")
                    : type.GetProperty(child.Name.LocalName.Substring(dot + 1));
                foreach (XElement valueElement in dot < 0 ? new[] { child } : child.Elements())
                {
                    object value = Create(valueElement, root);
                    if (property.CanWrite) property.SetValue(target, value);
                    else ((IList)property.GetValue(target)).Add(value);
                }
            }
        }

        /// <summary>Text to a number, enum, picture path or named colour; a value of the right type stays.</summary>
        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            string text = value.ToString();
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(Uri)) return new Uri(text, UriKind.RelativeOrAbsolute);
            // Only a colour name that this Colors class defines works here; Silverlight also
            // accepts hex forms such as #FF00FFFF.
            if (type == typeof(Brush)) return new SolidColorBrush((Color)typeof(Colors).GetProperty(text).GetValue(null));
            return System.Convert.ChangeType(text, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }
    }
}
