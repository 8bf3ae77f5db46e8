using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightStandIn;
using TEE2010SLShowcase;
using TEE2010SLShowcase.ViewModel;
using Xunit;

public class LauncherTests
{
    static MainPage Start() => (MainPage)Plugin.Start(() => new App()).RootVisual;

    /// <summary>
    /// Depth first, each child listed before its own descendants; the starting element itself is
    /// left out.
    /// </summary>
    static IEnumerable<UIElement> Descendants(UIElement element) =>
        Plugin.Children(element).SelectMany(child => Descendants(child).Prepend(child));

    /// <summary>
    /// FindName finds the x:Name in the page's own table, filled while its XAML loaded.
    /// </summary>
    static ListBox Demos(MainPage page) => (ListBox)page.FindName("FlowCover3D");
    static string Mode(MainPage page) => ((TextBlock)page.FindName("ModeIndicator")).Text;

    [Fact]
    public void StartRegistersTheWebContextAndShowsTheLogoAndTheDemos()
    {
        Application app = Plugin.Start(() => new App());
        Assert.Same(Assert.Single(app.ApplicationLifetimeObjects), WebContext.Current);
        var page = (MainPage)app.RootVisual;
        Assert.Single(Descendants(page).OfType<BranoVik.Logo>());
        Assert.Equal("Manual", Mode(page));

        ListBox demos = Demos(page);
        // The ListBox's logical children are the template roots, one per item and in item order,
        // so samples[i] pairs with Items[i].
        var samples = Plugin.Children(demos).Cast<ItemSample>().ToList();
        Assert.Equal(15, samples.Count);
        Assert.Equal("Demo Kit (cloud)", ((SLShowCaseData.Item)demos.Items[0]).Name);
        Assert.Equal("media/Photosynth.PNG", ((SLShowCaseData.Item)demos.Items[3]).PictureLink);
        Assert.Equal("TED", ((SLShowCaseData.Item)demos.Items[14]).Name);
        for (int i = 0; i < samples.Count; i++)
        {
            var item = (SLShowCaseData.Item)demos.Items[i];
            Assert.Same(item, samples[i].DataContext);
            var parts = Descendants(samples[i]).ToList();
            TextBlock name = parts.OfType<TextBlock>().Single();
            Assert.Equal(item.Name, name.Text);
            Assert.Same(item.Brush, name.Foreground);
            // The header is the one Grid in a template whose Background is set.
            Assert.Same(item.HeaderBrush, parts.OfType<Grid>().Single(g => g.Background != null).Background);
            Assert.Equal(item.PictureLink, parts.OfType<Image>().Single().Source.OriginalString);
            // The picture path is relative, so the file must be copied beside the test assembly.
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, item.PictureLink)), item.PictureLink);
        }

        var first = (SLShowCaseData.Item)demos.Items[0];
        Assert.Equal(Colors.Cyan, ((SolidColorBrush)first.Brush).Color);
        var stops = ((LinearGradientBrush)first.HeaderBrush).GradientStops;
        Assert.Equal(Color.FromArgb(255, 0, 127, 127), stops[0].Color);
        Assert.Equal(Color.FromArgb(20, 0, 127, 127), stops[1].Color);
    }

    [Fact]
    public void WithoutMouseMovementItTurnsAutomaticAndAdvancesFromTheLastToTheFirst()
    {
        MainPage page = Start();
        // Starting from the last of the 15 demos: after 1.5 s the page is automatic but still on
        // 14, and after 10 s in all it has wrapped round to index 0.
        Demos(page).SelectedIndex = 14;
        Plugin.Run(TimeSpan.FromSeconds(1.5));
        Assert.Equal("Automatic", Mode(page));
        Assert.Equal(14, Demos(page).SelectedIndex);

        Plugin.Run(TimeSpan.FromSeconds(8.5));
        Assert.Equal(0, Demos(page).SelectedIndex);
    }

    [Fact]
    public void MouseMovementTurnsItBackToManual()
    {
        MainPage page = Start();
        Plugin.Run(TimeSpan.FromSeconds(1.5));
        Assert.Equal("Automatic", Mode(page));

        Plugin.MouseMove(page, new Point(10, 10));
        Plugin.Run(TimeSpan.FromSeconds(1.2));
        Assert.Equal("Manual", Mode(page));
    }

    [Fact]
    public void OnlyAClickOnTheSelectedDemoOpensItInANewWindow()
    {
        ListBox demos = Demos(Start());
        var samples = Plugin.Children(demos).ToList();
        // A click on demo 2 before it is selected, and one on demo 3 while 2 is selected, must
        // both open nothing.
        Plugin.MouseLeftButtonDown(samples[2], new Point());
        demos.SelectedIndex = 2;
        Plugin.MouseLeftButtonDown(samples[3], new Point());
        Assert.Empty(Plugin.Navigations);

        Plugin.MouseLeftButtonDown(samples[2], new Point());
        var (uri, target) = Assert.Single(Plugin.Navigations);
        Assert.Equal(((SLShowCaseData.Item)demos.Items[2]).URIToLaunch, uri.OriginalString);
        Assert.Equal("_Blank", target);
    }

    [Theory]
    [InlineData(typeof(BranoVik.App))]
    [InlineData(typeof(App))]
    public void UnhandledErrorIsMarkedHandledAndReportedToThePage(Type appType)
    {
        Plugin.Start(() => (Application)Activator.CreateInstance(appType));
        Deployment.Current.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("a \"quoted\"\r\nline"));
        // A zero time still runs the dispatcher loop once, so the queued throw goes through Guard;
        // had the App left Handled false, Guard would rethrow and the test would fail.
        Plugin.Run(TimeSpan.Zero);

        string script = Assert.Single(Plugin.Scripts);
        // The script must carry the double quotes as single ones and the CR LF pair as the two
        // characters backslash and n, so the message stays one JavaScript string literal.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application a 'quoted'\\nline", script);
        Assert.EndsWith("\");", script);
    }
}
