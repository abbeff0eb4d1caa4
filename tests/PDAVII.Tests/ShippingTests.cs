/*
 * Drives the shipping and shipping inspection screens through App and checks what they post and
 * change on the server. The checks cover journal request IDs, fields of the last body of an ID,
 * line status, stock by shelf and lot, and the newest label file in tmpPrt. Each test logs in,
 * opens the function by its menu caption, works a slip or an urgent shipment, and returns through
 * Leave, so every test must end with the slip box showing. Stock the tests take is given back or
 * re-added, so other tests still see the seeded quantities.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Define;
using PDAVII;
using Xunit;

namespace PDAVII.Tests
{
    /// <summary>
    /// 出庫作業 / 出庫検品 (Frm_Syukko on BaseForm, Frm_MixWare) against the stand-in's S slips and stock.
    /// Each test starts at the login screen and goes back to it through 終了 and the menu's btnClose.
    /// </summary>
    public class ShippingTests
    {
        /// <summary>
        /// Here S is the shipping form, not the server.
        /// </summary>
        static Frm_Syukko S => Class_Frm.FSyukko;
        static T F<T>(string name) => App.Get<T>(S, name);
        static TextBox Box(string name) => F<TextBox>(name);
        static Button Btn(string name) => F<Button>(name);
        static T Mix<T>(string name) => App.Get<T>(Class_Frm.FMixWare, name);

        /// <summary>
        /// Items are named by the suffix after S00000000000, in warehouse 01.
        /// </summary>
        static long Stock(string item, string shelf, string lot = null) =>
            App.Server.StockQty("S00000000000" + item, "01", shelf, lot);

        static WarehouseServer.Row Line(string slip, int no) =>
            App.Server.Lines(slip).First(l => l.Int("line") == no);

        /// <summary>The label file written last (format file name, then the fields).</summary>
        static string NewestLabel() =>
            File.ReadAllText(new DirectoryInfo(App.Folder + "/tmpPrt").GetFiles().OrderBy(f => f.LastWriteTimeUtc).Last().FullName);

        /// <summary>Logs in and opens 出庫作業 (or 出庫検品) from the menu.</summary>
        static void Open(string caption = "出庫作業")
        {
            App.Start();
            Assert.Empty(App.Login(0, "1111"));
            // The menu button is found by its visible caption, wherever that function sits on the
            // menu.
            App.Run(() => App.Click(Class_Frm.FMenu.Controls.OfType<Button>().First(b => b.Visible && b.Text == caption)));
            Assert.True(S.Visible);
        }

        /// <summary>Reads a slip number and takes the first warehouse the picker offers.</summary>
        static string[] Slip(string slip)
        {
            var texts = App.Run(() => App.Enter(Box("txt_OrderNo"), slip));
            if (Class_Frm.FSelectWare.Visible)
                texts.AddRange(App.Run(() => App.Key(App.Get<ListBox>(Class_Frm.FSelectWare, "listBox1"), Keys.Return)));
            return texts.ToArray();
        }

        static string[] Check(string code) => App.Run(() => App.Enter(Box("txt_Check"), code)).ToArray();

        static string[] Click(Button b, params DialogResult[] answers) => App.Run(() => App.Click(b), answers).ToArray();

        /// <summary>終了 to the menu, then the menu's btnClose back to login.</summary>
        static void Leave()
        {
            Assert.True(Btn("btn_End").Visible && Btn("btn_End").Enabled, "終了 is not there to press");
            Click(Btn("btn_End"));
            Assert.True(Class_Frm.FMenu.Visible);
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose")));
            Assert.True(Class_Frm.FLogin.Visible);
        }

        [Fact]
        public void SlipIsShippedRecordByRecordWithCodeCheckAndLabelsToItsEnd()
        {
            Open();
            int journal = App.Journal().Length;
            long b1 = Stock("2", "S-01-03"), c1 = Stock("3", "S-01-04");

            Assert.Empty(Slip("S0006"));
            Assert.Equal("S000000000002", Box("txt_ItemNo").Text);
            Assert.Equal("大阪支店", Box("txt_Reason").Text.Trim());
            Assert.Equal("2", F<Label>("lbl_done").Text);
            Assert.True(F<Panel>("panel5").Visible);
            // A code that differs from the record's item is refused with a message and the panel
            // stays open.
            Assert.Equal(new[] { "読んだバーコード【S000000000003】は正しいコードと一致しません！" }, Check("S000000000003"));
            Assert.Empty(Check("S000000000002"));
            Assert.False(F<Panel>("panel5").Visible);
            Assert.Equal("4", Box("txt_Case").Text);

            Assert.Empty(Click(Btn("btn_Confirm")));
            // Confirming posts 0044 for the stock and then 0013 for the line; the line's 4 leave
            // S-01-03.
            Assert.Equal(new[] { "0044", "0013" }, App.Posted(journal));
            Assert.Equal(b1 - 4, Stock("2", "S-01-03"));
            Assert.Equal("done", Line("S0006", 1)["status"]);
            Assert.StartsWith("_@SH.GSF", NewestLabel());
            Assert.Contains("'S000000000002'", NewestLabel());

            Assert.Equal("S000000000003", Box("txt_ItemNo").Text);   // 0002: the next record
            Assert.Empty(Check("S000000000003"));
            Assert.Equal("2", Box("txt_ConNum").Text);
            // The second record's 2 loose finishes the slip.
            Assert.Equal(new[] { "指定した伝票番号の作業が完了しました。" }, Click(Btn("btn_Confirm")));
            Assert.Equal(c1 - 2, Stock("3", "S-01-04"));
            Assert.True(App.Server.Lines("S0006").All(App.Server.Done));
            Assert.True(Box("txt_OrderNo").Enabled);
            Leave();
        }

        [Fact]
        public void SlipWithoutCodesIsShippedItemByItem()
        {
            Open();
            Assert.Empty(Slip("S0002"));
            Assert.True(Box("txt_ItemNo").Enabled);
            Assert.Equal("", Box("txt_ItemNo").Text);

            Assert.Equal(new[] { "指定部品は存在していません。" }, App.Run(() => App.Enter(Box("txt_ItemNo"), "S000000000005")));
            Assert.Empty(App.Run(() => App.Enter(Box("txt_ItemNo"), "S000000000001")));   // 0004: line 2
            Assert.Equal("S-01-02", Box("txt_Shelf").Text);
            Assert.Empty(Check("S000000000001"));
            Assert.Empty(Click(Btn("btn_Confirm")));
            Assert.Equal("done", Line("S0002", 2)["status"]);
            Assert.True(Box("txt_ItemNo").Enabled);

            Assert.Empty(App.Run(() => App.Enter(Box("txt_ItemNo"), "S000000000002")));
            Assert.Empty(Check("S000000000002"));
            Assert.Equal(new[] { "指定した伝票番号の作業が完了しました。" }, Click(Btn("btn_Confirm")));
            Assert.Equal("5", Line("S0002", 1)["done"]);
            Leave();
        }

        [Fact]
        public void ArrowsStopTheRecordAndShowItsNeighboursAndStopLeavesTheSlip()
        {
            Open();
            int journal = App.Journal().Length;
            Assert.Empty(Slip("S0003"));
            Assert.Empty(Check("S000000000002"));
            // ▲ on the first record has no previous one: it posts a stop, shows a message and
            // drops the slip, whose number stays in the box.
            Assert.Equal(new[] { "指定した部品が存在していません！" }, Click(Btn("btn_Former")));
            Assert.Equal("S0003", Box("txt_OrderNo").Text);

            Assert.Empty(Slip("S0003"));
            Assert.Equal("1", F<Label>("lbl_indexNo").Text);
            Assert.Empty(Check("S000000000002"));
            Assert.Empty(Click(Btn("btn_Latter")));
            Assert.Equal("2", F<Label>("lbl_indexNo").Text);
            Assert.Equal("S000000000003", Box("txt_ItemNo").Text);
            // Compares 26 bytes from byte 2 of the last 0051 body after ▼.
            Assert.Equal("S0003           01000001" + "21", App.LastBody("0051", 2, 26));
            Assert.Empty(Check("S000000000003"));
            Assert.Empty(Click(Btn("btn_Latter")));
            Assert.Equal("3", F<Label>("lbl_indexNo").Text);
            Assert.Empty(Check("S000000000001"));
            Assert.Empty(Click(Btn("btn_Former")));
            Assert.Equal("2", F<Label>("lbl_indexNo").Text);
            Assert.Empty(Check("S000000000003"));

            Assert.Empty(Click(Btn("btn_Stop")));
            // The five 0051 are the failed ▲, ▼, ▼, ▲ and 中断; no line is done.
            Assert.Equal(new[] { "0051", "0051", "0051", "0051", "0051" }, App.Posted(journal));
            Assert.True(Box("txt_OrderNo").Enabled, "slip box");
            Assert.True(App.Server.Lines("S0003").All(l => !App.Server.Done(l)));
            Leave();
        }

        [Fact]
        public void UrgentShipmentTakesTheItemFromItsPlaceForTheChosenDestination()
        {
            Open();
            int journal = App.Journal().Length;
            long before = Stock("5", "S-01-05", "SLOTE1");
            Click(Btn("btn_Urgent"));
            var reasons = F<ComboBox>("comboBox1");
            // In urgent mode comboBox1 lists the destinations table by name.
            Assert.Equal(App.Server.Data.Table("destinations").Select(d => d["name"]), reasons.Items.Cast<string>().Select(n => n.Trim()));

            App.Run(delegate
            {
                reasons.SelectedIndex = 1;
                App.Enter(Box("txt_ItemNo"), "S000000000005");
            });
            Assert.Equal("S-01-05", Box("txt_Shelf").Text);
            Assert.Equal("100", F<Label>("txt_sum").Text);
            // 1 case and 2 loose take 14, so the case size is 12.
            App.Run(delegate { Box("txt_Case").Text = "1"; Box("txt_ConNum").Text = "2"; });
            Assert.Empty(Click(Btn("btn_Confirm")));

            Assert.Equal(new[] { "0044", "0014" }, App.Posted(journal));
            Assert.Equal(before - 14, Stock("5", "S-01-05", "SLOTE1"));
            // The destination code of the second entry sits at byte 121 of the 0014 body.
            Assert.Equal("D0000002", App.LastBody("0014", 121, 8));
            Assert.Contains("_@ES.GSF", NewestLabel());
            Assert.True(Box("txt_ItemNo").Enabled);

            Click(Btn("btn_Urgent"));
            Leave();
        }

        [Fact]
        public void SpareShowsTheItemsPlaceInItsNextWarehouseAndWorkingGoesBack()
        {
            Open();
            Click(Btn("btn_Urgent"));
            App.Run(() => App.Enter(Box("txt_ItemNo"), "S000000000005"));
            Assert.True(Btn("btn_Sel").Visible);
            foreach (var place in new[] { "稼動 03 S-M-01 SLOTE2", "予備 01 S-01-05 SLOTE1" })
            {
                // Each press of btn_Sel moves to the next place, and txt_sum shows the stock in
                // that place's warehouse.
                Assert.Empty(Click(Btn("btn_Sel")));
                Assert.Equal(place, string.Join(" ", Btn("btn_Sel").Text, Box("txt_Ware").Text, Box("txt_Shelf").Text, Box("txt_Lot").Text));
                Assert.Equal(App.Server.StockQty("S000000000005", place.Split(' ')[1]).ToString(), F<Label>("txt_sum").Text);
            }
            // A refused 0021 leaves 予備 without a record; 中断 still stops.
            App.RefuseOnce("0021");
            Assert.Equal(new[] { "指定の部品が予備倉庫を持っていません！" }, Click(Btn("btn_Sel")));
            Click(Btn("btn_Stop"));
            Click(Btn("btn_Urgent"));
            Leave();
        }

        [Fact]
        public void InspectionLocksTheQuantitiesChecksTheCodePostsNoStockAndStopsAsType6()
        {
            Open("出庫検品");
            int journal = App.Journal().Length;
            long before = Stock("2", "S-01-03");
            Assert.Empty(Slip("S0004"));
            // Inspection locks both quantity boxes and still requires the code check.
            Assert.False(Box("txt_Case").Enabled);
            Assert.False(Box("txt_ConNum").Enabled);
            Assert.True(F<Panel>("panel5").Visible);
            Assert.Empty(Check("S000000000002"));

            Assert.Empty(Click(Btn("btn_Confirm")));
            // Only 0013 is posted, with the check flag at byte 60, and stock is unchanged.
            Assert.Equal(new[] { "0013" }, App.Posted(journal));
            Assert.Equal("1", App.LastBody("0013", 60, 1));
            Assert.Equal(before, Stock("2", "S-01-03"));
            Assert.Equal("done", Line("S0004", 1)["status"]);

            Assert.Equal("S000000000001", Box("txt_ItemNo").Text);
            Assert.Empty(Check("S000000000001"));
            Assert.Empty(Click(Btn("btn_Stop")));
            // An inspection stop uses type 6 at byte 26.
            Assert.Equal("6", App.LastBody("0051", 26, 1));
            Leave();
        }

        [Fact]
        public void MixedLotScreenShipsOneLineFromTwoLotsAndGoesBackToTheSlip()
        {
            Open();
            int journal = App.Journal().Length;
            long a1 = Stock("1", "S-01-01", "SLOTA1"), a2 = Stock("1", "S-01-02", "SLOTA2");
            Assert.Empty(Slip("S0001"));
            Assert.Empty(Check("S000000000001"));
            Assert.True(Btn("btn_MendMix").Visible);

            Click(Btn("btn_MendMix"));
            Assert.True(Class_Frm.FMixWare.Visible);
            var shelves = Mix<ComboBox>("cmb_WareLot");
            Assert.Equal(new[] { "S-01-01", "S-01-02" }, shelves.Items.Cast<string>().Select(s => s.Trim()));
            // 5 cases take 50, so the case size is 10.
            Assert.Equal("5", Mix<TextBox>("txt_Case").Text);
            Assert.Empty(Click(Mix<Button>("btn_Next")));            // 継続: 50 from SLOTA1
            Assert.Equal(a1 - 50, Stock("1", "S-01-01", "SLOTA1"));
            Click(Mix<Button>("btn_Former"));                        // ▲ shows the first entry, ▼ a new one
            Assert.Equal("SLOTA1", Mix<TextBox>("txt_Lot").Text.Trim());
            // Over its stock and declined, the entry keeps its 50: 継続 with 5 cases again leaves the total.
            App.Run(() => Mix<TextBox>("txt_Case").Text = "6");
            // 6 cases exceed the lot's stock; declining leaves the entry at its earlier 50.
            Assert.Equal(new[] { "在庫数は入力された実績数より少ないですが、確定してよろしいですか？" }, Click(Mix<Button>("btn_Next"), DialogResult.No));
            App.Run(() => Mix<TextBox>("txt_Case").Text = "5");
            Assert.Empty(Click(Mix<Button>("btn_Next")));
            Assert.Equal("50", Mix<Label>("lbl_Sum").Text);
            Assert.False(Mix<Button>("btn_Delete").Enabled);          // the new entry has nothing to delete
            Click(Mix<Button>("btn_Latter"));
            Assert.Equal("S-01-02", shelves.Text.Trim());
            Assert.Equal("1", Mix<TextBox>("txt_Case").Text);
            Assert.Empty(Click(Mix<Button>("btn_Next")));            // 継続: 10 from SLOTA2
            Assert.Equal(a2 - 10, Stock("1", "S-01-02", "SLOTA2"));

            Click(Mix<Button>("btn_Former"));                        // ▲ to the second entry, 削除 gives it back
            Assert.Equal("SLOTA2", Mix<TextBox>("txt_Lot").Text.Trim());
            // App.RefuseOnce makes the next 0044 fail; sums stay at 60 and 0.
            App.RefuseOnce("0044");                                  // a refused delete keeps the sums
            Assert.Empty(Click(Mix<Button>("btn_Delete")));
            // The 60 is entry 1's 50 plus entry 2's 10.
            Assert.Equal("60 0", Mix<Label>("lbl_Sum").Text + " " + Mix<Label>("lbl_SigSum").Text);
            Assert.Empty(Click(Mix<Button>("btn_Delete")));
            Assert.Equal(a2, Stock("1", "S-01-02", "SLOTA2"));
            Assert.Equal("50", Mix<Label>("lbl_Sum").Text);
            Assert.Equal("S-01-02", shelves.Text.Trim());
            App.RefuseOnce("0044");                                  // a refused new entry is not counted
            // The re-entry on S-01-02 again takes 10.
            Assert.Empty(Click(Mix<Button>("btn_Next")));
            Assert.Equal("50", Mix<Label>("lbl_Sum").Text);
            Assert.Empty(Click(Mix<Button>("btn_Next")));
            Assert.Equal(a2 - 10, Stock("1", "S-01-02", "SLOTA2"));

            Assert.Empty(Click(Mix<Button>("btn_Confirm")));         // 確認: 0013 with the total
            Assert.False(Class_Frm.FMixWare.Visible);
            Assert.Equal("000060", App.LastBody("0013", 245, 6));
            // The five 0044 are entry 1, its resend, entry 2, its delete and its re-entry; the two
            // refused requests are not listed.
            Assert.Equal(new[] { "0044", "0044", "0044", "0044", "0044", "0013" }, App.Posted(journal));
            Assert.Equal("done", Line("S0001", 1)["status"]);
            Assert.Equal("S000000000002", Box("txt_ItemNo").Text);  // the slip's next record
            Assert.Empty(Check("S000000000002"));
            Click(Btn("btn_Stop"));
            Leave();
        }

        [Fact]
        public void UrgentMixedLotsArePagedInAndTheTotalIsPostedAsAnUrgentShipment()
        {
            Open();
            int journal = App.Journal().Length;
            Click(Btn("btn_Urgent"));
            Assert.Empty(App.Run(() => App.Enter(Box("txt_ItemNo"), "S000000000006")));
            Click(Btn("btn_MendMix"));
            // Twelve lots come from two 0045 pages; each 継続 takes the shown lot and moves on to
            // the next.
            Assert.Equal(12, Mix<ComboBox>("cmb_Lot").Items.Count);   // two 0045 pages of 1046
            Assert.Equal("SLOTF01", Mix<ComboBox>("cmb_Lot").Text.Trim());
            Assert.Empty(Click(Mix<Button>("btn_Next")));
            Assert.Equal("SLOTF02", Mix<ComboBox>("cmb_Lot").Text.Trim());
            Assert.Empty(Click(Mix<Button>("btn_Next")));
            // The two lots held 4 in all, which the urgent 0014 posts as its total.
            Assert.Equal(0, Stock("6", "S-01-06", "SLOTF01") + Stock("6", "S-01-06", "SLOTF02"));

            Assert.Empty(Click(Mix<Button>("btn_Confirm")));
            Assert.False(Class_Frm.FMixWare.Visible);
            Assert.Equal(new[] { "0044", "0044", "0014" }, App.Posted(journal));
            Assert.Equal("000004", App.LastBody("0014", 245, 6));
            Assert.True(Box("txt_ItemNo").Enabled);
            Click(Btn("btn_Urgent"));
            Leave();
        }

        [Fact]
        public void ShippingMoreThanTheStockTakesItOnlyOnceTheUserConfirms()
        {
            Open();
            int journal = App.Journal().Length;
            long c1 = Stock("3", "S-01-04");
            Assert.Empty(Slip("S0005"));
            Assert.Empty(Check("S000000000003"));

            string more = "在庫数は入力された実績数より少ないですが、確定してよろしいですか？";
            // Declining the over-stock prompt posts nothing; accepting takes 12 from S-01-04.
            Assert.Equal(new[] { more }, Click(Btn("btn_Confirm"), DialogResult.No));
            Assert.Equal(c1, Stock("3", "S-01-04"));
            Assert.Equal(new[] { more }, Click(Btn("btn_Confirm"), DialogResult.Yes));
            Assert.Equal(c1 - 12, Stock("3", "S-01-04"));
            Assert.Equal("done", Line("S0005", 1)["status"]);
            // Puts the 12 back on S-01-04 for the other tests.
            App.Server.AddStock("S000000000003", "01", "S-01-04", "SLOTC1", "20301231", 12);   // for the other tests

            Assert.Equal("S000000000004", Box("txt_ItemNo").Text);   // line 2: an item with no stock
            Assert.Equal("0", F<Label>("txt_sum").Text);
            string none = "該当商品の理論在庫数がゼロのため、出庫/棚卸することができません。";
            // An item with zero stock cannot be shipped, from the slip or as an urgent entry.
            Assert.Equal(new[] { none }, Click(Btn("btn_Confirm")));
            Click(Btn("btn_Stop"));

            Click(Btn("btn_Urgent"));
            Assert.Equal(new[] { none }, App.Run(() => App.Enter(Box("txt_ItemNo"), "S000000000004")));
            // Stops are filtered out; only the one accepted shipment posted stock and line
            // requests.
            Assert.Equal(new[] { "0044", "0013" }, App.Posted(journal).Where(id => id != "0051"));
            Click(Btn("btn_Urgent"));
            Leave();
        }

        [Fact]
        public void PostsTakeFromTheNamedShelfAndLotAChangeReplacesAndADeleteGivesBack()
        {
            Open();
            long a1 = Stock("1", "S-01-01", "SLOTA1"), a2 = Stock("1", "S-01-02", "SLOTA2");
            // Posts one 0044 straight through the data layer. Bytes in space2 after the padded lot
            // and 00000007 carry the action: 0 takes, 1 replaces the earlier quantity, 2 gives it
            // back. 0 is returned on success.
            Func<string, long, int> post = (change, qty) => { int code = -1; App.Run(() => code = Class_Frm.dataLayer.SendOrderData(new cStruct
            {
                part_code = "S000000000001", part_no = "S-PART-001", LM2 = "S0003", LM1 = "00000003",
                self_no = "01S-01-02", space2 = "SLOTA2          00000007" + change + "1", div_no = "W001",
                period = "20311231", Lot1 = "", space1 = qty.ToString("D6"),
            }, 1, false)); return code; };

            Assert.Equal(0, post("0", 3));
            Assert.Equal(a2 - 3, Stock("1", "S-01-02", "SLOTA2"));
            // Only the named shelf and lot change; SLOTA1 on S-01-01 is untouched.
            Assert.Equal(a1, Stock("1", "S-01-01", "SLOTA1"));
            Assert.Equal(0, post("1", 5));
            // The replace leaves 5 taken in all, not 3 + 5.
            Assert.Equal(a2 - 5, Stock("1", "S-01-02", "SLOTA2"));
            Assert.Equal(0, post("2", 5));
            Assert.Equal(a2, Stock("1", "S-01-02", "SLOTA2"));
            Leave();
        }
    }
}
