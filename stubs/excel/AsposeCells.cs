// Stand-in for Aspose.Cells (a paid library, not to be used): only the members ExportFileTool calls,
// handing on to ClosedXML, which writes the .xlsx file (a .csv name gives comma-separated text).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum BorderType { TopBorder, BottomBorder, LeftBorder, RightBorder }
    public enum CellBorderType { None, Thin }
    public enum TextAlignmentType { General, Center }
    public enum BackgroundType { None, Solid }

    public class Workbook
    {
        internal XLWorkbook book = new XLWorkbook();
        public WorksheetCollection Worksheets { get; private set; }
        public StyleCollection Styles { get; private set; }

        public Workbook()
        {
            Worksheets = new WorksheetCollection(book.AddWorksheet("Sheet1"));
            Styles = new StyleCollection();
        }

        public void Save(string fileName)
        {
            // Only a .csv name changes the format here; any other name is written as .xlsx, while
            // Aspose.Cells picks the format from the extension.
            if (Path.GetExtension(fileName).ToLower() == ".csv")
                File.WriteAllLines(fileName, Worksheets[0].sheet.RowsUsed().Select(r =>
                    string.Join(",", r.Cells(1, r.LastCellUsed().Address.ColumnNumber).Select(c => c.GetString()))));
            else
                book.SaveAs(fileName);
        }
    }

    public class WorksheetCollection
    {
        private Worksheet first;
        internal WorksheetCollection(IXLWorksheet sheet) { first = new Worksheet(sheet); }
        /// <summary>
        /// Every index gives the same single sheet in this stub, unlike Aspose.Cells, which returns
        /// the sheet at that index.
        /// </summary>
        public Worksheet this[int index] { get { return first; } }
    }

    public class Worksheet
    {
        internal IXLWorksheet sheet;
        internal Worksheet(IXLWorksheet sheet) { this.sheet = sheet; Cells = new Cells(sheet); }
        public Cells Cells { get; private set; }
        public void AutoFitColumns() { sheet.Columns().AdjustToContents(); }
    }

    public class Cells
    {
        private IXLWorksheet sheet;
        internal Cells(IXLWorksheet sheet) { this.sheet = sheet; }
        /// <summary>Zero-based row and column, as Aspose numbers them.</summary>
        public Cell this[int row, int column] { get { return new Cell(sheet.Cell(row + 1, column + 1)); } }
    }

    public class Cell
    {
        private IXLCell cell;
        internal Cell(IXLCell cell) { this.cell = cell; }
        public void PutValue(string value) { cell.SetValue(value); }

        /// <summary>Applies the style as it is now; later changes to the style do not reach the cell.</summary>
        public void SetStyle(Style style)
        {
            // Only borders, centring, font name and size, and a solid fill are carried over;
            // Aspose.Cells applies every property of the style.
            IXLStyle s = cell.Style;
            foreach (KeyValuePair<BorderType, Border> b in style.Borders.all)
            {
                XLBorderStyleValues line = b.Value.LineStyle == CellBorderType.Thin ? XLBorderStyleValues.Thin : XLBorderStyleValues.None;
                switch (b.Key)
                {
                    case BorderType.TopBorder: s.Border.TopBorder = line; break;
                    case BorderType.BottomBorder: s.Border.BottomBorder = line; break;
                    case BorderType.LeftBorder: s.Border.LeftBorder = line; break;
                    case BorderType.RightBorder: s.Border.RightBorder = line; break;
                }
            }
            if (style.HorizontalAlignment == TextAlignmentType.Center)
                s.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            s.Font.FontName = style.Font.Name;
            s.Font.FontSize = style.Font.Size;
            if (style.Pattern == BackgroundType.Solid)
                s.Fill.BackgroundColor = XLColor.FromColor(style.ForegroundColor);
        }
    }

    public class StyleCollection
    {
        private List<Style> styles = new List<Style>();
        public int Add() { styles.Add(new Style()); return styles.Count - 1; }
        public Style this[int index] { get { return styles[index]; } }
    }

    public class Style
    {
        public BorderCollection Borders { get; } = new BorderCollection();
        public TextAlignmentType HorizontalAlignment { get; set; }
        public Font Font { get; } = new Font();
        public BackgroundType Pattern { get; set; }
        public Color ForegroundColor { get; set; }
    }

    public class BorderCollection
    {
        internal Dictionary<BorderType, Border> all = new Dictionary<BorderType, Border>();
        public Border this[BorderType type]
        {
            get
            {
                if (!all.ContainsKey(type))
                    all[type] = new Border();
                return all[type];
            }
        }
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
    }

    public class Font
    {
        public string Name { get; set; } = "Arial";
        public double Size { get; set; } = 11;
    }
}
