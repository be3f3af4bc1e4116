using System;
using System.Collections;
using System.IO;
using dorvenex.annotator.business.services;
using dorvenex.annotator.dataAccess;
using Mono.Data.Sqlite;
using Xunit;

// The data layer keeps one static connection
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dorvenex.annotator.tests
{
    static class Sample
    {
        // A new database built from the stubs sample of the patent-search export
        public static string NewDatabase()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "annotator-" + Guid.NewGuid() + ".db");
            using (SqliteConnection c = new SqliteConnection("Data Source=" + strPath))
            {
                c.Open();
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "patents.sql")), c))
                    cmd.ExecuteNonQuery();
            }
            return strPath;
        }

        // Opened as the program opens it
        public static Annotator_BL Open()
        {
            return new Annotator_BL(NewDatabase());
        }

        public static void SelectLocations(params string[] astrCodes)
        {
            new Locations_BL().InsertSelectedLocations(new ArrayList(astrCodes));
        }

        // An OleDbParameter of the data layer's, as a caller of GetNextCriteriaNumber passes it
        public static object Parameter(string strName, string strType, object value)
        {
            Type typParameter = typeof(DataAccessBase).Assembly.GetType("System.Data.OleDb.OleDbParameter");
            Type typType = typeof(DataAccessBase).Assembly.GetType("System.Data.OleDb.OleDbType");
            object param = Activator.CreateInstance(typParameter, strName, Enum.Parse(typType, strType));
            typParameter.GetProperty("Value").SetValue(param, value);
            return param;
        }
    }
}
