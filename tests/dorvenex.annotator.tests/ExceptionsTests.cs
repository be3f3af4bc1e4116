/*
 * Checks the exception log: entries go to a daily file named from the ExceptionPath setting and
 * the date, and logging removes a log last written 31 days ago while keeping one from 29 days ago.
 */
using System;
using System.Configuration;
using System.IO;
using dorvenex.annotator.common;
using Xunit;

namespace dorvenex.annotator.tests
{
    public class ExceptionsTests
    {
        private static string LogFile(DateTime date)
        {
            // ExceptionPath is joined with no separator, so the setting has to end with one.
            return ConfigurationManager.AppSettings["ExceptionPath"] + "Exception" + date.ToString("yyyyMMdd") + ".log";
        }

        [Fact]
        public void LogsAppendToTheDatedFileAndOldLogsAreRemoved()
        {
            string strOld = LogFile(DateTime.Now.AddDays(-31));
            string strRecent = LogFile(DateTime.Now.AddDays(-29));
            File.WriteAllText(strOld, "old");
            File.SetLastWriteTime(strOld, DateTime.Now.AddDays(-31));
            File.WriteAllText(strRecent, "recent");
            File.SetLastWriteTime(strRecent, DateTime.Now.AddDays(-29));

            Exceptions.LogException(new InvalidOperationException("Logged by a test"));
            Exceptions.LogCustomException("analyst", "annotator.db", "E42");

            Assert.False(File.Exists(strOld));
            Assert.True(File.Exists(strRecent));
            string strLog = File.ReadAllText(LogFile(DateTime.Now));
            // Entries are comma separated. A plain exception carries its message between commas,
            // and a custom entry writes Custom followed by its three arguments in order.
            Assert.Contains(",Logged by a test,", strLog);
            Assert.Contains(",Custom,analyst,annotator.db,E42", strLog);
            File.Delete(strRecent);
        }
    }
}
