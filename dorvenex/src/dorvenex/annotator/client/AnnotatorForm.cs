/*
 * Shows one grid row per patent from the business layer, with a column per specification holding
 * the patent's rank and a marker for comments. The constructor builds the location index, lays out
 * the controls and fills the grid; the Locations dialog leads back to a refill, and the Export
 * button copies the grid to a workbook. dtblSpecifications is set by FillAnnotationGrid and read
 * by Export, which therefore relies on the grid having been filled first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using dorvenex.annotator.common;
using dorvenex.annotator.business.services;
using quaveVio;
namespace dorvenex.annotator.client
{
    /// <summary>
    /// The main window: the patents at the selected locations, with their rank for each
    /// specification.
    /// </summary>
    public class AnnotatorForm : Form
    {
        private Annotator_BL annotatorBL;
        private DataTable dtblSpecifications;
        private DataGridView grdAnnotations = new DataGridView();
        private Button btnLocations = new Button();
        private Button btnExport = new Button();
        public AnnotatorForm(string strDatabasePath)
        {
            //Open the database: every business service then works through this connection.
            annotatorBL = new Annotator_BL(strDatabasePath);
            // This runs once per window, before the first grid fill.
            annotatorBL.CreatePatentLocationIndex();

            Text = "Annotator";
            Width = 900;
            Height = 500;
            grdAnnotations.Name = "grdAnnotations";
            grdAnnotations.Dock = DockStyle.Fill;
            grdAnnotations.ReadOnly = true;
            btnLocations.Name = "btnLocations";
            btnLocations.Text = "Locations...";
            btnLocations.Click += new EventHandler(btnLocations_Click);
            btnExport.Text = "Export...";
            btnExport.Click += new EventHandler(btnExport_Click);
            FlowLayoutPanel pnlButtons = new FlowLayoutPanel();
            pnlButtons.Dock = DockStyle.Top;
            pnlButtons.Height = 32;
            pnlButtons.Controls.Add(btnLocations);
            pnlButtons.Controls.Add(btnExport);
            // Docking lays out the last added control first, so the panel takes the top strip and
            // the grid, added first, fills the rest.
            Controls.Add(grdAnnotations);
            Controls.Add(pnlButtons);
            FillAnnotationGrid();
        }
        public void FillAnnotationGrid()
        {
            try
            {
                // Laid out as ExcelHandler reads it: column 0 is not exported, columns 1 to 4 are
                // copied, and each column after them is one specification.
                grdAnnotations.Columns.Clear();
                grdAnnotations.Columns.Add("PatentCrossTabId", "PatentCrossTabId");
                grdAnnotations.Columns[0].Visible = false;
                grdAnnotations.Columns.Add("DocumentID", "Document ID");
                grdAnnotations.Columns.Add("Assignee", "Assignee");
                grdAnnotations.Columns.Add("Title", "Title");
                grdAnnotations.Columns.Add("SearchGroups", "Search Groups");
                // Specification columns take the row order of dtblSpecifications, and both the
                // rank loop and Export rely on that same order.
                dtblSpecifications = annotatorBL.GetSpecifications();
                foreach (DataRow dtrSpecification in dtblSpecifications.Rows)
                {
                    grdAnnotations.Columns.Add("Spec" + dtrSpecification["SpecNo"], dtrSpecification["Title"].ToString());
                }
                DataTable dtblComments = annotatorBL.GetComments();
                DataTable dtblAnnotations = annotatorBL.GetAnnotations(annotatorBL.getCurrentAnnotatorFilterString(), "");
                foreach (DataRow dtrAnnotation in dtblAnnotations.Rows)
                {
                    // Rows.Add returns the new row's index, which fetches the row for its rank
                    // cells.
                    DataGridViewRow gridRow = grdAnnotations.Rows[grdAnnotations.Rows.Add(dtrAnnotation["PatentCrossTabId"], dtrAnnotation["Document ID"],
                        dtrAnnotation["Assignee"], dtrAnnotation["Title"], dtrAnnotation["Search Groups"])];
                    //The ranks are in SpecNo order, one for each specification column.
                    string[] strRanks = dtrAnnotation["Ranks"].ToString().Split(',');
                    // Both bounds stop the loop: ranks beyond the specification count are dropped,
                    // and a short list leaves the remaining columns empty. For Ranks "3,,1" with
                    // two specifications, column 5 gets 3, column 6 stays empty and the 1 is
                    // ignored.
                    for (int iRank = 0; iRank < strRanks.Length && iRank < dtblSpecifications.Rows.Count; iRank++)
                    {
                        if (strRanks[iRank].Trim().Length > 0)
                        {
                            // The five fixed columns 0 to 4 come first, so rank iRank lands in
                            // column iRank + 5.
                            DataGridViewCell cell = gridRow.Cells[iRank + 5];
                            cell.Value = strRanks[iRank].Trim();
                            // A commented cell shows "*" after its rank and the comment as its tip.
                            DataRow[] dtrComments = dtblComments.Select("PatentCrossTabId = " + dtrAnnotation["PatentCrossTabId"] + " AND CellNo = " + cell.ColumnIndex);
                            // CellNo is matched against the grid column index, so a comment on the
                            // first specification is stored with CellNo 5; only the first match is
                            // shown.
                            if (dtrComments.Length > 0)
                            {
                                cell.Value += "*";
                                cell.ToolTipText = dtrComments[0]["Comment"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure ends the fill, leaving the grid with the columns and rows built so
                // far.
                Exceptions.LogException(exc);
            }
        }
        public string LinkToDelphion(string strDocumentId)
        {
            return "http://www.delphion.com/details?pn=" + strDocumentId;
        }
        public void Export(string strFileName)
        {
            try
            {
                //The headers start at index 1, so the first entry is not a specification.
                string[] strSpecNames = new string[dtblSpecifications.Rows.Count + 1];
                // With three specifications the array has four entries: empty, then the three
                // titles in grid column order.
                strSpecNames[0] = string.Empty;
                for (int iSpec = 0; iSpec < dtblSpecifications.Rows.Count; iSpec++)
                {
                    strSpecNames[iSpec + 1] = dtblSpecifications.Rows[iSpec]["Title"].ToString();
                }
                new ExcelHandler(this).copyToExcel(grdAnnotations, strSpecNames, annotatorBL.GetRankColors(), strFileName);
            }
            catch (Exception exc)
            {
                Exceptions.LogException(exc);
            }
        }
        private void btnLocations_Click(object sender, EventArgs e)
        {
            // using disposes the dialog once ShowDialog returns, which matters because Done only
            // hides it.
            using (LocationsForm locationsForm = new LocationsForm())
            {
                locationsForm.FillLocationGrid();
                locationsForm.SetHeadings();
                locationsForm.ShowDialog(this);
                // Done hides the form rather than closing it, and Mono then leaves this window disabled.
                Enabled = true;
            }
            //The selected locations decide which patents show.
            FillAnnotationGrid();
        }
        private void btnExport_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "Excel workbook (*.xlsx)|*.xlsx";
            if (dlgSave.ShowDialog(this) == DialogResult.OK)
            {
                Export(dlgSave.FileName);
            }
        }
    }
}
