/*
 * Reads and writes assignee data over the connection that DataAccessBase holds: the standard
 * assignee list with its selection flag, the distinct assignee names found in the patents, and the
 * selected subset. Selection flags go back one UPDATE per row, while UpdateAssignees hands a whole
 * changed table to a data adapter that picks insert, update or delete for each row. Failures are
 * logged, so callers see an empty or partly filled table or a count of 0 rather than an exception.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using dorvenex.annotator.common;

namespace dorvenex.annotator.dataAccess {
    /// <summary>
    /// Access to the assignees of the patent-search export and the ones selected in the Annotator.
    /// </summary>
    public class Assignees_DA : DataAccessBase {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Assignees_DA() { }

        /// <summary>
        /// Get every standard assignee, in Assignee order
        /// </summary>
        /// <returns></returns>
        public DataTable GetAssignees() {
            string strSQLStatement = "SELECT ID, Assignee, SelectedInAnnotator FROM [Standard Assignee Cell] ORDER BY Assignee";
            DataTable dtbAssignees = GetDataTable("Standard Assignee Cell", strSQLStatement, new ArrayList(), CommandType.Text);
            // ID becomes the primary key so callers can look rows up with Rows.Find; if the fill
            // failed and there is no ID column, setting the key throws, which is logged and leaves
            // the table unkeyed.
            try {
                // Set the primary keys
                DataColumn[] keys = new DataColumn[1];
                keys[0] = dtbAssignees.Columns["ID"];
                dtbAssignees.PrimaryKey = keys;
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
            return dtbAssignees;
        }

        /// <summary>
        /// Get every assignee named in the patents
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllAssignees() {
            // DISTINCT collapses an assignee named in many patents to one row; the names are as
            // written in the patents, not taken from the standard list.
            string strSQLStatement = "SELECT DISTINCT Assignee FROM [Patent Crosstab] ORDER BY Assignee";
            return GetDataTable("Assignees", strSQLStatement, new ArrayList(), CommandType.Text);
        }

        /// <summary>
        /// Get the standard assignees selected in the Annotator
        /// </summary>
        /// <returns></returns>
        public DataTable GetSelectedAssignees() {
            string strSQLStatement = "SELECT ID, Assignee, SelectedInAnnotator FROM [Standard Assignee Cell] WHERE SelectedInAnnotator = True ORDER BY Assignee";
            return GetDataTable("Standard Assignee Cell", strSQLStatement, new ArrayList(), CommandType.Text);
        }

        /// <summary>
        /// Save which assignees are selected
        /// </summary>
        /// <param name="dtbAssignees"></param>
        /// <returns></returns>
        public int SaveSelectedAssignees(DataTable dtbAssignees) {
            int intRetVal = 0;     // # of rows affected

            try {
                ArrayList al = new ArrayList();
                // OLE DB matches ? placeholders by position, not by name, so the list order,
                // SelectedInAnnotator then ID, must follow the order of the ? marks in the UPDATE.
                OleDbParameter paraSelectedInAnnotator = new OleDbParameter("@SelectedInAnnotator", OleDbType.Boolean);
                OleDbParameter paraID = new OleDbParameter("@ID", OleDbType.Integer);
                al.Add(paraSelectedInAnnotator);
                al.Add(paraID);

                // Every row is written whether or not it changed; the sum counts only rows whose
                // ID matched, so three rows with one unknown ID give 2.
                foreach (DataRow dr in dtbAssignees.Rows) {
                    paraSelectedInAnnotator.Value = dr["SelectedInAnnotator"];
                    paraID.Value = dr["ID"];
                    intRetVal += ExecuteNonQueryCommand("UPDATE [Standard Assignee Cell] SET SelectedInAnnotator = ? WHERE ID = ?", al, CommandType.Text);
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Update the assignees
        /// </summary>
        /// <param name="assignees"></param>
        /// <returns></returns>
        public int UpdateAssignees(DataTable assignees) {
            // Update sends each Added row through the insert command, each Modified row through
            // the update and each Deleted row through the delete, and skips unchanged rows.
            OleDbDataAdapter adapter = new OleDbDataAdapter();

            OleDbCommand cmdInsert = new OleDbCommand("INSERT INTO [Standard Assignee Cell] ( ID, Assignee, SelectedInAnnotator ) VALUES (?, ?, ?)", connection);
            AddAssigneeParameter(cmdInsert, "ID", OleDbType.Integer);
            AddAssigneeParameter(cmdInsert, "Assignee", OleDbType.VarChar);
            AddAssigneeParameter(cmdInsert, "SelectedInAnnotator", OleDbType.Boolean);
            adapter.InsertCommand = cmdInsert;

            OleDbCommand cmdUpdate = new OleDbCommand("UPDATE [Standard Assignee Cell] SET Assignee = ?, SelectedInAnnotator = ? WHERE ID = ?", connection);
            // ID is added last here because it fills the WHERE placeholder, which follows the two
            // SET placeholders.
            AddAssigneeParameter(cmdUpdate, "Assignee", OleDbType.VarChar);
            AddAssigneeParameter(cmdUpdate, "SelectedInAnnotator", OleDbType.Boolean);
            AddAssigneeParameter(cmdUpdate, "ID", OleDbType.Integer);
            adapter.UpdateCommand = cmdUpdate;

            OleDbCommand cmdDelete = new OleDbCommand("DELETE FROM [Standard Assignee Cell] WHERE ID = ?", connection);
            AddAssigneeParameter(cmdDelete, "ID", OleDbType.Integer);
            adapter.DeleteCommand = cmdDelete;

            int nCount = 0;
            try {
                // On an exception nCount stays 0, even if rows before the failing one were already
                // written.
                nCount = adapter.Update(assignees);
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return nCount;
        }

        private static void AddAssigneeParameter(OleDbCommand cmd, string strColumn, OleDbType type) {
            // SourceColumn makes the adapter take each value from the table column of the same
            // name, so the table passed in must use the database column names.
            OleDbParameter param = cmd.Parameters.Add(strColumn, type);
            param.SourceColumn = strColumn;
        }
    }
}
