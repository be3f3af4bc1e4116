/*
 * Appends comma-separated error records to a daily log file under the ExceptionPath app setting.
 * Both logging methods call PurgeExceptionDirectory before writing, so each log call also deletes
 * Exception*.log files not written in the last 30 days.
 */
using System;
using System.Configuration;
using System.IO;

namespace dorvenex.annotator.common
{
    public class Exceptions
    {
        public static void LogException(Exception ex)
        {
            PurgeExceptionDirectory();
           string strFileDate = DateTime.Now.ToString("yyyyMMdd");
            // The setting is prefixed directly, so it needs a trailing separator to name a
            // directory; every call on one day appends to the same file.
            string strFileName = ConfigurationManager.AppSettings["ExceptionPath"] + "Exception" + strFileDate + ".log";
            StreamWriter sw = File.AppendText(strFileName);

            sw.WriteLine(DateTime.Now.ToString() + "," + ex.Message + "," + ex.StackTrace);
            sw.Flush();
            sw.Close();
        }

        public static void LogCustomException(string strUser, string strPath, string strErrId)
        { 
           PurgeExceptionDirectory();
           string strFileDate=DateTime.Now.ToString("yyyyMMdd");
           string strFileName = ConfigurationManager.AppSettings["ExceptionPath"] + "Exception" + strFileDate + ".log";
           StreamWriter sw = File.AppendText(strFileName);

           // The literal "Custom" column separates these lines from ones written by LogException.
           sw.WriteLine(DateTime.Now.ToString() + ",Custom," + strUser + "," + strPath + "," + strErrId);
           sw.Flush();
           sw.Close();
        }

        /// <summary>
        /// Removes the exception logs in ExceptionPath last written more than 30 days ago.
        /// </summary>
        public static void PurgeExceptionDirectory()
        {
            string strPath = ConfigurationManager.AppSettings["ExceptionPath"];
            foreach (string strFileName in Directory.GetFiles(string.IsNullOrEmpty(strPath) ? "." : strPath, "Exception*.log"))
            {
                // Age is measured by last write time, so today's file, still being appended to, is
                // kept.
                if (File.GetLastWriteTime(strFileName) < DateTime.Now.AddDays(-30))
                    File.Delete(strFileName);
            }
        }
    }
}
