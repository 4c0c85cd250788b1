// Microsoft Excel（COM）の代替（スタブ）。
// Excel と相互運用アセンブリはこの環境にないため、移行処理が呼ぶメンバーだけを持ち、
// ブックファイルの読込は ExcelDataReader が行う。行・列番号は Excel と同じく 1 から数える。
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();

        public bool Visible { get; set; }

        /// <summary>
        /// Does nothing here, whereas Excel's Quit closes the Excel application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            return new Workbook(Filename);
        }
    }

    public class Workbook
    {
        public Sheets Sheets { get; } = new Sheets();

        internal Workbook(string fileName)
        {
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            row[i] = reader.GetValue(i);
                        }
                        rows.Add(row);
                    }
                    Sheets.Add(reader.Name, new Worksheet(rows));
                } while (reader.NextResult());
            }
        }

        /// <summary>
        /// Ignores all three arguments and saves nothing, unlike Excel, which can save according to
        /// SaveChanges.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly Dictionary<string, Worksheet> sheets = new Dictionary<string, Worksheet>();

        internal void Add(string name, Worksheet sheet)
        {
            sheets[name] = sheet;
        }

        public dynamic this[object Index]
        {
            get
            {
                // Only a sheet name works here, and an integer index throws InvalidCastException,
                // whereas Excel also accepts a 1-based sheet number.
                if (!sheets.TryGetValue((string)Index, out Worksheet sheet))
                {
                    throw new COMException("インデックスが有効範囲にありません。(シート名：" + Index + ")");
                }
                return sheet;
            }
        }
    }

    public class Worksheet
    {
        private readonly List<object[]> rows;

        internal Worksheet(List<object[]> rows)
        {
            this.rows = rows;
        }

        /// <summary>
        /// This is only cell A1, whereas Excel's Cells covers every cell of the sheet.
        /// </summary>
        public Range Cells => new Range(this, 1, 1);

        public Range Range => Cells;

        public Range get_Range(object Cell1, [Optional] object Cell2)
        {
            return Cells[Cell1, Cell2];
        }

        internal object value(int row, int column)
        {
            if (row > rows.Count || column > rows[row - 1].Length)
            {
                return null;
            }
            return rows[row - 1][column - 1];
        }
    }

    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row;
        private readonly int column;

        internal Range(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        // "AK2" のような番地、または（行, 列）の番号で、この範囲の左上から数えたセルを返す
        public Range this[object Cell1, [Optional] object Cell2]
        {
            get
            {
                if (Cell1 is string address)
                {
                    int i = 0;
                    int col = 0;
                    while (i < address.Length && char.IsLetter(address[i]))
                    {
                        col = col * 26 + char.ToUpperInvariant(address[i]) - 'A' + 1;
                        i++;
                    }
                    return new Range(sheet, row + int.Parse(address.Substring(i)) - 1, column + col - 1);
                }
                return new Range(sheet, row + System.Convert.ToInt32(Cell1) - 1, column + System.Convert.ToInt32(Cell2) - 1);
            }
        }

        public dynamic Value => sheet.value(row, column);

        public dynamic get_Value([Optional] object RangeValueDataType)
        {
            return Value;
        }
    }
}
