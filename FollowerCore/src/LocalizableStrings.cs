using System;
using System.Linq;
using SmartAudio.Localization;
using SmartAudio.Localization.Properties;

namespace FollowerCore
{
    /// <summary>
    /// Registers one shared instance; the UI reads every string through NamedStrings.
    /// </summary>
    public class LocalizableStrings : SmartAudioStringTable
    {
        /// <summary>
        /// Gets or sets the NamedStrings.
        /// </summary>
        public static LocalizableStrings NamedStrings { get; set; }

        /// <summary>
        /// This runs once, before the first use of any static member of this class.
        /// </summary>
        static LocalizableStrings()
        {
            NamedStrings = new LocalizableStrings();
            // NamedStrings is assigned first, so the table that gets registered is the same
            // instance that callers read.
            LocalizableStrings.RegisterStringTable(NamedStrings);
        }

        #region Special hack for Chinese string selection

        /// <summary>
        /// Gets a value indicating whether the target locale is English.
        /// </summary>
        public static bool IsEnglish { get { return SetLocalization.mappedLanguageName.StartsWith("en-"); } }

        /// <summary>
        /// Gets a value indicating whether the target locale is Chinese.
        /// </summary>
        public static bool IsChinese { get { return SetLocalization.mappedLanguageName.StartsWith("zh-"); } }

        /// <summary>
        /// mappedLanguageName is lower-case, so these prefixes must be too. "zh-tw", "zh-hk",
        /// "zh-mo" and "zh-hant-..." count as Traditional.
        /// </summary>
        private bool IsChineseTraditional { get { return (SetLocalization.mappedLanguageName.StartsWith("zh-hant") || SetLocalization.mappedLanguageName.StartsWith("zh-mo") || SetLocalization.mappedLanguageName.StartsWith("zh-hk") || SetLocalization.mappedLanguageName.StartsWith("zh-tw")); } }
        /// <summary>
        /// Any other "zh-" name is Simplified, e.g. "zh-cn" or "zh-hans".
        /// </summary>
        private bool IsChineseSimplified { get { return (SetLocalization.mappedLanguageName.StartsWith("zh-") && !IsChineseTraditional); } }
        #endregion

        #region Platform Independent Strings

        // OK
        public string OkString
        {
            get { return Resources.SA_OK; }
        }

        // Cancel
        public string CancelString
        {
            get { return Resources.SA_CANCEL; }
        }

        // Close
        public string CloseString
        {
            get { return Resources.SA_XAML_Close; }
        }

        // Minimize
        public string MinimizeString
        {
            get { return Resources.SA_XAML_Minimize; }
        }

        // Sound Mode OFF
        public string Off
        {
            // Off and On are returned with one leading space in front of the resource text, unlike
            // the other strings here.
            get { return " " + Resources.WAVES_GENERAL_OFF; }
        }

        // Sound Mode ON
        public string On
        {
            get { return " " + Resources.WAVES_GENERAL_ON; }
        }

        #endregion

        #region Follower Strings

        // Bypass (as a sound mode)
        public string Bypass
        {
            get { return Resources.BypassString; }
        }

        // Music (as a sound mode)
        public string Music
        {
            get { return Resources.MusicString; }
        }

        // Voice (as a sound mode)
        public string Voice
        {
            get { return Resources.VoiceString; }
        }

        // Movie (as a sound mode)
        public string Movie
        {
            get { return Resources.WAVES_MAIN_PRESET_2; }
        }

        // Game (as a sound mode)
        public string Game
        {
            get { return Resources.SA_Game; }
        }

        // Bypass description
        public string BypassDesc
        {
            get { return Resources.BypassDescString; }
        }

        // VoIP (as a sound mode)
        public string VoIPString
        {
            get { return Resources.VoipString; }
        }

        // OnlyMyVoice
        // E.g: Waves Tune Preset
        //      Only My Voice
        public string SA_MyVoice
        {
            get { return Resources.CNXT_SSP_ONLY_MY_VOICE; }
        }

        // OnlyMyVoice
        public string SA_OnlyMyVoice
        {
            get
            {
                // IsEvritra defaults to false, so the plain "Only My Voice" text is used unless
                // that switch is set.
                if (!SetLocalization.IsEvritra)
                {
                    return Resources.CNXT_SSP_ONLY_MY_VOICE;
                }
                else
                {
                    return Resources.SA_PRIVATE_ANGLE;
                }
            }
        }

        // MultiAngle
        public string MultiAngle
        {
            get { return Resources.CNXT_SSP_MULTI_ANGLE_MODE; }
        }

        // Voice (as an audio effect)
        public string SA_ASR
        {
            get { return Resources.ASR; }
        }

        // Multiple Voices (as an audio effect)
        public string SA_MultipleVoices
        {
            get { return Resources.WAVES_MVP_Conference; }
        }

        // Voice Recognition (as an audio effect, ASR text for Torritix)
        public string VoiceRecog
        {
            get
            {
                // When IsTorritix is set, the ASR resource replaces the Voice Recognition text.
                if (!SetLocalization.IsTorritix)
                {
                    return Resources.SA_VOICE_RECOGNITION;
                }
                else
                {
                    return Resources.ASR;
                }
            }
        }

