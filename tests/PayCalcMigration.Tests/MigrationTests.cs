/*
 * Runs a full migration end to end against a small generated workbook and the shipped encrypted
 * database. RunMigration prepares a fresh folder with an encrypted template that already holds one
 * extra employee, writes the workbook, switches the working directory there and presses 取込実行. The
 * first test then checks the output file, the message, the progress bar, removal of the work copy
 * and the decrypted contents of each table. The second test drops one sheet and checks that the
 * failed run leaves no output.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;
using PayCalcMigration.画面;
using Xunit;

namespace PayCalcMigration.Tests
{
    public class MigrationTests
    {
        /// <summary>
        /// Key for EncryptDecrypt, used on both the shipped database and the output file.
        /// </summary>
        private const string Password = "ENCRYPTION_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Both tests assert that no file is left at this path after a run.
        /// </summary>
        private static string workCopy = Path.Combine(Path.GetTempPath(), "PayCalcDXWork", "Migration_PayCalc.db");

        // 従業員２名、各ステップのシートに値を持つブック（部門・役職・パスワードには数値のセルもある）
        private static Dictionary<string, Dictionary<string, object>> Sheets() => new Dictionary<string, Dictionary<string, object>>
        {
            ["kaisya"] = new Dictionary<string, object> { ["A2"] = "株式会社テスト", ["B4"] = "総務部", ["C4"] = 101, ["B6"] = "部長", ["C6"] = 2, ["B8"] = "新宿区", ["C8"] = "131040", ["B10"] = "東西銀行", ["C10"] = "新宿支店" },
            ["ConsDT"] = new Dictionary<string, object> { ["L6"] = "1", ["AF1"] = "admin", ["AF2"] = 1234, ["AG1"] = "管理者", ["AD1"] = "D:\\bk", ["AD2"] = "1" },
            ["payitem"] = new Dictionary<string, object> { ["B6"] = "基本給与", ["B7"] = "役職手当" },
            ["paydate"] = new Dictionary<string, object> { ["F1"] = 2024, ["C3"] = "当月", ["D3"] = 25, ["C5"] = 1, ["F5"] = 20 },
            ["PayT1"] = new Dictionary<string, object>
            {
                ["A5"] = 101, ["C5"] = "山田太郎", ["J5"] = new DateTime(1982, 2, 18),
                ["A6"] = 102, ["D6"] = "スズキハナコ",
            },
            ["PayT2"] = new Dictionary<string, object>
            {
                ["A5"] = "山田花子", ["B5"] = new DateTime(1984, 11, 14), ["C5"] = "障害", ["D5"] = "同居", ["F5"] = "○",
                ["G5"] = "山田一郎", ["I5"] = "特別障害", ["K5"] = "非居住者",
            },
            ["PayT3"] = new Dictionary<string, object> { ["A6"] = "123456789012" },
            ["P"] = new Dictionary<string, object> { ["D59"] = 250000, ["U59"] = 260000, ["AN59"] = 220000 },
            ["B"] = new Dictionary<string, object> { ["D114"] = 500000, ["U114"] = 500000 },
            ["PayTgensen"] = new Dictionary<string, object> { ["A5"] = 1, ["B5"] = "不要", ["C5"] = "退職者", ["U5"] = new DateTime(2009, 7, 6) },
            ["PayHousyu"] = new Dictionary<string, object> { ["A5"] = 1, ["D5"] = "報酬先", ["F5"] = "2号該当" },
            ["PayFudousan"] = new Dictionary<string, object> { ["A5"] = 1, ["C5"] = "家主" },
            ["PayFukeire"] = new Dictionary<string, object> { ["A5"] = 1, ["C5"] = "譲渡人" },
            ["PayFassen"] = new Dictionary<string, object> { ["A5"] = 1, ["C5"] = "あっせん人", ["F5"] = new DateTime(2020, 6, 18) },
        };

        // 作業フォルダにテンプレート DB（既存行を１行入れたもの）とブックを置き、取込実行を押す
        private static (F_データ移行 form, List<string> texts, string output) RunMigration(Dictionary<string, Dictionary<string, object>> sheets)
        {
            string folder = Ui.TempFolder();
            string output = Path.Combine(folder, "out");
            Directory.CreateDirectory(output);
            Directory.CreateDirectory(Path.Combine(folder, "DB"));
            string template = Path.Combine(folder, "template.db");
            // The shipped PayCalc.db is encrypted, so it is decrypted into a plain SQLite file
            // before an employee row can be inserted.
            using (var input = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DB", "PayCalc.db")))
            using (var plain = File.Create(template))
                EncryptDecrypt.Decrypt(input, plain, Password);
            using (var db = new SQLiteConnection("Data Source=" + template))
            {
                db.Open();
                // Employee 999 is a row the migration must remove; the T_従業員情報 check later expects
                // only 101 and 102.
                new SQLiteCommand("INSERT INTO T_従業員情報 (Number, 氏名) VALUES (999, 'テンプレート')", db).ExecuteNonQuery();
            }
            // The edited template is encrypted again into DB\PayCalc.db inside the test folder,
            // next to the workbook.
            using (var plain = File.OpenRead(template))
            using (var encrypted = File.Create(Path.Combine(folder, "DB", "PayCalc.db")))
                EncryptDecrypt.Encrypt(plain, encrypted, Password);
            Ui.WriteWorkbook(Path.Combine(folder, "BK_PayCalcDX.xlsm"), sheets);
            // Relative paths from here on resolve inside the test folder, not the build output.
            Environment.CurrentDirectory = folder;

            F_データ移行 form = null;
            List<string> texts = null;
            Ui.Run(() =>
            {
                form = new F_データ移行();
                form.Show();
                Ui.Field<TextBox>(form, "txt_取込ファイル").Text = Path.Combine(folder, "BK_PayCalcDX.xlsm");
                Ui.Field<TextBox>(form, "txt_bkupdir").Text = output;
                Ui.Field<TextBox>(form, "txt_コメント").Text = "テスト";
                // Ui.Answer clicks OK on each box that appears and returns the box texts; the form
                // is returned too so tests can inspect it after it closes.
                texts = Ui.Answer(Ui.Field<Button>(form, "btn_取込実行").PerformClick);
            });
            return (form, texts, output);
        }

        [Fact]
        public void Run_MigratesEveryStepIntoTheEncryptedOutputAndCloses()
        {
            var (form, texts, output) = RunMigration(Sheets());

            string file = Assert.Single(Directory.GetFiles(output));
            // The output name is a 14-digit number, then the backup comment テスト, then PayCalc.db.
            Assert.Matches(@"^\d{14}_テスト_PayCalc\.db$", Path.GetFileName(file));
            Assert.StartsWith("取込完了しました。", Assert.Single(texts));
            Assert.EndsWith(Path.GetFileName(file), texts[0]);
            Assert.True(form.IsDisposed);
            // The progress dialog is read through the form's prgrs field; its bar must have
            // reached 100.
            Assert.Equal(100, Ui.Field<ProgressBar>(Ui.Field<F_Progress>(form, "prgrs"), "progressBar1").Value);
            Assert.False(File.Exists(workCopy));

            string plain = file + ".plain";
            using (var input = File.OpenRead(file))
            using (var decrypted = File.Create(plain))
                EncryptDecrypt.Decrypt(input, decrypted, Password);
            using (var db = new SQLiteConnection("Data Source=" + plain))
            {
                db.Open();
                // Runs one SQL query and returns its first column as a string, so each table can
                // be compared with a single joined text.
                string value(string sql) => Convert.ToString(new SQLiteCommand(sql, db).ExecuteScalar());

                Assert.Equal(typeof(F_データ移行).Assembly.GetName().Version.ToString(), value("SELECT group_concat(アセンブリバージョン) FROM M_バージョン管理"));
                Assert.Equal("株式会社テスト|1|1", value("SELECT 会社名||'|'||年末調整方法||'|'||支給日登録フラグ FROM M_会社情報"));
                // The numeric cell 101 arrives as text, and the list starts with 未設定 before the
                // workbook values.
                Assert.Equal("未設定,総務部,101", value("SELECT group_concat(部門名) FROM M_部門情報"));
                Assert.Equal("未設定,部長,2", value("SELECT group_concat(役職名) FROM M_役職情報"));
                Assert.Equal("現金支給|,東西銀行|新宿支店", value("SELECT group_concat(銀行名||'|'||ifnull(支店名,'')) FROM M_銀行情報"));
                Assert.Equal("2|新宿区|131040", value("SELECT 提出先番号||'|'||市区町村名||'|'||徴収義務者番号 FROM M_報告書提出先情報 WHERE 提出先番号=2"));
                Assert.Equal("1|基本給与|役職手当", value("SELECT レコード番号||'|'||基本給||'|'||給与支給手当項目１ FROM M_支給控除項目設定"));
                // Password 1234 came from a numeric cell and is compared as text.
                Assert.Equal("admin|1234|管理者", value("SELECT アカウントID||'|'||パスワード||'|'||利用者 FROM M_セキュリティアカウント設定"));
                Assert.Equal("D:\\bk|1", value("SELECT バックアップ先||'|'||自動バックアップ有無 FROM M_自動バックアップ設定"));
                Assert.Equal("2024|2|25|1|20", value("SELECT 支給年||'|'||締月||'|'||締日付||'|'||支給月１||'|'||所定勤務日数１ FROM M_支給日情報"));
                // Only 101 and 102 remain, so the template's employee 999 was deleted; the date
                // cell gives 生年月日 1982/02/18.
                Assert.Equal("101|山田太郎||1982/02/18|1,102||スズキハナコ||2",
                    value("SELECT group_concat(Number||'|'||ifnull(氏名,'')||'|'||ifnull(フリガナ,'')||'|'||ifnull(生年月日,'')||'|'||並び順) FROM T_従業員情報"));
                // Spouse on row 5: 障害 gives 1, 同居 gives 1, a blank 非居住者 gives 0 and ○ gives 1.
                // 扶養親族１ gets 2 from 特別障害 and 1 from 非居住者.
                Assert.Equal("山田花子|1984/11/14|1|1|0|1|山田一郎|2|0|1|0",
                    value("SELECT 配偶者氏名||'|'||配偶者生年月日||'|'||配偶者障害者||'|'||配偶者同居||'|'||配偶者非居住者||'|'||配偶者老人||'|'||扶養親族１氏名||'|'||扶養親族１障害者||'|'||扶養親族１同居||'|'||扶養親族１非居住者||'|'||扶養親族１老人 FROM T_年末調整情報 WHERE Number=101"));
                // Employee 102 has an empty row 6 on PayT2, yet its flag columns hold 0 rather
                // than NULL.
                Assert.Equal("0|0|0", value("SELECT 配偶者同居||'|'||配偶者非居住者||'|'||配偶者老人 FROM T_年末調整情報 WHERE Number=102"));
                Assert.Equal("102|123456789012", value("SELECT Number||'|'||本人 FROM T_マイナンバー情報 WHERE 本人 IS NOT NULL"));
                Assert.Equal("101|2|250000|260000|220000", value("SELECT group_concat(Number||'|'||支給回||'|'||基本給||'|'||総支給額||'|'||差引支給額) FROM T_給与トラン"));
                Assert.Equal("102|3|500000", value("SELECT group_concat(Number||'|'||回||'|'||賞与) FROM T_賞与トラン"));
                // 提出 is 1 because PayTgensen B5 holds 不要, and the date cell is stored as
                // 2009/07/06.
                Assert.Equal("1|1|退職者|2009/07/06", value("SELECT No||'|'||提出||'|'||氏名||'|'||就職年月日 FROM T_退職源泉情報"));
                // PayHousyu has no 不要 cell, so 提出 is 0; 2号該当 becomes 区分1 = 2.
                Assert.Equal("0|報酬先|2", value("SELECT 提出||'|'||名称||'|'||区分1 FROM T_年調報酬情報"));
                Assert.Equal("0|家主", value("SELECT 不要||'|'||名称 FROM T_不動産情報"));
                Assert.Equal("0|譲渡人", value("SELECT 不要||'|'||名称 FROM T_不動産譲受"));
                Assert.Equal("あっせん人|2020/06/18", value("SELECT 名称||'|'||取得年月日1 FROM T_不動産あっせん情報"));
            }
        }

        [Fact]
        public void Run_WorkbookWithoutASheetRollsBackAndLeavesNoFile()
        {
            var sheets = Sheets();
            // Without PayFassen the run must fail: no completion message, no output file, no
            // leftover work copy, sysErrFlg still false and the form closed.
            sheets.Remove("PayFassen");

            var (form, texts, output) = RunMigration(sheets);

            Assert.DoesNotContain("取込完了", Assert.Single(texts));
            Assert.Empty(Directory.GetFiles(output));
            Assert.False(File.Exists(workCopy));
            Assert.False(Ui.Field<bool>(form, "sysErrFlg"));
            Assert.True(form.IsDisposed);
        }
    }
}
