/*
 * Tests that starting the plug-in with a new App shows a Logo whose named parts, looping muted
 * clip, turning caption ring, bobbing canvas and click-driven projection animations behave as
 * expected. Each test calls Start, then finds elements by name and inspects the storyboards that
 * Plugin collects in Plugin.Storyboards. Clicks are simulated through Plugin.MouseLeftButtonDown,
 * and their effect is read from the newest storyboards or from counts taken earlier in the same
 * test. Plugin state is static, so parallel test runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using BranoVik;
using SilverlightStandIn;
using Xunit;

// The plug-in part's state is static, as a browser's one plug-in is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogoTests
{
    /// <summary>
    /// Returns the root visual of a freshly started plug-in, cast to Logo, so the cast throws if
    /// the App shows anything else.
    /// </summary>
    static Logo Start() => (Logo)Plugin.Start(() => new App()).RootVisual;

    /// <summary>
    /// Single throws when no animation or more than one matches the exact property path, so every
    /// lookup also checks that the property is animated once.
    /// </summary>
    static DoubleAnimationUsingKeyFrames Spring(Storyboard storyboard, string property) =>
        storyboard.Children.OfType<DoubleAnimationUsingKeyFrames>().Single(a => Storyboard.GetTargetProperty(a).Path == property);

    [Fact]
    public void StartShowsTheLogoWithItsNamedParts()
    {
        Logo logo = Start();
        Assert.IsType<Grid>(logo.FindName("LayoutRoot"));
        Assert.IsType<Grid>(logo.FindName("Container"));
        Assert.IsType<Canvas>(logo.FindName("c3DInteraction"));
        Assert.IsType<Canvas>(logo.FindName("Logo_Animated_video1"));
        Assert.IsType<MediaElement>(logo.FindName("silverlightLogoLoop_wmv"));
        Assert.IsType<Canvas>(logo.FindName("OuterCircleOverlay"));
        Assert.IsType<System.Windows.Shapes.Path>(logo.FindName("Path"));
        Assert.IsType<System.Windows.Shapes.Path>(logo.FindName("Path_0"));
    }

    [Fact]
    public void ClipPlaysMutedAndStartsAgainWhenItEnds()
    {
        var clip = (MediaElement)Start().FindName("silverlightLogoLoop_wmv");
        Assert.Equal("silverlightLogoLoop.wmv", clip.Source.OriginalString);
        // The relative source is resolved against the test output directory, so the clip file must
        // be copied beside the test assembly.
        Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, clip.Source.OriginalString)));
        Assert.True(clip.IsMuted);
        Assert.Equal(MediaElementState.Playing, clip.CurrentState);

        // Still Playing after the end event means the end handler restarts the clip.
        Plugin.EndMedia(clip);
        Assert.Equal(MediaElementState.Playing, clip.CurrentState);
    }

    [Fact]
    public void CaptionIsLaidOutRoundTheOverlayAndTurnsForever()
    {
        var overlay = (Canvas)Start().FindName("OuterCircleOverlay");
        var letters = overlay.Children.OfType<TextBlock>().ToList();
        // Sixty letters at 6 degrees apart fill exactly one full circle.
        Assert.Equal(60, letters.Count);
        Assert.Equal("  -   TechEd  Europe  2010   -   Silverlight  demo  launcher", string.Concat(letters.Select(l => l.Text)));
        for (int i = 0; i < letters.Count; i++)
        {
            var transforms = ((TransformGroup)letters[i].RenderTransform).Children;
            // Letter i sits at 6i + 45 degrees on a circle of radius 175 centred at (200, 200).
            // For example, i = 0 gives 45 degrees, so X ≈ 200 + 123.74 = 323.74 and Y ≈ 200 −
            // 123.74 = 76.26.
            double angle = i * 6 + 45;
            Assert.Equal(angle, ((RotateTransform)transforms[0]).Angle);
            Assert.Equal(200 + 175 * Math.Sin(angle * Math.PI / 180), ((TranslateTransform)transforms[1]).X, 3);
            Assert.Equal(200 - 175 * Math.Cos(angle * Math.PI / 180), ((TranslateTransform)transforms[1]).Y, 3);
        }

        // The ring storyboard is the only one whose first child targets the overlay.
        Storyboard ring = Plugin.Storyboards.Single(s => Storyboard.GetTarget(s.Children[0]) == overlay);
        var turn = (DoubleAnimationUsingKeyFrames)Assert.Single(ring.Children);
        Assert.IsType<RotateTransform>(((TransformGroup)overlay.RenderTransform).Children[0]);
        Assert.Equal("(UIElement.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)", Storyboard.GetTargetProperty(turn).Path);
        DoubleKeyFrame end = Assert.Single(turn.KeyFrames);
        Assert.Equal(TimeSpan.FromSeconds(20), end.KeyTime.TimeSpan);
        // A non-zero whole number of turns lets each 20-second pass end where the next begins, so
        // the forever loop shows no jump.
        Assert.NotEqual(0, end.Value);
        Assert.Equal(0, end.Value % 360);
        Assert.Equal(RepeatBehavior.Forever, ring.RepeatBehavior);
    }

    [Fact]
    public void CanvasBobsForever()
    {
        var canvas = (Canvas)Start().FindName("c3DInteraction");
        var bob = (DoubleAnimation)Plugin.Storyboards.SelectMany(s => s.Children).Single(a => Storyboard.GetTarget(a) == canvas.RenderTransform);
        Assert.IsType<TranslateTransform>(canvas.RenderTransform);
        Assert.Equal("Y", Storyboard.GetTargetProperty(bob).Path);
        Assert.Equal((-3.0, 3.0), (bob.From, bob.To));
        Assert.True(bob.AutoReverse);
        Assert.Equal(RepeatBehavior.Forever, bob.RepeatBehavior);
    }

    [Fact]
    public void ClickBelowTheTopSwingsTheProjectionByWhereItWas()
    {
        Logo logo = Start();
        var overlay = (Canvas)logo.FindName("OuterCircleOverlay");
        Projection projection = ((Canvas)logo.FindName("c3DInteraction")).Projection;

        // A click at the overlay's centre.
        Plugin.MouseLeftButtonDown(overlay, new Point(200, 200));
        Storyboard centre = Plugin.Storyboards.Last();
        Assert.Equal(2, centre.Children.Count);
        foreach (string property in new[] { "RotationY", "RotationX" })
        {
            DoubleAnimationUsingKeyFrames spring = Spring(centre, property);
            Assert.Same(projection, Storyboard.GetTarget(spring));
            // There are 133 key frames, 75 ms apart, so the last one falls at 132 × 75 = 9900 ms.
            Assert.Equal(133, spring.KeyFrames.Count);
            Assert.Equal(TimeSpan.FromMilliseconds(132 * 75), spring.KeyFrames.Last().KeyTime.TimeSpan);
        }
        // A centre click keeps RotationY at 5 in every frame.
        Assert.All(Spring(centre, "RotationY").KeyFrames, f => Assert.Equal(5, f.Value));

        // A bottom-left corner click: each spring starts at 5, the value the centre click left,
        // and swings to a peak between 30 and 40.
        Plugin.MouseLeftButtonDown(overlay, new Point(0, 400));
        Storyboard corner = Plugin.Storyboards.Last();
        foreach (string property in new[] { "RotationY", "RotationX" })
        {
            var values = Spring(corner, property).KeyFrames.Select(f => f.Value).ToList();
            Assert.Equal(5, values[0]);
            Assert.InRange(values.Max(), 30, 40);
        }
    }

    [Fact]
    public void TwoClicksAtTheTopWithinAQuarterSecondFlipTheLogo()
    {
        Logo logo = Start();
        var overlay = (Canvas)logo.FindName("OuterCircleOverlay");
        // Waiting past the quarter-second window keeps startup from pairing with the first click.
        Thread.Sleep(300);
        int begun = Plugin.Storyboards.Count;

        Plugin.MouseLeftButtonDown(overlay, new Point(200, 5));
        // A single click at the top begins no storyboard.
        Assert.Equal(begun, Plugin.Storyboards.Count);
        Plugin.MouseLeftButtonDown(overlay, new Point(200, 5));
        Storyboard flip = Assert.Single(Plugin.Storyboards.Skip(begun));
        var turn = (DoubleAnimation)flip.Children[0];
        Assert.Same(((Canvas)logo.FindName("c3DInteraction")).Projection, Storyboard.GetTarget(turn));
        Assert.Equal("RotationX", Storyboard.GetTargetProperty(turn).Path);
        // The flip turns 350 degrees over 550 ms, easing in and out.
        Assert.Equal((-5.0, -355.0), (turn.From, turn.To));
        Assert.Equal(TimeSpan.FromMilliseconds(550), turn.Duration.TimeSpan);
        Assert.Equal(EasingMode.EaseInOut, Assert.IsType<SineEase>(turn.EasingFunction).EasingMode);
        // The flip also carries the same 133-frame RotationY spring.
        Assert.Equal(133, Spring(flip, "RotationY").KeyFrames.Count);

        // Once the window has passed, a lone top click begins nothing, so the count stays one
        // above the starting count.
        Thread.Sleep(300);
        Plugin.MouseLeftButtonDown(overlay, new Point(200, 5));
        Assert.Equal(begun + 1, Plugin.Storyboards.Count);
    }
}