        // In the first sentence of Input Description, "Input" is the name of the driver
        // In the second sentence of Input Description, "Input" is the name of the setting in Sound
        public string InputDesc
        {
            get { return Resources.InputDescString; }
        }

        // Automatic (as one of the choices for the setting "Input" in Sound)
        public string Automatic
        {
            get { return Resources.AutomaticString; }
        }

        // Automatic (one of the choices for the setting "Input" in Sound)
        public string SA_Auto
        {
            get { return Resources.Auto; }
        }

        // Attach
        public string Attach
        {
            // This text is held here rather than in Resources. Every language other than Chinese
            // gets the English word.
            get
            {
                if (this.IsChineseTraditional)
                {
                    return "附加";
                }
                else if (this.IsChineseSimplified)
                {
                    return "附加";
                }
                else
                {
                    return "Attach";
                }
            }
        }

        // Detach (the meaning of attach is different from the one in speaker Center)
        public string Detach
        {
            // Only Chinese has its own text here; all other languages fall back to English.
            get
            {
                if (this.IsChineseTraditional)
                {
                    return "分離";
                }
                else if (this.IsChineseSimplified)
                {
                    return "分离";
                }
                else
                {
                    return "Detach";
                }
            }
        }

        // Hide
        public string Hide
        {
            get
            {
                if (this.IsChineseTraditional)
                {
                    return "隱藏";
                }
                else if (this.IsChineseSimplified)
                {
                    return "隐藏";
                }
                else
                {
                    return "Hide";
                }
            }
        }

        // IbnrAllCalls
        public string IbnrAllCalls
        {
            get { return Resources.IbnrAllCallsString; }
        }

        // Error occured.
        public string ErrorOccured
        {
            get { return Resources.ErrorOccuredString; }
        }

        // A string used with a balloon tip
        public string SA_FollowerMessage
        {
            get { return Resources.FollowerMessage; }
        }

        // A strings that shows in a Multi-Angle Menu as there is only one microphone available
        public string SA_DirectlyInFront
        {
            get { return Resources.DirectlyInFront; }
        }

        // A strings that shows in a Multi-Angle Menu as there are more than one microphone available
        public string SA_AllAroundPC
        {
            get { return Resources.AllAroundPC; }
        }

        // A strings that shows in a Multi-Angle Menu as there are more than one microphone available
        public string SA_MicPickUp
        {
            get { return Resources.MicPickUp; }
        }
        #endregion

        public string AudioControls
        {
            get { return Resources.SA_Title_AudioControls; }
        }

        // &Advanced
        public string Advanced
        {
            get { return Resources.AdvancedString; }
        }

        // &AutoStart
        public string AutoStart
        {
            get { return Resources.AutoStartString; }
        }

        // Auto Conference
        public string AutoConference
        {
            get { return Resources.AutoConferenceString; }
        }

        // &Attach to Skype
        public string AttachToSkype
        {
            get { return Resources.AttachToSkypeString; }
        }

        // Mute Mic
        public string MuteMic
        {
            get { return Resources.MuteMicString; }
        }

        // Unmute Mic
        public string UnmuteMic
        {
            get { return Resources.UnmuteMicString; }
        }

        // Always enable IBNR
        public string AlwaysEnableIbnr
        {
            get { return Resources.AlwaysEnableIbnrString; }
        }

        // Always disable IBNR
        public string AlwaysDisableIbnr
        {
            get { return Resources.AlwaysDisableIbnrString; }
        }

        // This Call - Enable IBNR
        public string ThisCallIbnrEnable
        {
            get { return Resources.ThisCallIbnrEnableString; }
        }

        // This Call - Disable IBNR
        public string ThisCallIbnrDisable
        {
            get { return Resources.ThisCallIbnrDisableString; }
        }

        // You can't do that when SSP or NC is enabled for an external microphone
        public string SA_ExternalMicSsp
        {
            get
            {
                // The first two letters of the culture name are used, e.g. "en-gb" gives "en".
                // Every language other than English gets an empty string.
                string languageCode = SetLocalization.mappedLanguageName.Substring(0, 2);
                if (languageCode == "en")
                {
                    return "Changing input processing is only allowed for internal microphones";
                }
                else
                {
                    return "";
                }
            }
        }

        // Noise Cancellation
        public string SA_MicNoiseCancellation
        {
            get { return Resources.MicNoiseCancellation; }
        }

        // Noise Cancellation
        public string SA_SpeakerNoiseCancellation
        {
            get
            {
                if (!SetLocalization.IsEvritra)
                {
                    return Resources.SpeakerNoiseCancellation;
                }
                else
                {
                    return Resources.SpeakerNoiseReduction;
                }
            }
        }

        // Change Sound Mode
        public string SA_ChangeSoundMode
        {
            // Like Attach, this string is kept in code, with English for every non-Chinese locale.
            get
            {
                if (this.IsChineseTraditional)
                {
                    return "更改聲音模式";
                }
                else if (this.IsChineseSimplified)
                {
                    return "更改声音模式";
                }
                else
                {
                    return "Change Sound Mode";
                }
            }
        }

        // E&xit
        public string Exit
        {
            get
            {
                return Resources.ExitString;
            }
        }
    }
}
