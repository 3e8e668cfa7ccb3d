/*
 * Shows and changes the audio output mode with three radio buttons. The constructor reads the
 * stored mode from the registry sync key and checks the matching button. Each click hands the
 * chosen mode to SkinClass.SetOutputMode, and the checked state is not written back here.
 */
using System.Windows;
using System.Windows.Controls;
using FollowerCore;
using FollowerCore.Utilities;
using Microsoft.Win32;

namespace FollowerSkin.Templates
{
    /// <summary>
    /// Interaction logic for AudioModeControl.xaml
    /// </summary>
    public partial class AudioModeControl : UserControl
    {
        /// <summary>
        /// Disables the sound mode choices while the mode is automatic
        /// </summary>
        public void SetAutoMode(bool mode)
        {
            // True locks the whole group so no mode can be picked by hand.
            stackModes.IsEnabled = !mode;
        }

        public AudioModeControl()
        {
            InitializeComponent();
            SetControlMode();
        }

        /// <summary>
        /// Checks the current sound mode
        /// </summary>
        public void SetControlMode()
        {
            int mode = -1;
            RegistryUtils.ReadInt32(RegistryHive.LocalMachine, GlobalDefinitions.AppSyncKey, "ModeStatus", ref mode);
            // Clears bit 30 before comparing, so a stored 0x40000002 is read as 2; a value
            // matching none of the three cases leaves every button as it was.
            mode &= ~(1 << 30);
            switch ((GlobalDefinitions.OutputModeValues)mode)
            {
                case GlobalDefinitions.OutputModeValues.Movie:
                    radioMovie.IsChecked = true;
                    break;
                case GlobalDefinitions.OutputModeValues.Music:
                    radioMusic.IsChecked = true;
                    break;
                case GlobalDefinitions.OutputModeValues.Voice:
                    radioVoice.IsChecked = true;
                    break;
            }
        }

        private void radioMovie_Click(object sender, RoutedEventArgs e)
        {
            SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Movie);
        }

        private void radioMusic_Click(object sender, RoutedEventArgs e)
        {
            SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Music);
        }

        private void radioVoice_Click(object sender, RoutedEventArgs e)
        {
            SkinClass.SetOutputMode(GlobalDefinitions.OutputModeValues.Voice);
        }

    }
}
