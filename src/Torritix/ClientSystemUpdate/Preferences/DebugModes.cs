namespace Torritix.ClientSystemUpdate.Preferences {
    /// <summary>
    /// Debug modes of the client; Debug log entries are written only in Clone.
    /// </summary>
    public enum DebugModes {
        /// <summary>
        /// Default is the first member, value zero.
        /// </summary>
        Default,
        Clone
    }
}
