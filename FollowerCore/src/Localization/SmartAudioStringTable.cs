using System.Collections.Generic;

namespace SmartAudio.Localization
{
    /// <summary>
    /// Base class of the string tables that give the UI its localized strings
    /// </summary>
    public class SmartAudioStringTable
    {
        #region Variables

        /// <summary>
        /// The registered string tables
        /// </summary>
        private static readonly List<SmartAudioStringTable> _stringTables = new List<SmartAudioStringTable>();

        #endregion

        #region Methods

        /// <summary>
        /// Registers a string table
        /// </summary>
        public static void RegisterStringTable(SmartAudioStringTable table)
        {
            // The lock is needed because static constructors of different string tables can run on
            // different threads.
            lock (_stringTables)
            {
                _stringTables.Add(table);
            }
        }

        #endregion
    }
}
