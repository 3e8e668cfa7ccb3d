using System.Globalization;

namespace SmartAudio.Localization
{
    /// <summary>
    /// The language and OEM switches that select the localized strings
    /// </summary>
    public class SetLocalization
    {
        #region Variables

        /// <summary>
        /// Lower-case culture name of the UI language (e.g. en-us, zh-tw); English where the UI culture has no name
        /// </summary>
        public static string mappedLanguageName = (CultureInfo.CurrentUICulture.Name.Length > 0) ? CultureInfo.CurrentUICulture.Name.ToLowerInvariant() : "en-us";

        /// <summary>
        /// Evritra's strings are in use
        /// </summary>
        public static bool IsEvritra = false;

        /// <summary>
        /// Torritix's strings are in use
        /// </summary>
        public static bool IsTorritix = false;

        #endregion
    }
}
