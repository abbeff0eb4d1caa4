/*
 * Drives the receiving screens as a user would. Each test logs in and opens receiving, or
 * inspection, from the menu. It types slip and item numbers and presses buttons through App. It
 * then compares the dialog texts App.Run returns, the request IDs and bodies written to the
 * journal, the server's line status and stock, and the Shift-JIS CSV label files in the data
 * folder. Mark is taken before an action and Posts slices the journal from that point, so only the
 * requests caused by that action are compared. Tests that change server settings put them back in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDAVII;
using Xunit;

namespace PDAVII.Tests
{
    /// <summary>
    /// Receiving (入庫作業 / 入庫検品) on Frm_Nyuuko, Frm_SelectWare and Frm_FreeLocal against the stand-in,
    /// with the R slips, items and shelves of data.txt (each test uses its own slip).
    /// </summary>
    public class ReceivingTests
    {
        /// <summary>
        /// Expected as the last dialog text when the final open line of a slip is posted.
        /// </summary>
        const string Done = "指定した伝票番号の作業が完了しました。";
        /// <summary>
        /// Item codes used by the slips below: A and B on R1001, E and A on R1002, C for the urgent
        /// receipt, D and A on R1003.
        /// </summary>
        const string A = "R000000000001", B = "R000000000002", C = "R000000000003", D = "R000000000004", E = "R000000000005";
        /// <summary>
        /// Code page 932 is Shift-JIS, the encoding the label files are written in, so the Japanese
        /// text in them compares correctly.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding(932);

        /// <summary>
        /// N and F fetch a control by field name from the receiving form and from the free location
        /// form.
        /// </summary>
        static T N<T>(string name) => App.Get<T>(Class_Frm.FNyuuko, name);
        static T F<T>(string name) => App.Get<T>(Class_Frm.FFreeLocal, name);
        /// <summary>
        /// S is the server the screens post to; tests read its lines, stock and settings directly.
        /// </summary>
        static WarehouseServer.Server S => App.Server;

        /// <summary>Logs in and opens 入庫作業, or 入庫検品, from the menu.</summary>
        static void Open(bool inspection = false)
        {
            App.Start();
            // Worker 0 with password 1111; an empty list means login raised no dialog.
            Assert.Empty(App.Login(0, "1111"));
            // btn_1 is inspection and btn_2 is receiving, and both are expected to open the same
            // receiving form.
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FMenu, inspection ? "btn_1" : "btn_2")));
            Assert.True(Class_Frm.FNyuuko.Visible);
        }

        /// <summary>終了 (slip mode) to the menu, then the menu's close button to the login screen.</summary>
        static void Leave()
        {
            App.Run(delegate
            {
                // 終了 is only reachable in slip mode, so callers must stop or finish any open
                // record before Leave.
                App.Click(N<Button>("btn_End"));
                App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose"));
            });
            Assert.True(Class_Frm.FLogin.Visible);
        }

        /// <summary>Types a slip number + Enter and, when the warehouse list opens, picks the warehouse.</summary>
        static List<string> EnterSlip(string slip, string warehouse = "01", DialogResult[] answers = null)
        {
            // answers supplies the replies App.Run gives to dialogs raised while the slip is read;
            // the dialog texts come back as the list.
            var texts = App.Run(() => App.Enter(N<TextBox>("txt_OrderNo"), slip), answers);
            // The warehouse list opens only for some slips (R1001 lists 01 and 02); otherwise the
            // slip's texts are returned as they are.
            if (Class_Frm.FSelectWare.Visible)
                texts.AddRange(PickWarehouse(warehouse));
            return texts;
        }

        static List<string> PickWarehouse(string warehouse)
        {
            return App.Run(delegate
            {
                ListBox list = App.Get<ListBox>(Class_Frm.FSelectWare, "listBox1");
                // Entries begin with the two-character warehouse code; FindIndex gives -1 when
                // none matches, which leaves nothing selected before Return.
                list.SelectedIndex = list.Items.Cast<string>().ToList().FindIndex(x => x.StartsWith(warehouse));
                App.Key(list, Keys.Return);
            });
        }

        /// <summary>Scans the part code into the code check (照合) panel.</summary>
        static void Check(string item)
        {
            // panel5 must be showing before the scan, and hidden afterwards, which shows the code
            // matched the record.
            Assert.True(N<Panel>("panel5").Visible);
            Assert.Empty(App.Run(() => App.Enter(N<TextBox>("txt_Check"), item)));
            Assert.False(N<Panel>("panel5").Visible);
        }

        /// <summary>Fills cases / loose (null keeps the box) and presses 次へ.</summary>
        static List<string> Confirm(string cases, string loose, string lot = null, DialogResult[] answers = null)
        {
            return App.Run(delegate
            {
                // A null argument leaves the box as the form filled it from the slip, so the
                // instructed values are what gets posted.
                if (lot != null) N<TextBox>("txt_Lot").Text = lot;
                if (cases != null) N<TextBox>("txt_Case").Text = cases;
                if (loose != null) N<TextBox>("txt_ConNum").Text = loose;
                App.Click(N<Button>("btn_Confirm"));
            }, answers);
        }

        /// <summary>
        /// First throws when the slip has no such line, which fails the test.
        /// </summary>
        static WarehouseServer.Row Line(string slip, int line) => S.Lines(slip).First(l => l.Int("line") == line);

        /// <summary>The journal as (request ID, body) since the given line count.</summary>
        static List<string[]> Posts(int since) =>
            App.Journal().Skip(since).Select(l => l.Split('\t')).Select(c => new[] { c[1], c[2] }).ToList();

        /// <summary>
        /// Number of journal lines so far, for a later Posts call.
        /// </summary>
        static int Mark() => App.Journal().Length;

        /// <summary>A Shift-JIS field of a journaled body, counted in bytes.</summary>
        static string Field(string body, int start, int length) => WarehouseServer.Sjis.Slice(body, start, length).Trim();

        /// <summary>The label files (data folder, Shift-JIS CSV) that mention the text.</summary>
        static List<string> Labels(string text) =>
            Directory.GetFiles(App.Folder + "/data", "*.csv").Where(f => File.ReadAllText(f, Sjis).Contains(text)).ToList();

        static void ClearLabels()
        {
            // Deletes every file in the data folder, not only CSVs, and does nothing when the
            // folder is missing, so Labels then sees only this test's labels.
            foreach (var f in Directory.Exists(App.Folder + "/data") ? Directory.GetFiles(App.Folder + "/data") : new string[0])
                File.Delete(f);
        }

        [Fact]
        public void SlipWithoutCodesIsReceivedLineByLineOneLineThroughFreeLocation()
        {
            Open();
            ClearLabels();
            int mark = Mark();
            long stockA = S.StockQty(A, "01", "R-01-01");
            // R1001 carries no item codes, so after the slip is read the item box opens empty and
            // the user types the part.
            Assert.Empty(App.Run(() => App.Enter(N<TextBox>("txt_OrderNo"), "R1001")));
            ListBox list = App.Get<ListBox>(Class_Frm.FSelectWare, "listBox1");
            Assert.Equal(new[] { "01", "02" }, list.Items.Cast<string>().Select(x => x.Substring(0, 2)));
            Assert.Empty(PickWarehouse("01"));
            Assert.True(N<TextBox>("txt_ItemNo").Enabled);
            Assert.Equal("", N<TextBox>("txt_ItemName").Text);

            // B belongs to the warehouse 02 line, so while working in warehouse 01 it is reported
            // as not present.
            Assert.Equal(new[] { "指定部品は存在していません。" }, App.Run(() => App.Enter(N<TextBox>("txt_ItemNo"), B)));
            Assert.Empty(App.Run(() => App.Enter(N<TextBox>("txt_ItemNo"), A)));
            Assert.Equal("入庫部品A", N<TextBox>("txt_ItemName").Text);
            // The period box defaults to today plus 30 days, formatted yyyyMMdd.
            Assert.Equal(DateTime.Today.AddDays(30).ToString("yyyyMMdd"), N<TextBox>("txt_period").Text);
            Check(A);
            Assert.Empty(Confirm(null, null, "LA"));
            var posts = Posts(mark);
            // One confirm posts 0043 first and then 0011, in that order.
            Assert.Equal(new[] { "0043", "0011" }, posts.Select(p => p[0]));
            Assert.Equal("done", Line("R1001", 1)["status"]);
            // Stock on A/01/R-01-01 grows by the line's 24, and exactly one stock row carries lot
            // LA.
            Assert.Equal(stockA + 24, S.StockQty(A, "01", "R-01-01"));
            Assert.Single(S.Stock(A, "01", "R-01-01", "LA"));
            Assert.NotEmpty(Labels("'R1001','R1001'"));

            // The 01 line is done: the warehouse list opens again with 02 alone; its line goes through 修正.
            Assert.True(Class_Frm.FSelectWare.Visible);
            // Once the 01 line is done its warehouse drops out of the list.
            Assert.Equal(new[] { "02" }, list.Items.Cast<string>().Select(x => x.Substring(0, 2)));
            ClearLabels();
            Assert.Empty(PickWarehouse("02"));
            Assert.Empty(App.Run(() => App.Enter(N<TextBox>("txt_ItemNo"), B)));
            Check(B);
            // 修正 opens the free location form. There FreeNext stores the typed row, and
            // FreeConfirm posts each stored row with 0043 and then closes the line with 0011.
            App.Run(() => App.Click(N<Button>("btn_MendMix")));
            Assert.True(Class_Frm.FFreeLocal.Visible);
            mark = Mark();
            var texts = App.Run(delegate
            {
                F<TextBox>("txt_Lot").Text = "LB";
                F<TextBox>("txt_Shelf").Text = "R-F-01";
                F<TextBox>("txt_ConNum").Text = "10";
                App.Click(F<Button>("btn_FreeNext"));
                App.Click(F<Button>("btn_FreeConfirm"));
            });
            Assert.Equal(new[] { Done }, texts);
            Assert.Equal(new[] { "0043", "0011" }, Posts(mark).Select(p => p[0]));
            Assert.False(Class_Frm.FFreeLocal.Visible);
            Assert.Equal("done", Line("R1001", 2)["status"]);
            // The 10 land on the shelf and lot typed in the free location form, not on the line's
            // own shelf.
            Assert.Equal(10, S.StockQty(B, "02", "R-F-01", "LB"));
            Assert.NotEmpty(Labels("'LB','LB','02','02','R-F-01'"));
            // With every line done, the slip box is enabled again for the next slip.
            Assert.True(N<TextBox>("txt_OrderNo").Enabled);
            Leave();
        }

        [Fact]
        public void SlipWithCodesShowsItsRecordsInTurnPagesAndStops()
        {
            Open();
            // An unknown slip number yields the no-instruction message and no record.
            Assert.Equal(new[] { "指定した伝票に指示データがありません！" }, EnterSlip("R9999"));

            int mark = Mark();
            Assert.Empty(EnterSlip("R1002"));
            Assert.Equal(E, N<TextBox>("txt_ItemNo").Text);
            Assert.Equal("1", N<Label>("lbl_indexNo").Text);
            Assert.Equal("3", N<Label>("lbl_done").Text);
            Check(E);

            // 切替 shows the extra data (備考) and comes back.
            App.Run(() => App.Click(N<Button>("btn_Next")));
            Assert.True(N<Panel>("panel1").Visible);
            Assert.Equal("至急入荷", App.Get<TextBox[]>(Class_Frm.FNyuuko, "txtBox")[0].Text.Trim());
            App.Run(() => App.Click(N<Button>("btn_Next")));
            Assert.True(N<Panel>("panel2").Visible);

            // ▼ stops line 1 and shows line 2; ▲ goes back.
            App.Run(() => App.Click(N<Button>("btn_Latter")));
            Assert.Equal(A, N<TextBox>("txt_ItemNo").Text);
            Assert.Equal("2", N<Label>("lbl_indexNo").Text);
            Check(A);
            App.Run(() => App.Click(N<Button>("btn_Former")));
            Assert.Equal(E, N<TextBox>("txt_ItemNo").Text);
            Check(E);
            var stops = Posts(mark);
            Assert.Equal(new[] { "0051", "0051" }, stops.Select(p => p[0]));
            Assert.Equal(new[] { "000001", "000002" }, stops.Select(p => Field(p[1], 20, 6)));

            // 次へ posts line 1; 0001 brings line 2; 中断 reports it and leaves it open.
            mark = Mark();
            Assert.Empty(Confirm(null, null));
            Assert.Equal("done", Line("R1002", 1)["status"]);
            Assert.Equal(A, N<TextBox>("txt_ItemNo").Text);
            Assert.Equal("2", N<Label>("lbl_done").Text);
            Check(A);
            App.Run(() => App.Click(N<Button>("btn_Stop")));
            var posts = Posts(mark);
            Assert.Equal(new[] { "0043", "0011", "0051" }, posts.Select(p => p[0]));
            Assert.Equal("R1002", Field(posts[2][1], 2, 16));
            Assert.Equal("1", Field(posts[2][1], 26, 1));
            Assert.Equal("open", Line("R1002", 2)["status"]);
            Assert.True(N<TextBox>("txt_OrderNo").Enabled);
            Leave();
        }

        [Fact]
        public void UrgentReceiptOfAnItemFoundByF1AddsStockWithALabel()
        {
            Open();
            ClearLabels();
            int mark = Mark();
            long before = S.StockQty(C, "01", "R-01-02");
            // btn_Urgent toggles urgent mode; its caption changes while the mode is on, and the
            // last click of the test turns it off.
            App.Run(() => App.Click(N<Button>("btn_Urgent")));
            Assert.Equal("予約", N<Button>("btn_Urgent").Text);
            App.Run(delegate
            {
                N<ComboBox>("comboBox1").SelectedIndex = 1;
                App.Key(N<ComboBox>("comboBox1"), Keys.Return);
                // A partial item number followed by F1 lists the matching items in comboBox3,
                // padded with three spaces.
                N<TextBox>("txt_ItemNo").Text = "000000003";
                App.Key(N<TextBox>("txt_ItemNo"), Keys.F1);
            });
            ComboBox found = N<ComboBox>("comboBox3");
            Assert.True(found.Visible);
            Assert.Contains(C + "   ", found.Items.Cast<string>());
            Assert.Empty(App.Run(delegate
            {
                found.SelectedItem = C + "   ";
                App.Key(found, Keys.Return);
            }));
            Assert.Equal("緊急部品C", N<TextBox>("txt_ItemName").Text);
            Assert.Equal("R-01-02", N<TextBox>("txt_Shelf").Text);
            // txt_sum shows the shelf's current stock before the receipt.
            Assert.Equal(before.ToString(), N<Label>("txt_sum").Text);

            // 2 cases and 1 loose post 13, so the case size is 6 (2 × 6 + 1).
            Assert.Empty(Confirm("2", "1", "LU"));
            var posts = Posts(mark);
            Assert.Equal(new[] { "0043", "0012" }, posts.Select(p => p[0]));
            // Byte 117 of the 0012 body holds the reason code, 1002 for the second reason; byte
            // 245 holds the six-digit quantity.
            Assert.Equal("1002", Field(posts[1][1], 117, 4));
            Assert.Equal("000013", Field(posts[1][1], 245, 6));
            Assert.Equal(before + 13, S.StockQty(C, "01", "R-01-02"));
            Assert.Equal(13, S.StockQty(C, "01", "R-01-02", "LU"));
            var label = Labels("'返品入庫','返品入庫','" + C + "'");
            Assert.NotEmpty(label);
            Assert.StartsWith("_@EN.GSF", File.ReadAllText(label[0], Sjis));
            Assert.True(N<TextBox>("txt_ItemNo").Enabled);
            App.Run(() => App.Click(N<Button>("btn_Urgent")));
            Leave();
        }

        [Fact]
        public void InspectionPostsWithTheCheckFlagAndNoStagingAndStopsAsType5()
        {
            Open(true);
            ClearLabels();
            int mark = Mark();
            Assert.Empty(EnterSlip("R1003"));
            Assert.Equal(D, N<TextBox>("txt_ItemNo").Text);
            // Inspection skips the code check panel and puts focus straight on the case box.
            Assert.False(N<Panel>("panel5").Visible);
            Assert.True(N<TextBox>("txt_Case").Focused);
            Assert.Empty(Confirm(null, null));
            Assert.Equal("done", Line("R1003", 1)["status"]);
            Assert.NotEmpty(Labels("'R1003','R1003','','','" + D + "'"));

            Assert.Equal(A, N<TextBox>("txt_ItemNo").Text);
            App.Run(() => App.Click(N<Button>("btn_Stop")));
            var posts = Posts(mark);
            // Inspection posts 0011 without a 0043 before it, and sets the check flag at byte 60
            // to 1.
            Assert.Equal(new[] { "0011", "0051" }, posts.Select(p => p[0]));
            Assert.Equal("1", Field(posts[0][1], 60, 1));
            // An inspection stop uses type 5 at byte 26, where receiving uses 1.
            Assert.Equal("5", Field(posts[1][1], 26, 1));
            Assert.Equal("open", Line("R1003", 2)["status"]);
            Leave();
        }

        [Fact]
        public void FreeLocationRowsAreListedEditedAndPostedAsOneReceipt()
        {
            Open();
            int mark = Mark();
            Assert.Empty(EnterSlip("R1004", "02"));
            Check(B);
            App.Run(() => App.Click(N<Button>("btn_MendMix")));
            // lbl_SigSum shows the line's instructed total of 8.
            Assert.Equal("8", F<Label>("lbl_SigSum").Text);

            // F1 lists the free shelves of warehouse 02 (0045 -> 1046, 10 a page: R-F-01..10 and more).
            App.Run(() => App.Key(F<TextBox>("txt_Shelf"), Keys.F1));
            ComboBox shelves = F<ComboBox>("cmb_Shelf");
            Assert.True(shelves.Visible);
            Assert.True(shelves.Items.Count > 10);
            Assert.Contains("R-F-10", shelves.Items.Cast<string>().Select(x => x.Trim()));
            App.Run(delegate
            {
                shelves.SelectedIndex = shelves.Items.Cast<string>().ToList().FindIndex(x => x.Trim() == "R-F-02");
                F<TextBox>("txt_Lot").Text = "F1";
                F<TextBox>("txt_ConNum").Text = "3";
                App.Click(F<Button>("btn_FreeNext"));
                F<TextBox>("txt_Lot").Text = "F2";
                F<TextBox>("txt_Shelf").Text = "R-F-01";
                F<TextBox>("txt_ConNum").Text = "4";
                App.Click(F<Button>("btn_FreeNext"));
            });
            // The rows hold 3 and 4, so lbl_Sum is 7.
            Assert.Equal("7", F<Label>("lbl_Sum").Text);

            // ▲ twice shows row 1, ▼ row 2, which is changed to 5 and then deleted.
            App.Run(() => { App.Click(F<Button>("btn_Former")); App.Click(F<Button>("btn_Former")); });
            Assert.Equal("F1", F<TextBox>("txt_Lot").Text);
            App.Run(() => App.Click(F<Button>("btn_Latter")));
            Assert.Equal("F2", F<TextBox>("txt_Lot").Text);
            App.Run(() => { F<TextBox>("txt_ConNum").Text = "5"; App.Click(F<Button>("btn_FreeNext")); });
            // Row 2 changed from 4 to 5 gives 3 + 5 = 8.
            Assert.Equal("8", F<Label>("lbl_Sum").Text);
            Assert.False(F<Button>("btn_FreeDelete").Enabled);       // the new row has nothing to delete
            // ▲ from the new row reaches row 2; deleting it leaves 3 and one row.
            App.Run(() => { App.Click(F<Button>("btn_Former")); App.Click(F<Button>("btn_FreeDelete")); });
            Assert.Equal("3", F<Label>("lbl_Sum").Text);
            Assert.Equal("1", F<Label>("lbl_all").Text);

            var texts = App.Run(() => App.Click(F<Button>("btn_FreeConfirm")));
            // 3 is below the instructed 8, so confirming first asks for consent and then finishes
            // the slip.
            Assert.Equal(new[] { "入力された実績数は指示数より少ないですが、確定してよろしいですか？", Done }, texts);
            var posts = Posts(mark);
            Assert.Equal(new[] { "0043", "0043", "0043", "0043", "0011" }, posts.Select(p => p[0]));
            // Byte 110 of each 0043 is the row action: 0 and 0 for the two new rows, 1 for the
            // change, 2 for the delete. Lot F2 on R-F-01 therefore ends at 0.
            Assert.Equal(new[] { "0", "0", "1", "2" }, posts.Take(4).Select(p => Field(p[1], 110, 1)));
            // The closing 0011 carries only the remaining 3.
            Assert.Equal("000003", Field(posts[4][1], 245, 6));
            Assert.Equal(3, S.StockQty(B, "02", "R-F-02", "F1"));
            Assert.Equal(0, S.StockQty(B, "02", "R-F-01", "F2"));
            Assert.Equal("done", Line("R1004", 1)["status"]);
            Assert.True(Class_Frm.FNyuuko.Visible);

            // Urgent: 修正 on an urgent record posts 0012.
            mark = Mark();
            App.Run(delegate
            {
                App.Click(N<Button>("btn_Urgent"));
                N<ComboBox>("comboBox1").SelectedIndex = 0;
                App.Enter(N<TextBox>("txt_ItemNo"), B);
                App.Click(N<Button>("btn_MendMix"));
                F<TextBox>("txt_Shelf").Text = "R-F-02";
                F<TextBox>("txt_ConNum").Text = "2";
                App.Click(F<Button>("btn_FreeNext"));
                App.Click(F<Button>("btn_FreeConfirm"));
            });
            Assert.Equal(new[] { "0043", "0012" }, Posts(mark).Select(p => p[0]));
            // R-F-02 now holds the earlier 3 plus this urgent 2.
            Assert.Equal(5, S.StockQty(B, "02", "R-F-02"));
            App.Run(() => App.Click(N<Button>("btn_Urgent")));
            Leave();
        }

        [Fact]
        public void OnAnIssInstallationTheLoginLeavesEveryReason12OutOfTheList()
        {
            App.Start();
            // Settings slot 1 is set to version ISS and two reasons with IDs beginning 12 are
            // added; finally puts the slot and the reasons table back.
            S.Data.Find("settings", "slot", "1")["version"] = "ISS";
            foreach (var id in new[] { "1201", "1202" })
                S.Data.Add("reasons", new Dictionary<string, string> { { "id", id }, { "name", "調整" + id } });
            try
            {
                Open();
                App.Run(() => App.Click(N<Button>("btn_Urgent")));
                // Only the two reasons without a 12 prefix are offered, so both added reasons are
                // left out.
                Assert.Equal(new[] { "通常入庫", "返品入庫" }, N<ComboBox>("comboBox1").Items.Cast<string>().Select(r => r.Trim()));
                App.Run(() => App.Click(N<Button>("btn_Urgent")));
                Leave();
            }
            finally
            {
                S.Data.Find("settings", "slot", "1")["version"] = "STD";
                S.Data.Table("reasons").RemoveAll(r => r["id"].StartsWith("12"));
            }
        }

        [Fact]
        public void F4PrintsThePendingLabelAndF5CopiesTheLastLabelAgain()
        {
            App.Start();
            var slot1 = S.Data.Find("settings", "slot", "1");
            // With isPrint 0, confirming writes no label; the label waits until F4 is pressed.
            slot1["isPrint"] = "0";
            try
            {
                Open();
                ClearLabels();
                Assert.Empty(EnterSlip("R1006"));
                Check(A);
                Assert.Empty(Confirm(null, null));
                Assert.Empty(Labels("R1006"));
                Check(D);
                Assert.Equal(new[] { "ラベルを発行します、よろしいですか？" }, App.Run(() => App.Key(N<TextBox>("txt_Case"), Keys.F4)));
                var first = Labels("R1006");
                Assert.Single(first);
                Assert.Contains("'" + A + "'", File.ReadAllText(first[0], Sjis));
                Assert.Empty(App.Run(() => App.Key(N<TextBox>("txt_Case"), Keys.F4)));
                Assert.Single(Labels("R1006"));

                // Waits more than a second, so the F5 reprint is a second file that the count of
                // two can see.
                System.Threading.Thread.Sleep(1100);
                App.Run(() => App.Key(N<TextBox>("txt_Case"), Keys.F5));
                var again = Labels("R1006");
                Assert.Equal(2, again.Count);
                // The reprint has the same contents as the first label.
                Assert.Equal(File.ReadAllText(first[0], Sjis), File.ReadAllText(again.Except(first).Single(), Sjis));
                App.Run(() => App.Click(N<Button>("btn_Stop")));
                Leave();
            }
            finally
            {
                slot1["isPrint"] = "1";
            }
        }

        [Fact]
        public void QuantitiesAreScaledByThePointSetting()
        {
            App.Start();
            var slot1 = S.Data.Find("settings", "slot", "1");
            // With point 2, quantities show two decimals: a raw 24 shows as 0.24 and a raw 2 as
            // 0.02.
            slot1["point"] = "2";
            try
            {
                Open();
                int mark = Mark();
                Assert.Empty(EnterSlip("R1007"));
                Assert.Equal("0.24", N<Label>("txt_caseNo").Text);
                Assert.Equal("2", N<Label>("txt_numInCase").Text);
                Assert.Equal("0.02", N<Label>("txt_itemNum").Text);
                Check(E);
                // 1 case of 24 plus a loose 1.5 read as 150 gives 174, posted unscaled in both
                // bodies and stored on the line.
                Assert.Empty(Confirm("1", "1.5"));
                var posts = Posts(mark);
                Assert.Equal("000174", Field(posts[0][1], 148, 6));
                Assert.Equal("000174", Field(posts[1][1], 245, 6));
                Assert.Equal(174, WarehouseServer.Server.Qty(Line("R1007", 1), "done"));

                // Line 2 (warehouse 02): the stock of a shelf picked from the F1 list is scaled too.
                Assert.Empty(PickWarehouse("02"));
                Check(B);
                App.Run(delegate
                {
                    App.Key(N<TextBox>("txt_Shelf"), Keys.F1);
                    ComboBox shelves = N<ComboBox>("cmb_Shelf");
                    shelves.SelectedIndex = shelves.Items.Cast<string>().ToList().FindIndex(x => x.Trim() == "R-F-03");
                });
                // A raw stock of 300 shows as 3.00.
                Assert.Equal("3.00", N<Label>("txt_sum").Text);
                App.Run(() => App.Click(N<Button>("btn_Stop")));
                Leave();
            }
            finally
            {
                slot1["point"] = "0";
            }
        }

        [Fact]
        public void PeriodMustBeADateAndAnExpiredOneNeedsConsent()
        {
            Open();
            int mark = Mark();
            Assert.Empty(EnterSlip("R1005"));
            Assert.Equal(DateTime.Today.AddDays(30).ToString("yyyyMMdd"), N<TextBox>("txt_period").Text);
            Check(E);
            App.Run(() => N<TextBox>("txt_period").Text = "20261340");
            // 20261340 has month 13, so the period is rejected before anything is posted.
            Assert.Equal(new[] { "正しい賞味期限を入力してください！" }, Confirm(null, null));
            string yesterday = DateTime.Today.AddDays(-1).ToString("yyyyMMdd");
            App.Run(() => N<TextBox>("txt_period").Text = yesterday);
            // A past period asks for consent; answering No posts nothing.
            Assert.Equal(new[] { "賞味期限が切れましたが、確定してよろしいですか？" }, Confirm(null, null, null, new[] { DialogResult.No }));
            Assert.Empty(Posts(mark));
            // With no answers given, the prompt is accepted here and the slip completes. The
            // period goes at byte 223 and onto the stock row.
            Assert.Equal(new[] { "賞味期限が切れましたが、確定してよろしいですか？", Done }, Confirm(null, null));
            var posts = Posts(mark);
            Assert.Equal(yesterday, Field(posts[1][1], 223, 16));
            Assert.Single(S.Stock(E, "01", "R-01-02"), s => s["period"] == yesterday);
            Leave();
        }

        [Fact]
        public void CasesAndLooseSplitTheInstructionAndAddUp()
        {
            Open();
            int mark = Mark();
            Assert.Empty(EnterSlip("R1008"));
            // txt_caseNo is the case size of 24; the instruction is 2 cases and 2 loose, that is
            // 50.
            Assert.Equal("24", N<Label>("txt_caseNo").Text);
            Assert.Equal("2", N<TextBox>("txt_Case").Text);
            Assert.Equal("2", N<TextBox>("txt_ConNum").Text);
            Check(E);
            // 1 case and 5 loose give 24 + 5 = 29, below 50, so consent is asked before the post.
            Assert.Equal(new[] { "入力された実績数は指示数より少ないですが、確定してよろしいですか？", Done }, Confirm("1", "5"));
            var posts = Posts(mark);
            Assert.Equal("000029", Field(posts[1][1], 245, 6));
            Assert.Equal(29, WarehouseServer.Server.Qty(Line("R1008", 1), "done"));
            Leave();
        }
    }
}
