namespace FollowerCore
{
    /// <summary>
    /// Plain mutable holder with no checks. Every property can be reassigned after construction, so
    /// anyone holding the same instance sees the change.
    /// </summary>
    public class LocaleInfo
    {
        #region Variables
        /// <summary>
        /// Locale name
        /// </summary>
        private string _localeName = null;

        /// <summary>
        /// Mapped Locale name
        /// </summary>
        private string _mappedLocaleName = null;

        /// <summary>
        /// locale name (description)
        /// </summary>
        private string _description = null;

        /// <summary>
        /// locale translated name
        /// </summary>
        private string _translation = null;

        /// <summary>
        /// locale HelpFileName
        /// </summary>
        private string _helpFileName = null;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public LocaleInfo(string localeName, string mappedLocaleName, string description, string translation, string helpFileName)
        {
            // All five parameters are strings, and the mapped name comes before the description.
            // Callers who swap positional arguments still compile. No value is checked, so null or
            // empty strings are stored as given.
            _localeName = localeName;
            _description = description;
            _mappedLocaleName = mappedLocaleName;
            _translation = translation;
            _helpFileName = helpFileName;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the locale name (e.g. es-ES)
        /// </summary>
        public string LocaleName
        {
            get { return _localeName; }
            // No validation or normalisation, so any string, including null, replaces the current
            // name.
            set { _localeName = value; }
        }

        /// <summary>
        /// Gets or sets the Mapped locale name (e.g. es)
        /// </summary>
        public string MappedLocaleName
        {
            get { return _mappedLocaleName; }
            set { _mappedLocaleName = value; }
        }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets or sets the translation
        /// </summary>
        public string Translation
        {
            get { return _translation; }
            set { _translation = value; }
        }

        /// <summary>
        /// Gets or sets the HelpFileName
        /// </summary>
        public string HelpFileName
        {
            get { return _helpFileName; }
            set { _helpFileName = value; }
        }
        #endregion
    }
}
