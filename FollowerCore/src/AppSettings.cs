namespace FollowerCore
{
    /// <summary>
    /// Settings of the running application
    /// </summary>
    public class AppSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this is a Slice system, where "Only My Voice" bypasses voice pickup
        /// </summary>
        public static bool IsSlice { get; set; }

        #endregion
    }
}
