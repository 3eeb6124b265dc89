/*
 * String constants whose values, "Success" and "Failed", equal their names.
 */
namespace Torritix.ClientSystemUpdate.Logging {
    public static class LogDataStatus
    {
        public const string Success = "Success";
        public const string Failed = "Failed";
    }
}
