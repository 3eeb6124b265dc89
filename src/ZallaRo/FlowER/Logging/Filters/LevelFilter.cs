using System;

using ZallaRo.FlowER.Logging.Config;
using ZallaRo.FlowER.Logging.LogEntries;

namespace ZallaRo.FlowER.Logging.Filters
{
    /// <summary>
    /// Level filter (which level of log to be filted).
    /// </summary>
    public class LevelFilter : ILogFilter
    {
        #region Constructors

        /// <summary>
        /// Constructor the LevelFilter instance.
        /// </summary>
        /// <param name="filterData">
        /// LevelFilterData instance.
        /// </param>
        public LevelFilter(LevelFilterData filterData)
        {
            if (filterData == null)
            {
                throw new ArgumentNullException("filterData");
            }

            // "Error;Info" splits into {"Error","Info"}. An empty Enable splits into {""}, which
            // passes only entries whose Level is empty.
            m_EnableList = filterData.Enable.Split(';');
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check whether the log should be delivered.
        /// </summary>
        /// <param name="log">
        /// A LogEntry object indicates the log to write.
        /// </param>
        /// <returns>
        /// Return true if the log should be processed.
        /// </returns>
        public bool Filter(LogEntry log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            foreach (string item in m_EnableList)
            {
                // The comparison ignores case but not spaces, so with "Error; Info" an entry at
                // level "Info" is dropped.
                if (string.Compare(item, log.Level, true) == 0)
                {
                    return true;
                }
            }

            return false;
        }


        #endregion

        #region Private Fileds
        string[] m_EnableList;
        #endregion
    }
}
