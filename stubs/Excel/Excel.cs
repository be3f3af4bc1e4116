// Replacement for Microsoft.Office.Interop.Excel: there is no Excel and no COM here. Only the types
// and members that ExcelHandler calls, handing the work to ClosedXML: the workbook is opened from
// the template file, changed in memory and saved as a real .xlsx file.
using System;
using System.Drawing;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlExclusive }
    public enum XlHAlign { xlHAlignCenter }
    public enum XlPattern { xlPatternSolid }
    public enum XlColorIndex { xlColorIndexAutomatic }
    public enum XlBordersIndex { xlEdgeLeft, xlEdgeTop, xlEdgeRight, xlEdgeBottom }
    public enum XlLineStyle { xlContinuous }
    public enum XlBorderWeight { xlThin }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(); }
        public bool DisplayAlerts { get; set; }
        public Workbooks Workbooks { get; private set; }
        // No Excel process runs, so there is nothing to end
        public void Quit() { }
    }

    public class Workbooks
    {
        // Opens a new workbook on the template file
        public Workbook Add(object Template)
        {
            return new Workbook(new XLWorkbook(new MemoryStream(File.ReadAllBytes((string)Template))));
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook workbook;
        internal Workbook(XLWorkbook workbook) { this.workbook = workbook; Worksheets = new Sheets(workbook); }
        public Sheets Worksheets { get; private set; }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                workbook.SaveAs(ms);
                File.WriteAllBytes((string)Filename, ms.ToArray());
            }
        }

        // Closes the workbook unsaved: the file keeps what SaveAs last wrote
        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { workbook.Dispose(); }
    }

    public class Sheets
    {
        private readonly XLWorkbook workbook;
        internal Sheets(XLWorkbook workbook) { this.workbook = workbook; }
        public object this[object Index] { get { return new Worksheet(workbook.Worksheet(Convert.ToInt32(Index))); } }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet sheet;
        internal Worksheet(IXLWorksheet sheet) { this.sheet = sheet; Hyperlinks = new Hyperlinks(); }
        public Range Cells { get { return new Range(sheet.Range("A1")); } }
        public Hyperlinks Hyperlinks { get; private set; }

        public Range get_Range(object Cell1, object Cell2)
        {
            if (Cell2 == Type.Missing) return new Range(sheet.Range((string)Cell1));
            // As in Excel, the two cells are opposite corners in either order: E2 to D2 is D2:E2
            IXLRangeAddress address = sheet.Range((string)Cell1 + ":" + (string)Cell2).RangeAddress;
            IXLAddress first = address.FirstAddress, last = address.LastAddress;
            return new Range(sheet.Range(Math.Min(first.RowNumber, last.RowNumber), Math.Min(first.ColumnNumber, last.ColumnNumber),
                Math.Max(first.RowNumber, last.RowNumber), Math.Max(first.ColumnNumber, last.ColumnNumber)));
        }
    }

    public class Hyperlinks
    {
        public object Add(object Anchor, string Address, object SubAddress, object ScreenTip, object TextToDisplay)
        {
            IXLCell cell = ((Range)Anchor).range.FirstCell();
            cell.Value = TextToDisplay;
            cell.Hyperlink = new XLHyperlink(Address);
            return cell.Hyperlink;
        }
    }

    public class Range
    {
        internal readonly IXLRange range;
        internal Range(IXLRange range) { this.range = range; }

        // The cell at that row and column, counted from the range's first cell
        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(Cell(RowIndex, ColumnIndex).AsRange()); }
            set { Cell(RowIndex, ColumnIndex).Value = value; }
        }
        private IXLCell Cell(object RowIndex, object ColumnIndex)
        {
            IXLAddress first = range.RangeAddress.FirstAddress;
            return range.Worksheet.Cell(first.RowNumber + Convert.ToInt32(RowIndex) - 1, first.ColumnNumber + Convert.ToInt32(ColumnIndex) - 1);
        }

        public object MergeCells { set { if ((bool)value) range.Merge(); } }
        // xlHAlignCenter, the one alignment there is
        public object HorizontalAlignment { set { range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; } }
        public Interior Interior { get { return new Interior(range); } }
        public Borders Borders { get { return new Borders(range); } }
        public void AddComment(object Text) { range.FirstCell().Comment.AddText((string)Text); }
        public void Clear() { range.Clear(); }
    }

    public class Interior
    {
        private readonly IXLRange range;
        internal Interior(IXLRange range) { this.range = range; }
        public object ColorIndex { set { range.Style.Fill.BackgroundColor = ColorOf(value); } }
        public object PatternColorIndex { set { range.Style.Fill.PatternColor = ColorOf(value); } }
        // xlPatternSolid, the one pattern there is
        public object Pattern { set { range.Style.Fill.PatternType = XLFillPatternValues.Solid; } }
        // An OLE colour, as ColorTranslator.ToOle gives it
        public object Color { set { range.Style.Fill.BackgroundColor = XLColor.FromColor(ColorTranslator.FromOle(Convert.ToInt32(value))); } }

        // A colour of Excel's palette by its index; automatic is black
        internal static XLColor ColorOf(object colorIndex)
        {
            return colorIndex is XlColorIndex ? XLColor.Black : XLColor.FromIndex(Convert.ToInt32(colorIndex));
        }
    }

    public class Borders
    {
        private readonly IXLRange range;
        internal Borders(IXLRange range) { this.range = range; }
        public Border this[XlBordersIndex Index] { get { return new Border(range, Index); } }
    }

    // One outer edge of a range
    public class Border
    {
        private readonly IXLRange range;
        private readonly XlBordersIndex index;
        internal Border(IXLRange range, XlBordersIndex index) { this.range = range; this.index = index; }

        // xlContinuous and xlThin, the one line style and weight there are, both draw a thin line
        public object LineStyle { set { SetEdge(XLBorderStyleValues.Thin, null); } }
        public object Weight { set { SetEdge(XLBorderStyleValues.Thin, null); } }
        public object ColorIndex { set { SetEdge(null, Interior.ColorOf(value)); } }

        private void SetEdge(XLBorderStyleValues? style, XLColor color)
        {
            switch (index)
            {
                case XlBordersIndex.xlEdgeLeft:
                    IXLBorder left = range.FirstColumn().Style.Border;
                    if (style.HasValue) left.LeftBorder = style.Value;
                    if (color != null) left.LeftBorderColor = color;
                    break;
                case XlBordersIndex.xlEdgeTop:
                    IXLBorder top = range.FirstRow().Style.Border;
                    if (style.HasValue) top.TopBorder = style.Value;
                    if (color != null) top.TopBorderColor = color;
                    break;
                case XlBordersIndex.xlEdgeRight:
                    IXLBorder right = range.LastColumn().Style.Border;
                    if (style.HasValue) right.RightBorder = style.Value;
                    if (color != null) right.RightBorderColor = color;
                    break;
                default:
                    IXLBorder bottom = range.LastRow().Style.Border;
                    if (style.HasValue) bottom.BottomBorder = style.Value;
                    if (color != null) bottom.BottomBorderColor = color;
                    break;
            }
        }
    }
}
