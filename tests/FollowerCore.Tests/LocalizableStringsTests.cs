/*
 * Checks that one LocalizableStrings instance answers each read from the current language and OEM
 * switches, and restores those shared statics afterwards.
 */
using SmartAudio.Localization;
using Xunit;

namespace FollowerCore.Tests
{
    public class LocalizableStringsTests
    {
        [Fact]
        public void StringsFollowLanguageAndOemSwitches()
        {
            LocalizableStrings strings = LocalizableStrings.NamedStrings;
            string language = SetLocalization.mappedLanguageName;
            try
            {
                // Read before the language is set, so OK is expected under any UI culture.
                Assert.Equal("OK", strings.OkString);

                SetLocalization.mappedLanguageName = "en-us";
                Assert.Equal(new[] { "Attach", "Hide", "Change Sound Mode" }, new[] { strings.Attach, strings.Hide, strings.SA_ChangeSoundMode });
                Assert.Equal("Changing input processing is only allowed for internal microphones", strings.SA_ExternalMicSsp);

                SetLocalization.mappedLanguageName = "zh-tw";
                Assert.Equal(new[] { "附加", "隱藏", "更改聲音模式" }, new[] { strings.Attach, strings.Hide, strings.SA_ChangeSoundMode });

                SetLocalization.mappedLanguageName = "zh-cn";
                Assert.Equal(new[] { "附加", "隐藏", "更改声音模式" }, new[] { strings.Attach, strings.Hide, strings.SA_ChangeSoundMode });
                // zh-cn has no text for this string and yields an empty one.
                Assert.Equal("", strings.SA_ExternalMicSsp);

                Assert.Equal("Only My Voice", strings.SA_OnlyMyVoice);
                Assert.Equal("Noise Cancellation", strings.SA_SpeakerNoiseCancellation);
                // The language is still zh-cn, yet both strings are English, and the Evritra
                // switch replaces them.
                SetLocalization.IsEvritra = true;
                Assert.Equal("Private Angle", strings.SA_OnlyMyVoice);
                Assert.Equal("Noise Reduction", strings.SA_SpeakerNoiseCancellation);

                Assert.Equal("Voice Recognition", strings.VoiceRecog);
                // IsEvritra stays set here, so the Torritix value is checked with both switches
                // on.
                SetLocalization.IsTorritix = true;
                Assert.Equal("Voice", strings.VoiceRecog);
            }
            finally
            {
                // Restored because these statics are shared by every test in the process.
                SetLocalization.mappedLanguageName = language;
                SetLocalization.IsEvritra = false;
                SetLocalization.IsTorritix = false;
            }
        }
    }
}
