// The start, playing the Silverlight plug-in: given BranoVik or TEE2010SLShowcase and a number of
// seconds, it starts that App, prints the element tree, runs it for the seconds given, prints the tree
// again and raises Exit.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using SilverlightStandIn;

Application app = Plugin.Start(() => (Application)Activator.CreateInstance(Type.GetType(args[0] + ".App, " + args[0], true)));
Print(app.RootVisual, "");
Plugin.Run(TimeSpan.FromSeconds(double.Parse(args[1], CultureInfo.InvariantCulture)));
Console.WriteLine();
Print(app.RootVisual, "");
Plugin.Exit();

static void Print(UIElement element, string indent)
{
    string line = indent + element.GetType().Name;
    if (element is FrameworkElement { Name: not null } named) line += " " + named.Name;
    if (element is TextBlock text) line += " \"" + text.Text + "\"";
    if (element is ListBox list) line += " SelectedIndex=" + list.SelectedIndex;
    Console.WriteLine(line);
    foreach (UIElement child in Plugin.Children(element)) Print(child, indent + "  ");
}
