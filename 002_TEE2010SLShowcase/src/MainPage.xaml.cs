/*
 * Switches the cover-flow page between manual and automatic modes. A mouse move records the time,
 * and a one-second timer compares that time with a ten-second idle limit and shows the current
 * mode. In automatic mode the timer also advances the selection every eight seconds, wrapping back
 * to the first item. Clicking the cover that is already selected opens its launch address in a new
 * browser window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TEE2010SLShowcase.ViewModel;


namespace TEE2010SLShowcase
{
    public partial class MainPage : UserControl
    {
        private enum RunningMode
        {
            Manual,
            Automatic
        }
        private RunningMode Mode = RunningMode.Manual;
        private const int SecondsToActivateAutomaticMode = 10;
        private const int SecondsToAdvanceToNextDemo = 8;

        public MainPage()
        {
            InitializeComponent();
            this.MouseMove += new MouseEventHandler(MainPage_MouseMove);
            dtCheckMode = new DispatcherTimer();
            dtCheckMode.Interval = new TimeSpan(0, 0, 1);
            dtCheckMode.Tick += new EventHandler(dtCheckMode_Tick);
            dtCheckMode.Start();
        }

        void MainPage_MouseMove(object sender, MouseEventArgs e)
        {
            LastCheckWithInteraction = DateTime.Now;

        }

        /// <summary>
        /// This holds DateTime.MinValue until the first mouse move, so the first tick finds the
        /// idle time far above ten seconds and enters automatic mode at once.
        /// </summary>
        DateTime LastCheckWithInteraction;
        DispatcherTimer dtCheckMode;
        DateTime DateTimeLastDemo;


        void dtCheckMode_Tick(object sender, EventArgs e)
        {
            //Are to see if mouse has not moved in X seconds
            if ((DateTime.Now - LastCheckWithInteraction).TotalSeconds >= SecondsToActivateAutomaticMode)
            {
                // The demo clock is reset only on the switch into automatic mode, so the first
                // advance comes eight seconds later, which is eighteen seconds after the last
                // mouse move.
                if (Mode != RunningMode.Automatic)
                {
                    Mode = RunningMode.Automatic;
                    DateTimeLastDemo = DateTime.Now;
                    ModeIndicator.Text = "Automatic";
                }
            }
            else
            {
                // Any mouse move within the last ten seconds returns to manual mode on the next
                // tick, which stops the advancing.
                Mode = RunningMode.Manual;
                ModeIndicator.Text = "Manual";
            }


            if (Mode == RunningMode.Automatic)
            {
                var Elapsed = (DateTime.Now - DateTimeLastDemo).TotalSeconds;
                if (Elapsed >= SecondsToAdvanceToNextDemo)
                {
                    //Change Item
                    var Index = FlowCover3D.SelectedIndex;
                    var Max = FlowCover3D.Items.Count();
                    var Next = Index + 1;
                    // The index wraps around: with 15 items at index 14, Next is 15 and becomes 0;
                    // with no selection (index -1), Next is 0.
                    if (Next >= Max) Next = 0;
                    FlowCover3D.SelectedIndex = Next;
                    DateTimeLastDemo = DateTime.Now;
                }
            }
        }







        private void InFlowContentControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {


        }

        private void InFlowContentControl_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {

        }

        private void InFlowContentControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            SLShowCaseData.Item Item = fe.DataContext as SLShowCaseData.Item;
            var Selected = FlowCover3D.SelectedItem as SLShowCaseData.Item;
            if (Selected != null)
            {
                // Items are matched by Name, not by reference, so only a click on the currently
                // selected cover launches its address.
                if (Item.Name == Selected.Name)
                {
                    HtmlPage.Window.Navigate(new Uri(Item.URIToLaunch), "_Blank");
                }
            }
        }


    }


}
