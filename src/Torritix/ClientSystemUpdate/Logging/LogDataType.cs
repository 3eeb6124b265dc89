/*
 * String constants for type labels; each value is spelled exactly like its constant's name, such
 * as Install.
 */
namespace Torritix.ClientSystemUpdate.Logging {
    public static class LogDataType
    {
        public const string Install = "Install";
        public const string Download = "Download";
        public const string Log = "Log";
        public const string Error = "Error";
        public const string Hidden = "Hidden";
    }
}
