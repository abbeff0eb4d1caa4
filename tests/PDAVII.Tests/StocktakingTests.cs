/*
 * Tests run the stocktaking screen end to end. Each test logs in and opens it from the menu,
 * enters a slip number or an urgent item, and counts. It then checks the dialog texts, the
 * journaled posts, server stock and the status of slip lines. The helpers look controls up by
 * name, run clicks through App.Run (which returns the dialog texts and takes preset answers) and
 * read the server's stock and the journal. The forms and the server are shared state, so every
 * test ends with Leave to hand the next one a login screen.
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
    /// 棚卸作業 (Frm_PengXia on BaseForm, type 3; Frm_MixWare type 3) against the stand-in's T slips and stock.
    /// Each test starts at the login screen and goes back to it through 終了 and the menu's btnClose.
    /// </summary>
    public class StocktakingTests
    {
        /// <summary>
        /// The helpers fetch controls by name on every call, so they always reach the current
        /// FPengXia instance.
        /// </summary>
        static Frm_PengXia P => Class_Frm.FPengXia;
        static T F<T>(string name) => App.Get<T>(P, name);
        static TextBox Box(string name) => F<TextBox>(name);
        static Button Btn(string name) => F<Button>(name);
        static T Mix<T>(string name) => App.Get<T>(Class_Frm.FMixWare, name);

        /// <summary>
        /// The short item code is appended to a fixed prefix, so "1" becomes T000000000001, the
        /// item that slip T0001 shows first.
        /// </summary>
        static long Stock(string item, string shelf, string lot) => App.Server.StockQty("T00000000000" + item, "01", shelf, lot);

        static WarehouseServer.Row Line(string slip, int no) => App.Server.Lines(slip).First(l => l.Int("line") == no);

        /// <summary>Bytes [start, start+length) of a journaled body (the last of the ID, or the n-th from the end).</summary>
        static string Body(string id, int start, int length, int fromEnd = 0) =>
            WarehouseServer.Sjis.Slice(App.Journal().Where(l => l.Split('\t')[1] == id).Reverse().ElementAt(fromEnd).Split('\t')[2].Replace("\\n", "\n"), start, length);

        /// <summary>
        /// Returns the dialog texts raised by the click, in order. An empty array means no dialog
        /// appeared.
        /// </summary>
        static string[] Click(Button b, params DialogResult[] answers) => App.Run(() => App.Click(b), answers).ToArray();

        /// <summary>Logs in and opens 棚卸作業 from the menu.</summary>
        static void Open()
        {
            App.Start();
            Assert.Empty(App.Login(0, "1111"));
            App.Run(() => App.Click(Class_Frm.FMenu.Controls.OfType<Button>().First(b => b.Visible && b.Text == "棚卸作業")));
            Assert.True(P.Visible);
        }

        /// <summary>Back to slip mode if urgent, 終了 to the menu, then the menu's btnClose back to login.</summary>
        static void Leave()
        {
            // The button reads 予約 while in urgent mode. Pressing it again goes back to slip mode
            // so that 終了 can be reached.
            if (Btn("btn_Urgent").Text == "予約")
                Click(Btn("btn_Urgent"));
            Assert.True(Btn("btn_End").Visible && Btn("btn_End").Enabled, "終了 is not there to press");
            Click(Btn("btn_End"));
            Assert.True(Class_Frm.FMenu.Visible);
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose")));
            Assert.True(Class_Frm.FLogin.Visible);
        }

        /// <summary>Types the counted loose quantity and presses 次へ.</summary>
        static string[] Count(string loose, params DialogResult[] answers)
        {
            Assert.True(Box("txt_ConNum").Enabled);
            // txt_Case stays disabled and only the loose count is typed. Count therefore fails at
            // once if the screen is not ready for a count.
            Assert.False(Box("txt_Case").Enabled);   // stocktaking counts loose only (SetCaseNum type 3)
            App.Run(() => Box("txt_ConNum").Text = loose);
            return Click(Btn("btn_Confirm"), answers);
        }

        [Fact]
        public void SlipOfTwoLinesIsCountedLineByLineToItsEnd()
        {
            Open();
            // The journal length is taken before any work, so App.Posted(journal) returns only the
            // posts made in this test.
            int journal = App.Journal().Length;
            Assert.Empty(App.Run(() => App.Enter(Box("txt_OrderNo"), "T0001")));
            Assert.Equal("T000000000001", Box("txt_ItemNo").Text);
            Assert.Equal("T-01-01", Box("txt_Shelf").Text);
            Assert.Equal("TLOT1", Box("txt_Lot").Text);
            Assert.Equal("50", F<Label>("txt_sum").Text);
            Assert.Equal("50", Box("txt_ConNum").Text);   // the instructed quantity to start from
            // lbl_done starts equal to lbl_all and drops by one per counted line (2, then 1), so
            // it counts the lines still left.
            Assert.Equal("2", F<Label>("lbl_done").Text);
            Assert.Equal("2", F<Label>("lbl_all").Text);
            // 終了 stays disabled while a slip is being counted.
            Assert.False(Btn("btn_End").Enabled);

            // 切替: the line's extra data (slot 5 fields) on page 1, then back to the counts.
            Assert.True(Btn("btn_Next").Enabled);
            // btn_Next switches panel2 for the notes page and back again. Its text boxes come from
            // the form's txtBox array.
            Click(Btn("btn_Next"));
            var notes = App.Get<TextBox[]>(P, "txtBox");
            Assert.False(F<Panel>("panel2").Visible);
            Assert.Equal("定期棚卸 A棚", notes[0].Text.Trim());
            Assert.Equal("20240101", notes[1].Text.Trim());
            Click(Btn("btn_Next"));
            Assert.True(F<Panel>("panel2").Visible);

            Assert.Empty(Count("50"));
            Assert.Equal("T000000000003", Box("txt_ItemNo").Text);
            Assert.Equal("T-01-02", Box("txt_Shelf").Text);
            Assert.Equal("1", F<Label>("lbl_done").Text);

            // A count below the instruction is a difference the user confirms.
            var texts = Count("7");
            Assert.Equal(new[] { "入力された実績数は指示数より少ないですが、確定してよろしいですか？", "指定した伝票番号の作業が完了しました。" }, texts);
            // Each counted line posts once. The second body carries the count 7 as six zero-padded
            // bytes at offset 245.
            Assert.Equal(new[] { "0015", "0015" }, App.Posted(journal));
            Assert.Equal("000007", Body("0015", 245, 6));
            Assert.Equal(50, Stock("1", "T-01-01", "TLOT1"));
            Assert.Equal(7, Stock("3", "T-01-02", "TLOT3"));
            Assert.Equal("done", Line("T0001", 2)["status"]);
            Assert.Equal("7", Line("T0001", 2)["done"]);
            Assert.True(Box("txt_OrderNo").Enabled);
            Assert.Equal("", Box("txt_ItemNo").Text);
            Leave();
        }

        [Fact]
        public void UrgentCountOverTwoLotsPostsEachLotFromTheMixedLotScreen()
        {
            Open();
            int journal = App.Journal().Length;
            Click(Btn("btn_Urgent"));
            Assert.Equal("予約", Btn("btn_Urgent").Text);
            var reasons = F<ComboBox>("comboBox1");
            App.Run(delegate
            {
                // A reason must be picked and confirmed with Return before the item can be
                // entered.
                reasons.SelectedIndex = 1;
                App.Key(reasons, Keys.Return);
                App.Enter(Box("txt_ItemNo"), "T000000000002");
            });
            Assert.Equal("棚卸部品B（ロット２件）", Box("txt_ItemName").Text);
            Assert.Equal("T-01-03", Box("txt_Shelf").Text);
            Assert.Equal("35", F<Label>("txt_sum").Text);
            // An item with two lots shows btn_MendMix and keeps btn_Confirm disabled, so the count
            // has to go through FMixWare.
            Assert.True(Btn("btn_MendMix").Visible);
            Assert.False(Btn("btn_Confirm").Enabled);

            Click(Btn("btn_MendMix"));
            Assert.True(Class_Frm.FMixWare.Visible);
            Assert.Equal(new[] { "TLOT-A", "TLOT-B" }, Mix<ComboBox>("cmb_Lot").Items.Cast<string>().Select(s => s.Trim()));
            // Lot A opens at 20 and is changed to 18. Lot B is accepted unchanged and ends at 15,
            // so the total of 35 shown above is 20 + 15.
            Assert.Equal("20", Mix<TextBox>("txt_ConNum").Text);
            App.Run(() => Mix<TextBox>("txt_ConNum").Text = "18");
            Assert.Empty(Click(Mix<Button>("btn_Next")));
            Assert.Equal("TLOT-B", Mix<ComboBox>("cmb_Lot").Text.Trim());
            Assert.Empty(Click(Mix<Button>("btn_Next")));
            Assert.Empty(Click(Mix<Button>("btn_Confirm")));
            Assert.False(Class_Frm.FMixWare.Visible);

            Assert.Equal(new[] { "0016", "0016" }, App.Posted(journal));
            // There is one post per lot. fromEnd 1 reads the older post, which names TLOT-A.
            Assert.Equal("TLOT-A", Body("0016", 254, 16, 1).Trim());
            Assert.Equal("3002", Body("0016", 117, 4));
            Assert.Equal(18, Stock("2", "T-01-03", "TLOT-A"));
            Assert.Equal(15, Stock("2", "T-01-03", "TLOT-B"));
            Assert.True(Box("txt_ItemNo").Enabled);
            Leave();
        }
        [Fact]
        public void StopLeavesTheSlipLineOpenAndTheSlipResumesThere()
        {
            Open();
            int journal = App.Journal().Length;
            // Stock is read before the stop so the test can show that stopping does not change it.
            long before = Stock("3", "T-01-02", "TLOT3");
            Assert.Empty(App.Run(() => App.Enter(Box("txt_OrderNo"), "T0002")));
            Assert.Equal("T000000000003", Box("txt_ItemNo").Text);
            App.Run(() => Box("txt_ConNum").Text = "1");
            Assert.Empty(Click(Btn("btn_Stop")));
            // A stop posts a single message, leaves the line open and enables both slip entry and
            // 終了 again.
            Assert.Equal(new[] { "0051" }, App.Posted(journal));
            Assert.Equal("01T0002           01000001" + "31", Body("0051", 0, 28));
            Assert.Equal("open", Line("T0002", 1)["status"]);
            Assert.Equal(before, Stock("3", "T-01-02", "TLOT3"));
            Assert.True(Box("txt_OrderNo").Enabled && Btn("btn_End").Enabled);

            // Entering the same slip again resumes at its open line, item 3.
            Assert.Empty(App.Run(() => App.Enter(Box("txt_OrderNo"), "T0002")));
            Assert.Equal("T000000000003", Box("txt_ItemNo").Text);
            Assert.Empty(Click(Btn("btn_Stop")));
            Leave();
        }

        [Fact]
        public void SlipsThatAreNoCountSlipsAndItemsWithoutStockAreRefused()
        {
            Open();
            int journal = App.Journal().Length;
            const string noSlip = "指定した伝票に指示データがありません！";
            // An unknown slip and a slip of another kind raise the same refusal.
            Assert.Equal(new[] { noSlip }, App.Run(() => App.Enter(Box("txt_OrderNo"), "T9999")));
            Assert.Equal(new[] { noSlip }, App.Run(() => App.Enter(Box("txt_OrderNo"), "X0001")));   // a receiving slip
            Assert.True(Box("txt_OrderNo").Enabled);

            Click(Btn("btn_Urgent"));
            // An unknown item and an item with zero book stock are refused with different texts.
            // Neither enables btn_Confirm or posts anything.
            Assert.Equal(new[] { "指定部品は存在していません。" }, App.Run(() => App.Enter(Box("txt_ItemNo"), "T999999999999")));
            Assert.Equal(new[] { "該当商品の理論在庫数がゼロのため、出庫/棚卸することができません。" },
                App.Run(() => App.Enter(Box("txt_ItemNo"), "T000000000004")));
            Assert.False(Btn("btn_Confirm").Enabled);
            Assert.Empty(App.Posted(journal));
            Leave();
        }

        [Fact]
        public void UrgentCountWithLotsOffIsConfirmedOnTheMainScreen()
        {
            Open();
            // systemParam[4] is read as slot 5. With lotNo "0", an urgent count skips the
            // mixed-lot screen. The finally block sets it back to "1" before Leave, so later tests
            // see lots switched on.
            var slot = Class_Frm.dataLayer.systemParam[4];   // as sent by a server whose slot 5 has lotNo 0
            slot.lotNo = "0";
            try
            {
                int journal = App.Journal().Length;
                Click(Btn("btn_Urgent"));
                App.Run(() => App.Enter(Box("txt_ItemNo"), "T000000000001"));
                Assert.Equal("TLOT1", Box("txt_Lot").Text);
                Assert.False(Btn("btn_MendMix").Visible);
                Assert.True(Btn("btn_Confirm").Enabled);
                Assert.Empty(Count("48"));
                Assert.Equal(new[] { "0016" }, App.Posted(journal));
                // With lots off, the body starts with the shelf and then the item, each
                // space-padded.
                Assert.Equal("01T-01-01   T000000000001   ", Body("0016", 0, 28));
                Assert.Equal("3001", Body("0016", 117, 4));
                // The stock becomes the counted 48.
                Assert.Equal(48, Stock("1", "T-01-01", "TLOT1"));
                Assert.True(Box("txt_ItemNo").Enabled);
                Assert.Equal("", Box("txt_ItemNo").Text);
            }
            finally { slot.lotNo = "1"; }
            Leave();
        }
    }
}
