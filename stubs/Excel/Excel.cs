// Stand-in for Excel's interop assembly (Microsoft.Office.Interop.Excel): Excel is not here.
// Opening a workbook reads the .xls or .xlsx through NPOI, and ranges give the cells' values
// (number -> double, text -> string, blank -> null). Members that only the class-id paths reach
// (exports, formatting) have plain bodies.
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATWorksheet = -4167 }
    public enum XlHAlign { xlHAlignCenter = -4108 }
    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159 }
    public enum Constants { xlLeft = -4131, xlRight = -4152, xlCenter = -4108 }
    public enum XlLineStyle { xlLineStyleNone = -4142, xlContinuous = 1 }
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10 }

    public class _Application
    {
        public bool Visible { get; set; }
        public bool DisplayAlerts { get; set; }
        public int Hwnd { get; }
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit() { }
    }

    public class Application : _Application { }

    public class Workbooks
    {
        public Workbook _Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru)
        {
            using (FileStream fs = File.OpenRead(Filename))
            {
                return new Workbook(WorkbookFactory.Create(fs));
            }
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            return _Open(Filename, UpdateLinks, ReadOnly, Format, Password, WriteResPassword, IgnoreReadOnlyRecommended,
                Origin, Delimiter, Editable, Notify, Converter, AddToMru);
        }

        public Workbook Add(object Template)
        {
            // Gives a workbook with no sheets in this stub, unlike Excel, whose Add makes a new
            // workbook holding a sheet.
            return new Workbook(null);
        }
    }

    public class _Workbook
    {
        public _Workbook(IWorkbook book)
        {
            Worksheets = new Sheets(book);
        }

        public Sheets Worksheets { get; }
        public Sheets Sheets { get { return Worksheets; } }
        public bool Saved { get; set; }
        /// <summary>
        /// Save and SaveCopyAs write no file in this stub, unlike Excel's.
        /// </summary>
        public void Save() { }
        public void SaveCopyAs(object Filename) { }
        public void Close(object SaveChanges, object Filename, object RouteWorkbook) { }
    }

    public class Workbook : _Workbook
    {
        public Workbook(IWorkbook book) : base(book) { }
    }

    public class Sheets
    {
        private readonly IWorkbook book;

        public Sheets(IWorkbook book)
        {
            this.book = book;
        }

        public int Count { get { return book == null ? 0 : book.NumberOfSheets; } }

        /// <summary>Sheets count from 1, as in Excel.</summary>
        public object this[object Index]
        {
            // A sheet name as Index throws here, as it is converted to a number; Excel also takes
            // names.
            get { return new Worksheet(book.GetSheetAt(System.Convert.ToInt32(Index) - 1)); }
        }

        public object Add(object Before, object After, object Count, object Type)
        {
            return null;
        }
    }

    public class _Worksheet
    {
        public _Worksheet(ISheet sheet)
        {
            Sheet = sheet;
        }

        internal ISheet Sheet { get; }
        public string Name { get; set; }
        public HPageBreaks HPageBreaks { get; } = new HPageBreaks();
        public PageSetup PageSetup { get; } = new PageSetup();

        /// <summary>Every cell of the sheet, from A1.</summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, 1048576, 16384); }
        }

        public Range Range
        {
            get { return Cells; }
        }

        /// <summary>From the first used row and column to the last ones.</summary>
        public Range UsedRange
        {
            get
            {
                int first = int.MaxValue, last = 0;
                for (int r = Sheet.FirstRowNum; r <= Sheet.LastRowNum; r++)
                {
                    IRow row = Sheet.GetRow(r);
                    if (row == null || row.LastCellNum <= 0) continue;
                    first = System.Math.Min(first, row.FirstCellNum);
                    last = System.Math.Max(last, row.LastCellNum);
                }
                if (last == 0) return new Range(this, 1, 1, 1, 1);
                return new Range(this, Sheet.FirstRowNum + 1, first + 1, Sheet.LastRowNum + 1, last);
            }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            Range from = (Range)Cell1, to = Cell2 as Range ?? from;
            // Both cells must be Range objects here; an address string such as "A1" fails the
            // cast, where Excel accepts it.
            return new Range(this, from.Row, from.Column, to.Row + to.Rows.Count - 1, to.Column + to.Columns.Count - 1);
        }

        public void Delete() { }
    }

    public class Worksheet : _Worksheet
    {
        public Worksheet(ISheet sheet) : base(sheet) { }
    }

    public class Range
    {
        private readonly _Worksheet sheet;
        private readonly int lastRow, lastColumn, count;

        public Range(_Worksheet sheet, int row, int column, int lastRow, int lastColumn)
            : this(sheet, row, column, lastRow, lastColumn, (lastRow - row + 1) * (lastColumn - column + 1)) { }

        private Range(_Worksheet sheet, int row, int column, int lastRow, int lastColumn, int count)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
            this.lastRow = lastRow;
            this.lastColumn = lastColumn;
            this.count = count;
        }

        public int Row { get; }
        public int Column { get; }
        public int Count { get { return count; } }
        public Range Rows { get { return new Range(sheet, Row, Column, lastRow, lastColumn, lastRow - Row + 1); } }
        public Range Columns { get { return new Range(sheet, Row, Column, lastRow, lastColumn, lastColumn - Column + 1); } }

        /// <summary>The cell at RowIndex, ColumnIndex, counted from 1 within this range.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int r = Row + System.Convert.ToInt32(RowIndex) - 1, c = Column + System.Convert.ToInt32(ColumnIndex) - 1;
                return new Range(sheet, r, c, r, c);
            }
            // Writing a cell is ignored here, as are set_Value and the Value setter; Excel stores
            // the value.
            set { }
        }

        /// <summary>The value of the first cell.</summary>
        public object get_Value(object RangeValueDataType)
        {
            ICell cell = sheet.Sheet.GetRow(Row - 1)?.GetCell(Column - 1);
            if (cell == null) return null;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                // A date cell comes back as a double here, where Excel's Value gives a DateTime.
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                default: return null;
            }
        }

        public void set_Value(object RangeValueDataType, object value) { }

        public object Value
        {
            get { return get_Value(null); }
            set { }
        }

        /// <summary>
        /// A plain field tied to no cell, unlike Excel's Value2, which reads and writes the cells.
        /// </summary>
        public object Value2 { get; set; }
        public object MergeCells { get; set; }
        public object HorizontalAlignment { get; set; }
        public object RowHeight { get; set; }
        public object NumberFormat { get; set; }
        public Font Font { get; } = new Font();
        public Borders Borders { get; } = new Borders();
        public object AutoFit() { return null; }
        public object Delete(object Shift) { return null; }
        public void Merge(object Across) { }
        public object Copy(object Destination) { return null; }
        public object Cut(object Destination) { return null; }
        public object Select() { return null; }
    }

    public class Font
    {
        public object Bold { get; set; }
        public object Name { get; set; }
        public object Size { get; set; }
    }

    public class Border
    {
        public object LineStyle { get; set; }
    }

    public class Borders : Border
    {
        public Border this[XlBordersIndex Index]
        {
            // Every edge gives this same object, so styling one edge styles them all; Excel keeps
            // a border per edge.
            get { return this; }
        }
    }

    public class HPageBreaks
    {
        public object Add(object Before) { return null; }
    }

    public class PageSetup
    {
        public string PrintArea { get; set; }
    }
}
