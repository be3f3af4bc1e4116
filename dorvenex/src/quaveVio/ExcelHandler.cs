using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System.Drawing;

namespace quaveVio
{
	class ExcelHandler
	{
		private Microsoft.Office.Interop.Excel.Application xl;

		private dorvenex.annotator.client.AnnotatorForm annotator;

		private string TEMPLATE_FILE = "report.dat";

		#region Constructor

		public ExcelHandler(dorvenex.annotator.client.AnnotatorForm parent) 
		{
			annotator = parent;
			// A new Excel process starts with every handler and runs until copyToExcel reaches
			// Quit.
			xl = new Microsoft.Office.Interop.Excel.Application();
		}
		#endregion

		/// <summary>
		/// Copies data from Datagridview to Excel template and saves as an Excel spreadsheet.
		/// </summary>
		/// <param name="source">Datagridview containing the data being copied.</param>
		/// <param name="specNames">Array containing the spec names associated with each version of given code.</param>
		/// <param name="colors">Array containing the int values associated with given colors</param>
		/// <param name="filename">Name of file to be saved</param>
		public void copyToExcel ( DataGridView source, String[] specNames, int[] colors, String filename )
		{
			// The current alert setting is saved so the finally block can put it back even if
			// SaveAs throws.
			bool dsp_alert = xl.DisplayAlerts;
			// Get the directory of the .exe file of application being used to generate report
			String path = AppDomain.CurrentDomain.BaseDirectory;
			
			Workbook wb = null;
			try
			{
                // specifies file to use as an Excel Template
			    wb = xl.Workbooks.Add(path + TEMPLATE_FILE);
                Worksheet ws = ((Worksheet)wb.Worksheets[1]);

                // Builds header for report
                buildReportHeaders(source, specNames, ws);

                // Builds body of report
                buildReportBody(source, ws, colors);

                // Removes any unwanted information from report
                cleanUp(ws, source.ColumnCount - 1, source.RowCount + 3);

                // Inserts sceanrio value into report
                ws.Cells[1, 2] = getScenario(filename);

				try
				{
					// turn off save alert
					xl.DisplayAlerts = false;
					wb.SaveAs(filename, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
				}
				finally
				{
					xl.DisplayAlerts = dsp_alert;
				}
			}
			finally
			{
				// Even when building or saving the report throws, the workbook is closed unsaved and
				// Quit ends the Excel instance created in the constructor, so each ExcelHandler serves
				// only one export.
				if (wb != null) wb.Close(false, Type.Missing, Type.Missing);
				xl.Quit();
			}
		    
		}

        /// <summary>
        /// Gets scenario number and title from file name
        /// </summary>
        /// <param name="filename">Name of the Excel file being saved to.</param>
        /// <returns>Scenaro number and title</returns>
        private string getScenario(string filename)
        {
            string[] subDirs = filename.Split(new char[]{'\\', '/'});            
            string name = subDirs[subDirs.Length-1];

            StringBuilder scenario = new StringBuilder();

            string[] split = name.Split(new char[] { '.' });

            // A name with no dot is used whole. Otherwise only the last extension is dropped, so
            // "Run 3.v2.xlsx" becomes "Run 3.v2".
            if (split.Length==1)
            {
                scenario.Append(split[0]);
            }
            else
            {                
                for (int i = 0; i < split.Length - 1; i++)
                {
                    scenario.Append(split[i]);
                    if (i < split.Length - 2)
                    {
                        scenario.Append(".");
                    }
                }
            }

            return scenario.ToString();
        }

        /// <summary>
		/// Builds report header.
		/// </summary>
		/// <param name="source">DataGridView being pulled from.</param>
		/// <param name="specNames">List of the background spec names for all code versions.</param>
		/// <param name="ws">Worksheet that is being populated.</param>
        private void buildReportHeaders ( DataGridView source, String[] specNames, Worksheet ws )
        {
            int j = 1; // iterator that keeps track of the current spec name
			// Loop through all columns in body of DataGridView
			foreach ( System.Windows.Forms.DataGridViewColumn c in source.Columns )
			{
				// if column index is between 1 and 4 copy directly over
                if (c.Index >= 1 && c.Index <= 4)
                {
                    // Column 0 of the grid is never exported. Columns 1 to 4 keep the same index
                    // on the sheet.
                    ws.Cells[2, c.Index] = c.HeaderText;

                }
                        // if column index greater than 4 provide spec names for column headers
                        // spec names are provided in the order they were added in the code
                else if (c.Index > 4)
                {
                    // j starts at 1, so specNames[0] is never a column header. Grid column 5 takes
                    // specNames[1], and specNames needs more entries than there are columns past
                    // index 4.
                    ws.Cells[3, c.Index] = specNames[j].ToString();

                    formatRangeAsHeader(ws, 3, c.Index);
                    j++;
                }

			}

            // merge and format title of group header
            ws.get_Range("E2", columnLetter(4+specNames.Length-1) + "2").MergeCells = true;
            // The group header spans columns 5 through 4 + specNames.Length - 1. With three names
            // that is E2:F2, matching the two spec columns filled above.
            formatRangeAsHeader(ws.get_Range("E2", columnLetter(4+specNames.Length-1) + "2"));
            ws.get_Range("E2", Type.Missing).HorizontalAlignment = XlHAlign.xlHAlignCenter;

        }

		/// <summary>
		/// Builds body of report.
		/// </summary>
		/// <param name="source">DataGridView being pulled from.</param>
		/// <param name="ws">Worksheet that is being populated.</param>
		/// <param name="colors">Array that contains associated color integer values.</param>
        private void buildReportBody ( DataGridView source, Worksheet ws, int[] colors )
        {
            // Loop through all rows of DataGridView
			foreach ( DataGridViewRow r in source.Rows)
			{
				// Loop through all columns of DataGridView
				foreach ( System.Windows.Forms.DataGridViewColumn c in source.Columns )
				{
					// if column index = 1, set a hyperlink in the corresponding cell
					if(c.Index == 1)
					{
						// Data rows start at sheet row 4, below the group header in row 2 and the
						// spec names in row 3.
						if(r.Cells[c.Index].Value!=null)
							setCellHyperlink(ws, r.Cells[c.Index].Value.ToString(),r.Index + 4, c.Index);
					}

					// if column index is 2,3 or 4 simply copy over the data
					else if(c.Index > 1 && c.Index < 5)
					{
						if(r.Cells[c.Index].Value!=null)
							ws.Cells[r.Index + 4, c.Index] = r.Cells[c.Index].Value.ToString();
					}

					// if column index is greater than 4, populate cell with scale number and provide appropriate color
					else if(c.Index > 4)
					{
						if(r.Cells[c.Index].Value!=null)
						{   
							string cellText = (r.Cells[c.Index].Value.ToString()).Trim();
							ws.Cells[r.Index + 4, c.Index] = cellText;

                            short colorIdx;
                            //if cell has an asterisk, add comment from cell Tooltip, and retrieve color value
                            if (cellText.IndexOf("*") > 0)
                            {
                                colorIdx = short.Parse(cellText.Substring(0, cellText.Length - 1).Trim());
                                setCellComment(ws.Cells[r.Index + 4, c.Index] as Range, r.Cells[c.Index].ToolTipText);
                            }
                            else
                            {
                                // The text must parse as a short and be a valid index into colors,
                                // otherwise Parse or the array lookup throws and the export stops
                                // before saving.
                                colorIdx = short.Parse(cellText);
                            }

							// associate color with cell text, and fill cell with appropriate color
							setCellColor(ws.Cells[r.Index + 4, c.Index] as Range, colors[colorIdx]);
						}
					}
				}
			}
        }


        /// <summary>
        /// Sets comment for given cell.
        /// </summary>
        /// <param name="cell">Cell being annotated.</param>
        /// <param name="comment">Comment being added.</param>
        private void setCellComment(Range cell, string comment)
        {
            cell.AddComment(comment);
        }

        /// <summary>
        /// Gets appropriate column letter for given column number.
        /// </summary>
        /// <param name="columnNumber">Numeral representation of column index.</param>
        /// <returns>Corresponding column letter given column index.</returns>
		private string columnLetter(int columnNumber) {

			// If column number is greater than 26 encountered, need two letters, take doulble slashed division
			// add 64 to provide the corresponding letter. add 65 to modul to provide subsequent letter.
			if(columnNumber > 26) 
			{
                // (columnNumber - 1) / 26 is already integer division. With 28 this gives 1, so
                // 'A'; (28 - 1) % 26 = 1 gives 'B', so "AB". Above 702 (ZZ) the first character is
                // no longer a letter.
                char column1 = (char)(Conversion.Int((columnNumber - 1) / 26) + 64);
                char column2 = (char)((columnNumber - 1) % 26 + 65);
				return column1.ToString() + column2.ToString();				
			}
			else
			{
                // 1 maps to "A" and 26 to "Z". Column 0 yields '@', so callers must pass at least
                // 1.
                return ((char)(columnNumber + 64)).ToString();
			}		
		}

        /// <summary>
        /// Sets hyperlink for given cell.
        /// </summary>
        /// <param name="ws">Excel worksheet being populated.</param>
        /// <param name="textToDisplay">Wafer number being converted to hyperlink.</param>
        /// <param name="row">Current cell row.</param>
        /// <param name="col">Current cell col.</param>
		private void setCellHyperlink(Worksheet ws, string textToDisplay, int row, int col)
		{		
			// The cell address is built from columnLetter, so col must be at least 1. The link
			// target comes from the parent form.
			ws.Hyperlinks.Add(ws.get_Range(columnLetter(col) + row.ToString(), Type.Missing), annotator.LinkToDelphion(textToDisplay), Type.Missing, Type.Missing, textToDisplay);						 
		}
		
        /// <summary>
        /// Formats cell as header.
        /// </summary>
        /// <param name="ws">Excel worksheet being populated.</param>
        /// <param name="row">Current cell row.</param>
        /// <param name="col">Current cell col.</param>
        private void formatRangeAsHeader( Worksheet ws, int row, int col)
        {
            Range range = ws.get_Range(columnLetter(col) + row.ToString(), Type.Missing);

            // set formatting
            formatRangeAsHeader(range);
        }

		/// <summary>
		/// Format cells as header.
		/// </summary>
		/// <param name="range">Range of cells being formatted.</param>
        private void formatRangeAsHeader ( Range range )
        {
            // update borders
            setRangeBorder(range);

            // formatting for header
            range.Interior.ColorIndex = 36;
            range.Interior.Pattern = XlPattern.xlPatternSolid;
            range.Interior.PatternColorIndex = XlColorIndex.xlColorIndexAutomatic;                        
        }

		/// <summary>
		/// Format border of cell range.
		/// </summary>
		/// <param name="range">Range of cells being formatted.</param>
        private static void setRangeBorder(Range range)
        {
            range.Borders[XlBordersIndex.xlEdgeLeft].LineStyle = XlLineStyle.xlContinuous;
            range.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
            range.Borders[XlBordersIndex.xlEdgeRight].LineStyle = XlLineStyle.xlContinuous;
            range.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
            range.Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlThin;
            range.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
            range.Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlThin;
            range.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
            range.Borders[XlBordersIndex.xlEdgeLeft].ColorIndex = XlColorIndex.xlColorIndexAutomatic;
            range.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = XlColorIndex.xlColorIndexAutomatic;
            range.Borders[XlBordersIndex.xlEdgeRight].ColorIndex = XlColorIndex.xlColorIndexAutomatic;
            range.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = XlColorIndex.xlColorIndexAutomatic;
        }

		/// <summary>
		/// Fill cell range with color and format border.
		/// </summary>
		/// <param name="range">Range of cells being formatted.</param>
		/// <param name="color">Color being filled in cell.</param>
        private void setCellColor(Range range, int color)
        {            
            // Color.FromArgb reads the int as ARGB, and ToOle reorders it into the OLE color value
            // Excel expects.
            range.Interior.Color = ColorTranslator.ToOle(Color.FromArgb(color));
            setRangeBorder(range);
        }

		/// <summary>
		/// Remove unwanted information from grid.
		/// </summary>
		/// <param name="ws">Chart being evaluated.</param>
		/// <param name="lastColumn">Last column containing relevant data.</param>
		/// <param name="lastRow">Last row containing relevant data.</param>
        private void cleanUp(Worksheet ws, int lastColumn, int lastRow)
        {
            // Grid column index c is written to sheet column c, so the last used sheet column is
            // ColumnCount - 1. This clears every column to its right from row 4 down to IV65536,
            // the last cell of the old 256 by 65536 sheet size.
            ws.get_Range(columnLetter(lastColumn + 1) + "4", "IV65536").Clear();            
            // Grid rows are written from row 4, so lastRow = RowCount + 3. With RowCount 10 this
            // clears from A13 down.
            ws.get_Range("A" + lastRow.ToString(), "IV65536").Clear();
        }

	}
}
