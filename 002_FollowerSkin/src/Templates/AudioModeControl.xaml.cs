using System.Windows.Controls;
using Flow.Core;
using Flow.Core.Localization;

namespace FollowerSkin.Templates
{
    /// <summary>
    /// Interaction logic for AudioModeControl.xaml
    /// </summary>
    public partial class AudioModeControl : UserControl
    {
        public void SetAutoMode(bool mode)
        {
        }

        public AudioModeControl()
        {
        }

        public void SetControlMode()
        {
        }

    }
}
