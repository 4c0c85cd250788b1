/*
 * Drives Windows Forms without a person. The helpers run test bodies on an STA thread, watch for
 * message boxes and press their buttons, read private fields and event handlers by reflection, and
 * write a minimal .xlsm package for the migration to read. Answer depends on Run: its timer ticks
 * only while the STA thread pumps messages, which a modal box does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PayCalcMigration.Tests
{
    /// <summary>
    /// 画面を人の代わりに操作する（Mono では MessageBox も Application.OpenForms に並ぶ）。
    /// </summary>
    internal static class Ui
    {
        // テスト本体を UI スレッド（STA）で実行する
        public static void Run(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                // Exceptions are caught on the UI thread and stored, because an exception escaping
                // a thread would end the process instead of failing the test.
                try { body(); } catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A window that never returns, such as an unanswered box, fails the test after two
            // minutes.
            if (!thread.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("画面が応答しません。");
            // Rethrowing through ExceptionDispatchInfo keeps the original stack trace, so
            // assertion failures point into the test body.
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        // action の間に出たメッセージボックスの本文を返す。ボタンは answers の順に（なければ OK を）押す
        public static List<string> Answer(Action action, params string[] answers)
        {
            var texts = new List<string>();
            var queue = new Queue<string>(answers);
            var handled = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // This Forms timer ticks on the calling thread, so it runs only while a modal box or
            // another loop pumps messages during action.
            timer.Tick += (s, e) =>
            {
                // OpenForms is copied first because clicking closes boxes and changes the
                // collection. handled.Add is false for a box already seen, so a box still open on
                // the next tick is not read or clicked twice.
                foreach (Form box in Application.OpenForms.Cast<Form>().ToList().Where(f => f.GetType().Name == "MessageBoxForm" && handled.Add(f)))
                {
                    texts.Add(Field<string>(box, "msgbox_text"));
                    // Answers are used in order, and once they run out each further box gets OK.
                    // First throws if no button carries that text.
                    string answer = queue.Count > 0 ? queue.Dequeue() : "OK";
                    Button button = box.Controls.OfType<Button>().First(b => b.Text == answer);
                    // BeginInvoke queues the click so that it runs after this tick handler
                    // returns.
                    box.BeginInvoke((MethodInvoker)button.PerformClick);
                }
            };
            timer.Start();
            try { action(); } finally { timer.Dispose(); }
            return texts;
        }

        public static T Field<T>(object owner, string name)
        {
            // Reads a private instance field by name; a wrong name leaves GetField null and the
            // call throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        // ボタンの Click に結ばれたハンドラー
        public static Delegate ClickHandler(Button button)
        {
            // The static key for Click is looked up under either of two field names, whichever one
            // this runtime defines.
            FieldInfo key = typeof(Control).GetField("ClickEvent", BindingFlags.NonPublic | BindingFlags.Static)
                ?? typeof(Control).GetField("EventClick", BindingFlags.NonPublic | BindingFlags.Static);
            var events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button);
            // Returns the delegate stored under that key, or null when no handler is attached.
            return events[key.GetValue(null)];
        }

        public static string TempFolder()
        {
            // A new GUID per call gives each test its own folder; the folders are not removed
            // afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "PayCalcMigrationTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // 最小の xlsm を書く（シート名 → 番地 → 値：文字列、数値、日付）
        public static void WriteWorkbook(string path, Dictionary<string, Dictionary<string, object>> sheets)
        {
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            const string package = "http://schemas.openxmlformats.org/package/2006/relationships";
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            List<string> names = sheets.Keys.ToList();
            using (var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                void add(string name, string xml)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                        writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml);
                }
                add("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/></Types>");
                add("_rels/.rels", $"<Relationships xmlns=\"{package}\"><Relationship Id=\"r1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                add("xl/workbook.xml", $"<workbook xmlns=\"{main}\" xmlns:r=\"{rel}\"><sheets>"
                    + string.Concat(names.Select((n, i) => $"<sheet name=\"{n}\" sheetId=\"{i + 1}\" r:id=\"s{i + 1}\"/>")) + "</sheets></workbook>");
                add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{package}\">"
                    + string.Concat(names.Select((n, i) => $"<Relationship Id=\"s{i + 1}\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet{i + 1}.xml\"/>"))
                    + $"<Relationship Id=\"st\" Type=\"{rel}/styles\" Target=\"styles.xml\"/></Relationships>");
                // Style index 1 uses built-in number format 14, a date format, so cells with s="1"
                // read back as dates rather than plain numbers.
                add("xl/styles.xml", $"<styleSheet xmlns=\"{main}\"><cellXfs count=\"2\"><xf numFmtId=\"0\"/><xf numFmtId=\"14\" applyNumberFormat=\"1\"/></cellXfs></styleSheet>");
                for (int i = 0; i < names.Count; i++)
                {
                    // Cells are grouped by row and ordered by column length, then by text. This
                    // puts B1, AD1, AF1 and AG1 in sheet order, rather than putting AD1 before B1.
                    var rows = sheets[names[i]]
                        .Select(c => (address: c.Key, value: c.Value, row: int.Parse(Regex.Match(c.Key, @"\d+").Value), column: Regex.Match(c.Key, "[A-Z]+").Value))
                        .OrderBy(c => c.row).ThenBy(c => c.column.Length).ThenBy(c => c.column, StringComparer.Ordinal)
                        .GroupBy(c => c.row);
                    add($"xl/worksheets/sheet{i + 1}.xml", $"<worksheet xmlns=\"{main}\"><sheetData>"
                        + string.Concat(rows.Select(r => $"<row r=\"{r.Key}\">" + string.Concat(r.Select(c => cell(c.address, c.value))) + "</row>"))
                        + "</sheetData></worksheet>");
                }
            }
        }

        private static string cell(string address, object value)
        {
            // Strings are written inline with XML escaping, dates as OLE Automation serial numbers
            // tied to style 1, and every other value as invariant-culture text such as 250000.
            if (value is string text) return $"<c r=\"{address}\" t=\"inlineStr\"><is><t>{SecurityElement.Escape(text)}</t></is></c>";
            if (value is DateTime date) return $"<c r=\"{address}\" s=\"1\"><v>{date.ToOADate().ToString(CultureInfo.InvariantCulture)}</v></c>";
            return $"<c r=\"{address}\"><v>{Convert.ToString(value, CultureInfo.InvariantCulture)}</v></c>";
        }
    }
}
