/*
 * Drives the shipment inspection job end to end through the App helpers and asserts on what it
 * shows, journals and stores. Each test logs in and opens the job from the menu, then enters a
 * destination and a slip. It scans items either case by case on panel6 or lot by lot on
 * Frm_CheckFree. It then checks labels, the messages App.Run returns, journal entries, and the
 * server's slip_lines, check_lots and check_closes tables. The saved case number lives in
 * xmlSetting under CASENUM/ORDER plus the destination code, and it survives a stop and a relaunch.
 * Every test ends with Close in a finally block, so the next test starts again from the login
 * screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PDAVII;
using Xunit;

namespace PDAVII.Tests
{
    /// <summary>
    /// Shipment inspection (出荷検品): Frm_Check on BaseForm (type 4) and Frm_CheckFree against the
    /// stand-in. Each test works on its own destination of data.txt (prefix K); K0000002 is only read.
    /// </summary>
    public class InspectionTests
    {
        /// <summary>
        /// The message App.Run returns when the last open slip of a destination is finished. Tests
        /// compare it with the whole list of shown messages, so no other message may appear in the
        /// same run.
        /// </summary>
        const string Done = "指定した出庫先の作業が完了しました。";
        const string Mismatch = "バーコードが一致していません！";

        /// <summary>
        /// These are properties, so they read Class_Frm's form fields on every use. They therefore
        /// follow the new instances after App.Launch.
        /// </summary>
        static Frm_Check F => Class_Frm.FCheck;
        static Frm_CheckFree Free => Class_Frm.FCheckFree;
        /// <summary>
        /// C fetches any control or private field of the inspection form by name. Box and Text are
        /// typed shortcuts over the same App.Get lookup.
        /// </summary>
        static T C<T>(string name) => App.Get<T>(F, name);
        static TextBox Box(string name) => App.Get<TextBox>(F, name);
        static string Text(string label) => App.Get<Label>(F, label).Text;
        static WarehouseServer.Data Data => App.Server.Data;

        /// <summary>Logs in and opens 出荷検品 from the menu.</summary>
        static void Open()
        {
            App.Start();
            // App.Login returns the messages shown, so an empty list means the login passed
            // without a message box.
            Assert.Empty(App.Login(0, "1111"));
            // The sixth button of the menu's funButton array opens this job. The assertion below
            // confirms that the inspection form is the one that came up.
            App.Run(() => App.Click(App.Get<Button[]>(Class_Frm.FMenu, "funButton")[5]));
            Assert.True(F.Visible);
        }

        /// <summary>Leaves whatever is open without closing the destination, then 終了 and the menu's
        /// close back to the login screen.</summary>
        static void Close()
        {
            // The order matters: the lot form is cancelled first, then panel6 is stopped. If
            // btn_End is still disabled, a destination is in progress and btn_Stop is clicked. Its
            // prompt to close the destination is answered No, so the destination and its saved
            // case number stay as they were.
            App.Run(delegate
            {
                if (Free.Visible)
                    App.Click(App.Get<Button>(Free, "btn_FreeCancel"));
                if (C<Panel>("panel6").Visible)
                    App.Click(C<Button>("btn_CheckStop"));
                if (!C<Button>("btn_End").Enabled)
                    App.Click(C<Button>("btn_Stop"));
            }, new[] { DialogResult.No });
            App.Run(() => App.Click(C<Button>("btn_End")));
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose")));
            Assert.True(Class_Frm.FLogin.Visible);
        }

        /// <summary>Destination by code, then the slip.</summary>
        static List<string> Slip(string destination, string slip) => App.Run(delegate
        {
            // The destination must come first because accepting it is what enables txt_OrderNo.
            App.Enter(Box("txt_Reason"), destination);
            App.Enter(Box("txt_OrderNo"), slip);
        });

        /// <summary>Scans the original code, then the case, once per case on panel6; then 確認.</summary>
        static void Cases(string item, int cases) => App.Run(delegate
        {
            for (int i = 0; i < cases; i++)
            {
                // Each case needs the original code scanned before the case barcode. A scan that
                // does not match the item is refused and not counted.
                App.Enter(Box("txt_OriCode"), item);
                App.Enter(Box("txt_CheckOut"), item);
            }
            // btn_CheckNext closes panel6 and carries the counted cases into txt_Case and
            // lbl_checkNum.
            App.Click(C<Button>("btn_CheckNext"));
        });

        /// <summary>
        /// Single throws unless exactly one slip_lines row has this slip and line number.
        /// </summary>
        static WarehouseServer.Row Line(string slip, int line) =>
            Data.Table("slip_lines").Single(l => l["slip"] == slip && l.Int("line") == line);

        /// <summary>
        /// Each close row of the destination becomes "slip case flag". A destination-end close
        /// reads like "KS004 1 1" and a full-case close like "KS001 1 0".
        /// </summary>
        static string[] Closes(string destination) =>
            Data.Where("check_closes", "destination", destination).Select(c => c["slip"] + " " + c["case"] + " " + c["flag"]).ToArray();

        /// <summary>
        /// Null means no case number is saved for the destination.
        /// </summary>
        static string CaseSetting(string destination) =>
            Class_Frm.xmlSetting.GetAttribute("CASENUM", "ORDER" + destination, null);

        [Fact]
        public void DestinationIsTakenByCodeOrPickedByNameAndShowsItsSlipCounts()
        {
            Open();
            try
            {
                // An unknown destination code is refused with exactly one message and no other
                // dialog.
                Assert.Equal(new[] { "指定した出庫先コードが存在していません！正しいコードを入力してください。" },
                    App.Run(() => App.Enter(Box("txt_Reason"), "K9999999")));

                App.Run(() => App.Enter(Box("txt_Reason"), "K0000002"));
                // K0000002 shows 1 in both lbl_done and lbl_all.
                Assert.Equal("1 1", Text("lbl_done") + " " + Text("lbl_all"));
                Assert.True(Box("txt_OrderNo").Enabled);

                // F1 swaps the code box for the list of names; the destination is then the picked name's
                // (its slip is taken, another destination's is not).
                App.Run(delegate
                {
                    App.Key(Box("txt_Reason"), Keys.F1);
                    var names = C<ComboBox>("comboBox1");
                    // The item is set to the name stored for K0000002, so the picked destination
                    // must resolve back to that code.
                    names.SelectedItem = Data.Find("destinations", "id", "K0000002")["name"];
                    App.Key(names, Keys.Return);
                });
                Assert.True(C<ComboBox>("comboBox1").Visible);
                Assert.False(Box("txt_Reason").Visible);
                Assert.Equal("1 1", Text("lbl_done") + " " + Text("lbl_all"));
                // KS002 belongs to another destination and is refused, while KS003 is K0000002's
                // own slip and is taken.
                Assert.Equal(new[] { "指定した伝票に指示データがありません！" }, App.Run(() => App.Enter(Box("txt_OrderNo"), "KS002")));
                Assert.Empty(App.Run(() => App.Enter(Box("txt_OrderNo"), "KS003")));
                Assert.Equal("2", Text("lbl_OrderAll"));
            }
            finally { Close(); }
        }

        [Fact]
        public void SlipShowsItsLineCountsTakesTheSavedCaseNumberAndMatchesScannedItems()
        {
            Open();
            try
            {
                // The case number is saved before the slip is entered, so the form must start
                // counting from 3 rather than 1.
                Class_Frm.xmlSetting.SetAttribute("CASENUM", "ORDERK0000002", "3");
                // KS004 is K0000003's slip, which is why it is refused here.
                Assert.Equal(new[] { "指定した伝票に指示データがありません！" }, Slip("K0000002", "KS004"));
                Assert.Empty(Slip("K0000002", "KS003"));
                Assert.Equal("2 2", Text("lbl_OrderDone") + " " + Text("lbl_OrderAll"));
                Assert.True(C<Label>("label5").Visible);   // 件
                // caseNo is read as a string field of the form. It matches the value saved in the
                // setting above.
                Assert.Equal("3", App.Get<string>(F, "caseNo"));
                Assert.False(Box("txt_OrderNo").Enabled);

                // An item code that is not on the slip is refused, and panel6 stays closed.
                Assert.Equal(new[] { "指定部品は存在していません。" }, App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000009")));
                Assert.Empty(App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000001")));
                Assert.Equal("検品部品ケース", Box("txt_ItemName").Text);
                Assert.True(C<Panel>("panel6").Visible);
                Assert.Equal("3", Box("txt_CheckIn").Text);   // 18 at 6 a case

                // 中断 on panel6 reports the stop (0051) and keeps the case number for the destination.
                int journal = App.Journal().Length;
                App.Run(() => App.Click(C<Button>("btn_CheckStop")));
                // Exactly one journal entry is added by the stop. It carries ID 0051 followed by
                // warehouse 01 and the slip.
                Assert.Contains("\t0051\t01KS003", App.Journal().Skip(journal).Single());
                // The line stays open and the saved case number is kept, so the destination can be
                // resumed later.
                Assert.Equal("open", Line("KS003", 1)["status"]);
                Assert.Equal("3", CaseSetting("K0000002"));
                Assert.True(Box("txt_Reason").Visible && Box("txt_Reason").Enabled);
            }
            finally
            {
                Close();
                Class_Frm.xmlSetting.RemoveAttribute("CASENUM", "ORDERK0000002");
            }
        }

        [Fact]
        public void CasesAreCountedOnPanel6AndAWrongScanIsRefused()
        {
            Open();
            try
            {
                Slip("K0000003", "KS004");
                App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000001"));
                Assert.True(C<Panel>("panel6").Visible);
                // The single line of KS004 calls for 2 cases of this item.
                Assert.Equal("2", Box("txt_CheckIn").Text);

                // txt_OriCode must equal the item code, and so must txt_CheckOut. The refused
                // scans leave lbl_checkNum at 0.
                Assert.Equal(new[] { Mismatch }, App.Run(() => App.Enter(Box("txt_OriCode"), "K000000000002")));
                Assert.Empty(App.Run(() => App.Enter(Box("txt_OriCode"), "K000000000001")));
                Assert.Equal(new[] { Mismatch }, App.Run(() => App.Enter(Box("txt_CheckOut"), "K000000000009")));
                Assert.Equal("0", Text("lbl_checkNum"));
                App.Run(() => App.Enter(Box("txt_CheckOut"), "K000000000001"));
                Assert.True(Box("txt_OriCode").Enabled && !Box("txt_CheckOut").Enabled);
                // One more case on top of the case just scanned gives 2. panel6 then closes and
                // hands 2 to txt_Case.
                Cases("K000000000001", 1);
                Assert.Equal("2", Text("lbl_checkNum"));
                Assert.False(C<Panel>("panel6").Visible);
                Assert.Equal("2", Box("txt_Case").Text);

                // 次へ posts the line (0060, 0017); the only slip of the destination is done, so it closes.
                Assert.Equal(new[] { Done }, App.Run(() => App.Click(C<Button>("btn_Confirm"))));
                // 2 cases at 6 a case post 12, which fills the line and marks it done.
                Assert.Equal("12 done", Line("KS004", 1)["done"] + " " + Line("KS004", 1)["status"]);
                Assert.Equal("12", Data.Where("check_lots", "slip", "KS004").Single()["qty"]);
                // Flag 1 marks the close at the end of the destination, and it carries case 1.
                Assert.Equal(new[] { "KS004 1 1" }, Closes("K0000003"));
                Assert.True(Box("txt_Reason").Visible);
            }
            finally { Close(); }
        }

        [Fact]
        public void LotsArePagedOnCheckFreeConfirmedOneByOneThenTotalled()
        {
            // 17 lots of one, the remaining 3 on the line's own place: 18 lots, more than one 1044 page.
            for (int i = 1; i <= 17; i++)
                Data.Add("stock", new Dictionary<string, string> { { "warehouse", "01" }, { "shelf", "K-L-01" },
                    { "item", "K000000000003" }, { "lot", "KP" + i.ToString("D2") }, { "period", "20301231" }, { "inputDate", "20240101" }, { "qty", "1" } });
            // The extra stock rows must exist before the item is entered, so that they are
            // included in the lots the form lists.
            Open();
            try
            {
                Slip("K0000004", "KS005");
                App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000003"));
                Assert.True(Free.Visible);
                Assert.False(C<Panel>("panel2").Enabled);
                // The form lists 18 lots, and the first one offered is KP01.
                Assert.Equal(18, App.Get<Tool.ObjArray>(Free, "MixWareArray").Length);
                Assert.Equal("18", App.Get<Label>(Free, "lbl_all").Text);
                Assert.Equal("KP01", App.Get<TextBox>(Free, "txt_Lot").Text.Trim());
                // The server refuses the next 0060 once. The click must then end without an error
                // message and without counting the lot twice.
                App.RefuseOnce("0060");                              // a refused lot is confirmed again, counted once
                Assert.Empty(App.Run(() => App.Click(App.Get<Button>(Free, "btn_FreeConfirm"))));
                // lbl_done counts the lots still to go, so after the refused click it still reads
                // 18.
                Assert.Equal("18", App.Get<Label>(Free, "lbl_done").Text);

                for (int i = 1; i < 18; i++)
                    App.Run(() => App.Click(App.Get<Button>(Free, "btn_FreeConfirm")));
                // 17 further confirms record 17 lots of 1 each. That leaves one lot, whose
                // quantity is 3.
                Assert.Equal("1", App.Get<Label>(Free, "lbl_done").Text);
                Assert.Equal("3", App.Get<TextBox>(Free, "txt_ConNum").Text);
                Assert.Equal(17, Data.Where("check_lots", "slip", "KS005").Count);

                // The last lot posts the total (0017) and goes back to the main screen.
                Assert.Equal(new[] { Done }, App.Run(() => App.Click(App.Get<Button>(Free, "btn_FreeConfirm"))));
                Assert.False(Free.Visible);
                Assert.True(C<Panel>("panel2").Enabled);
                // 17 lots of 1 plus the last lot of 3 make 20, the full line quantity.
                Assert.Equal(20, Data.Where("check_lots", "slip", "KS005").Sum(l => l.Int("qty")));
                Assert.Equal("20 done", Line("KS005", 1)["done"] + " " + Line("KS005", 1)["status"]);
            }
            finally { Close(); }
        }

        [Fact]
        public void NextCountsSlipsAndDestinationDownAFullCaseClosesACaseAndTheLastSlipTheDestination()
        {
            Open();
            try
            {
                // K0000001 has two slips, and lbl_done counts them down as each one finishes.
                Slip("K0000001", "KS001");
                Assert.Equal("2 2", Text("lbl_done") + " " + Text("lbl_all"));
                App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000001"));
                Cases("K000000000001", 2);
                Assert.Empty(App.Run(() => App.Click(C<Button>("btn_Confirm"))));
                // lbl_OrderDone counts the slip's open lines down, from 2 to 1 here.
                Assert.Equal("1 2", Text("lbl_OrderDone") + " " + Text("lbl_OrderAll"));
                Assert.True(Box("txt_ItemNo").Enabled);

                // A loose line goes through its lots; the slip is then done and the next slip is asked for.
                App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000002"));
                // The loose item offers its 2 lots on the lot form.
                Assert.Equal("2", App.Get<Label>(Free, "lbl_all").Text);
                App.Run(delegate
                {
                    App.Click(App.Get<Button>(Free, "btn_FreeConfirm"));
                    App.Click(App.Get<Button>(Free, "btn_FreeConfirm"));
                });
                Assert.Equal("1", Text("lbl_done"));
                Assert.True(Box("txt_OrderNo").Enabled);
                // btn_Urgent becomes available once a slip is finished and the next slip is
                // awaited.
                Assert.True(C<Button>("btn_Urgent").Enabled);

                // 満杯 closes case 1 (0018 flag 0) and counts on to case 2.
                App.Run(() => App.Click(C<Button>("btn_Urgent")));
                Assert.Equal(new[] { "KS001 1 0" }, Closes("K0000001"));
                Assert.Equal("2", App.Get<string>(F, "caseNo"));
                Assert.False(C<Button>("btn_Urgent").Enabled);

                // The next slip's loose line (0017) and the destination's close carry case 2.
                App.Run(() => App.Enter(Box("txt_OrderNo"), "KS002"));
                App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000001"));
                Cases("K000000000001", 1);
                Assert.Empty(App.Run(() => App.Click(C<Button>("btn_Confirm"))));
                App.Run(() => App.Enter(Box("txt_ItemNo"), "K000000000002"));
                Assert.Equal(new[] { Done }, App.Run(() => App.Click(App.Get<Button>(Free, "btn_FreeConfirm"))));
                // The field read from the last 0017 body must be case 2, padded to eight digits.
                Assert.Equal("00000002", App.LastBody("0017", 129, 8));
                Assert.Equal("KS002 2 1", Closes("K0000001").Last());
                Assert.True(new[] { "KS001", "KS002" }.All(s => Data.Where("slip_lines", "slip", s).All(l => l["status"] == "done")));
                // Finishing the destination deletes its saved case number and resets caseNo to 1.
                Assert.Null(CaseSetting("K0000001"));
                Assert.Equal("1", App.Get<string>(F, "caseNo"));
                Assert.True(Box("txt_Reason").Visible && Box("txt_Reason").Enabled);
            }
            finally { Close(); }
        }

        [Fact]
        public void StopKeepsTheCaseNumberOverARestartAndStopWithClosingClosesTheDestinationAndItsSlips()
        {
            Open();
            try
            {
                Class_Frm.xmlSetting.SetAttribute("CASENUM", "ORDERK0000005", "4");
                Slip("K0000005", "KS006");
                // The stop asks whether to force-close the destination. Answering No closes
                // nothing and leaves the saved 4 in place.
                Assert.Equal(new[] { "指定した出庫先強制的に検品終了しますか？" },
                    App.Run(() => App.Click(C<Button>("btn_Stop")), new[] { DialogResult.No }));
                Assert.Empty(Closes("K0000005"));
                Assert.True(Box("txt_Reason").Visible);
            }
            finally { Close(); }

            // App.Exit writes the settings to APP.XML, where the saved case number must appear.
            // App.Launch then starts the app again so the value is read back from that file.
            App.Exit();
            Assert.Contains("<ORDERK0000005>4</ORDERK0000005>", File.ReadAllText(App.Folder + "/APP.XML"));
            App.Launch();

            Open();
            try
            {
                Slip("K0000005", "KS006");
                // After the restart, the saved case number is picked up again when the slip is
                // entered.
                Assert.Equal("4", App.Get<string>(F, "caseNo"));
                // Answering Yes closes the destination with case 4 and flag 1, and removes the
                // setting. The line itself stays open, yet the slip is refused afterwards.
                App.Run(() => App.Click(C<Button>("btn_Stop")), new[] { DialogResult.Yes });
                Assert.Equal(new[] { "KS006 4 1" }, Closes("K0000005"));
                Assert.Null(CaseSetting("K0000005"));
                Assert.Equal("open", Line("KS006", 1)["status"]);
                Assert.Equal(new[] { "指定した伝票に指示データがありません！" }, Slip("K0000005", "KS006"));
            }
            finally { Close(); }
        }
    }
}
