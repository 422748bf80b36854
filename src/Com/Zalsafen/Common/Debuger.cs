using System;
using System.IO;
using UnityEngine;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common
{
    /// <summary>
    /// Writes the engine log of a debug build to a file under the save folder.
    /// </summary>
    public class Debuger
    {
        private const string LOG_FILE = "log.txt";

        private static StreamWriter writer;

        /// <summary>
        /// Appends one entry to folder + "log.txt", opening the file on first use.
        /// </summary>
        public static void WriteLog(string folder, LogType type, string log)
        {
            try
            {
                if (writer == null)
                {
                    if (CommonUtils.IsEmpty(folder))
                    {
                        return;
                    }
                    if (!Directory.Exists(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    writer = new StreamWriter(Path.Combine(folder, LOG_FILE), true);
                    writer.AutoFlush = true;
                }
                writer.WriteLine(CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd HH:mm:ss") + " [" + type + "] " + log);
            }
            catch (IOException)
            {
                // The log never stops the game.
            }
        }

        /// <summary>
        /// Closes the log file.
        /// </summary>
        public static void Exit()
        {
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }
    }
}
