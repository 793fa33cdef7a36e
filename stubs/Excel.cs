// Stand-in for Excel's interop library: Excel is a host program and there is no COM here. It
// holds only what the export calls. It keeps what it is given (cells, pivot tables and their
// fields, charts) without computing anything, and SaveAs writes the workbook as plain text: each
// sheet by name, its cells row by row tab-separated, then its pivot tables and charts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlWorkbookNormal = -4143, xlOpenXMLWorkbook = 51 }
    public enum XlPivotTableSourceType { xlDatabase = 1 }
    public enum XlOrder { xlDownThenOver = 1 }
    public enum XlPivotFieldOrientation { xlRowField = 1, xlColumnField = 2 }
    public enum XlConsolidationFunction { xlSum = -4157, xlCount = -4112 }
    public enum XlPivotFieldCalculation { xlPercentOfTotal = 8 }
    public enum XlChartType { xl3DPie = -4102, xlBarClustered = 57 }
    public enum XlDataLabelsType { xlDataLabelsShowValue = 2 }
    public enum XlSheetType { xlWorksheet = -4167 }

    public interface _Application
    {
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Application : _Application
    {
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>
        /// Closes every workbook still open, without saving.
        /// </summary>
        public void Quit()
        {
            workbooks.Items.Clear();
        }
    }

    public class Workbooks
    {
        internal readonly List<_Workbook> Items = new List<_Workbook>();

        /// <summary>
        /// A new workbook holds three sheets, as Excel's does.
        /// </summary>
        public _Workbook Add(object Template)
        {
            _Workbook workbook = new _Workbook(this);
            for (int i = 0; i < 3; i++)
            {
                workbook.Worksheets.Add(null, null, 1, XlSheetType.xlWorksheet);
            }
            Items.Add(workbook);
            return workbook;
        }
    }

    public class _Workbook
    {
        private readonly Workbooks parent;

        internal _Workbook(Workbooks parent)
        {
            this.parent = parent;
            Worksheets = new Sheets(this);
        }

        public Sheets Worksheets { get; private set; }

        /// <summary>
        /// Closes the workbook; what it holds is not saved again.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            parent.Items.Remove(this);
        }

        internal void Save(string fileName)
        {
            StringBuilder text = new StringBuilder();
            foreach (_Worksheet sheet in Worksheets.Items)
            {
                sheet.Write(text);
            }
            File.WriteAllText(fileName, text.ToString());
        }
    }

    public class Sheets
    {
        private readonly _Workbook workbook;
        private int added;

        internal readonly List<_Worksheet> Items = new List<_Worksheet>();

        internal Sheets(_Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>
        /// Sheets are numbered from 1.
        /// </summary>
        public object get_Item(object Index)
        {
            // Only numeric indexes work here, since the index is cast to int. Excel's Sheets.Item
            // also accepts a sheet name.
            return Items[(int)Index - 1];
        }

        /// <summary>
        /// Adds a sheet after the one given, or at the end.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            _Worksheet sheet = new _Worksheet(workbook, "Sheet" + (++added));
            // Before and Count are ignored: one sheet goes after After, or at the end when After
            // is not a sheet. Excel adds Count sheets, before Before when it is given, and before
            // the active sheet when neither Before nor After is given.
            int index = Items.IndexOf(After as _Worksheet);
            Items.Insert(index < 0 ? Items.Count : index + 1, sheet);
            return sheet;
        }

        internal _Worksheet Find(string name)
        {
            _Worksheet sheet = Items.Find(s => s.Name == name);
            if (sheet == null)
            {
                throw new ArgumentException("There is no sheet named '" + name + "'.");
            }
            return sheet;
        }
    }

    public class _Worksheet
    {
        internal readonly _Workbook Workbook;
        internal readonly SortedDictionary<Tuple<int, int>, object> Values = new SortedDictionary<Tuple<int, int>, object>();
        internal readonly List<string> BoldRanges = new List<string>();
        internal readonly SortedDictionary<int, int> ColumnWidths = new SortedDictionary<int, int>();
        internal readonly List<PivotTable> PivotTables = new List<PivotTable>();

        internal _Worksheet(_Workbook workbook, string name)
        {
            Workbook = workbook;
            Name = name;
            Shapes = new Shapes();
        }

        public string Name { get; set; }

        public Shapes Shapes { get; private set; }

        /// <summary>
        /// Every cell of the sheet.
        /// </summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, Range.MaxRows, Range.MaxColumns); }
        }

        /// <summary>
        /// The range from Cell1 to Cell2, both in A1 style; a missing Cell2 gives Cell1 alone.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            int[] first = Range.Parse((string)Cell1);
            int[] last = Cell2 is string ? Range.Parse((string)Cell2) : first;
            return new Range(this, first[0], first[1], last[0], last[1]);
        }

        /// <summary>
        /// Makes a pivot table at TableDestination over SourceData, given in R1C1 style with
        /// the sheet's name; its first row names the fields. As in Excel, a name with anything
        /// but letters, digits, "_" and "." stands in single quotes, a quote in it doubled.
        /// </summary>
        public PivotTable PivotTableWizard(object SourceType, object SourceData, object TableDestination, object TableName, object RowGrand, object ColumnGrand, object SaveData, object HasAutoFormat, object AutoPage, object Reserved, object BackgroundQuery, object OptimizeCache, object PageFieldOrder, object PageFieldWrapCount, object ReadData, object Connection)
        {
            string source = (string)SourceData;
            Match match = Regex.Match(source, @"^(?:'(?<sheet>(?:[^']|'')+)'|(?<sheet>[A-Za-z0-9_.]+))!R(?<r1>\d+)C(?<c1>\d+):R(?<r2>\d+)C(?<c2>\d+)$");
            if (!match.Success)
            {
                throw new ArgumentException("The source reference is not valid: " + source);
            }
            _Worksheet sourceSheet = Workbook.Worksheets.Find(match.Groups["sheet"].Value.Replace("''", "'"));
            int headerRow = int.Parse(match.Groups["r1"].Value);
            List<string> headers = new List<string>();
            for (int column = int.Parse(match.Groups["c1"].Value); column <= int.Parse(match.Groups["c2"].Value); column++)
            {
                object header;
                sourceSheet.Values.TryGetValue(Tuple.Create(headerRow, column), out header);
                headers.Add(Convert.ToString(header, CultureInfo.InvariantCulture));
            }

            // Only a Range destination works here, and a string SourceData. Most of the other
            // arguments are ignored, while Excel applies them.
            Range destination = (Range)TableDestination;
            PivotTable table = new PivotTable((string)TableName, source, destination.Address, headers);
            table.RowGrand = (bool)RowGrand;
            table.ColumnGrand = (bool)ColumnGrand;
            destination.Sheet.PivotTables.Add(table);
            return table;
        }

        /// <summary>
        /// Saves the whole workbook to the file.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            // Every argument but Filename is ignored, and the file is always plain text. Excel
            // writes the file in the FileFormat given.
            Workbook.Save((string)Filename);
        }

        internal void Write(StringBuilder text)
        {
            text.AppendLine("[" + Name + "]");
            foreach (IGrouping<int, KeyValuePair<Tuple<int, int>, object>> row in Values.Where(v => v.Value != null).GroupBy(v => v.Key.Item1))
            {
                string[] cells = new string[row.Max(v => v.Key.Item2)];
                foreach (KeyValuePair<Tuple<int, int>, object> cell in row)
                {
                    cells[cell.Key.Item2 - 1] = Convert.ToString(cell.Value, CultureInfo.InvariantCulture);
                }
                text.AppendLine(string.Join("\t", cells));
            }
            foreach (string bold in BoldRanges)
            {
                text.AppendLine("Bold: " + bold);
            }
            if (ColumnWidths.Count > 0)
            {
                text.AppendLine("Column widths: " + string.Join(", ", ColumnWidths.Select(w => Range.ColumnName(w.Key) + "=" + w.Value)));
            }
            foreach (PivotTable table in PivotTables)
            {
                table.Write(text);
            }
            foreach (Shape shape in Shapes.Items)
            {
                shape.Write(text);
            }
            text.AppendLine();
        }
    }

    public class Range
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;

        internal readonly _Worksheet Sheet;
        private readonly int row1, column1, row2, column2;

        internal Range(_Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            Sheet = sheet;
            this.row1 = row1;
            this.column1 = column1;
            this.row2 = row2;
            this.column2 = column2;
        }

        internal string Address
        {
            get
            {
                string first = ColumnName(column1) + row1;
                return row1 == row2 && column1 == column2 ? first : first + ":" + ColumnName(column2) + row2;
            }
        }

        public Font Font
        {
            get { return new Font(this); }
        }

        /// <summary>
        /// The same columns, on every row.
        /// </summary>
        public Range EntireColumn
        {
            get { return new Range(Sheet, 1, column1, MaxRows, column2); }
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            return new Range(Sheet, row1, column1, row1 + (int)RowSize - 1, column1 + (int)ColumnSize - 1);
        }

        /// <summary>
        /// Stores a two-dimensional array cell by cell from the range's first cell, as far as the
        /// range reaches.
        /// </summary>
        public void set_Value(object RangeValueDataType, object value)
        {
            object[,] values = (object[,])value;
            for (int row = row1; row <= row2 && row - row1 < values.GetLength(0); row++)
            {
                for (int column = column1; column <= column2 && column - column1 < values.GetLength(1); column++)
                {
                    // Cells in the range beyond the array's bounds are left as they were; Excel
                    // fills them with #N/A. The first argument is ignored.
                    Sheet.Values[Tuple.Create(row, column)] = values[row - row1, column - column1];
                }
            }
        }

        /// <summary>
        /// Sets each column of the range as wide as its longest text.
        /// </summary>
        public object AutoFit()
        {
            foreach (KeyValuePair<Tuple<int, int>, object> cell in Sheet.Values)
            {
                int row = cell.Key.Item1, column = cell.Key.Item2;
                if (cell.Value != null && row >= row1 && row <= row2 && column >= column1 && column <= column2)
                {
                    // The width is the number of characters in the cell's text, whereas Excel
                    // measures the text as it is rendered in the cell's font.
                    int width = Convert.ToString(cell.Value, CultureInfo.InvariantCulture).Length;
                    int current;
                    Sheet.ColumnWidths.TryGetValue(column, out current);
                    Sheet.ColumnWidths[column] = Math.Max(width, current);
                }
            }
            return true;
        }

        /// <summary>
        /// Reads an A1-style cell name into its row and column.
        /// </summary>
        internal static int[] Parse(string cell)
        {
            // Only uppercase names without "$" are accepted. Excel also takes lowercase names,
            // absolute references like $A$1 and a range like A1:B2 in a single argument.
            Match match = Regex.Match(cell, "^(?<column>[A-Z]+)(?<row>[0-9]+)$");
            if (!match.Success)
            {
                throw new ArgumentException("The cell name is not valid: " + cell);
            }
            int column = 0;
            foreach (char letter in match.Groups["column"].Value)
            {
                column = column * 26 + (letter - 'A' + 1);
            }
            return new int[] { int.Parse(match.Groups["row"].Value), column };
        }

        internal static string ColumnName(int column)
        {
            string name = string.Empty;
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }

    public class Font
    {
        private readonly Range range;

        internal Font(Range range)
        {
            this.range = range;
        }

        /// <summary>
        /// Bold is kept for the range it was set on.
        /// </summary>
        public object Bold
        {
            set
            {
                range.Sheet.BoldRanges.Remove(range.Address);
                if ((bool)value)
                {
                    range.Sheet.BoldRanges.Add(range.Address);
                }
            }
        }
    }

    public class PivotTable
    {
        private readonly string name, source, destination;
        private readonly List<PivotField> sourceFields = new List<PivotField>();
        private readonly List<PivotField> dataFields = new List<PivotField>();

        internal readonly Dictionary<XlPivotFieldOrientation, List<PivotField>> Placed = new Dictionary<XlPivotFieldOrientation, List<PivotField>>
        {
            { XlPivotFieldOrientation.xlRowField, new List<PivotField>() },
            { XlPivotFieldOrientation.xlColumnField, new List<PivotField>() }
        };

        internal PivotTable(string name, string source, string destination, IEnumerable<string> headers)
        {
            this.name = name;
            this.source = source;
            this.destination = destination;
            foreach (string header in headers)
            {
                sourceFields.Add(new PivotField(this, header));
            }
            DataPivotField = new PivotField(this, "Data");
        }

        public bool RowGrand { get; set; }

        public bool ColumnGrand { get; set; }

        /// <summary>
        /// The field that holds the data fields, as one row or column field.
        /// </summary>
        public PivotField DataPivotField { get; private set; }

        /// <summary>
        /// A source field by its header, or a data field by its caption; any other name throws,
        /// as in Excel.
        /// </summary>
        public object PivotFields(object Index)
        {
            string wanted = (string)Index;
            // Only names are accepted here. Excel's PivotFields also takes a numeric index.
            PivotField field = sourceFields.Find(f => f.Name == wanted) ?? dataFields.Find(f => f.Caption == wanted);
            if (field == null)
            {
                throw new ArgumentException("The pivot table " + name + " has no field named '" + wanted + "'.");
            }
            return field;
        }

        public PivotField AddDataField(object Field, object Caption, object Function)
        {
            PivotField field = new PivotField(this, ((PivotField)Field).Name);
            field.Caption = (string)Caption;
            field.Function = (XlConsolidationFunction)Function;
            dataFields.Add(field);
            return field;
        }

        internal void Write(StringBuilder text)
        {
            text.AppendLine("Pivot table " + name + " at " + destination + " from " + source);
            foreach (KeyValuePair<XlPivotFieldOrientation, List<PivotField>> placed in Placed)
            {
                text.AppendLine("  " + placed.Key + ": " + string.Join(", ", placed.Value.Select(f => f.Name)));
            }
            foreach (PivotField field in dataFields)
            {
                text.AppendLine("  Data field " + field.Caption + ": " + field.Function + " of " + field.Name + (field.Calculation.HasValue ? ", " + field.Calculation : string.Empty) + (field.NumberFormat != null ? ", " + field.NumberFormat : string.Empty));
            }
            foreach (PivotField field in sourceFields.Where(f => f.Subtotals.Any(on => !on)))
            {
                text.AppendLine("  Subtotals off for " + field.Name + ": " + string.Join(" ", Enumerable.Range(1, 12).Where(i => !field.Subtotals[i - 1])));
            }
            text.AppendLine("  Row grand totals: " + RowGrand + ", column grand totals: " + ColumnGrand);
        }
    }

    public class PivotField
    {
        private readonly PivotTable table;
        private XlPivotFieldOrientation? orientation;

        // Excel's twelve subtotal slots, all on until set.
        internal readonly bool[] Subtotals = Enumerable.Repeat(true, 12).ToArray();

        internal PivotField(PivotTable table, string name)
        {
            this.table = table;
            Name = name;
            Caption = name;
        }

        internal string Name { get; private set; }

        internal XlConsolidationFunction Function { get; set; }

        public string Caption { get; set; }

        public XlPivotFieldCalculation? Calculation { get; set; }

        public string NumberFormat { get; set; }

        /// <summary>
        /// A field given an orientation goes last among the fields of that orientation.
        /// </summary>
        public XlPivotFieldOrientation Orientation
        {
            set
            {
                if (orientation.HasValue)
                {
                    table.Placed[orientation.Value].Remove(this);
                }
                orientation = value;
                table.Placed[value].Add(this);
            }
        }

        /// <summary>
        /// Moving a field to a position moves the fields from there on one place down.
        /// </summary>
        public int Position
        {
            set
            {
                List<PivotField> fields = table.Placed[orientation.Value];
                fields.Remove(this);
                fields.Insert(Math.Min(value - 1, fields.Count), this);
            }
        }

        public void set_Subtotals(object Index, object value)
        {
            Subtotals[(int)Index - 1] = (bool)value;
        }
    }

    public class Shapes
    {
        internal readonly List<Shape> Items = new List<Shape>();

        public Shape AddChart(object XlChartType, object Left, object Top, object Width, object Height)
        {
            Shape shape = new Shape(new Chart((XlChartType)XlChartType), Convert.ToString(Left) + "," + Convert.ToString(Top), Convert.ToString(Width) + "x" + Convert.ToString(Height));
            Items.Add(shape);
            return shape;
        }
    }

    public class Shape
    {
        private readonly string place, size;

        internal Shape(Chart chart, string place, string size)
        {
            Chart = chart;
            this.place = place;
            this.size = size;
        }

        public Chart Chart { get; private set; }

        internal void Write(StringBuilder text)
        {
            text.AppendLine("Chart " + Chart.ChartType + " at " + place + " size " + size + ": \"" + Chart.ChartTitle.Text + "\"" + (Chart.DataLabels != null ? ", data labels " + Chart.DataLabels : string.Empty));
        }
    }

    public class Chart
    {
        private static readonly string[] LabelParts = { "LegendKey", "AutoText", "HasLeaderLines", "ShowSeriesName", "ShowCategoryName", "ShowValue", "ShowPercentage", "ShowBubbleSize" };

        internal Chart(XlChartType chartType)
        {
            ChartType = chartType;
            ChartTitle = new ChartTitle();
        }

        internal XlChartType ChartType { get; private set; }

        internal string DataLabels { get; private set; }

        public ChartTitle ChartTitle { get; private set; }

        /// <summary>
        /// Keeps the labels' type and the parts that are switched on.
        /// </summary>
        public void ApplyDataLabels(object Type, object LegendKey, object AutoText, object HasLeaderLines, object ShowSeriesName, object ShowCategoryName, object ShowValue, object ShowPercentage, object ShowBubbleSize, object Separator)
        {
            object[] parts = { LegendKey, AutoText, HasLeaderLines, ShowSeriesName, ShowCategoryName, ShowValue, ShowPercentage, ShowBubbleSize };
            // Separator is ignored; Excel puts it between the label's parts.
            DataLabels = Type + string.Concat(LabelParts.Where((name, i) => parts[i] is bool && (bool)parts[i]).Select(name => " " + name));
        }
    }

    public class ChartTitle
    {
        public string Text { get; set; }
    }
}
