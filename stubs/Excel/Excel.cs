// Stand-in for Microsoft Excel's interop assembly, Microsoft.Office.Interop.Excel. Excel can't run
// here, so these classes hold only the members that FlowMaker's Form1 calls, and open, read, write
// and save the real .xlsx through ClosedXML. No Excel window is shown.
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// No Excel process runs behind the stand-in, so there is nothing left to end.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>
        /// Loads the workbook at Filename; the further arguments are Excel's options, which the
        /// stand-in does not need. A file that is not a workbook throws, as Excel's Open does.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
                             object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
                             object Editable, object Notify, object Converter, object AddToMru, object Local,
                             object CorruptLoad)
        {
            return new Workbook(new XLWorkbook(Filename));
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook book;

        internal Workbook(XLWorkbook book)
        {
            this.book = book;
            Sheets = new Sheets(book);
        }

        public Sheets Sheets { get; }

        /// <summary>
        /// Saves the workbook in place when SaveChanges is true, then lets it go.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool save && save)
            {
                book.Save();
            }
            book.Dispose();
        }
    }

    public class Sheets
    {
        private readonly XLWorkbook book;

        internal Sheets(XLWorkbook book)
        {
            this.book = book;
        }

        /// <summary>
        /// The sheet with the given name; a name the workbook lacks throws.
        /// </summary>
        public object this[object Index] => new _Worksheet(book.Worksheet((string)Index));
    }

    public class _Worksheet
    {
        private readonly IXLWorksheet sheet;

        internal _Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// All cells of the sheet, counted from A1.
        /// </summary>
        public Range Cells => new Range(sheet.Cell(1, 1));
    }

    public class Range
    {
        private readonly IXLCell cell;

        internal Range(IXLCell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// The cell RowIndex rows and the lettered column on from this range's first cell, both
        /// counted from 1, as Excel counts them.
        /// </summary>
        public Range this[int RowIndex, string ColumnIndex] =>
            new Range(cell.Worksheet.Cell(cell.Address.RowNumber + RowIndex - 1,
                                          cell.Address.ColumnNumber + XLHelper.GetColumnNumberFromLetter(ColumnIndex) - 1));

        /// <summary>
        /// An empty cell reads as null and a number as double; any other cell reads as its text.
        /// </summary>
        public dynamic Value
        {
            get
            {
                XLCellValue value = cell.Value;
                if (value.IsBlank)
                {
                    return null;
                }
                if (value.IsNumber)
                {
                    return value.GetNumber();
                }
                return value.ToString();
            }
            set
            {
                cell.Value = XLCellValue.FromObject((object)value);
            }
        }
    }
}
