/*
 * Shows and changes the voice pickup (SSP) choice and shows a howling warning. SetControlSsp sets
 * the choices from the SSP status in the registry sync key, and MicPlugStatusChanged calls it
 * first and then lays the microphone rule on top. UpdateForHowling reveals the warning columns,
 * pins the button's tooltip open and starts a timer. The timer's callback swaps the speaker image
 * on the UI thread until it stops itself. btHowl_Click writes a stop value and hides the columns.
 */
using System;
using FollowerCore;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using FollowerCore.Utilities;
using Microsoft.Win32;
using FollowerSkin;

namespace FollowerSkin.Templates
{
    /// <summary>
    /// Interaction logic for AudioSspControl.xaml
    /// </summary>
    public partial class AudioSspControl : UserControl
    {
        /// <summary>
        /// Created in UpdateForHowling; OnCallBack parks it with Change(-1, -1) when counter
        /// reaches 40.
        /// </summary>
        private Timer timer;//定义定时器变量
        private int counter = 0;//定时器计数用
        private ToolTip castToolTip;

        public AudioSspControl()
        {
            InitializeComponent();
            SetControlSsp();
            int mic = 0;
            // Only the External value triggers the mic override here; any other value, including
            // the initial 0 if the read leaves it in place, keeps what SetControlSsp set.
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "MicStatus", ref mic);
            if (mic == (int)GlobalDefinitions.MicValues.External)
            {
                MicPlugStatusChanged((GlobalDefinitions.MicValues)mic);
            }
        }

        public void SetControlSsp()
        {
            int sspStatus = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "SspStatus", ref sspStatus);
            sspStatus = sspStatus & ~(1 << 30);
            // Both groups are re-enabled before the switch so that a bypass state from an earlier
            // call does not stay disabled once the stored value changes.
            stackMyVoice.IsEnabled = true;
            stackMultiple.IsEnabled = true;
            switch ((GlobalDefinitions.SspValues)sspStatus)
            {
                case GlobalDefinitions.SspValues.SSP_BYPASS:
                    stackMyVoice.IsEnabled = false;
                    stackMultiple.IsEnabled = false;

                    radioMyVoice.ToolTip = LocalizableStrings.NamedStrings.BypassDesc;
                    radioMultiple.ToolTip = LocalizableStrings.NamedStrings.BypassDesc;

                    imgMultiple.ToolTip = LocalizableStrings.NamedStrings.BypassDesc;
                    imgMyVoice.ToolTip = LocalizableStrings.NamedStrings.BypassDesc;
                    break;
                case GlobalDefinitions.SspValues.SSP_MULTI_ON:
                    radioMultiple.IsChecked = true;

                    radioMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_DirectlyInFront;
                    radioMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_AllAroundPC;
                    imgMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_DirectlyInFront;
                    imgMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_AllAroundPC;
                    break;
                case GlobalDefinitions.SspValues.SSP_ON:
                // SSP_ON and any value not listed above land here and check the MyVoice button.
                default:
                    radioMyVoice.IsChecked = true;

                    radioMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_DirectlyInFront;
                    radioMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_AllAroundPC;
                    imgMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_DirectlyInFront;
                    imgMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_AllAroundPC;
                    break;
            }
        }

        public void MicPlugStatusChanged(GlobalDefinitions.MicValues mic)
        {
            SetControlSsp();
            // Because this runs after SetControlSsp, Auto re-enables both groups and restores the
            // normal tooltips even when the stored SSP value was bypass.
            if (mic == GlobalDefinitions.MicValues.Auto)
            {
                stackMyVoice.IsEnabled = true;
                stackMultiple.IsEnabled = true;

                radioMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_DirectlyInFront;
                imgMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_DirectlyInFront;
                radioMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_AllAroundPC;
                imgMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_AllAroundPC;
                return;
            }
            else
            {
                // Any other mic value locks the choice to MyVoice and puts the external-mic
                // tooltip on all four elements.
                stackMyVoice.IsEnabled = false;
                stackMultiple.IsEnabled = false;
                radioMyVoice.IsChecked = true;
                radioMultiple.IsChecked = false;

                radioMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_ExternalMicSsp;
                imgMyVoice.ToolTip = LocalizableStrings.NamedStrings.SA_ExternalMicSsp;
                radioMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_ExternalMicSsp;
                imgMultiple.ToolTip = LocalizableStrings.NamedStrings.SA_ExternalMicSsp;
            }
        }

        private void radioMyVoice_Click(object sender, RoutedEventArgs e)
        {
            // With AppSettings.IsSlice set, picking MyVoice sends bypass instead of SSP_ON.
            SkinClass.SetSspMode(AppSettings.IsSlice ? GlobalDefinitions.SspValues.SSP_BYPASS : GlobalDefinitions.SspValues.SSP_ON);
        }

        private void radioMultiple_Click(object sender, RoutedEventArgs e)
        {
            SkinClass.SetSspMode(GlobalDefinitions.SspValues.SSP_MULTI_ON);
        }

        public void UpdateForHowling()
        {
            // Width 80 makes the two howl columns visible; btHowl_Click sets them back to 0.
            this.colHowl1.Width = new GridLength(80);
            this.colHowl2.Width = new GridLength(80);
            var tipStyle = this.btHowl.FindResource("TooltipStyle") as Style;
            // The cast needs btHowl.ToolTip to hold a ToolTip object, which is kept so the
            // callback can close it.
            castToolTip = (ToolTip)this.btHowl.ToolTip;
            castToolTip.Style = tipStyle;
            castToolTip.PlacementTarget = btHowl;
            castToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
            castToolTip.StaysOpen = true;
            castToolTip.IsOpen = true;
            // Due time 0 and period 500 fire the first tick at once and then every 500 ms on a
            // thread-pool thread.
            this.timer = new Timer(new TimerCallback(OnCallBack), null, 0, 500);
        }


        /// <summary>
        /// The timer runs off the UI thread, so the work is sent through the application dispatcher
        /// at idle priority; any exception inside is swallowed.
        /// </summary>
        private void OnCallBack(object state)
        {
            //定时器触发后要执行的内容
            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(delegate
            {
                try
                {
                    counter++;
                    // Tick 40 comes about 19.5 s after start (first tick at 0, then 39 more at 500
                    // ms); it closes the tip and disables the timer, and the image still swaps
                    // once more below.
                    if (counter == 40)
                    {
                        if (castToolTip != null)
                        {
                            castToolTip.IsOpen = false;
                        }
                        this.timer.Change(-1, -1);
                    }

                    // counter is never reset. Even counts show SpeakerNoise and odd counts show
                    // SpeakerNoise2, so the image alternates every tick.
                    if (counter % 2 == 0)
                    {
                        imgHowl.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/SpeakerNoise.png", UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        imgHowl.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/FollowerSkin;component/Resources/SpeakerNoise2.png", UriKind.RelativeOrAbsolute));
                    }
                }
                catch (Exception)
                {
                }
            }));
        }

        private void btHowl_Click(object sender, RoutedEventArgs e)
        {
            // Writes the stop value to the registry sync key, then collapses both howl columns.
            RegistryUtils.WriteInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "UtilStatus", (int)GlobalDefinitions.Util.UtilStopSwitch);
            this.colHowl1.Width = new GridLength(0);
            this.colHowl2.Width = new GridLength(0);
        }
    }
}
