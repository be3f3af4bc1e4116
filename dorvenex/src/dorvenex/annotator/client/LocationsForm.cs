/*
 * Shows a 10 by 10 grid of locations (rows A to J, columns 1 to 10) in which each cell can be
 * toggled between selected (blue) and not selected (white), and keeps the stored selection in step
 * through Locations_BL. FillLocationGrid builds the rows, writes each cell's location code and
 * colours it from the stored selection. SetHeadings reads the search terms into the row headings
 * and the list of column headings, then shows the header panel, whose Paint handler draws those
 * headings as vertical text. Each cell's Tag holds "1" for selected or an empty string otherwise.
 * The click, double-click and Select All / Clear All handlers read and flip that Tag, then insert
 * or delete the matching codes. FillLocationGrid must run first, because the other methods index
 * rows 0 to 9 and read the Tags it sets.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using dorvenex.annotator.common;
using dorvenex.annotator.business.services;
namespace dorvenex.annotator.client
{
    public partial class LocationsForm : Form
    {
        /// <summary>
        /// Row headings from SetHeadings, each a string[2] of {row letter, heading text}.
        /// </summary>
        private ArrayList arlRowHeadings;
        /// <summary>
        /// Column headings, each a string[2] of {two-digit column code, heading text}, in the order
        /// the search terms arrive. It starts empty, so a paint before SetHeadings fails on index 0
        /// and is logged.
        /// </summary>
        private ArrayList arlColumnHeadings = new ArrayList();
        public LocationsForm()
        {
            InitializeComponent();
            // The designer file does not wire these three handlers, so they are attached here.
            // This has to come after InitializeComponent, which creates the controls.
            grdLocations.ColumnHeaderMouseDoubleClick += new DataGridViewCellMouseEventHandler(grdLocations_ColumnHeaderMouseDoubleClick);
            grdLocations.RowHeaderMouseDoubleClick += new DataGridViewCellMouseEventHandler(grdLocations_RowHeaderMouseDoubleClick);
            pnlLocationHeaders.Paint += new PaintEventHandler(pnlLocationHeaders_Paint);
        }
        /// <summary>
        /// Call this before SetHeadings and before any user clicks, since both expect rows 0 to 9
        /// to exist and each location cell to carry a Tag.
        /// </summary>
        public void FillLocationGrid()
        {
            try
            {
                //Prepare the grid to represent locations by adding rows.
                short sRowCounter;
                DataGridViewRow gridRow;
                // Adds rows so that indices 0 to 9 exist before the loops below write into them.
                for (sRowCounter = 0; sRowCounter < 10; sRowCounter++)
                {
                    if (sRowCounter >= grdLocations.Rows.Count)
                    {
                        gridRow = (DataGridViewRow)grdLocations.Rows[0].Clone();
                        grdLocations.Rows.Add(gridRow);
                    }
                    grdLocations.Rows.Add();
                }
                //Use the business service to fetch the previously selected locations.
                Locations_BL locationsBL = new Locations_BL();
                DataTable dtblSelectedLocations = locationsBL.GetSelectedLocations();
                //Key the selected locations on the location code so they can be looked up.
                dtblSelectedLocations.PrimaryKey = new DataColumn[] { dtblSelectedLocations.Columns["Location"] };
                // The position of a letter in this string is its grid row index, so 'A' is row 0
                // and 'J' is row 9.
                string strRows = "ABCDEFGHIJ";
                //Build the location code for each cell from the row letter and the column number.
                string strLocationCode;
                short sCurrentRow;
                string strRowLetter;
                short sCurrentColumn;
                DataRow row;
                for (sCurrentRow = 0; sCurrentRow < 10; sCurrentRow++)
                {
                    strRowLetter = strRows.Substring(sCurrentRow, 1);
                    for (sCurrentColumn = 1; sCurrentColumn <= 10; sCurrentColumn++)
                    {
                        // Builds the location code from the row letter and a two-digit column
                        // number; e.g. row 2, column 7 gives "07" and then "C07", while column 10
                        // gives "010", whose last two characters make "C10".
                        strLocationCode = "0" + sCurrentColumn.ToString();
                        strLocationCode = strRowLetter + strLocationCode.Substring(strLocationCode.Length - 2);
                        grdLocations.Rows[sCurrentRow].Cells[sCurrentColumn].Value = strLocationCode;
                        //Now look for it in the locations table.
                        //If it is found it must have been previously set.
                        row = dtblSelectedLocations.Rows.Find(strLocationCode);
                        // Codes not found in the table are stored as an empty Tag, which the click
                        // and toggle handlers read as not selected.
                        if (row == null)
                        {
                            grdLocations.Rows[sCurrentRow].Cells[sCurrentColumn].Tag = string.Empty;
                            grdLocations.Rows[sCurrentRow].Cells[sCurrentColumn].Style.BackColor = Color.White;
                        }
                        else
                        {
                            grdLocations.Rows[sCurrentRow].Cells[sCurrentColumn].Tag = "1";
                            grdLocations.Rows[sCurrentRow].Cells[sCurrentColumn].Style.BackColor = Color.Blue;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure is logged and the grid is left as far as it got. For example,
                // duplicate Location values make setting PrimaryKey throw.
                Exceptions.LogException(exc);
            }
        }
        /// <summary>
        /// Must run after FillLocationGrid, because it writes row headings into column 0 of
        /// existing rows. A search term code is read as a row letter followed by a two-digit column
        /// number.
        /// </summary>
        public void SetHeadings()
        {
            try
            {
                Locations_BL locationsBL = new Locations_BL();
                DataTable dtblSearchTerms = locationsBL.GetSearchTerms();
                string strRows = "ABCDEFGHIJ";
                arlRowHeadings = new ArrayList();
                arlColumnHeadings = new ArrayList();
                string strTermCode;
                string[] strSplit;
                string[] strRowHeading;
                int iRowIndex;
                string[] strSplitColumnHeading;
                string[] strColumnHeading;

                foreach (DataRow dtrTerm in dtblSearchTerms.Rows)
                {
                    strTermCode = dtrTerm["Search Term Code"].ToString();
                    // Codes whose column part is "01" (one per row, such as "C01") give that row's
                    // heading, taken from the text before the first '&'.
                    if (strTermCode.Substring(1, 2).Equals("01"))
                    {
                        strSplit = dtrTerm["Search Term Definition"].ToString().Split('&');
                        strRowHeading = new string[2];
                        strRowHeading[0] = strTermCode.Substring(0, 1);
                        strRowHeading[1] = strSplit[0];
                        arlRowHeadings.Add(strRowHeading);
                        // A letter outside A to J gives -1 here, and the row access below then
                        // throws and is logged.
                        iRowIndex = strRows.IndexOf(strTermCode.Substring(0, 1));
                        //Also assign to the grid while we are here.
                        grdLocations.Rows[iRowIndex].Cells[0].Value = strSplit[0].Trim();
                    }
                    // Row A terms give the column headings. For a definition "x & y & z" with code
                    // "A03", the entry becomes {"03", "y & z"}. Only the second and third '&'
                    // parts are kept; a definition without '&' throws on index 1 and is logged.
                    if (strTermCode.Substring(0, 1).Equals("A"))
                    {
                        strSplitColumnHeading = dtrTerm["Search Term Definition"].ToString().Split('&');
                        if (strSplitColumnHeading.Length > 2)
                        {
                            strSplitColumnHeading[1] = strSplitColumnHeading[1].Trim();
                            strSplitColumnHeading[1] += " & " + strSplitColumnHeading[2].Trim();
                        }
                        strColumnHeading = new string[2];
                        strColumnHeading[0] = strTermCode.Substring(1, 2);
                        strColumnHeading[1] = strSplitColumnHeading[1];
                        arlColumnHeadings.Add(strColumnHeading);
                    }
                }
                // The designer starts the panel hidden, so it is only painted once the column
                // headings have been loaded here.
                pnlLocationHeaders.Visible = true;
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }

        }
        /// <summary>
        /// Reads exactly ten entries from arlColumnHeadings, so it needs at least ten column
        /// headings from SetHeadings. Otherwise the indexing throws and is logged.
        /// </summary>
        private void pnlLocationHeaders_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                //Paint the column headings as vertical text above the location grid.
                Graphics g = e.Graphics;
                Font font = new Font("Arial", 10);
                SolidBrush solidBrushText = new SolidBrush(Color.Black);
                Pen pen = new Pen(Color.Black);
                pen.Width = 1;
                // Black border on the left, top and right edges of the 400-pixel-wide panel.
                g.DrawLine(pen, 0, 0, 0, 141);
                g.DrawLine(pen, 0, 0, 400, 0);
                g.DrawLine(pen, 399, 1, 399, 160);
                // The separators between headings are drawn in ivory, unlike the black border.
                pen.Color = Color.Ivory;
                float iLinePosition = 0;
                StringFormat format;
                string[] strColumnHeading;

                for (int iColumnHeadingCounter = 0; iColumnHeadingCounter < 10; iColumnHeadingCounter++)
                {
                    format = new StringFormat(StringFormatFlags.DirectionVertical);
                    // Each step moves 12 then 28, a 40-pixel stride that matches the grid's
                    // 40-pixel location columns. Heading 0 is drawn at x 12 with a separator at
                    // 40, heading 1 at 52 with a separator at 80, and so on up to the separator at
                    // 400.
                    iLinePosition = iLinePosition + 12;
                    strColumnHeading = (string[])arlColumnHeadings[iColumnHeadingCounter];
                    g.DrawString(strColumnHeading[1], font, solidBrushText, iLinePosition, 1, format);
                    format.Dispose();
                    iLinePosition = iLinePosition + 28;
                    g.DrawLine(pen, iLinePosition, 2, iLinePosition, 156);
                }
                solidBrushText.Dispose();
                font.Dispose();
                pen.Dispose();
                // Keeps the heading panel drawn over the grid where the two overlap.
                pnlLocationHeaders.BringToFront();
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }

        }
        /// <summary>
        /// Toggles one location, then stores just that change by passing a one-item list to
        /// Locations_BL.
        /// </summary>
        private void grdLocations_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                //Use a specific service to capture the information that the user has specified a particular cell on the grid, and set of deselect the particular location.
                int iRow = e.RowIndex;
                int iColumn = e.ColumnIndex;
                // Column 0 holds the row heading and negative indices are header clicks, so
                // neither is a location.
                if(iRow >= 0 && iColumn > 0)
                {
                    Locations_BL locationBL = new Locations_BL();
                    ArrayList arlToAdd = new ArrayList();
                    // Relies on FillLocationGrid having set a Tag on every location cell.
                    string strOldTag = grdLocations.Rows[iRow].Cells[iColumn].Tag.ToString();
			        arlToAdd.Add(grdLocations.Rows[iRow].Cells[iColumn].Value);
                    if(strOldTag.Equals("1"))
                    {
                        grdLocations.Rows[iRow].Cells[iColumn].Tag = string.Empty;
                        grdLocations.Rows[iRow].Cells[iColumn].Style.BackColor = Color.White;
                        // SelectionBackColor is set as well, so that the clicked, now-selected
                        // cell shows its new state. The grid's default selection colour is the
                        // window colour.
                        grdLocations.Rows[iRow].Cells[iColumn].Style.SelectionBackColor  = Color.White;
                        locationBL.DeleteSpecifiedSelectedLocations(arlToAdd);       
                    }
                    else
                    {
                        grdLocations.Rows[iRow].Cells[iColumn].Tag = "1";
                        grdLocations.Rows[iRow].Cells[iColumn].Style.BackColor = Color.Blue;
                        grdLocations.Rows[iRow].Cells[iColumn].Style.SelectionBackColor = Color.Blue;
                        locationBL.InsertSelectedLocations(arlToAdd);
                    }
                }
            } 
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }
        }
        /// <summary>
        /// Marks all 100 locations as selected. It sends one single-code insert per cell, clearing
        /// and reusing the list each time, and does not check the current Tag.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                Locations_BL locationBL = new Locations_BL();
                ArrayList arlToAdd = new ArrayList();
                for (int iRow = 0; iRow < 10; iRow ++)
                {
                   for (int iColumn = 1; iColumn <= 10; iColumn++)
                        {
                        //Use a specific service to add this selection to the map of selected locations
                        arlToAdd.Clear();
                        grdLocations.Rows[iRow].Cells[iColumn].Tag = "1";
                        grdLocations.Rows[iRow].Cells[iColumn].Style.BackColor = Color.Blue;
                        grdLocations.Rows[iRow].Cells[iColumn].Style.SelectionBackColor = Color.Blue;
                        arlToAdd.Add(grdLocations.Rows[iRow].Cells[iColumn].Value);
                        locationBL.InsertSelectedLocations(arlToAdd);
                    }
                }
                // Mono's grid doesn't repaint a cell when only its Style.BackColor changes.
                grdLocations.Invalidate();
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }
        }
        /// <summary>
        /// Mirrors Select All: every cell is marked not selected and each code is deleted through
        /// its own single-code call.
        /// </summary>
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            try
            {
                Locations_BL locationBL = new Locations_BL();
                ArrayList arlToDelete = new ArrayList();
                for (int iRow = 0; iRow < 10; iRow ++)
                {
                   for (int iColumn = 1; iColumn <= 10; iColumn++)
                        {
                        arlToDelete.Clear();
                        grdLocations.Rows[iRow].Cells[iColumn].Tag = string.Empty;
                        grdLocations.Rows[iRow].Cells[iColumn].Style.BackColor = Color.White;
                        grdLocations.Rows[iRow].Cells[iColumn].Style.SelectionBackColor = Color.White;
                        arlToDelete.Add(grdLocations.Rows[iRow].Cells[iColumn].Value);
                        locationBL.DeleteSpecifiedSelectedLocations(arlToDelete);
                    }
                }
                // Mono's grid doesn't repaint a cell when only its Style.BackColor changes.
                grdLocations.Invalidate();
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }
        }
        /// <summary>
        /// Flips each cell in the row on its own rather than setting them all one way. A row with 3
        /// selected cells ends with the other 7 selected. The changes are then sent to Locations_BL
        /// as one insert list and one delete list.
        /// </summary>
        private void grdLocations_RowHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                //Allow the whole of a row to be toggled.
                int iRow = e.RowIndex;
                string strTag;
                // As with a cell click, the toggled locations are stored through Locations_BL.
                Locations_BL locationBL = new Locations_BL();
                ArrayList arlToAdd = new ArrayList();
                ArrayList arlToDelete = new ArrayList();
                for (int iColumnCounter = 1; iColumnCounter <= 10;iColumnCounter++)
                {
                    strTag = grdLocations.Rows[iRow].Cells[iColumnCounter].Tag.ToString();
                    if( strTag == null || strTag.Equals(string.Empty))
                    {
                        grdLocations.Rows[iRow].Cells[iColumnCounter].Tag = "1";
                        grdLocations.Rows[iRow].Cells[iColumnCounter].Style.BackColor = Color.Blue;
                        arlToAdd.Add(grdLocations.Rows[iRow].Cells[iColumnCounter].Value);
                    } 
                    else
                    {
                        grdLocations.Rows[iRow].Cells[iColumnCounter].Tag = string.Empty;
                        grdLocations.Rows[iRow].Cells[iColumnCounter].Style.BackColor = Color.White;
                        arlToDelete.Add(grdLocations.Rows[iRow].Cells[iColumnCounter].Value);
                    }
                }
                // Both lists may be empty, for example the delete list when no cell in the row was
                // selected.
                locationBL.InsertSelectedLocations(arlToAdd);
                locationBL.DeleteSpecifiedSelectedLocations(arlToDelete);
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }
        }
        /// <summary>
        /// Works like the row toggle, but on one column across rows 0 to 9: each cell is flipped
        /// and the codes are sent as one insert list and one delete list.
        /// </summary>
        private void grdLocations_ColumnHeaderMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                 //Allow the whole of a column to be toggled.
                int iColumn = e.ColumnIndex;
                string strTag;
                // Like the row toggle, this stores the toggled locations through Locations_BL.
                Locations_BL locationBL = new Locations_BL();
                ArrayList arlToAdd = new ArrayList();
                ArrayList arlToDelete = new ArrayList();
                for (int iRowCounter = 0; iRowCounter < 10;iRowCounter++)
                {
                    strTag = grdLocations.Rows[iRowCounter].Cells[iColumn].Tag.ToString();
                    if( strTag == null || strTag.Equals(string.Empty))
                    {
                        grdLocations.Rows[iRowCounter].Cells[iColumn].Tag = "1";
                        grdLocations.Rows[iRowCounter].Cells[iColumn].Style.BackColor = Color.Blue;
                        arlToAdd.Add(grdLocations.Rows[iRowCounter].Cells[iColumn].Value);
                    } 
                    else
                    {
                        grdLocations.Rows[iRowCounter].Cells[iColumn].Tag = string.Empty;
                        grdLocations.Rows[iRowCounter].Cells[iColumn].Style.BackColor = Color.White;
                        arlToDelete.Add(grdLocations.Rows[iRowCounter].Cells[iColumn].Value);
                    }
                }
                locationBL.InsertSelectedLocations(arlToAdd);
                locationBL.DeleteSpecifiedSelectedLocations(arlToDelete);
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The designer turns off the control box, so this Done button is how the form is
        /// dismissed. Hiding rather than closing keeps the form and its grid state for the next
        /// time it is shown.
        /// </summary>
        private void btnHide_Click(object sender, EventArgs e)
        {
            this.Hide();
        }
    }
}
