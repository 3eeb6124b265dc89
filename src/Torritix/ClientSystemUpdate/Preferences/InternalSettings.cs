using System.IO;

namespace Torritix.ClientSystemUpdate.Preferences {
    /// <summary>
    /// Settings of the client itself, read by the logging classes.
    /// </summary>
    public class InternalSettings {
        static readonly InternalSettings _default = new InternalSettings();
        string _logFileName = "clientSystemLog.xml";
        int _logMaxSize = 5;
        int _logPreserveEntries = 100;
        string _logVersion = "1.0";
        string _logAppName = "ClientSystemUpdate";
        string _appDisplayProductVersion = "1.0";
        DebugModes _debugMode = DebugModes.Default;
        string _tempDataDirectory = Path.GetTempPath();

        /// <summary>The settings in use</summary>
        public static InternalSettings Default {
            get { return _default; }
        }

        /// <summary>Gets/Sets the name of the log file in UserSettings.LoggingPath</summary>
        public string LogFileName {
            get { return _logFileName; }
            set { _logFileName = value; }
        }

        /// <summary>Gets/Sets the largest size of the log in megabytes; 0 is unlimited</summary>
        public int LogMaxSize {
            get { return _logMaxSize; }
            set { _logMaxSize = value; }
        }

        /// <summary>Gets/Sets how many of the newest entries a log over LogMaxSize keeps</summary>
        public int LogPreserveEntries {
            get { return _logPreserveEntries; }
            set { _logPreserveEntries = value; }
        }

        /// <summary>Gets/Sets the log format version written in the log header</summary>
        public string LogVersion {
            get { return _logVersion; }
            set { _logVersion = value; }
        }

        /// <summary>Gets/Sets the application name written in the log header</summary>
        public string LogAppName {
            get { return _logAppName; }
            set { _logAppName = value; }
        }

        /// <summary>Gets/Sets the application version written in the log header</summary>
        public string AppDisplayProductVersion {
            get { return _appDisplayProductVersion; }
            set { _appDisplayProductVersion = value; }
        }

        /// <summary>Gets/Sets the debug mode</summary>
        public DebugModes DebugMode {
            get { return _debugMode; }
            set { _debugMode = value; }
        }

        /// <summary>Gets/Sets the folder for temporary files</summary>
        public string TempDataDirectory {
            get { return _tempDataDirectory; }
            set { _tempDataDirectory = value; }
        }
    }
}
