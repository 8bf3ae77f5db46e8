/*
 * Builds an animated logo control with three parts: a muted looping video, a ring of letters on a
 * circular canvas that spins forever, and a panel that bobs up and down and tilts in 3D when
 * clicked. The constructor starts the video, sets up the canvas transforms and rotation, then
 * starts the bob. The letters are added later by Draw from the Loaded handler, which relies on the
 * canvas field assigned in InitCircularText. Clicks play spring-like wobbles built from
 * precomputed keyframes, and two quick clicks near the top edge spin the panel nearly a full turn
 * about X.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Threading;


namespace BranoVik
{
    public partial class Logo : UserControl
    {

        #region Variables
        #region The Easter Egg
        /// <summary>
        /// Ticks of the last top-edge click, or of construction; the next top-edge click compares
        /// against it to detect a quick double click.
        /// </summary>
        private long FirstClickTime;
        #endregion

        #region The Caption
        private Canvas c;
        /// <summary>
        /// MediaEnded restarts playback only while this holds silverlightLogoLoop_wmv.
        /// </summary>
        private string ActualAnimationRunning = "";
        /// <summary>
        /// Each character, spaces included, becomes one letter on the ring, 6 degrees apart, so at
        /// most the first 60 characters can appear.
        /// </summary>
        private string strText = "  -   TechEd  Europe  2010   -   Silverlight  demo  launcher  ";

        private double scale = 1;
        private Random rnd = new Random();
        #endregion

        #endregion


        public Logo()
        {
            InitializeComponent();
            InitAnimationLogo();
            InitCircularText();
            Init3DInteraction();
        }


        #region The AnimationLogo
        private void InitAnimationLogo()
        {
            silverlightLogoLoop_wmv.Source = new Uri("silverlightLogoLoop.wmv", UriKind.Relative);

            ActualAnimationRunning = "silverlightLogoLoop_wmv";
            silverlightLogoLoop_wmv.MediaEnded += new RoutedEventHandler(silverlightLogoLoop_wmv_MediaEnded);
            // The clip is muted, and the looping comes from the MediaEnded handler rather than
            // from the element.
            silverlightLogoLoop_wmv.AutoPlay = true;
            silverlightLogoLoop_wmv.IsMuted = true;
            silverlightLogoLoop_wmv.Play();
        }

        private void silverlightLogoLoop_wmv_MediaEnded(object sender, RoutedEventArgs e)
        {
            if (ActualAnimationRunning == "silverlightLogoLoop_wmv")
            {
                // Stop rewinds to the start, so Play restarts the clip from its beginning.
                silverlightLogoLoop_wmv.Stop();
                silverlightLogoLoop_wmv.Play();
            }
            else
            {
                // Removing with a fresh delegate works because delegates compare equal by target
                // and method.
                silverlightLogoLoop_wmv.MediaEnded -= new RoutedEventHandler(silverlightLogoLoop_wmv_MediaEnded);
            }
        }
        #endregion

        #region CircularText
        public void InitCircularText()
        {
            // Keeps the canvas in c so Draw can add the letters to the same element later.
            c = this.OuterCircleOverlay;

            // Rotating and scaling about the centre keeps the ring spinning in place.
            c.RenderTransformOrigin = new Point(0.5, 0.5);

            TransformGroup transformGroup = new TransformGroup();

            RotateTransform rotateTransform = new RotateTransform();
            rotateTransform.Angle = 0;
            ScaleTransform scaleTransform = new ScaleTransform();

            scaleTransform.ScaleX = scale;
            scaleTransform.ScaleY = scale;


            // Keep the rotation first: RotationStoryboard animates it through the path index
            // Children[0].
            transformGroup.Children.Add(rotateTransform);
            transformGroup.Children.Add(scaleTransform);


            c.RenderTransform = transformGroup;

            int randomCounter = 0;

            while (randomCounter == 0)
            {
                // rnd.Next(-3, 3) returns -3 to 2 and the loop rejects 0, so the ring makes one to
                // three turns per 20 seconds, clockwise for positive values and counter-clockwise
                // for negative ones.
                randomCounter = rnd.Next(-3, 3);
            }

            // Example: randomCounter 2 gives a target of 720 degrees over 20 seconds, about 36
            // degrees per second.
            Storyboard tmpSB = RotationStoryboard(this.c, 360 * randomCounter);

            // Each run ends on a whole number of turns, so restarting the 20-second turn forever
            // shows no jump.
            tmpSB.RepeatBehavior = RepeatBehavior.Forever;
            tmpSB.Begin();

            scale = scale * 1.2;



            

        }



        private Storyboard RotationStoryboard(DependencyObject target, int angle)
        {
            Storyboard sb = new Storyboard();

            // The path reaches the RotateTransform at Children[0] of the TransformGroup set in
            // InitCircularText, so the target needs that transform layout; the turn takes 20
            // seconds.
            DoubleAnimationUsingKeyFrames rotation = this.KeyFrameAnimation(target, "(UIElement.RenderTransform).(TransformGroup.Children)[0].(RotateTransform.Angle)", angle, 20);

            sb.Children.Add(rotation);

            return sb;
        }

        /// <summary>
        /// One keyframe with no start value animates from the property's current value to value
        /// over the given seconds. A spline frame without a KeySpline moves linearly.
        /// </summary>
        private DoubleAnimationUsingKeyFrames KeyFrameAnimation(DependencyObject target, string propertyPath, double value, double seconds)
        {
            DoubleAnimationUsingKeyFrames frames = new DoubleAnimationUsingKeyFrames();

            frames.BeginTime = TimeSpan.FromSeconds(0);

            Storyboard.SetTarget(frames, target);
            Storyboard.SetTargetProperty(frames, new PropertyPath(propertyPath));

            SplineDoubleKeyFrame frame = new SplineDoubleKeyFrame();

            frame.KeyTime = TimeSpan.FromSeconds(seconds);
            frame.Value = value;

            frames.KeyFrames.Add(frame);

            return frames;
        }

        /// <summary>
        /// Used to turn degrees into radians in Draw.
        /// </summary>
        private const double PI = 3.14159265;

        /// <summary>
        /// Places one TextBlock per character of strText on a circle of radius 175 around the
        /// canvas centre. Letters go every 6 degrees, starting 45 degrees clockwise from the top,
        /// until the string or the 360 degrees run out.
        /// </summary>
        private void Draw()
        {
            double angleToWrite;
            double radius = 175;
            double fontSize = 24;

            // The centre comes from the canvas Width and Height, so both must be set for the ring
            // to be centred.
            double centreX = c.Width / 2;
            double centreY = c.Height / 2;
            double x;
            double y;

            int counter = 0;
            int writerPosition = 0;
            int angle = 360;
            int step = 6;

            for (angleToWrite = 0; angleToWrite < angle; angleToWrite += step)
            {
                // Stop if we've finished the string.
                if (writerPosition >= strText.Length) break;

                //Count distance based on radius
                double angleRadians = angleToWrite * (PI / 180) + 45 * (PI / 180);

                // The angle is measured clockwise from the top: for the first letter it is 45
                // degrees, giving x ≈ centreX + 123.7 and y ≈ centreY − 123.7, up and to the
                // right.
                x = centreX + radius * Math.Sin(angleRadians);
                y = centreY - radius * Math.Cos(angleRadians);

                //Create a TextBlock.
                TextBlock txt = new TextBlock();

                if (strText.Length > 0)
                    txt.Text = strText.Substring(writerPosition, 1);

                txt.FontFamily = new FontFamily("Arial Black");
                txt.FontSize = fontSize;
                
                txt.Width = txt.ActualWidth;
                txt.Height = txt.ActualHeight;
                txt.Foreground = new SolidColorBrush(Colors.Blue);
                // Offsetting by half the size centres the letter on the canvas origin, so the
                // translate below puts its centre on (x, y).
                txt.SetValue(Canvas.LeftProperty, -txt.Width / 2);
                txt.SetValue(Canvas.TopProperty, -txt.Height / 2);

                txt.RenderTransformOrigin = new Point(0.5, 0.5);

                TransformGroup transformGroup = new TransformGroup();

                RotateTransform rotate = new RotateTransform();
                // Rotating by the same angle as the position turns the top of each letter outward,
                // away from the centre.
                rotate.Angle = angleToWrite + 45;

                transformGroup.Children.Add(rotate);

                TranslateTransform translate = new TranslateTransform();
                translate.X = x;
                translate.Y = y;

                transformGroup.Children.Add(translate);

                txt.RenderTransform = transformGroup;


                // The letters are children of c, so they turn with the rotation started in
                // InitCircularText.
                c.Children.Add(txt);



                writerPosition++;

            }

            counter++;
            if (counter > 4)
            {
                counter = 0;
            }
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Drawing waits for Loaded, after the constructor has assigned c.
            this.Draw();
        }



        #endregion


        #region The 3D Interaction
        /// <summary>
        /// Resets the double-click timer and starts an endless bob that moves c3DInteraction from Y
        /// = -3 to Y = 3 in one second and back.
        /// </summary>
        private void Init3DInteraction()
        {
            
           

            FirstClickTime = DateTime.Now.Ticks;

            Storyboard sb = new Storyboard();

            DoubleAnimation da = new DoubleAnimation();
            da.From = -3;
            da.To = 3;
            da.Duration = new Duration(TimeSpan.FromMilliseconds(1000));
            da.AutoReverse = true;
            da.RepeatBehavior = RepeatBehavior.Forever;


            // The new TranslateTransform replaces any existing RenderTransform and is the object
            // the animation targets.
            c3DInteraction.RenderTransform = new TranslateTransform();

            Storyboard.SetTarget(da, c3DInteraction.RenderTransform);
            Storyboard.SetTargetProperty(da, new PropertyPath("Y"));

            sb.Children.Add(da);

            sb.Begin();




        }

        private void OuterCircleOverlay_MouseLeftButtonDown(object sender, MouseButtonEventArgs args)
        {
            if (args.OriginalSource == null)
                return;

            

            Point pos = args.GetPosition(c3DInteraction);

            // The scalars map the click to -1..1 from the centre: Y is -1 at the top edge and +1
            // at the bottom, X is +1 at the left edge and -1 at the right. Example: on a
            // 200-pixel-wide panel, a click at x = 50 gives (100 − 50) / 100 = 0.5.
            double directionalScalarY = (pos.Y - c3DInteraction.RenderSize.Height / 2) / (c3DInteraction.RenderSize.Height / 2);

            // handle X
            double directionalScalarX = (c3DInteraction.RenderSize.Width / 2 - pos.X) / (c3DInteraction.RenderSize.Width / 2);

            // all clicks to the sides should evaluate to a tilt along the Y (the desired)
            // when clicking down
            if (directionalScalarY < -0.9)
            {
                // easter egg if done fast
                DateTime currentTime = DateTime.Now;

                // A tick is 100 ns, so 25 × 100000 ticks is 0.25 seconds: two clicks in the top 5
                // percent of the panel within a quarter second start the flip.
                if (currentTime.Ticks - FirstClickTime < 25 * 100000)
                {
                    FlipFrame(directionalScalarX);

                }

                // Updated after every top-edge click, flipped or not, so each one starts a new
                // window.
                FirstClickTime = DateTime.Now.Ticks;
            }
            else
            {
                

                // actual work

                Storyboard sb = new Storyboard();

                // Horizontal position drives RotationY and vertical position drives RotationX.
                // Each is a damped wobble of up to 35 degrees times its scalar, settling near 5
                // degrees.
                DoubleAnimationUsingKeyFrames animation = BuildKeyFrames(1d, 80d, 1d, 35d, directionalScalarX, 5d);

                Storyboard.SetTarget(animation, c3DInteraction.Projection);
                Storyboard.SetTargetProperty(animation, new PropertyPath("RotationY"));

                sb.Children.Add(animation);

                animation = BuildKeyFrames(1d, 80d, 1d, 35d, directionalScalarY, 5d);

                Storyboard.SetTarget(animation, c3DInteraction.Projection);
                Storyboard.SetTargetProperty(animation, new PropertyPath("RotationX"));

                sb.Children.Add(animation);

                sb.Begin();

            } 

        }

        /// <summary>
        /// Spins the panel about X from -5 to -355 degrees in 550 ms with sine easing, while
        /// RotationY gets the same damped wobble as a normal click from the horizontal position.
        /// </summary>
        public void FlipFrame(double DirectionalScalarX)
        {
            Storyboard sb = new Storyboard();

            DoubleAnimation da = new DoubleAnimation();
            da.From = -5;
            da.To = 355 * -1;
            da.Duration = new Duration(TimeSpan.FromMilliseconds(550));
            da.EasingFunction = new SineEase() { EasingMode = EasingMode.EaseInOut };

            Storyboard.SetTarget(da, c3DInteraction.Projection);
            Storyboard.SetTargetProperty(da, new PropertyPath("RotationX"));

            DoubleAnimationUsingKeyFrames animation = BuildKeyFrames(1d, 80d, 1d, 35d, DirectionalScalarX, 5d);

            Storyboard.SetTarget(animation, c3DInteraction.Projection);
            Storyboard.SetTargetProperty(animation, new PropertyPath("RotationY"));

            sb.Children.Add(da);
            sb.Children.Add(animation);

            sb.Begin();
        }

        /// <summary>
        /// Samples a damped spring, value(t) = offset + F·e^(−ζωt)·sin(ωd·t), into linear keyframes
        /// every 75 ms; t starts at 0, so the first frame equals offset.
        /// </summary>
        private DoubleAnimationUsingKeyFrames BuildKeyFrames(double Mass, double SpringConstant, double Dampening, double ForceMultiplier, double DirectionalScalar, double offset)
        {
            
            int increment = 75;

            int simulationDuration = 10000; // 10 seconds


            
            // With mass 1, spring 80 and dampening 1: ζ = 1/(2√80) ≈ 0.056, ω = √80 ≈ 8.94 rad/s
            // and ωd ≈ 8.93 rad/s, so the envelope decays as e^(−0.5t). ζ must stay below 1, or
            // the square root of a negative number makes ωd NaN.
            double dampeningRatio = Dampening / (2 * Math.Sqrt(SpringConstant * Mass));
            double naturalFrequency = Math.Sqrt(SpringConstant / Mass);
            double dampedNaturalFrequency = naturalFrequency * Math.Sqrt(1 - Math.Pow(dampeningRatio, 2));

            double ForceScaled = DirectionalScalar*ForceMultiplier;

            DoubleAnimationUsingKeyFrames animation = new DoubleAnimationUsingKeyFrames();
           

            // Integer division gives 10000 / 75 = 133 frames, the last at 9900 ms. There the
            // envelope is about e^(−4.95) ≈ 0.007, so the value is within about 0.25 degrees of
            // offset.
            for (int i = 0; i < simulationDuration / increment; i++)
            {
                double time = i * increment;

                LinearDoubleKeyFrame kf = new LinearDoubleKeyFrame();
                kf.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(time));

                // Dividing by 1000 turns milliseconds into seconds to match rad/s. Example: i = 2
                // (t = 0.15 s) with scalar 0.5 gives 5 + 17.5 × 0.928 × sin(1.34) ≈ 5 + 17.5 ×
                // 0.928 × 0.974 ≈ 20.8.
                kf.Value = offset + ForceScaled * Math.Exp(-1 * dampeningRatio * naturalFrequency * increment * i / 1000) * Math.Sin(dampedNaturalFrequency * i * increment / 1000);

                
                animation.KeyFrames.Add(kf);
               
            }

            return animation;

        }

        private void OuterCircleOverlay_MouseMove(object sender, MouseEventArgs args)
        {
            Point tiltMoveOffset = new Point();

            // Pointer position as fractions of the panel's width and height, 0 at the left or top
            // edge and 1 at the right or bottom.
            tiltMoveOffset.X = args.GetPosition(c3DInteraction).X / c3DInteraction.RenderSize.Width;
            tiltMoveOffset.Y = args.GetPosition(c3DInteraction).Y / c3DInteraction.RenderSize.Height;
        }
        #endregion
    }
}
