// Stand-in for DevExpress.Spreadsheet (a commercial component that can't be had here).
// Only the members the library calls: the cells set are kept per sheet, and SaveDocument
// writes the first sheet as CSV, a line a row, comma-separated.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    public enum DocumentFormat
    {
        Csv
    }

    public class Workbook : IDisposable
    {
        public List<Worksheet> Worksheets { get; } = new List<Worksheet> { new Worksheet() };

        /// <summary>
        /// BeginUpdate and EndUpdate do nothing here, whereas in DevExpress they suspend and resume
        /// workbook updates.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        public void SaveDocument(string path, DocumentFormat format)
        {
            var cells = Worksheets[0].Cells;
            var lines = new List<string>();
            var rows = cells.Count == 0 ? 0 : cells.Keys.Max(k => k.Row) + 1;
            var cols = cells.Count == 0 ? 0 : cells.Keys.Max(k => k.Col) + 1;
            for (int r = 0; r < rows; r++)
            {
                lines.Add(string.Join(",", Enumerable.Range(0, cols).Select(c => CsvValue(cells.TryGetValue((r, c), out var cell) ? cell.Value : null))));
            }
            File.WriteAllLines(path, lines);
        }

        private static string CsvValue(object value)
        {
            var text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return text;
            }
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        public void Dispose()
        {
        }
    }

    public class Worksheet
    {
        internal Dictionary<(int Row, int Col), Cell> Cells { get; } = new Dictionary<(int Row, int Col), Cell>();

        public string Name { get; set; } = "Sheet1";

        public RowCollection Rows => new RowCollection(this);

        public ColumnCollection Columns => new ColumnCollection(this);

        internal Cell GetCell(int row, int col)
        {
            if (!Cells.TryGetValue((row, col), out var cell))
            {
                cell = new Cell();
                Cells.Add((row, col), cell);
            }
            return cell;
        }
    }

    public class Cell
    {
        /// <summary>
        /// Value keeps the object exactly as given, while DevExpress converts it to a CellValue.
        /// </summary>
        public object Value { get; set; }

        public void SetValue(object value)
        {
            Value = value;
        }
    }

    public class RowCollection
    {
        private readonly Worksheet sheet;

        internal RowCollection(Worksheet sheet) => this.sheet = sheet;

        public Row this[int row] => new Row(sheet, row);
    }

    public class Row
    {
        private readonly Worksheet sheet;
        private readonly int row;

        internal Row(Worksheet sheet, int row)
        {
            this.sheet = sheet;
            this.row = row;
        }

        public Cell this[int col] => sheet.GetCell(row, col);
    }

    public class ColumnCollection
    {
        private readonly Worksheet sheet;

        internal ColumnCollection(Worksheet sheet) => this.sheet = sheet;

        public Column this[int col] => new Column(sheet, col);

        /// <summary>
        /// Column by its letters: "A" is 0, "Z" 25, "AA" 26
        /// </summary>
        public Column this[string name] => new Column(sheet, name.ToUpperInvariant().Aggregate(0, (n, c) => n * 26 + c - 'A' + 1) - 1);
    }

    public class Column
    {
        private readonly Worksheet sheet;
        private readonly int col;

        internal Column(Worksheet sheet, int col)
        {
            this.sheet = sheet;
            this.col = col;
        }

        public Cell this[int row] => sheet.GetCell(row, col);
    }
}
