/*
 * Reads and writes the annotator database's specifications, ranks, criteria, saved filters,
 * annotations, selected patent types and comments over OleDb, using helpers and a static
 * connection inherited from DataAccessBase. Two styles of writing sit side by side. The Save
 * methods walk a DataTable or a row, ask the database whether each key already exists, and then
 * run a named insert or update query. The Update methods hand a whole table to an OleDbDataAdapter
 * whose hand-built commands fill their ? placeholders by position. Deleting a specification
 * through the adapter first removes its ranks and criteria, and inserting one adds five standard
 * ranks to the cached _ranks table. Most public methods catch and log exceptions, but the
 * next-number, unbound criteria, count and filter save/delete methods let them reach the caller.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Text;
using dorvenex.annotator.common;

namespace dorvenex.annotator.dataAccess {
   /// <summary>
   /// Encapsulates all direct access to the Annotator database.
   /// </summary>
   public class Annotator_DA : DataAccessBase {
        /// <summary>
        /// Ranks table cached by UpdateSpecification and used by OnSpecRowUpdated, which appends
        /// the five standard ranks for each inserted specification to it and saves them. It lives
        /// as long as this instance, and a null ranks argument leaves the earlier table in place,
        /// so a ranks table must have been passed in this or an earlier call before any
        /// specification is inserted.
        /// </summary>
        private DataTable _ranks;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Annotator_DA() { }
        /// <summary>
        /// Constructor for the database access class
        /// </summary>
        /// <param name="strDatabasePath"></param>
        public Annotator_DA(string strDatabasePath) {
            // Open the connection
            this.OpenConnection(strDatabasePath);

            // Initialize the database if new 
            this.doRequiredDBMaintenance();
        }

        #region Specification Methods
        /// <summary>
        /// Update data for Specifications table
        /// </summary>
        /// <param name="dtbSpecifications"></param>
        /// <returns></returns>
        public int SaveSpecifications(DataTable dtbSpecifications) {
            // Running total of rows reported by each insert or update; if an exception ends the
            // loop, the rows written before it are still counted and returned.
            int intRetVal = 0;     // # of rows affected

            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();

                // The three parameter objects are created once and reused for every row, with only
                // their Value changing; al is cleared and refilled so each call gets just the
                // parameters its query takes.
                OleDbParameter paraSpecNo = new OleDbParameter("@SpecNo", OleDbType.Integer, 4);
                OleDbParameter paraTitle = new OleDbParameter("@Title", OleDbType.VarChar, 20);
                OleDbParameter paraDescription = new OleDbParameter("@Description", OleDbType.VarChar, 200);

                // foreach specification
                foreach (DataRow dr in dtbSpecifications.Rows) {
                    al.Clear();
                    // A row is saved only when SpecNo, Title and Description are all non-empty; a
                    // DBNull field gives an empty string from ToString, so rows with any missing
                    // value are skipped without being written or reported.
                    if (!dr["SpecNo"].ToString().Equals(string.Empty) && !dr["Title"].ToString().Equals(string.Empty) && !dr["Description"].ToString().Equals(string.Empty)) {
                        paraSpecNo.Value = dr["SpecNo"].ToString();
                        paraTitle.Value = dr["Title"].ToString();
                        paraDescription.Value = dr["Description"].ToString();

                        al.Add(paraSpecNo);

                        // get the specification no
                        string strSQLStatement = string.Empty;
                        // Existence check: qryGetSpecNo is called with SpecNo alone. A non-null,
                        // non-DBNull result means the specification exists and takes the update
                        // query; otherwise it is inserted. With SpecNo 3 already stored, a row for
                        // 3 is updated, while a row for an unseen SpecNo 9 is inserted.
                        object objSpecNo = ExecuteScalarCommand("qryGetSpecNo", al);
                        if (objSpecNo != null && !objSpecNo.Equals(DBNull.Value)) {
                            strSQLStatement = "qryUpdateSpecifications";
                        } else {
                            strSQLStatement = "qryInsertSpecifications";
                        }

                        // The lookup needed only SpecNo, so the list is rebuilt with all three
                        // parameters in SpecNo, Title, Description order for whichever query was
                        // chosen; the update runs even when the stored values already match.
                        al.Clear();
                        al.Add(paraSpecNo);
                        al.Add(paraTitle);
                        al.Add(paraDescription);

                        intRetVal += ExecuteNonQueryCommand(strSQLStatement, al);
                    }
                }
            } catch (Exception e) {
                // Any failure on one row ends the whole loop here; the exception is logged and the
                // count so far is returned.
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Get data for Specifications table
        /// </summary>
        /// <returns></returns>
        public DataTable GetSpecifications() {
            // The columns are declared before filling, which gives SpecNo the int type that the
            // cast in OnSpecRowUpdated expects.
            DataTable specifications = new DataTable("Specifications");

            // Create the columns name/type
            specifications.Columns.Add("SpecNo", typeof(int));
            specifications.Columns.Add("Title", typeof(string));
            specifications.Columns.Add("Description", typeof(string));
            try {
                ArrayList parameters = new ArrayList();
                // qryGetSpecifications takes no parameters, so an empty list is passed.
                FillDataTable(specifications, "qryGetSpecifications", parameters, CommandType.StoredProcedure);

                // Set the primary keys
                DataColumn[] keys = new DataColumn[1];
                // The key is set after filling. If the loaded rows repeat a SpecNo, setting it
                // throws, the error is logged and the table is returned without a key; if the fill
                // itself fails, the key is never set either.
                keys[0] = specifications.Columns["SpecNo"];
                specifications.PrimaryKey = keys;

            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return specifications;
        }

        /// <summary>
        /// Update the specifications
        /// </summary>
        /// <param name="specs"></param>
        /// <param name="ranks"></param>
        /// <returns></returns>
        public int UpdateSpecification(DataTable specs, DataTable ranks) {
            // Only a non-null ranks table replaces the cached one, so a caller can pass null to
            // keep using the table from an earlier call.
            if (ranks != null) {
                this._ranks = ranks;
            }

            // Add the data adapter
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            // Update uses only the insert, update and delete commands, chosen per row by RowState:
            // Added rows are inserted, Modified rows updated, Deleted rows deleted, and Unchanged
            // rows skipped.
            AddSpecSelectCommand(adapter);
            AddSpecUpdateCommand(adapter);
            AddSpecInsertCommand(adapter);
            AddSpecDeleteCommand(adapter);

            // RowUpdating fires for each row after its values are copied into the command
            // parameters and before the command runs, and RowUpdated fires after it runs. Those
            // two points are where child rows are cleared before a delete and standard ranks are
            // added after an insert.
            adapter.RowUpdated += new OleDbRowUpdatedEventHandler(OnSpecRowUpdated);
            adapter.RowUpdating += new OleDbRowUpdatingEventHandler(OnSpecRowUpdating);

            int nCount = 0;
            try {
                // Update returns how many rows it wrote. If any row's command or handler throws,
                // the exception is logged and 0 is returned, even though rows handled earlier in
                // the call are already in the database.
                nCount = adapter.Update(specs);
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return nCount;
        }

        // Executes before the row is submitted.  This allows default operations that are not
        //  configurable in the database to be set.
        private void OnSpecRowUpdating(object sender, OleDbRowUpdatingEventArgs args) {
            // Only deletes are handled. The Ranks and Criteria rows for the specification are
            // removed first, using the SpecNo the adapter has already placed in the delete
            // command's parameter, so the Specifications row goes after its dependants. For SpecNo
            // 4 this runs DELETE FROM Ranks WHERE SpecNo = 4, then the same for Criteria, then the
            // adapter's own delete.
            if(args.StatementType == StatementType.Delete) {
                // remove the associated Ranks
                string strSQLStatement = "DELETE FROM Ranks WHERE SpecNo = " + args.Command.Parameters["SpecNo"].Value;
                // The SpecNo value is written into the SQL text, so these run as text commands
                // with an empty parameter list.
                ExecuteNonQueryCommand(strSQLStatement, new ArrayList(), CommandType.Text);
                // remove the associated Criteria
                strSQLStatement = "DELETE FROM Criteria WHERE SpecNo = " + args.Command.Parameters["SpecNo"].Value;
                ExecuteNonQueryCommand(strSQLStatement, new ArrayList(), CommandType.Text);
            }
        }

        // Executes after the row is updated.  This adds the standard ranks for a newly
        //  inserted Specification row.
        private void OnSpecRowUpdated(object sender, OleDbRowUpdatedEventArgs args) {
            // Only inserts are acted on; updates and deletes pass through with no extra work.
            if(args.StatementType == StatementType.Insert) 
            {   
                // add the standard ranks
                int nSpecNo = (int)args.Row["SpecNo"];
                // The loop maps rank numbers 0 to 4 onto five fixed descriptions, from No
                // relevance at 0 to Direct relevance at 4. For a newly inserted SpecNo 7 it
                // produces the rows (7, 0, No relevance) through (7, 4, Direct relevance).
                string strDesc = "";
                for (int nRank = 0; nRank < 5; nRank++) {
                    if (nRank == 0) {
                        strDesc = "No relevance";
                    }
                    if (nRank == 1) {
                        strDesc = "Low relevance";
                    }
                    if (nRank == 2) {
                        strDesc = "Moderate relevance";
                    }
                    if (nRank == 3) {
                        strDesc = "High relevance";
                    }
                    if (nRank == 4) {
                        strDesc = "Direct relevance";
                    }
                    // Each rank row is created from the cached _ranks table, so it carries that
                    // table's columns and key.
                    DataRow drRank = this._ranks.NewRow();
                    drRank["SpecNo"] = nSpecNo;
                    drRank["RankNo"] = nRank;
                    drRank["RankDescription"] = strDesc;
                    // Rows.Add throws ConstraintException when _ranks already holds the same
                    // SpecNo and RankNo under the key GetRanks sets; the catch then skips only
                    // that rank, and the loop goes on to the next number.
                    try {
                        this._ranks.Rows.Add(drRank);
                        // Each rank is saved as soon as it is added. UpdateRanks writes every
                        // pending change in _ranks, including any other unsaved edits in that
                        // table, and AcceptChanges then marks the table unchanged so the next
                        // iteration does not send the same rows again.
                        this.UpdateRanks(this._ranks);
                        this._ranks.AcceptChanges();
                    } catch (ConstraintException) {
                        // do nothing -- this just means we are re-inserting the same row
                    }
                }
            }
        }

        // build the Delete command.
        private void AddSpecDeleteCommand(OleDbDataAdapter adapter) {
            // Deletes by SpecNo alone; by the time this runs, OnSpecRowUpdating has already
            // removed the Ranks and Criteria rows for that number.
            string strSQLStatement = "DELETE FROM Specifications WHERE SpecNo = ?";
            OleDbCommand cmdDelete = new OleDbCommand(strSQLStatement, connection);

            // OleDb matches parameters to ? placeholders by position, not by name. SourceColumn
            // tells the adapter which row column fills each parameter.
            OleDbParameter param = cmdDelete.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            adapter.DeleteCommand = cmdDelete;
        }

        // build the Insert command.
        private void AddSpecInsertCommand(OleDbDataAdapter adapter) {
            // SpecNo is listed last among the columns, so the parameters below are added Title,
            // Description, SpecNo to match the placeholders in order.
            string strSQLStatement = "INSERT INTO Specifications ( Title, Description, SpecNo ) VALUES (?, ?, ?)";
            OleDbCommand cmdInsert = new OleDbCommand(strSQLStatement, connection);

            // Title and Description may be null. SpecNo comes from the row itself, and the table's
            // primary key already forbids a null there, so new rows need a number set before
            // saving, for example one from GetNextSpecificationNumber.
            OleDbParameter param = cmdInsert.Parameters.Add("Title", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "Title";

            param = cmdInsert.Parameters.Add("Description", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "Description";

            param = cmdInsert.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";
            
            adapter.InsertCommand = cmdInsert;

        }

        // build the Update command.
        private void AddSpecUpdateCommand(OleDbDataAdapter adapter) {
            // Only Title and Description are changed. The parameters follow the SET order and then
            // the WHERE order: Title, Description, SpecNo.
            string strSQLStatement = "UPDATE Specifications SET " +
                                     "Title = ?, Description = ? WHERE SpecNo = ?";
            OleDbCommand cmdUpdate = new OleDbCommand(strSQLStatement, connection);


            OleDbParameter param = cmdUpdate.Parameters.Add("Title", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "Title";

            param = cmdUpdate.Parameters.Add("Description", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "Description";

            param = cmdUpdate.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            adapter.UpdateCommand = cmdUpdate;

        }

        // build the query/select command.
        private void AddSpecSelectCommand(OleDbDataAdapter adapter) {
            string strSQLStatement = "SELECT SpecNo, Title, Description FROM Specifications ORDER BY SpecNo";
            // DataAccessBase.connection is reached through the type name, so it is a static member
            // shared by every instance, including one made with the parameterless constructor,
            // which opens no connection itself.
            OleDbCommand cmdSelect = new OleDbCommand(strSQLStatement, DataAccessBase.connection);

            adapter.SelectCommand = cmdSelect;
        }

        /// <summary>
        /// Proposes the next specification number as one more than the largest stored SpecNo: with
        /// 1, 2 and 5 stored it returns 6. On an empty table MAX returns NULL, read back as DBNull,
        /// giving 1. Gaps are not reused, the query has no placeholders, and errors are not caught
        /// here.
        /// </summary>
        public int GetNextSpecificationNumber(ArrayList parameters) {
            string strQuery = "SELECT MAX(SpecNo) + 1 FROM Specifications";
            object objVal = ExecuteScalarCommand(strQuery, parameters, CommandType.Text);
            if (objVal == DBNull.Value) {
                return 1;
            } else {
                return (int)objVal;
            }
        }

        #endregion

        #region Ranks Methods
        /// <summary>
        /// Save data for Ranks table
        /// </summary>
        /// <param name="dtbRanks"></param>
        /// <returns></returns>
        public int SaveRanks(DataTable dtbRanks) {
            // Grows only when a rank is actually inserted or updated; a rank whose stored text
            // already matches adds nothing.
            int intRetVal = 0;     // # of rows affected

            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();

                OleDbParameter paraSpecNo = new OleDbParameter("@SpecNo", OleDbType.Integer);
                OleDbParameter paraRankNo = new OleDbParameter("@RankNo", OleDbType.Integer);
                OleDbParameter paraRankDescription = new OleDbParameter("@RankDescription", OleDbType.VarChar, 200);

                // foreach Rank
                foreach (DataRow dr in dtbRanks.Rows) {
                    al.Clear();
                    // SpecNo and RankNo are parsed with Int16.Parse, so each must be the text of a
                    // whole number from -32768 to 32767. An empty or DBNull value, or a larger
                    // number, throws, and the outer catch logs it and stops the remaining rows.
                    paraSpecNo.Value = Int16.Parse(dr["SpecNo"].ToString());
                    paraRankNo.Value = Int16.Parse(dr["RankNo"].ToString());
                    paraRankDescription.Value = dr["RankDescription"].ToString();

                    al.Add(paraSpecNo);
                    al.Add(paraRankNo);
                    // get the Rank Number
                    string strSQLStatement = string.Empty;
                    // qryGetRankDescription looks up the stored description for the SpecNo and
                    // RankNo pair. No row means insert. A row whose text differs under an exact,
                    // case-sensitive comparison means update. Identical text leaves
                    // strSQLStatement empty, and the row is skipped. A stored Low relevance
                    // against a row saying low relevance is therefore updated.
                    object objDesc = ExecuteScalarCommand("qryGetRankDescription", al);
                    if (objDesc != null && !objDesc.Equals(DBNull.Value)) {
                        string strDesc = objDesc.ToString();
                        if (!strDesc.Equals(dr["RankDescription"].ToString())) {
                            strSQLStatement = "qryUpdateRanks";
                        }
                    } else {
                        strSQLStatement = "qryInsertRanks";
                    }
                    if (!strSQLStatement.Equals(string.Empty)) {
                        // Insert and update both take SpecNo, RankNo, RankDescription in that
                        // order, so one list serves either query.
                        al.Clear();
                        al.Add(paraSpecNo);
                        al.Add(paraRankNo);
                        al.Add(paraRankDescription);

                        intRetVal += ExecuteNonQueryCommand(strSQLStatement, al);
                    }
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Get Ranks data
        /// </summary>
        /// <returns></returns>
        public DataTable GetRanks() {
            DataTable ranks = new DataTable("Ranks");

            // Create the columns name/type
            ranks.Columns.Add("SpecNo", typeof(int));
            // RankNo is read-only in this table, so once a rank row is in the table its number
            // cannot be changed through the row, and the SpecNo and RankNo key stays stable.
            DataColumn rankColumn = new DataColumn("RankNo", typeof(int));
            rankColumn.ReadOnly = true;
            ranks.Columns.Add(rankColumn);
            ranks.Columns.Add("RankDescription", typeof(string));

            try {
                ArrayList parameters = new ArrayList();
                this.FillDataTable(ranks, "qryGetRanks", parameters, CommandType.StoredProcedure);

                // Set the primary keys
                DataColumn[] keys = new DataColumn[2];
                keys[0] = ranks.Columns["SpecNo"];
                keys[1] = ranks.Columns["RankNo"];
                ranks.PrimaryKey = keys;

            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return ranks;
        }
        #region Ranks CRUD
        /// <summary>
        /// Update the ranks
        /// </summary>
        /// <param name="ranks"></param>
        /// <returns></returns>
        public int UpdateRanks(DataTable ranks) {
            // Add the data adapter
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            // Same adapter pattern as UpdateSpecification but with no RowUpdating handler, so
            // deleting ranks removes nothing else.
            AddRankSelectCommand(adapter);
            AddRankUpdateCommand(adapter);
            AddRankInsertCommand(adapter);
            AddRankDeleteCommand(adapter);

            adapter.RowUpdated += new OleDbRowUpdatedEventHandler(OnRankRowUpdated);

            int nCount = 0;
            try {
                // After a successful Update the whole table is marked unchanged. If Update throws,
                // AcceptChanges is skipped, changes not yet written stay pending for a later call,
                // and 0 is returned.
                nCount = adapter.Update(ranks);
                ranks.AcceptChanges();
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return nCount;
        }

        // Executes after the row is updated.  
        private void OnRankRowUpdated(object sender, OleDbRowUpdatedEventArgs args) {
            if (args.StatementType == StatementType.Insert) {
                return;
            }
            if(args.StatementType == StatementType.Delete) {
                return;
            }
            if (args.StatementType == StatementType.Update) {
                return;
            }
        }

        // build the Insert command.
        private void AddRankInsertCommand(OleDbDataAdapter adapter) {
            // Parameters are added SpecNo, RankNo, RankDescription to match the column list and
            // its three placeholders.
            string strSQLStatement = "INSERT INTO Ranks ( SpecNo, RankNo, RankDescription ) VALUES (?, ?, ?)";
            OleDbCommand cmdInsert = new OleDbCommand(strSQLStatement, connection);

            OleDbParameter param = cmdInsert.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            param = cmdInsert.Parameters.Add("RankNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "RankNo";

            param = cmdInsert.Parameters.Add("RankDescription", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "RankDescription";

            adapter.InsertCommand = cmdInsert;

        }

        // build the Delete command.
        private void AddRankDeleteCommand(OleDbDataAdapter adapter) {
            // Both key columns are needed to pick out the single rank row to delete.
            string strSQLStatement = "DELETE FROM Ranks WHERE SpecNo = ? AND RankNo = ?";
            OleDbCommand cmdDelete = new OleDbCommand(strSQLStatement, connection);

            OleDbParameter param = cmdDelete.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            param = cmdDelete.Parameters.Add("RankNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "RankNo";
            
            adapter.DeleteCommand = cmdDelete;
        }

        // build the Update command.
        private void AddRankUpdateCommand(OleDbDataAdapter adapter) {
            // The description comes first because its placeholder is in SET; SpecNo and RankNo
            // follow for the WHERE clause.
            string strSQLStatement = "UPDATE Ranks SET RankDescription = ? WHERE SpecNo = ? And RankNo = ?";
            OleDbCommand cmdUpdate = new OleDbCommand(strSQLStatement, connection);

            OleDbParameter param = cmdUpdate.Parameters.Add("RankDescription", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "RankDescription";

            param = cmdUpdate.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            param = cmdUpdate.Parameters.Add("RankNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "RankNo";

            adapter.UpdateCommand = cmdUpdate;

        }

        // build the query/select command.
        private void AddRankSelectCommand(OleDbDataAdapter adapter) {
            // ORDER BY 1, 2 sorts by the first and second selected columns, SpecNo and then
            // RankNo.
            string strSQLStatement = "SELECT SpecNo, RankNo, RankDescription FROM Ranks ORDER BY 1, 2";
            OleDbCommand cmdSelect = new OleDbCommand(strSQLStatement, DataAccessBase.connection);

            adapter.SelectCommand = cmdSelect;
        }
        #endregion

        /// <summary>
        /// Save data for Ranks colors
        /// </summary>
        /// <param name="aintRankColors"></param>
        /// <returns></returns>
        public int SaveRankColors(int[] aintRankColors) {
            int intRetVal = 0;     // # of rows affected

            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();

                OleDbParameter paraRankNo = new OleDbParameter("@RankNo", OleDbType.Integer);
                OleDbParameter paraRankColor = new OleDbParameter("@RankColor", OleDbType.Integer);

                // Exactly five colours are written, for rank numbers 0 to 4, so the array needs at
                // least five entries. A shorter array throws IndexOutOfRangeException at the first
                // missing index, after the earlier colours are saved, and the exception is logged.
                // Entries past index 4 are ignored.
                for (short i = 0; i < 5; i++) {
                    al.Clear();
                    // The rank number is the loop index itself, boxed as a short, and the colour
                    // comes from the same index, so aintRankColors[2] is stored for rank 2.
                    paraRankNo.Value = i;
                    paraRankColor.Value= aintRankColors[i];

                    al.Add(paraRankNo);
                    al.Add(paraRankColor);
                    intRetVal += ExecuteNonQueryCommand("qryUpdateRankColors", al);
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Get Rank colors
        /// </summary>
        /// <returns></returns>
        public int[] GetRankColors() {
            // The result always has five entries; any entry that is not read stays 0.
            int[] aintRankColors = new int[5];


            OleDbDataReader myReader = null;
            try {
                myReader = ExecuteReaderCommand("qryGetRankColors", new ArrayList());

                // Row i of the reader fills entry i with the value in its second column (index 1),
                // so the query's rows must come back in rank order 0 to 4 for each colour to land
                // on its rank. Read's return value is not checked. If fewer than five rows exist,
                // reading past the last row throws, the error is logged, and the remaining entries
                // stay 0.
                for(short i = 0; i < 5; i++) {
                    myReader.Read();
                    aintRankColors[i] = Int32.Parse(myReader[1].ToString());
                }
            } catch(Exception ex) {
                Exceptions.LogException(ex);
            }
            finally {
                // The reader is closed whether or not reading failed, as long as it was opened.
                if(myReader != null)
                    myReader.Close();
            }

            return aintRankColors;
        }
        #endregion

        #region Criteria Methods
        /// <summary>
        /// Save data for Criteria table
        /// </summary>
        /// <param name="dtbCriteria"></param>
        /// <returns></returns>
        public int SaveCriteria(DataTable dtbCriteria) {
            int intRetVal = 0;     // # of rows affected

            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();

                OleDbParameter paraSpecNo = new OleDbParameter("@SpecNo", OleDbType.Integer);
                OleDbParameter paraRankNo = new OleDbParameter("@RankNo", OleDbType.Integer);
                OleDbParameter paraCriteriaNo = new OleDbParameter("@CriteriaNo", OleDbType.Integer);
                OleDbParameter paraCriteriaDescription = new OleDbParameter("@CriteriaDescription", OleDbType.VarChar, 200);

                // foreach Criteria
                foreach (DataRow dr in dtbCriteria.Rows) {
                    al.Clear();
                    // As in SaveRanks, the three key fields must parse as 16-bit integers, or the
                    // loop stops at that row and the error is logged.
                    paraSpecNo.Value = Int16.Parse(dr["SpecNo"].ToString());
                    paraRankNo.Value = Int16.Parse(dr["RankNo"].ToString());
                    paraCriteriaNo.Value = Int16.Parse(dr["CriteriaNo"].ToString());
                    // Read without a version, the indexer returns the proposed value while the row
                    // is in an edit started with BeginEdit, so an edit still in progress is the
                    // value that gets compared and saved.
                    paraCriteriaDescription.Value = dr["CriteriaDescription"].ToString();

                    al.Add(paraSpecNo);
                    al.Add(paraRankNo);
                    al.Add(paraCriteriaNo);
                    // get the current description --  don't use scalar or it borks appending quotes
                    string strSQLStatement = string.Empty;
                    // qryGetCriteriaRow is keyed by SpecNo, RankNo and CriteriaNo. With no row the
                    // criterion is inserted. With a row, the descriptions are compared after
                    // trimming spaces at both ends, so a change only in leading or trailing spaces
                    // is not written, and equal text skips the row.
                    OleDbDataReader reader = ExecuteReaderCommand("qryGetCriteriaRow", al);
                    if (reader.HasRows) {
                        reader.Read();
                        if (!dr["CriteriaDescription"].ToString().Trim().Equals(reader.GetString(reader.GetOrdinal("CriteriaDescription")).Trim())) {
                            strSQLStatement = "qryUpdateCriteria";
                        }
                    } else {
                        strSQLStatement = "qryInsertCriteria";
                    }
                    // The reader is closed for each row before that row's insert or update runs.
                    reader.Close();
                    if (!strSQLStatement.Equals(string.Empty)) {
                        // The description is added after the three keys, the order that both
                        // qryInsertCriteria and qryUpdateCriteria receive.
                        al.Clear();
                        al.Add(paraSpecNo);
                        al.Add(paraRankNo);
                        al.Add(paraCriteriaNo);
                        al.Add(paraCriteriaDescription);

                        intRetVal += ExecuteNonQueryCommand(strSQLStatement, al);
                    }
                    if (dr.HasVersion(DataRowVersion.Proposed)) { dr["CriteriaDescription"] = dr["CriteriaDescription", DataRowVersion.Proposed]; }

                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
            return intRetVal;
        }

        /// <summary>
        /// Unbound update of criteria - adds a row for future annotating even if nothing but specification and rank is filled
        /// </summary>
        /// <param name="rankNo"></param>
        /// <param name="specNo"></param>
        /// <param name="criteriaNo"></param>
        /// <param name="criteriaDescription"></param>
        /// <returns></returns>
        public int AddCriteriaRowByValue(int rankNo, int specNo, int criteriaNo, string criteriaDescription) {
            // Inserts without checking whether the key exists, and lets exceptions reach the
            // caller. Parameters are added SpecNo, RankNo, CriteriaNo, CriteriaDescription to
            // match the placeholders, not in the method's argument order: AddCriteriaRowByValue(2,
            // 5, 1, null) inserts SpecNo 5, RankNo 2, CriteriaNo 1 with an empty description.
            string strSQLStatement = @"INSERT INTO Criteria (SpecNo, RankNo, CriteriaNo, CriteriaDescription) VALUES (?, ?, ?, ?)";

            ArrayList al = new ArrayList();
            OleDbParameter paraSpecNo = new OleDbParameter("@SpecNo", OleDbType.Integer);
            OleDbParameter paraRankNo = new OleDbParameter("@RankNo", OleDbType.Integer);
            OleDbParameter paraCriteriaNo = new OleDbParameter("@CriteriaNo", OleDbType.Integer);
            OleDbParameter paraCriteriaDescription = new OleDbParameter("@CriteriaDescription", OleDbType.VarChar);
            paraSpecNo.Value = specNo;
            paraRankNo.Value = rankNo;
            paraCriteriaNo.Value = criteriaNo;
            // A null description is stored as an empty string rather than NULL, so the GetString
            // call in SaveCriteria can read it back.
            paraCriteriaDescription.Value = criteriaDescription ?? string.Empty;
            al.Add(paraSpecNo);
            al.Add(paraRankNo);
            al.Add(paraCriteriaNo);
            al.Add(paraCriteriaDescription);
        
            return ExecuteNonQueryCommand(strSQLStatement, al, CommandType.Text);
        }

        public DataTable GetAllCriteria() {
            // Unlike GetCriteria, this loads every criterion and gives the table a three-part key
            // of SpecNo, RankNo and CriteriaNo, the same columns the UpdateCriteria commands use
            // to find rows.
            DataTable criteria = new DataTable("Criteria");

            // Create the columns name/type
            criteria.Columns.Add("SpecNo", typeof(int));
            criteria.Columns.Add("RankNo", typeof(int));
            criteria.Columns.Add("CriteriaNo", typeof(int));
            criteria.Columns.Add("CriteriaDescription", typeof(string));

            try {
                ArrayList parameters = new ArrayList();
                FillDataTable(criteria, "qryGetAllCriteria", parameters, CommandType.StoredProcedure);

                // If the loaded rows repeat a key, setting it throws; the error is logged and the
                // table is returned without a key.
                DataColumn[] keys = new DataColumn[3];
                keys[0] = criteria.Columns["SpecNo"];
                keys[1] = criteria.Columns["RankNo"];
                keys[2] = criteria.Columns["CriteriaNo"];
                criteria.PrimaryKey = keys;
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return criteria;
        }

        /// <summary>
        /// Get Criteria data
        /// </summary>
        /// <returns></returns>
        public DataTable GetCriteria(short intSpecNo, short intRankNo) {
            // Starts as an empty table, so a failed query still returns a non-null table with no
            // columns.
            DataTable dtbCriteria = new DataTable();

            try {
                // Initialize command parameters
                ArrayList al = new ArrayList();

                // Initialize parameter values
                OleDbParameter paraSpecNo = new OleDbParameter("@SpecNo", OleDbType.Integer);
                OleDbParameter paraRankNo = new OleDbParameter("@RankNo", OleDbType.Integer);

                // The two values limit qryGetCriteria to one specification and rank, passed in
                // SpecNo, RankNo order.
                paraSpecNo.Value = intSpecNo;
                paraRankNo.Value = intRankNo;

                al.Add(paraSpecNo);
                al.Add(paraRankNo);

                dtbCriteria = GetDataTable("Criteria", "qryGetCriteria", al);
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return dtbCriteria;
        }

        /// <summary>
        /// Writes all pending changes in the criteria table with one adapter. No row events are
        /// attached, so deletes affect only Criteria rows. Returns 0 when an exception is logged,
        /// even if some rows were written before it.
        /// </summary>
        public int UpdateCriteria(DataTable criteria) {
            OleDbDataAdapter criteriaAdapter = new OleDbDataAdapter();
            //  Build each operation in its own routine.
            AddCriteriaSelectCommand(criteriaAdapter);
            AddCriteriaUpdateCommand(criteriaAdapter);
            AddCriteriaInsertCommand(criteriaAdapter);
            AddCriteriaDeleteCommand(criteriaAdapter);

            // Finally perform the update operation.
            int nCriteria = 0;
            try {
                nCriteria = criteriaAdapter.Update(criteria);
            } catch(Exception e ) {
                Exceptions.LogException(e);
            }

            return nCriteria;
        }

        //  Build the delete command.  The where clause combined with referential integrity
        // determines the rows that get removed.
        private void AddCriteriaDeleteCommand(OleDbDataAdapter adapter) {
            // All three key columns must match for a row to be deleted.
            string strSQLStatement = "DELETE FROM Criteria WHERE SpecNo = ? AND RankNo = ? " +
                                     "AND CriteriaNo = ? ";
            OleDbCommand cmdDelete = new OleDbCommand(strSQLStatement, connection);
    
            // Parameters
            OleDbParameter param = cmdDelete.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            param = cmdDelete.Parameters.Add("RankNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "RankNo";

            param = cmdDelete.Parameters.Add("CriteriaNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "CriteriaNo";
    
            adapter.DeleteCommand = cmdDelete;
        }

        //  Build the insert command.  When you want to add fields you need to add:
        //      1) Column on Table
        //      2) Pair of placeholders
        //      3) Associated parameter
        private void AddCriteriaInsertCommand(OleDbDataAdapter adapter) {
            // Four placeholders, filled in SpecNo, RankNo, CriteriaNo, CriteriaDescription order.
            string strSQLStatement = "INSERT INTO Criteria ( SpecNo, RankNo, CriteriaNo, CriteriaDescription ) " + 
                                     "VALUES (?, ?, ?, ?)";
            OleDbCommand cmdInsert = new OleDbCommand(strSQLStatement, connection);

            OleDbParameter param = cmdInsert.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            param = cmdInsert.Parameters.Add("RankNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "RankNo";

            param = cmdInsert.Parameters.Add("CriteriaNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "CriteriaNo";

            param = cmdInsert.Parameters.Add("CriteriaDescription", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "CriteriaDescription";

            adapter.InsertCommand = cmdInsert;

        }

        // build the Update command.
        private void AddCriteriaUpdateCommand(OleDbDataAdapter adapter) {
            // The description comes first for its SET placeholder, then the three key parameters
            // in WHERE order.
            string strSQLStatement = "UPDATE Criteria SET CriteriaDescription = ? WHERE SpecNo = ? AND RankNo = ? " +
                                     "AND CriteriaNo = ? ";
            OleDbCommand cmdUpdate = new OleDbCommand(strSQLStatement, connection);

            // Parameters
            OleDbParameter param = cmdUpdate.Parameters.Add("CriteriaDescription", OleDbType.VarChar);
            param.IsNullable = true;
            param.SourceColumn = "CriteriaDescription";

            param = cmdUpdate.Parameters.Add("SpecNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "SpecNo";

            param = cmdUpdate.Parameters.Add("RankNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "RankNo";

            param = cmdUpdate.Parameters.Add("CriteriaNo", OleDbType.Integer);
            param.IsNullable = false;
            param.SourceColumn = "CriteriaNo";

            adapter.UpdateCommand = cmdUpdate;
        }

        // build the query/select command.
        private void AddCriteriaSelectCommand(OleDbDataAdapter adapter) {
            // Sorted by SpecNo, then RankNo, then CriteriaNo.
            string strSQLStatement = "SELECT SpecNo, RankNo, CriteriaNo, CriteriaDescription FROM Criteria ORDER BY 1, 2, 3";
            OleDbCommand cmdSelect = new OleDbCommand(strSQLStatement, DataAccessBase.connection);

            adapter.SelectCommand = cmdSelect;
        }

        /// <summary>
        /// Returns one more than the largest CriteriaNo within one specification and rank, so
        /// numbering restarts for each pair. The caller's list must supply SpecNo and then RankNo
        /// to match the two placeholders. With criteria 1, 2 and 4 under spec 3, rank 1 it returns
        /// 5; with none, MAX gives NULL and it returns 1.
        /// </summary>
        public int GetNextCriteriaNumber(ArrayList parameters) {
            string strQuery = "SELECT MAX(CriteriaNo) FROM Criteria WHERE SpecNo = ? AND RankNo = ?";
            int retVal;
            object objVal = ExecuteScalarCommand(strQuery, parameters, CommandType.Text);
            if (objVal == DBNull.Value) {
                retVal = 1;
            } else {
                // The scalar is parsed from its text, so the result does not depend on which
                // numeric type the provider returns.
                retVal = Int32.Parse(objVal.ToString());
                retVal++;
            }
            return retVal;
        }

        /// <summary>
        /// Update one criteria row, inserting if needed
        /// </summary>
        /// <param name="specNo"></param>
        /// <param name="rankNo"></param>
        /// <param name="criteriaNo"></param>
        /// <param name="criteriaDescription"></param>
        public void UpdateCriteriaUnbound(int specNo, int rankNo, int criteriaNo, string criteriaDescription) {
            int rowsAffected = 0;
            OleDbParameter paraSpecNo = new OleDbParameter("@SpecNo", OleDbType.Integer);
            OleDbParameter paraRankNo = new OleDbParameter("@RankNo", OleDbType.Integer);
            OleDbParameter paraCriteriaNo = new OleDbParameter("@CriteriaNo", OleDbType.Integer);
            OleDbParameter paraCriteriaDescription = new OleDbParameter("@CriteriaDescription", OleDbType.VarChar);
            paraSpecNo.Value = specNo;
            paraRankNo.Value = rankNo;
            paraCriteriaNo.Value = criteriaNo;
            paraCriteriaDescription.Value = criteriaDescription ?? string.Empty;

            // Try an update first if the row is present, else do an insert and don't throw away the results just in case
            string strSQLStatement = "UPDATE Criteria Set CriteriaDescription = ? WHERE SpecNo = ? and RankNo = ? and CriteriaNo = ?";
            // Update-then-insert: the update runs first, and the criterion is inserted only when
            // no row matched. Calling it for (3, 1, 2) when no such row exists makes the update
            // affect 0 rows and the insert add one; a later call with new text updates that row.
            // Exceptions are not caught here.
            ArrayList al = new ArrayList();
            // The parameters are listed in SET-then-WHERE order here, with the description first;
            // the insert below uses the same objects in column-list order.
            al.Add(paraCriteriaDescription);
            al.Add(paraSpecNo);
            al.Add(paraRankNo);
            al.Add(paraCriteriaNo);
            rowsAffected = ExecuteNonQueryCommand(strSQLStatement, al, CommandType.Text);
            if (rowsAffected == 0) {
                // do an insert
                string strInsertStatement = "INSERT INTO Criteria (SpecNo, RankNo, CriteriaNo, CriteriaDescription) VALUES (?, ?, ?, ?)";
                // A fresh list is built for the insert, with the description moved to the end.
                al = new ArrayList();
                al.Add(paraSpecNo);
                al.Add(paraRankNo);
                al.Add(paraCriteriaNo);
                al.Add(paraCriteriaDescription);
                rowsAffected = ExecuteNonQueryCommand(strInsertStatement, al, CommandType.Text);
            }
        
        }

        /// <summary>
        /// Delete a criteria row
        /// </summary>
        /// <param name="specNo"></param>
        /// <param name="rankNo"></param>
        /// <param name="criteriaNo"></param>
        public void DeleteCriteriaUnbound(int specNo, int rankNo, int criteriaNo) {
            // The three ints are written straight into the SQL text, so no parameters are passed.
            // A key that matches no row deletes nothing, and the affected count is discarded.
            string strSQLStatement = "DELETE FROM Criteria WHERE SpecNo = " + specNo.ToString() + " and RankNo = " + rankNo.ToString() + 
                                     " and CriteriaNo = " + criteriaNo.ToString();
            ExecuteNonQueryCommand(strSQLStatement, new ArrayList(), CommandType.Text);
        }

        public int GetCriteriaCountForSpecRank(int specNo, int rankNo) {
            // COUNT(*) yields 0 when the specification and rank have no criteria, so there is
            // always a value to cast to int.
            string strSQLStatement = "SELECT Count(*) FROM Criteria WHERE SpecNo = " + specNo.ToString() + " and RankNo = " + rankNo.ToString();
            return (int)ExecuteScalarCommand(strSQLStatement,new ArrayList(), CommandType.Text);
        }
        #endregion

        #region Filtering Methods
        /// <summary>
        /// Save the current active filter for a user
        /// </summary>
        /// <param name="filterName"></param>
        /// <param name="filterValue"></param>
        /// <returns></returns>
        public int SaveFilter(string filterName, string filterValue) {
            // insert or update a row named FILTER - values will be the current filter string
            int retVal;
            // Saved filters are keyed by name: an update is tried first, and when it touches no
            // row the pair is inserted, so each name keeps one stored value. SaveFilter("Title",
            // "valve") inserts on the first call and replaces the value on later calls. Returns
            // the rows affected by whichever statement ran last.
            OleDbParameter paraFilterName = new OleDbParameter("@FilterName", OleDbType.VarChar);
            OleDbParameter paraFilterValue = new OleDbParameter("@FilterValue", OleDbType.VarChar);
            // Null arguments become empty strings, so a null name is saved under the empty name.
            paraFilterName.Value = filterName ?? string.Empty;
            paraFilterValue.Value = filterValue ?? string.Empty;

            string strUpdate = "UPDATE SavedFilters SET FilterValue = ? WHERE FilterName = ?";
            ArrayList al = new ArrayList();
            // The update's placeholders are value then name; the insert below lists name then
            // value, so the same two parameters go in reverse order there.
            al.Add(paraFilterValue);
            al.Add(paraFilterName);
            retVal = ExecuteNonQueryCommand(strUpdate, al, CommandType.Text);
            if (retVal == 0) {
                string strInsert = "INSERT INTO SavedFilters (FilterName, FilterValue) VALUES (?, ?)";
                al = new ArrayList();
                al.Add(paraFilterName);
                al.Add(paraFilterValue);
                retVal = ExecuteNonQueryCommand(strInsert, al, CommandType.Text);
            }
            return retVal;
        }

        /// <summary>
        /// Delete a saved filter row
        /// </summary>
        /// <param name="filterName"></param>
        /// <returns></returns>
        public int DeleteFilter(string filterName) {
            // Returns how many rows were removed, 0 when no filter has that name.
            string strDelete = "DELETE FROM SavedFilters WHERE FilterName = ?";
            OleDbParameter paraFilterName = new OleDbParameter("@FilterName", OleDbType.VarChar);
            paraFilterName.Value = filterName ?? string.Empty;
            ArrayList al = new ArrayList();
            al.Add(paraFilterName);
            return ExecuteNonQueryCommand(strDelete, al, CommandType.Text);
        }

        /// <summary>
        /// Get all the filters in the database
        /// </summary>
        /// <returns></returns>
        public DataTable GetAnnotatorFilters() {
            DataTable dtbFilter = new DataTable("SavedFilters");

            // Create the columns name/type
            dtbFilter.Columns.Add(new DataColumn("FilterName", typeof(string)));
            dtbFilter.Columns.Add(new DataColumn("FilterValue", typeof(string)));

            string strSQLStatement = "SELECT FilterName, FilterValue FROM [SavedFilters]";

            try {
                // Query to get specified data rows
                ArrayList parameters = new ArrayList();
                this.FillDataTable(dtbFilter, strSQLStatement, parameters);

                // Set the primary keys
                DataColumn[] keys = new DataColumn[1];
                // Keyed by FilterName, matching the one-row-per-name rule that SaveFilter keeps.
                // If the loaded names repeat, setting the key throws and is logged, and the table
                // is returned without a key.
                keys[0] = dtbFilter.Columns["FilterName"];
                dtbFilter.PrimaryKey = keys;
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return dtbFilter;
        }

        /// <summary>
        /// Returns a WHERE clause filter string based on the database filters
        /// </summary>
        public string getCurrentAnnotatorFilterString() {
            // Combines every saved filter into one condition for GetAnnotations. Each filter
            // becomes a prefix LIKE test on the bracketed [Patent Crosstab] column named by
            // FilterName, and the tests are joined with AND. With no saved filters the result is
            // empty, which GetAnnotations treats as no filter.
            StringBuilder strbFilter = new StringBuilder(string.Empty);
            DataTable dtbFilters = this.GetAnnotatorFilters();
            bool boolFirstRow = true;

            foreach (DataRow dr in dtbFilters.Rows) {
                if (!boolFirstRow) {
                    strbFilter.Append(" AND ");
                }
                // Single quotes in the value are doubled so the value stays inside its quoted
                // literal, and the % after it makes the test a prefix match. For rows (Title,
                // can't) and (Assignee, Ab) the result is [Patent Crosstab].[Title] LIKE 'can''t%'
                // AND [Patent Crosstab].[Assignee] LIKE 'Ab%' with a trailing space.
                strbFilter.Append("[Patent Crosstab]." + BracketColumnName((string)dr["FilterName"]) + " LIKE '" + ((string)dr["FilterValue"]).Replace("'", "''") + "%' ");
                boolFirstRow = false;
            }
            return strbFilter.ToString();
        }

        // Wraps a column name in brackets; brackets cannot be part of a column name.
        private static string BracketColumnName(string columnName) {
            // Strips every [ and ] before wrapping, so the brackets added here are the only ones:
            // Doc]ID becomes [DocID], and [Title] stays [Title].
            return "[" + columnName.Replace("[", string.Empty).Replace("]", string.Empty) + "]";
        }
        #endregion

        #region Annotations Methods
        /// <summary>
        /// Save data for Annotations table
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public int SaveAnnotations(DataRow dr) {
            // Handles a single row. It looks up the stored Ranks text for PatentCrossTabId,
            // inserts when none is found, updates when the text differs, and does nothing when it
            // matches, returning 0 in that case.
            int intRetVal = 0;     // # of rows affected

            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();

                OleDbParameter paraPatentCrossTabId = new OleDbParameter("@PatentCrossTabId", OleDbType.Integer, 4);
                OleDbParameter paraRanks = new OleDbParameter("@Ranks", OleDbType.VarChar, 255);

                    al.Clear();
                    // The id is passed as the row's raw value rather than its text, unlike the
                    // other Save methods.
                    paraPatentCrossTabId.Value = dr["PatentCrossTabId"];
                    al.Add(paraPatentCrossTabId);
                    string strRanks = dr["Ranks"].ToString();

                    // get the annotation rank
                    string strSQLStatement = string.Empty;
                    // The comparison is exact and case-sensitive on the text forms, so any
                    // difference in the Ranks string, including spacing, triggers an update.
                    object objRank = ExecuteScalarCommand("qryGetAnnotationsRank", al);
                    if (objRank != null && !objRank.Equals(DBNull.Value)) {
                        string strRank = objRank.ToString();
                        if (!strRank.Equals(strRanks)) {
                            strSQLStatement = "qryUpdateAnnotations";
                        } 
                    } else {
                        strSQLStatement = "qryInsertAnnotations";
                    }
                    if (!strSQLStatement.Equals(string.Empty)) {
                        al.Clear();
                        paraPatentCrossTabId.Value = dr["PatentCrossTabId"];
                        paraRanks.Value = dr["Ranks"].ToString();
                        al.Add(paraPatentCrossTabId);
                        al.Add(paraRanks);

                        intRetVal += ExecuteNonQueryCommand(strSQLStatement, al);
                    }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Get Annotations data
        /// </summary>
        /// <returns></returns>
        public DataTable GetAnnotations(string filter, string sort) {
            DataTable annotations = new DataTable();

            // Patents are kept only if their assignee is flagged SelectedInAnnotator, their Type
            // is listed in SelectedPatentTypes, and they have a non-null location in
            // qryGetPatentCrossTabByLocation. Annotations is left-joined, so patents with no saved
            // annotation still appear with a null Ranks, and DISTINCT collapses identical result
            // rows.
            string qry = "SELECT DISTINCT [Patent Crosstab].Assignee, [Patent Crosstab].[Document ID], [Patent Crosstab].ID AS PatentCrossTabId, " +
                "[Patent Crosstab].Title, [Patent Crosstab].[Search Groups], Annotations.Ranks, [Standard Assignee Cell].SelectedInAnnotator, " +
                "[Standard Assignee Cell].ID AS AssigneeId " +
                "FROM ([Standard Assignee Cell] INNER JOIN (([Patent Crosstab] LEFT JOIN Annotations ON [Patent Crosstab].ID = Annotations.PatentCrossTabId) " +
                "INNER JOIN SelectedPatentTypes ON [Patent Crosstab].Type = SelectedPatentTypes.PatentType) ON [Standard Assignee Cell].Assignee = [Patent Crosstab].Assignee) " +
                "INNER JOIN qryGetPatentCrossTabByLocation ON [Patent Crosstab].ID = qryGetPatentCrossTabByLocation.PatentCrossTabId " +
                "WHERE ([Standard Assignee Cell].SelectedInAnnotator = True) AND (qryGetPatentCrossTabByLocation.Location Is Not Null) ";
            // Only the empty string counts as no filter. Any other text, such as the output of
            // getCurrentAnnotatorFilterString, is added in parentheses as an extra AND condition.
            if (!string.Empty.Equals(filter)) {
                qry += "AND (" + filter + ") ";
            }
            // A non-empty sort is placed after [Patent Crosstab]., so it must begin with a column
            // of that table. Without one, rows are ordered by Assignee and then Document ID.
            if (!string.Empty.Equals(sort)) {
                qry += "ORDER BY [Patent Crosstab]." + sort;
            } else {
                qry += "ORDER BY [Patent Crosstab].Assignee, [Patent Crosstab].[Document ID]";
            }
            try {
                // Initialize command parameters
                ArrayList parameters = new ArrayList();

                // On any failure, such as a filter or sort that leaves the SQL invalid, the error
                // is logged and the empty table created above is returned.
                annotations = this.GetDataTable("Annotations", qry, parameters, CommandType.Text);

            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return annotations;
        }

        /// <summary>
        /// Loads annotations through qryGetAnnotations, without the selection joins, filter or sort
        /// of the overload above.
        /// </summary>
        public DataTable GetAnnotations() {
            DataTable annotations = new DataTable();
            try {
                // Initialize command parameters
                ArrayList parameters = new ArrayList();

                annotations = this.GetDataTable("Annotations", "qryGetAnnotations", parameters);

            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return annotations;
        }

        /// <summary>
        /// Delete all Patent Types values in the database
        /// </summary>
        /// <returns></returns>
        public int ClearSelectedPatentTypes() {
            // InsertSelectedPatentTypes only adds rows, so calling this first replaces the
            // selection rather than adding to it.
            int intRetVal = 0;
            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();
                intRetVal = ExecuteNonQueryCommand("qryClearSelectedPatentTypes", al);
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
            return intRetVal;
        }

        /// <summary>
        /// Insert all Patent Types values in the database
        /// </summary>
        /// <param name="dtbSelectedPatentTypes"></param>
        /// <returns></returns>
        public int InsertSelectedPatentTypes(DataTable dtbSelectedPatentTypes) {
            int intRetVal = 0;
            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();

                // One parameter is reused for every row, and qryInsertSelectedPatentTypes runs
                // once per row with the type as text. This selection drives the INNER JOIN in
                // GetAnnotations, which leaves out patents whose Type is not listed.
                OleDbParameter paraPatentType = new OleDbParameter("@PatentType", OleDbType.VarChar, 5);

                // foreach Selected Patent Type
                foreach (DataRow dr in dtbSelectedPatentTypes.Rows) {
                    al.Clear();
                    paraPatentType.Value = dr["PatentType"].ToString();
                    al.Add(paraPatentType);
                    intRetVal += ExecuteNonQueryCommand("qryInsertSelectedPatentTypes", al);
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Get all Patent Types in the database
        /// </summary>
        /// <returns></returns>
        public DataTable GetPatentTypes() {
            DataTable dtbSelectedPatentTypes = new DataTable();
            // Reads the current selection, the same rows that GetAnnotations joins on.
            string qry = "SELECT PatentType FROM SelectedPatentTypes";
            try {
                ArrayList parameters = new ArrayList();
                dtbSelectedPatentTypes = this.GetDataTable("SelectedPatentTypes", qry, parameters, CommandType.Text);
            } catch (Exception e) {
                Exceptions.LogException(e);
            }
            return dtbSelectedPatentTypes;
        }
        #endregion

        #region Comments Methods

        /// <summary>
        /// Save data for Comments table
        /// </summary>
        /// <param name="dtbComments"></param>
        /// <returns></returns>
        public int SaveComments(DataTable dtbComments) {
            // Follows the same existence-check pattern as SaveRanks, keyed by PatentCrossTabId and
            // CellNo.
            int intRetVal = 0;     // # of rows affected

            try {
                //Initialize command parameters
                ArrayList al = new ArrayList();

                OleDbParameter paraPatentCrossTabId = new OleDbParameter("@PatentCrossTabId", OleDbType.Integer);
                OleDbParameter paraCellNo = new OleDbParameter("@CellNo", OleDbType.SmallInt);
                OleDbParameter paraComment = new OleDbParameter("@Comment", OleDbType.VarChar, 255);

                // foreach Comment
                foreach (DataRow dr in dtbComments.Rows) {
                    al.Clear();
                    // Rows with an empty id, cell or comment are skipped, so a comment cannot be
                    // blanked through this method; RemoveComments deletes by key instead.
                    if (!dr["PatentCrossTabId"].ToString().Equals(string.Empty) && !dr["CellNo"].ToString().Equals(string.Empty) && !dr["Comment"].ToString().Equals(string.Empty)) {
                        paraPatentCrossTabId.Value = dr["PatentCrossTabId"].ToString();
                        // Values are passed as text even though the parameters are typed Integer
                        // and SmallInt.
                        paraCellNo.Value = dr["CellNo"].ToString();
                        paraComment.Value = dr["Comment"].ToString();

                        al.Add(paraPatentCrossTabId);
                        al.Add(paraCellNo);

                        // get the comment text
                        string strSQLStatement = string.Empty;
                        // qryGetComment returns the stored text for the key pair: no result leads
                        // to an insert, different text to an update, and identical text skips the
                        // row.
                        object objResult = ExecuteScalarCommand("qryGetComment", al);
                        if (objResult != null && !objResult.Equals(DBNull.Value)) {
                            string strResult = objResult.ToString();
                            if (!strResult.Equals(dr["Comment"].ToString())) {
                                strSQLStatement = "qryUpdateComments";
                            }
                        } else {
                            strSQLStatement = "qryInsertComments";
                        }
                        if (!strSQLStatement.Equals(string.Empty)) {
                            al.Clear();
                            al.Add(paraPatentCrossTabId);
                            al.Add(paraCellNo);
                            al.Add(paraComment);

                            intRetVal += ExecuteNonQueryCommand(strSQLStatement, al);
                        }
                    }
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Delete data from Comments table
        /// </summary>
        /// <param name="dtbComments"></param>
        /// <returns></returns>
        public int RemoveComments(DataTable dtbComments) {
            // Sum of the rows deleted across all input rows.
            int intRetVal = 0;     // # of rows affected

            try {
                ArrayList al = new ArrayList();
                OleDbParameter paraPatentCrossTabId = new OleDbParameter("@PatentCrossTabId", OleDbType.Integer);
                OleDbParameter paraCellNo = new OleDbParameter("@CellNo", OleDbType.SmallInt);

                // foreach Comment
                foreach (DataRow dr in dtbComments.Rows) {
                    // Only the two key fields are required here. The Comment value is ignored, so
                    // any row naming a PatentCrossTabId and CellNo removes the stored comment for
                    // that cell.
                    if (!dr["PatentCrossTabId"].ToString().Equals(string.Empty) && !dr["CellNo"].ToString().Equals(string.Empty)) {
                        string strSQLStatement = "DELETE FROM Comments WHERE PatentCrossTabId = ? AND CellNo = ?";
                        paraPatentCrossTabId.Value = dr["PatentCrossTabId"].ToString();
                        paraCellNo.Value = dr["CellNo"].ToString();
                        al.Clear();
                        al.Add(paraPatentCrossTabId);
                        al.Add(paraCellNo);

                        intRetVal += ExecuteNonQueryCommand(strSQLStatement, al, CommandType.Text);
                    }
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Get Comments data
        /// </summary>
        /// <returns></returns>
        public DataTable GetComments() {
            // If the query fails, the error is logged and this empty table with no columns is
            // returned.
            DataTable comments = new DataTable();

            try {
                // Initialize command parameters
                ArrayList parameters = new ArrayList();

                comments = this.GetDataTable("Comments", "qryGetComments", parameters);

            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return comments;
        }
        #endregion

    }
}
