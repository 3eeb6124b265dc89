using System;
using System.IO;

namespace Torritix.ClientSystemUpdate.Preferences {
    /// <summary>
    /// Settings the user or the calling application chooses.
    /// </summary>
    public class UserSettings {
        static readonly UserSettings _default = new UserSettings();
        string _loggingPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ClientSystemUpdate");

        /// <summary>The settings in use</summary>
        public static UserSettings Default {
            get { return _default; }
        }

        /// <summary>Gets/Sets the folder that holds the log</summary>
        public string LoggingPath {
            get { return _loggingPath; }
            set { _loggingPath = value; }
        }
    }
}
