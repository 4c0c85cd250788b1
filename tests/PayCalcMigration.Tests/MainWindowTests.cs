/*
 * Checks the main migration window on its UI thread: that its controls are attached, that its
 * buttons and Enter keys act, that each input check stops with its own message before any file is
 * written, and that closing asks first. Ui.Run hosts each test on an STA thread, and Ui.Answer
 * reads and answers the message boxes that appear.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PayCalcMigration.画面;
using Xunit;

namespace PayCalcMigration.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void Start_OpensMainWindowWithEveryControlAndButtonJoined()
        {
            Ui.Run(() =>
            {
                var form = new F_データ移行();
                form.Show();
                // Every private Control field must be non-null and sit inside this form;
                // F_Progress is left out because it is a separate top-level dialog.
                foreach (FieldInfo field in typeof(F_データ移行).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(f => typeof(Control).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(F_Progress)))
                {
                    var control = (Control)field.GetValue(form);
                    Assert.True(control != null && control.TopLevelControl == form, field.Name);
                }
                // Each listed button must be wired to a handler named after it, such as
                // btn_取込実行_Click.
                foreach (string button in new[] { "btn_ファイル参照", "btn_フォルダ参照", "btn_取込実行", "btn_マニュアル", "B_close" })
                {
                    Assert.Equal(button + "_Click", Ui.ClickHandler(Ui.Field<Button>(form, button)).Method.Name);
                }
                // KeyPreview must be on so that key presses in child controls reach the form's own
                // key handling.
                Assert.True(form.KeyPreview);
                form.Dispose();
            });
        }

        [Fact]
        public void EnterMovesFocusForwardAndShiftEnterBack()
        {
            Ui.Run(() =>
            {
                var form = new F_データ移行();
                form.Show();
                var file = Ui.Field<TextBox>(form, "txt_取込ファイル");
                file.Focus();
                // OnKeyDown is protected, so it is called through reflection to feed the form a
                // key press without a real keyboard.
                MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                keyDown.Invoke(form, new object[] { new KeyEventArgs(Keys.Return) });
                // Enter from the file box must land on btn_ファイル参照, and Shift+Enter must return to
                // the file box.
                Assert.Same(Ui.Field<Button>(form, "btn_ファイル参照"), form.ActiveControl);
                keyDown.Invoke(form, new object[] { new KeyEventArgs(Keys.Return | Keys.Shift) });
                Assert.Same(file, form.ActiveControl);
                form.Dispose();
            });
        }

        [Fact]
        public void Run_EachFailedCheckShowsItsOwnMessageAndStops()
        {
            string folder = Ui.TempFolder();
            string workbook = Path.Combine(folder, "BK_PayCalcDX.xlsm");
            File.WriteAllText(workbook, "");
            // Each case passes every check before its own, so the list fixes the order of the
            // checks. For example, the PayCalc.xlsm case expects the name message although that
            // file does not exist, so the name is checked before existence.
            var cases = new[]
            {
                (file: "", dir: folder, comment: "", message: "取込ファイルが未入力です。"),
                (file: Path.Combine(folder, "PayCalc.xlsm"), dir: folder, comment: "", message: "「BK_PayCalcDX.xlsm」を選択してください。"),
                (file: Path.Combine(folder, "なし", "BK_PayCalcDX.xlsm"), dir: folder, comment: "", message: "「BK_PayCalcDX.xlsm」が存在しません。"),
                (file: workbook, dir: "", comment: "", message: "バックアップ先フォルダが未入力です。"),
                (file: workbook, dir: Path.Combine(folder, "なし"), comment: "", message: "バックアップ先フォルダが存在しません。"),
                (file: workbook, dir: folder, comment: "a:b", message: "バックアップコメントに入力不可の文字が含まれています。"),
                (file: workbook, dir: folder, comment: new string('a', 260), message: "ファイルパスが長すぎます。"),
            };
            Ui.Run(() =>
            {
                var form = new F_データ移行();
                form.Show();
                foreach (var c in cases)
                {
                    Ui.Field<TextBox>(form, "txt_取込ファイル").Text = c.file;
                    Ui.Field<TextBox>(form, "txt_bkupdir").Text = c.dir;
                    Ui.Field<TextBox>(form, "txt_コメント").Text = c.comment;
                    var texts = Ui.Answer(() => Ui.Field<Button>(form, "btn_取込実行").PerformClick());
                    // Exactly one message box must appear per case, and the form must stay open.
                    Assert.StartsWith(c.message, Assert.Single(texts));
                    Assert.False(form.IsDisposed);
                }
                // After all the failed runs the folder still holds only the workbook, so no backup
                // file was written.
                Assert.Equal(new[] { workbook }, Directory.GetFiles(folder));
                // Closing asks for confirmation, and answering Yes lets the form close at the end.
                Ui.Answer(form.Close, "Yes");
            });
        }

        [Fact]
        public void Close_AsksFirstAndNoKeepsTheWindowOpen()
        {
            Ui.Run(() =>
            {
                var form = new F_データ移行();
                form.Show();
                var close = Ui.Field<Button>(form, "B_close");
                // The first click is answered No: the one confirmation text is checked and the
                // form stays undisposed; the Yes click then disposes it.
                Assert.Equal(new[] { "データ移行処理を終了してもよろしいですか？" }, Ui.Answer(close.PerformClick, "No"));
                Assert.False(form.IsDisposed);
                Assert.Single(Ui.Answer(close.PerformClick, "Yes"));
                Assert.True(form.IsDisposed);
            });
        }
    }
}
