/*
 * Holds one OLE DB connection for all data access objects and wraps command execution around it.
 * OpenConnection has to run first; doRequiredDBMaintenance then builds the tables from an embedded
 * script when the database is new. Each helper builds its command through CreateCommand, logs any
 * exception and returns a default instead: null, 0 or an empty table.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using dorvenex.annotator.common;

namespace dorvenex.annotator.dataAccess {
    /// <summary>
    /// Base of the data access classes: one connection to the Annotator database, shared by all.
    /// </summary>
    public class DataAccessBase {
        /// <summary>
        /// Static, so opening a database through any instance replaces it for every subclass; it is
        /// null until OpenConnection runs.
        /// </summary>
        internal static OleDbConnection connection;

        /// <summary>
        /// Open the connection on the database file at that path
        /// </summary>
        /// <param name="strDatabasePath"></param>
        public void OpenConnection(string strDatabasePath) {
            try {
                // The previous database is closed before its connection is replaced; if the new
                // Open fails, the field still holds the new, unopened connection.
                if (connection != null) {
                    connection.Close();
                }
                connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDatabasePath);
                connection.Open();
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
        }

        /// <summary>
        /// Initialize the database if new: a database with no Specifications table gets the
        /// Annotator's tables and stored queries from the script Annotator.sql
        /// </summary>
        public void doRequiredDBMaintenance() {
            try {
                // GetSchema lists the tables in a TABLE_NAME column; no Specifications row means
                // the schema has not been created yet.
                if (connection.GetSchema("Tables").Select("TABLE_NAME = 'Specifications'").Length == 0) {
                    string strScript;
                    // If no resource has exactly this name the stream is null and the StreamReader
                    // constructor throws, which is logged and creates nothing.
                    using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Annotator.sql"))) {
                        strScript = sr.ReadToEnd();
                    }
                    // Statements are split at every semicolon, so none may hold one inside a
                    // literal; blank pieces, such as the text after the last semicolon, are
                    // skipped. The first failing statement ends the loop and the later ones are
                    // not run.
                    foreach (string strSQLStatement in strScript.Split(';')) {
                        if (strSQLStatement.Trim().Length > 0) {
                            new OleDbCommand(strSQLStatement, connection).ExecuteNonQuery();
                        }
                    }
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
        }

        private OleDbCommand CreateCommand(string strSQLStatement, ArrayList al, CommandType cmdType) {
            OleDbCommand cmd = new OleDbCommand(strSQLStatement, connection);
            cmd.CommandType = cmdType;
            // Parameters go in list order, which must match the order of the ? marks because OLE
            // DB ignores their names.
            foreach (OleDbParameter param in al) {
                cmd.Parameters.Add(param);
            }
            return cmd;
        }

        protected object ExecuteScalarCommand(string strSQLStatement, ArrayList al, CommandType cmdType = CommandType.StoredProcedure) {
            object objRetVal = null;
            try {
                objRetVal = CreateCommand(strSQLStatement, al, cmdType).ExecuteScalar();
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
            return objRetVal;
        }

        protected int ExecuteNonQueryCommand(string strSQLStatement, ArrayList al, CommandType cmdType = CommandType.StoredProcedure) {
            int intRetVal = 0;     // # of rows affected
            try {
                // A failure and a statement that matched no row both return 0.
                intRetVal = CreateCommand(strSQLStatement, al, cmdType).ExecuteNonQuery();
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
            return intRetVal;
        }

        internal OleDbDataReader ExecuteReaderCommand(string strSQLStatement, ArrayList al, CommandType cmdType = CommandType.StoredProcedure) {
            OleDbDataReader reader = null;
            try {
                // The open reader belongs to the caller, who must close it; null on failure.
                reader = CreateCommand(strSQLStatement, al, cmdType).ExecuteReader();
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
            return reader;
        }

        protected void FillDataTable(DataTable dtb, string strSQLStatement, ArrayList al, CommandType cmdType = CommandType.Text) {
            try {
                // After a failure the table keeps whatever rows were filled before it.
                new OleDbDataAdapter(CreateCommand(strSQLStatement, al, cmdType)).Fill(dtb);
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
        }

        protected DataTable GetDataTable(string strTableName, string strSQLStatement, ArrayList al, CommandType cmdType = CommandType.StoredProcedure) {
            DataTable dtb = new DataTable(strTableName);
            FillDataTable(dtb, strSQLStatement, al, cmdType);
            return dtb;
        }

        /// <summary>
        /// An empty table with the columns of the named table
        /// </summary>
        /// <param name="strTableName"></param>
        /// <returns></returns>
        public DataTable GetTableSchema(string strTableName) {
            // WHERE 1 = 0 matches no row, so only the columns come back.
            return GetDataTable(strTableName, "SELECT * FROM [" + strTableName + "] WHERE 1 = 0", new ArrayList(), CommandType.Text);
        }
    }
}
