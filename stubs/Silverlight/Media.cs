// Stand-in for Silverlight 4's System.Windows.Media and its animation types: values only, nothing is
// drawn and no animation clock runs. A begun Storyboard is kept by the plug-in part for the host to read.
using System.Collections.Generic;
using SilverlightStandIn;

namespace System.Windows.Media
{
    public readonly record struct Color(byte A, byte R, byte G, byte B)
    {
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color(a, r, g, b);
    }

    public static class Colors
    {
        public static Color Blue => Color.FromArgb(255, 0, 0, 255);
        public static Color Cyan => Color.FromArgb(255, 0, 255, 255);
        public static Color Transparent => Color.FromArgb(0, 255, 255, 255);
    }

    public class Brush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class GradientStop
    {
        public double Offset { get; set; }
        public Color Color { get; set; }
    }

    public class GradientStopCollection : List<GradientStop> { }

    public class LinearGradientBrush : Brush
    {
        /// <summary>
        /// The angle is ignored here; Silverlight's constructor turns it into the brush's
        /// StartPoint and EndPoint.
        /// </summary>
        public LinearGradientBrush(GradientStopCollection gradientStopCollection, double angle) { GradientStops = gradientStopCollection; }
        public GradientStopCollection GradientStops { get; }
    }

    public class FontFamily
    {
        public FontFamily(string familyName) { Source = familyName; }
        public string Source { get; }
    }

    public class Transform : DependencyObject { }

    public class TransformGroup : Transform
    {
        public List<Transform> Children { get; } = new List<Transform>();
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class Projection : DependencyObject { }

    public class PlaneProjection : Projection
    {
        public double RotationX { get; set; }
        public double RotationY { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public readonly record struct RepeatBehavior(bool IsForever)
    {
        public static RepeatBehavior Forever => new RepeatBehavior(true);
    }

    public readonly record struct KeyTime(TimeSpan TimeSpan)
    {
        public static KeyTime FromTimeSpan(TimeSpan timeSpan) => new KeyTime(timeSpan);
        public static implicit operator KeyTime(TimeSpan timeSpan) => new KeyTime(timeSpan);
    }

    public enum EasingMode { EaseOut, EaseIn, EaseInOut }

    public abstract class EasingFunctionBase
    {
        public EasingMode EasingMode { get; set; }
    }

    public class SineEase : EasingFunctionBase { }

    public abstract class Timeline : DependencyObject
    {
        internal DependencyObject Target;
        internal PropertyPath TargetProperty;

        public TimeSpan? BeginTime { get; set; } = TimeSpan.Zero;
        public Duration Duration { get; set; }
        public bool AutoReverse { get; set; }
        public RepeatBehavior RepeatBehavior { get; set; }
    }

    public class Storyboard : Timeline
    {
        public List<Timeline> Children { get; } = new List<Timeline>();

        public void Begin() => Plugin.Storyboards.Add(this);

        public static void SetTarget(Timeline timeline, DependencyObject target) => timeline.Target = target;
        public static void SetTargetProperty(Timeline timeline, PropertyPath path) => timeline.TargetProperty = path;
        public static DependencyObject GetTarget(Timeline timeline) => timeline.Target;
        public static PropertyPath GetTargetProperty(Timeline timeline) => timeline.TargetProperty;
    }

    public class DoubleAnimation : Timeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public EasingFunctionBase EasingFunction { get; set; }
    }

    public abstract class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }
        public double Value { get; set; }
    }

    public class LinearDoubleKeyFrame : DoubleKeyFrame { }
    public class SplineDoubleKeyFrame : DoubleKeyFrame { }

    public class DoubleAnimationUsingKeyFrames : Timeline
    {
        public List<DoubleKeyFrame> KeyFrames { get; } = new List<DoubleKeyFrame>();
    }
}
