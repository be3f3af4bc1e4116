/*
 * Drives the client's Windows Forms against databases built through Annotator_BL. It covers the
 * main AnnotatorForm grid, the Locations button that opens LocationsForm and reloads the grid, the
 * location grid's clicks and buttons, and the Excel export. Private handlers and fields of
 * LocationsForm are reached by reflection, and controls are found by name anywhere under a form.
 * The export runs in a second AppDomain whose ApplicationBase lets report.dat be found, and the
 * written workbooks are then read back with ClosedXML.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using dorvenex.annotator.business.services;
using dorvenex.annotator.client;
using Xunit;

namespace dorvenex.annotator.tests
{
    public class ClientTests
    {
        // Two specifications; patents 1 and 2 ranked for both, a comment on patent 1's first rank
        private static string AnnotatedDatabase()
        {
            string strPath = Sample.NewDatabase();
            Annotator_BL bl = new Annotator_BL(strPath);
            DataTable specs = bl.GetSpecifications();
            specs.Rows.Add(1, "Catalysts", "Low temperature catalysts");
            specs.Rows.Add(2, "Recycling", "Catalyst recovery");
            bl.SaveSpecification(specs);
            bl.CreatePatentLocationIndex();
            Sample.SelectLocations("A01", "A04", "B07");
            foreach (DataRow dr in bl.GetAnnotations().Rows)
            {
                // PatentCrossTabId comes back as a long, so it is compared with 1L and 2L; a boxed
                // int 1 would not equal it. Patent 1 gets ranks 3 and 1, patent 2 gets 0 and 4,
                // and the other patents get no ranks.
                dr["Ranks"] = dr["PatentCrossTabId"].Equals(1L) ? "3,1" : dr["PatentCrossTabId"].Equals(2L) ? "0,4" : "";
                bl.SaveAnnotations(dr);
            }
            DataTable comments = bl.GetComments();
            comments.Rows.Add(1, 5, "Claims the catalyst");
            bl.SaveComments(comments);
            return strPath;
        }

        private static T Find<T>(Control parent, string strName) where T : Control
        {
            // Searches all descendants, since controls may sit inside panels. A name that is not
            // found throws IndexOutOfRangeException at [0].
            return (T)parent.Controls.Find(strName, true)[0];
        }

        [Fact]
        public void MainWindowShowsThePatentsWithTheirRanksAndComments()
        {
            using (AnnotatorForm form = new AnnotatorForm(AnnotatedDatabase()))
            {
                DataGridView grid = Find<DataGridView>(form, "grdAnnotations");
                // Four patents sit at A01, A04 and B07. Headers 1 to 6 are the fixed columns
                // followed by one column per specification title.
                Assert.Equal(4, grid.RowCount);
                Assert.Equal(new object[] { "Document ID", "Assignee", "Title", "Search Groups", "Catalysts", "Recycling" },
                    new[] { 1, 2, 3, 4, 5, 6 }.Select(i => grid.Columns[i].HeaderText));
                Assert.Equal("US5001001", grid.Rows[0].Cells[1].Value);
                // A star after the rank marks a cell that has a comment, and the comment's text
                // becomes the tooltip. A rank of 0 still shows, while a patent with no ranks gives
                // a null cell.
                Assert.Equal("3*", grid.Rows[0].Cells[5].Value);
                Assert.Equal("Claims the catalyst", grid.Rows[0].Cells[5].ToolTipText);
                Assert.Equal("1", grid.Rows[0].Cells[6].Value);
                Assert.Equal("0", grid.Rows[1].Cells[5].Value);
                Assert.Null(grid.Rows[2].Cells[5].Value);
            }
        }

        [Fact]
        public void LocationsButtonReloadsTheMainWindowOnceDone()
        {
            using (AnnotatorForm form = new AnnotatorForm(AnnotatedDatabase()))
            {
                form.Show();
                // A Windows Forms timer ticks only while messages are pumped on this thread, so it
                // fires inside the loop the button's click keeps while the locations window is
                // open. The tick selects D09 and hides that window so that the click can return.
                Timer timer = new Timer();
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (open is LocationsForm && open.Visible)
                        {
                            timer.Stop();
                            Sample.SelectLocations("D09");
                            Find<Button>(open, "btnHide").PerformClick();
                            break;
                        }
                    }
                };
                timer.Start();
                Find<Button>(form, "btnLocations").PerformClick();
                // The added D09 location brings the grid from 4 to 5 rows, and the main form is
                // enabled again.
                Assert.Equal(5, Find<DataGridView>(form, "grdAnnotations").RowCount);
                Assert.True(form.Enabled);
            }
        }

        [Fact]
        public void LocationsFormShowsSelectsAndClearsTheLocations()
        {
            Sample.Open();
            Sample.SelectLocations("A04");
            Locations_BL bl = new Locations_BL();
            using (LocationsForm form = new LocationsForm())
            {
                // The grid is 10 by 10: rows are letters A to J, columns 1 to 10 hold locations
                // A01 to J10, and column 0 holds each row's heading.
                form.FillLocationGrid();
                form.SetHeadings();
                form.Show();
                DataGridView grid = Find<DataGridView>(form, "grdLocations");
                Assert.Equal("A01", grid.Rows[0].Cells[1].Value);
                Assert.Equal("J10", grid.Rows[9].Cells[10].Value);
                // Selected cells are blue and the others white; the initially selected A04 is at
                // row 0, column 4.
                Assert.Equal(Color.Blue, grid.Rows[0].Cells[4].Style.BackColor);
                Assert.Equal(Color.White, grid.Rows[0].Cells[1].Style.BackColor);
                Assert.Equal("Catalyst", grid.Rows[0].Cells[0].Value);
                Assert.Equal("Solvent", grid.Rows[9].Cells[0].Value);
                Assert.True(Find<Panel>(form, "pnlLocationHeaders").Visible);
                ArrayList arlColumnHeadings = (ArrayList)typeof(LocationsForm).GetField("arlColumnHeadings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // Each entry of the private heading list holds a number and a title, and entry 9
                // belongs to column 10.
                Assert.Equal(new[] { "10", "Process & Control" }, (string[])arlColumnHeadings[9]);

                MethodInfo cellClick = typeof(LocationsForm).GetMethod("grdLocations_CellClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Cell (column 2, row 1) is B02. The first click selects it alongside A04, and the
                // second clears it again.
                cellClick.Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(2, 1) });
                Assert.Equal(2, bl.GetSelectedLocations().Rows.Count);
                Assert.Equal(Color.Blue, grid.Rows[1].Cells[2].Style.BackColor);
                cellClick.Invoke(form, new object[] { grid, new DataGridViewCellEventArgs(2, 1) });
                Assert.Single(bl.GetSelectedLocations().Rows);

                Find<Button>(form, "btnSelectAll").PerformClick();
                // Select all marks all 100 locations, and clear all removes every one.
                Assert.Equal(100, bl.GetSelectedLocations().Rows.Count);
                Find<Button>(form, "btnClearAll").PerformClick();
                Assert.Empty(bl.GetSelectedLocations().Rows);

                // A row header's double click toggles row B, then a column header's toggles column 2
                MouseEventArgs doubleClick = new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0);
                typeof(LocationsForm).GetMethod("grdLocations_RowHeaderMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { grid, new DataGridViewCellMouseEventArgs(-1, 1, 0, 0, doubleClick) });
                // Row B's ten locations are now selected.
                Assert.Equal(10, bl.GetSelectedLocations().Rows.Count);
                typeof(LocationsForm).GetMethod("grdLocations_ColumnHeaderMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { grid, new DataGridViewCellMouseEventArgs(2, -1, 0, 0, doubleClick) });
                // The column toggle flips each cell of column 2. B02, already on from row B, goes
                // off and the nine others come on, so 10 - 1 + 9 = 18.
                Assert.Equal(18, bl.GetSelectedLocations().Rows.Count);
                Assert.Empty(bl.GetSelectedLocations().Select("Location = 'B02'"));
                Find<Button>(form, "btnHide").PerformClick();
                Assert.False(form.Visible);
            }
        }

        /// <summary>
        /// Runs inside the export domain. DoCallBack takes a delegate with no arguments, so the
        /// database path and file name arrive through the domain's data slots, and the method is
        /// static so that no instance has to cross domains.
        /// </summary>
        private static void Export()
        {
            using (AnnotatorForm form = new AnnotatorForm((string)AppDomain.CurrentDomain.GetData("Database")))
                form.Export((string)AppDomain.CurrentDomain.GetData("FileName"));
        }

        [Fact]
        public void ExportWritesTheRankedPatentsToTheReport()
        {
            // Uses a fresh folder for each run. The file name without its extension becomes the
            // sheet title in B1.
            string strFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Scenario 7.xlsx");
            Directory.CreateDirectory(Path.GetDirectoryName(strFileName));
            // ExcelHandler opens report.dat from the program's folder, whose name it takes to end
            // with a separator, as the program's does and the test domain's does not
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory + Path.DirectorySeparatorChar;
            AppDomain domain = AppDomain.CreateDomain("Export", null, setup);
            domain.SetData("Database", AnnotatedDatabase());
            domain.SetData("FileName", strFileName);
            domain.DoCallBack(Export);
            // With no specification, the group header's range runs from E2 back to D2
            string strEmptyFileName = Path.Combine(Path.GetDirectoryName(strFileName), "Scenario 0.xlsx");
            domain.SetData("Database", Sample.NewDatabase());
            domain.SetData("FileName", strEmptyFileName);
            domain.DoCallBack(Export);
            AppDomain.Unload(domain);
            Assert.Equal("Scenario 0", new XLWorkbook(new MemoryStream(File.ReadAllBytes(strEmptyFileName))).Worksheet(1).Cell("B1").GetString());

            IXLWorksheet ws = new XLWorkbook(new MemoryStream(File.ReadAllBytes(strFileName))).Worksheet(1);
            Assert.Equal("Scenario 7", ws.Cell("B1").GetString());
            // Row 2 holds the group headings, with E2 merged over the specification columns, and
            // row 3 holds the specification titles. Patents start at row 4, each with a hyperlink
            // on its document ID.
            Assert.Equal("Search Groups", ws.Cell("D2").GetString());
            Assert.True(ws.Cell("E2").IsMerged());
            Assert.Equal("Recycling", ws.Cell("F3").GetString());
            Assert.Equal("US5001001", ws.Cell("A4").GetString());
            Assert.Equal("http://www.delphion.com/details?pn=US5001001", ws.Cell("A4").GetHyperlink().ExternalAddress.ToString());
            Assert.Equal("Polymer film for packaging", ws.Cell("C6").GetString());
            // Only patent 1's first rank has a comment. The fills of rank 3 (E4, patent 1) and
            // rank 4 (F5, patent 2) are compared by ARGB value.
            Assert.Equal("Claims the catalyst", ws.Cell("E4").Comment.Text);
            Assert.False(ws.Cell("F4").HasComment);
            Assert.Equal(Color.FromArgb(255, 165, 0).ToArgb(), ws.Cell("E4").Style.Fill.BackgroundColor.Color.ToArgb());
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), ws.Cell("F5").Style.Fill.BackgroundColor.Color.ToArgb());
            // Columns E and F hold the two specifications, so F is the last column used; rows 4 to
            // 6 hold three patents.
            Assert.Equal(6, ws.LastRowUsed().RowNumber());
            Assert.Equal(6, ws.LastColumnUsed().ColumnNumber());
        }
    }
}
