using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using dorvenex.annotator.common;

namespace dorvenex.annotator.dataAccess {
    /// <summary>
    /// Access to the search locations: the patents' locations, the selected ones, and the search
    /// terms with their row and column headings.
    /// </summary>
    public class Locations_DA : DataAccessBase {
        /// <summary>
        /// Default constructor
        /// </summary>
        public Locations_DA() { }

        /// <summary>
        /// Get the locations (the comma separated Search Groups) of every patent
        /// </summary>
        /// <returns></returns>
        public DataTable GetPatentCrossTabLocations() {
            string strSQLStatement = "SELECT ID AS PatentCrossTabId, [Search Groups] AS Location FROM [Patent Crosstab]";
            return GetDataTable("PatentCrossTab", strSQLStatement, new ArrayList(), CommandType.Text);
        }

        /// <summary>
        /// Replace the rows of PatentLocationIdx with the rows given
        /// </summary>
        /// <param name="dtbPatentLocationIdx"></param>
        /// <returns></returns>
        public int SavePatentLocationIdx(DataTable dtbPatentLocationIdx) {
            int intRetVal = 0;     // # of rows affected

            try {
                ExecuteNonQueryCommand("DELETE FROM PatentLocationIdx", new ArrayList(), CommandType.Text);

                ArrayList al = new ArrayList();
                OleDbParameter paraPatentCrossTabId = new OleDbParameter("@PatentCrossTabId", OleDbType.Integer);
                OleDbParameter paraLocation = new OleDbParameter("@Location", OleDbType.VarChar, 10);
                al.Add(paraPatentCrossTabId);
                al.Add(paraLocation);

                foreach (DataRow dr in dtbPatentLocationIdx.Rows) {
                    paraPatentCrossTabId.Value = dr["PatentCrossTabId"];
                    paraLocation.Value = dr["Location"].ToString();
                    intRetVal += ExecuteNonQueryCommand("INSERT INTO PatentLocationIdx (PatentCrossTabId, Location) VALUES (?, ?)", al, CommandType.Text);
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Get the selected location codes
        /// </summary>
        /// <returns></returns>
        public DataTable GetSelectedLocations() {
            return GetDataTable("SelectedLocations", "SELECT Location FROM SelectedLocations", new ArrayList(), CommandType.Text);
        }

        /// <summary>
        /// Get the search terms in code order
        /// </summary>
        /// <returns></returns>
        public DataTable GetSearchTerms() {
            string strSQLStatement = "SELECT [Search Term Code], [Search Term Definition] FROM [Search Terms] ORDER BY [Search Term Code]";
            return GetDataTable("SearchTerms", strSQLStatement, new ArrayList(), CommandType.Text);
        }

        public int ClearSelectedLocations() {
            return ExecuteNonQueryCommand("DELETE FROM SelectedLocations", new ArrayList(), CommandType.Text);
        }

        public int ClearRowHeadings() {
            return ExecuteNonQueryCommand("DELETE FROM RowHeadings", new ArrayList(), CommandType.Text);
        }

        public int ClearColumnHeadings() {
            return ExecuteNonQueryCommand("DELETE FROM ColumnHeadings", new ArrayList(), CommandType.Text);
        }

        /// <summary>
        /// Select each location code in the list; a code already selected stays selected once
        /// </summary>
        /// <param name="arlSelectedLocations"></param>
        /// <returns></returns>
        public int InsertSelectedLocations(ArrayList arlSelectedLocations) {
            int intRetVal = 0;     // # of rows affected

            try {
                ArrayList al = new ArrayList();
                OleDbParameter paraLocation = new OleDbParameter("@Location", OleDbType.VarChar, 10);
                al.Add(paraLocation);

                foreach (object objLocation in arlSelectedLocations) {
                    paraLocation.Value = objLocation.ToString();
                    object objCount = ExecuteScalarCommand("SELECT COUNT(*) FROM SelectedLocations WHERE Location = ?", al, CommandType.Text);
                    if (objCount != null && objCount.Equals(0)) {
                        intRetVal += ExecuteNonQueryCommand("INSERT INTO SelectedLocations (Location) VALUES (?)", al, CommandType.Text);
                    }
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Remove each location code in the list from the selection
        /// </summary>
        /// <param name="arlSelectedLocations"></param>
        /// <returns></returns>
        public int DeleteSpecifiedSelectedLocations(ArrayList arlSelectedLocations) {
            int intRetVal = 0;     // # of rows affected

            try {
                ArrayList al = new ArrayList();
                OleDbParameter paraLocation = new OleDbParameter("@Location", OleDbType.VarChar, 10);
                al.Add(paraLocation);

                foreach (object objLocation in arlSelectedLocations) {
                    paraLocation.Value = objLocation.ToString();
                    intRetVal += ExecuteNonQueryCommand("DELETE FROM SelectedLocations WHERE Location = ?", al, CommandType.Text);
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }

        /// <summary>
        /// Store the row headings: each element is {row letter, heading}
        /// </summary>
        /// <param name="arlRowHeadings"></param>
        /// <returns></returns>
        public int SaveRowHeadings(ArrayList arlRowHeadings) {
            return SaveHeadings("INSERT INTO RowHeadings (RowCode, Heading) VALUES (?, ?)", arlRowHeadings);
        }

        /// <summary>
        /// Store the column headings: each element is {column number, heading}
        /// </summary>
        /// <param name="arlColumnHeadings"></param>
        /// <returns></returns>
        public int SaveColumnHeadings(ArrayList arlColumnHeadings) {
            return SaveHeadings("INSERT INTO ColumnHeadings (ColumnCode, Heading) VALUES (?, ?)", arlColumnHeadings);
        }

        private int SaveHeadings(string strSQLStatement, ArrayList arlHeadings) {
            int intRetVal = 0;     // # of rows affected

            try {
                ArrayList al = new ArrayList();
                OleDbParameter paraCode = new OleDbParameter("@Code", OleDbType.VarChar, 2);
                OleDbParameter paraHeading = new OleDbParameter("@Heading", OleDbType.VarChar, 255);
                al.Add(paraCode);
                al.Add(paraHeading);

                foreach (string[] astrHeading in arlHeadings) {
                    paraCode.Value = astrHeading[0];
                    paraHeading.Value = astrHeading[1];
                    intRetVal += ExecuteNonQueryCommand(strSQLStatement, al, CommandType.Text);
                }
            } catch (Exception e) {
                Exceptions.LogException(e);
            }

            return intRetVal;
        }
    }
}
