namespace Torritix.ClientSystemUpdate.Logging {
    /// <summary>Describes level at which things should be logged</summary>
    public enum LogLevel {
        /// <summary>
        /// Debug entries are written only in the Clone debug mode.
        /// </summary>
        Normal,
        Debug,
        Diagnostic
    }
}
