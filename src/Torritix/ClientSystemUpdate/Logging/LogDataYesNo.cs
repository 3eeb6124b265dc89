/*
 * Yes and No string constants, each value equal to its name.
 */
namespace Torritix.ClientSystemUpdate.Logging {
    public static class LogDataYesNo
    {
        public const string No = "No";
        public const string Yes = "Yes";
    }
}
