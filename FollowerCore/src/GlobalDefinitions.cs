namespace FollowerCore
{
    /// <summary>
    /// Values that Follower and the audio service exchange through the registry.
    /// Bit 30 of a status value is kept free: readers mask it off.
    /// </summary>
    public class GlobalDefinitions
    {
        #region Registry

        /// <summary>
        /// HKLM key that holds ModeStatus, SspStatus, IbnrStatus, MicStatus and UtilStatus
        /// </summary>
        public const string AppSyncKey = @"SOFTWARE\Callario\Flow\AppSync";

        #endregion

        #region Enumerations

        /// <summary>
        /// Sound modes (ModeStatus)
        /// </summary>
        public enum OutputModeValues
        {
            /// <summary>
            /// The audio service reads these numbers from ModeStatus in the registry, so
            /// renumbering a member breaks the exchange with it.
            /// </summary>
            Movie = 0,
            Music = 1,
            Voice = 2,
        }

        /// <summary>
        /// Voice pickup modes (SspStatus)
        /// </summary>
        public enum SspValues
        {
            /// <summary>
            /// These values are stored as SspStatus. When AppSettings.IsSlice is set, "Only My
            /// Voice" bypasses voice pickup, which is SSP_BYPASS here.
            /// </summary>
            SSP_BYPASS = 0,
            SSP_ON = 1,
            SSP_MULTI_ON = 2,
        }

        /// <summary>
        /// Noise reduction requests; IBNR_ON and IBNR_ALWAYS_FLAG are the bits of IbnrStatus
        /// </summary>
        public enum IbnrValues
        {
            /// <summary>
            /// Only IBNR_ON (1) and IBNR_ALWAYS_FLAG (4) are bits of IbnrStatus, so 5 means both
            /// are set. 2 and 3 are requests and are not OR-ed into the status.
            /// </summary>
            IBNR_OFF = 0,
            IBNR_ON = 1,
            IBNR_ALWAYS_ON = 2,
            IBNR_ALWAYS_OFF = 3,
            IBNR_ALWAYS_FLAG = 4,
        }

        /// <summary>
        /// Microphone in use (MicStatus)
        /// </summary>
        public enum MicValues
        {
            /// <summary>
            /// These are the MicStatus values, exchanged as numbers with the audio service.
            /// </summary>
            Auto = 0,
            External = 1,
        }

        /// <summary>
        /// Requests to the audio service (UtilStatus)
        /// </summary>
        public enum Util
        {
            /// <summary>
            /// Writing this value to UtilStatus asks the audio service to stop switching.
            /// </summary>
            UtilStopSwitch = 1,
        }

        /// <summary>
        /// Kind of application that Follower follows
        /// </summary>
        public enum AppTypes
        {
            Player = 0,
            Communication = 1,
        }

        #endregion
    }
}
