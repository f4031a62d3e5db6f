// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program, not to be had here): only the
// members ExportFileTool.SaveToExcel_Pak calls, handing on to ClosedXML, which writes the workbook
// (in the .xlsx format, whatever the file name).
using System;
using System.IO;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlLineStyle { xlContinuous = 1 }
    public enum XlVAlign { xlVAlignCenter = -4108 }
    public enum XlRgbColor { rgbYellow = 65535 }
    public enum XlFileFormat { xlExcel8 = 56 }
    public enum XlSaveAsAccessMode { xlNoChange = 1 }

    public class Application
    {
        internal XLWorkbook book = new XLWorkbook();
        internal IXLWorksheet sheet;

        public Application()
        {
            sheet = book.AddWorksheet("Sheet1");
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; private set; }
        public CellIndexer Cells { get { return new CellIndexer(sheet); } }

        public Range get_Range(object cell1, object cell2 = null)
        {
            string address = cell2 is string ? cell1 + ":" + cell2 : cell1.ToString();
            return new Range(sheet.Range(address));
        }

        /// <summary>
        /// Does nothing here, unlike Excel, where Quit closes the application.
        /// </summary>
        public void Quit() { }
    }

    public class CellIndexer
    {
        private IXLWorksheet sheet;
        internal CellIndexer(IXLWorksheet sheet) { this.sheet = sheet; }
        /// <summary>One-based row and column; a leading apostrophe keeps the value as text.</summary>
        public object this[int row, int column]
        {
            set { sheet.Cell(row, column).SetValue(value.ToString().TrimStart('\'')); }
        }
    }

    public class Workbooks
    {
        private Application app;
        internal Workbooks(Application app) { this.app = app; }
        /// <summary>
        /// The template is ignored, and every workbook shares the application's one sheet, whereas
        /// Excel adds a new workbook each time.
        /// </summary>
        public Workbook Add(object template) { return new Workbook(app); }
        public void Close() { }
    }

    public class Workbook
    {
        private Application app;
        internal Workbook(Application app) { this.app = app; }
        public object ActiveSheet { get { return new Worksheet(); } }

        public void SaveAs(object fileName, XlFileFormat format, object password, object writeResPassword, object readOnlyRecommended,
            object createBackup, XlSaveAsAccessMode accessMode, object conflictResolution, object addToMru, object textCodepage,
            object textVisualLayout, object local)
        {
            using (FileStream stream = File.Create(fileName.ToString()))
                app.book.SaveAs(stream);
        }

        public void Close(bool saveChanges, object fileName, object routeWorkbook) { }
    }

    public class Worksheet
    {
    }

    public class Range
    {
        private IXLRange range;
        internal Range(IXLRange range) { this.range = range; }

        /// <summary>
        /// Only the first row or column of the range is sized here; Excel sizes every row or column
        /// in it.
        /// </summary>
        public object RowHeight { set { range.FirstRow().WorksheetRow().Height = Convert.ToDouble(value); } }
        public object ColumnWidth { set { range.FirstColumn().WorksheetColumn().Width = Convert.ToDouble(value); } }
        public bool WrapText { set { range.Style.Alignment.WrapText = value; } }
        public bool MergeCells { set { if (value) range.Merge(); } }
        /// <summary>
        /// The given value is ignored: the range is always centred.
        /// </summary>
        public XlVAlign HorizontalAlignment { set { range.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; } }
        public Borders Borders { get { return new Borders(range); } }
        public Font Font { get { return new Font(range); } }
        public Interior Interior { get { return new Interior(range); } }
    }

    public class Borders
    {
        private IXLRange range;
        internal Borders(IXLRange range) { this.range = range; }
        public XlLineStyle LineStyle
        {
            // The given style is ignored: thin outside and inside borders are always set.
            set
            {
                range.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                range.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
            }
        }
    }

    public class Font
    {
        private IXLRange range;
        internal Font(IXLRange range) { this.range = range; }
        public bool Bold { set { range.Style.Font.Bold = value; } }
        public string Name { set { range.Style.Font.FontName = value; } }
        public object Size { set { range.Style.Font.FontSize = Convert.ToDouble(value); } }
        public bool Underline { set { range.Style.Font.Underline = value ? XLFontUnderlineValues.Single : XLFontUnderlineValues.None; } }
    }

    public class Interior
    {
        private IXLRange range;
        internal Interior(IXLRange range) { this.range = range; }
        /// <summary>An OLE colour: 0x00BBGGRR.</summary>
        public int Color { set { range.Style.Fill.BackgroundColor = XLColor.FromArgb(value & 0xFF, (value >> 8) & 0xFF, (value >> 16) & 0xFF); } }
    }
}
