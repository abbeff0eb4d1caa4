/*
 * Exercises three menu jobs: input inspection, process management with its label file, and
 * warehouse move. Open finds the menu button by its visible caption, and Leave clicks the job's
 * end button followed by the menu's close button. JournaledSince compares the journal with a
 * snapshot taken before the test. It keeps only the newer entries and drops everything up to the
 * first tab, so each test can assert on "ID\tbody". Qty reads server stock by item, warehouse,
 * shelf and lot. Tests that change shared server data (looseUnit, the settings point, a lot's
 * quantity) put the old value back in finally, before Leave.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PDAVII;
using Xunit;

namespace PDAVII.Tests
{
    /// <summary>Process management (工程管理), warehouse move (倉庫移動) and input inspection (投入検品).</summary>
    public class ManageTests
    {
        /// <summary>Logs in and opens the menu job with this caption.</summary>
        static void Open(string caption)
        {
            App.Start();
            Assert.Empty(App.Login(0, "1111"));
            // First throws if no visible button has this caption, so a hidden job fails the test
            // here.
            App.Run(() => App.Click(Class_Frm.FMenu.Controls.OfType<Button>().First(b => b.Visible && b.Text == caption)));
        }

        /// <summary>終了 to the menu, then the menu's close button to the login screen.</summary>
        static void Leave(Form job, string end)
        {
            App.Run(delegate
            {
                // The menu's close button only works once the job has returned to the menu, which
                // is why the order matters.
                App.Click(App.Get<Button>(job, end));
                App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose"));
            });
            Assert.True(Class_Frm.FLogin.Visible);
        }

        /// <summary>The IDs and bodies journaled since before.</summary>
        static string[] JournaledSince(string[] before) =>
            App.Journal().Skip(before.Length).Select(l => l.Substring(l.IndexOf('\t') + 1)).ToArray();

        /// <summary>
        /// Process management passes a blank shelf and a null lot for the converted item's stock in
        /// warehouse 02.
        /// </summary>
        static long Qty(string item, string warehouse, string shelf, string lot) =>
            App.Server.StockQty(item, warehouse, shelf, lot);

        [Fact]
        public void InputInspectionCountsEachMaterialToTheSlipsEnd()
        {
            Open("投入検品");
            var form = Class_Frm.FBatchCheck;
            var slip = App.Get<TextBox>(form, "txt_OrderNo");
            var code = App.Get<TextBox>(form, "txt_ProCode");
            var before = App.Journal();
            try
            {
                Assert.Empty(App.Run(() => App.Enter(slip, "M-P0002")));
                Assert.Equal("M-PRD-002", App.Get<TextBox>(form, "txt_ItemNo").Text);
                // Slip M-P0002 has 2 materials, and none of them is inspected yet.
                Assert.Equal("2", App.Get<TextBox>(form, "txt_SumNum").Text);
                Assert.Equal("0", App.Get<TextBox>(form, "txt_FinNum").Text);

                // Each scan is the material code followed by the lot. The second material is
                // refused while the first is still open, and an unknown material is refused
                // outright.
                Assert.Equal(new[] { "前のバッチに検品していない原料があります！" }, App.Run(() => App.Enter(code, "MAT00012LOT2")));
                Assert.Equal(new[] { "原料コードが間違っています！" }, App.Run(() => App.Enter(code, "MAT00099LOT2")));
                Assert.Empty(App.Run(() => App.Enter(code, "MAT00011LOT1")));
                Assert.Equal("1", App.Get<TextBox>(form, "txt_FinNum").Text);
                // The last material finishes the slip. The slip box becomes editable again and the
                // code box becomes read-only.
                Assert.Equal(new[] { "指定した伝票番号の作業が完了しました。" }, App.Run(() => App.Enter(code, "MAT00012LOT2")));
                Assert.False(slip.ReadOnly);
                Assert.True(code.ReadOnly);

                var lines = App.Server.Data.Where("process_lines", "slip", "M-P0002");
                Assert.All(lines, l => Assert.Equal("done", l["status"]));
                Assert.Equal(new[] { "LOT1", "LOT2" }, lines.Select(l => l["lot"]));
                // One 0049 entry is written per material, in scan order. TrimEnd drops the
                // trailing padding of each body.
                Assert.Equal(new[] { "0049\t01M-P0002         MAT00011LOT1            W001", "0049\t01M-P0002         MAT00012LOT2            W001" },
                    JournaledSince(before).Select(l => l.TrimEnd()));

                // Once both lines are done, the slip has no open lines left and is refused.
                Assert.Equal(new[] { "指定した伝票に指示データがありません！" }, App.Run(() => App.Enter(slip, "M-P0002")));
            }
            finally { Leave(form, "btn_End"); }
        }
        [Fact]
        public void ProcessManagementConvertsALotIntoTheSecondWarehouseAndWritesItsLabel()
        {
            Open("工程管理");
            var form = Class_Frm.FManage;
            var item = App.Get<TextBox>(form, "txt_ItemNo");
            var before = App.Journal();
            // The starting quantity is captured so that the check below holds whatever earlier
            // tests left in warehouse 02.
            long converted = Qty("M100-02", "02", "", null);
            // files is empty when the data folder is missing. labels returns every file that is
            // new or rewritten since the snapshot, so the label can be found without knowing its
            // name.
            Func<string[]> files = () => Directory.Exists(App.Folder + "/data") ? Directory.GetFiles(App.Folder + "/data") : new string[0];
            var old = files().ToDictionary(f => f, File.GetLastWriteTimeUtc);
            Func<string[]> labels = () => files().Where(f => !old.ContainsKey(f) || old[f] != File.GetLastWriteTimeUtc(f)).ToArray();
            try
            {
                Assert.Equal("01", App.Get<TextBox>(form, "txt_Ware").Text.Trim());
                Assert.Equal("02", App.Get<TextBox>(form, "txt_WareSet").Text.Trim());
                Assert.Empty(App.Run(() => App.Enter(item, "M100-01")));
                Assert.Equal("工程部品M100", App.Get<TextBox>(form, "txt_ItemName").Text);
                Assert.Equal(new[] { "指定したロットがありません！" }, App.Run(() => App.Enter(App.Get<TextBox>(form, "txt_Lot"), "MLOT9")));
                Assert.Empty(App.Run(delegate
                {
                    App.Enter(App.Get<TextBox>(form, "txt_Lot"), "MLOT1");
                    // 1 case and 5 loose take 15 from the lot's 100. 100 minus 15 leaves 85, so
                    // one case here counts 10.
                    App.Get<TextBox>(form, "txt_Case").Text = "1";
                    App.Get<TextBox>(form, "txt_ConNum").Text = "5";
                    App.Get<TextBox>(form, "txt_Print").Text = "2";
                    App.Get<TextBox>(form, "txt_Day").Text = "10";
                }));
                Assert.Equal("100", App.Get<TextBox>(form, "txt_sum").Text);
                Assert.Empty(App.Run(() => App.Click(App.Get<Button>(form, "btn_Confirm"))));

                Assert.Equal(85, Qty("M100-01", "01", "M-01-01", "MLOT1"));
                Assert.Equal(converted + 15, Qty("M100-02", "02", "", null));
                Assert.Equal("工程部品M100", App.Server.Item("M100-02")["name"]);
                // The conversion journals four entries in this order. The first names the source
                // shelf and lot, and the third names warehouse 02 with a blank shelf.
                Assert.Equal(new[] { "0044", "0014", "0043", "0012" }, JournaledSince(before).Select(l => l.Substring(0, 4)));
                Assert.Contains("01M-01-01   MLOT1", JournaledSince(before)[0]);
                Assert.Contains("02          ", JournaledSince(before)[2]);

                // The label is read as code page 932, and Single requires exactly one new or
                // changed file.
                var label = File.ReadAllLines(labels().Single(), System.Text.Encoding.GetEncoding(932));
                Assert.Equal("_@MG.GSF", label[0]);
                var fields = label[1].Split(',');
                // Fields 2 and 3 only need to be equal to each other, and the remaining fields are
                // compared exactly. For example, '15' is the converted quantity, '10' the days and
                // '2' the print count.
                Assert.Equal(fields[2], fields[3]);
                Assert.Equal(new[] { "'M100-02'", "'工程部品M100'", "'1530123110M100-02'", "'2030.12.31'", "'15'", "'個'", "'10'", "'2'" },
                    fields.Take(2).Concat(fields.Skip(4)));
                // F5 on the item box produces one more new or rewritten label file.
                App.Run(() => App.Key(item, Keys.F5));
                Assert.Equal(2, labels().Length);
            }
            finally { Leave(form, "btn_End"); }
        }

        [Fact]
        public void ProcessManagementConvertsALotPickedFromTheListByKey()
        {
            Open("工程管理");
            var form = Class_Frm.FManage;
            long had = Qty("M100-01", "01", "M-01-01", "MLOT2");
            // looseUnit is changed only for this test, and the two unit labels below follow it.
            // The value is restored in finally.
            App.Server.Item("M100-01")["looseUnit"] = "0003";
            try
            {
                Assert.Empty(App.Run(delegate
                {
                    App.Get<TextBox>(form, "txt_ItemNo").Text = "100";     // the item, too, from the F1 list
                    App.Key(App.Get<TextBox>(form, "txt_ItemNo"), Keys.F1);
                    App.Key(App.Get<ComboBox>(form, "comboBox3"), Keys.Return);
                    App.Key(App.Get<TextBox>(form, "txt_Lot"), Keys.F1);
                    // {DOWN}{ENTER} picks the second entry of the lot list, which the quantity
                    // check below shows is MLOT2.
                    App.Type("{DOWN}{ENTER}");
                }));
                Assert.Equal("箱 kg", App.Get<Label>(form, "label23").Text + " " + App.Get<Label>(form, "label2").Text);
                Assert.Empty(App.Run(delegate
                {
                    App.Get<TextBox>(form, "txt_Case").Text = "1";
                    App.Get<TextBox>(form, "txt_Day").Text = "10";
                    App.Click(App.Get<Button>(form, "btn_Confirm"));
                }));
                // One case with nothing loose takes 10 from MLOT2.
                Assert.Equal(had - 10, Qty("M100-01", "01", "M-01-01", "MLOT2"));
            }
            finally
            {
                App.Server.Item("M100-01")["looseUnit"] = "0001";
                Leave(form, "btn_End");
            }
        }

        [Fact]
        public void WarehouseMoveMovesAFoundItemsLotToAnotherShelf()
        {
            Open("倉庫移動");
            var form = Class_Frm.FWareMove;
            var before = App.Journal();
            try
            {
                App.Run(delegate
                {
                    App.Key(App.Get<TextBox>(form, "txt_ItemNo"), Keys.F1);
                    App.Get<TextBox>(form, "txt_ItemNo").Text = "200";
                    // F1 is pressed once before and once after typing 200, and Return takes M200
                    // from that second list.
                    App.Key(App.Get<TextBox>(form, "txt_ItemNo"), Keys.F1);
                    App.Key(App.Get<ComboBox>(form, "comboBox3"), Keys.Return);
                });
                // The found lot sits on M-01-02 with 30 on hand, shown as 5 cases.
                Assert.Equal("M-01-02", App.Get<TextBox>(form, "txt_ShelfSet").Text);
                Assert.Equal("30", App.Get<TextBox>(form, "txt_sum").Text);
                Assert.Equal("5", App.Get<TextBox>(form, "txt_Case").Text);
                Assert.Empty(App.Run(delegate
                {
                    App.Get<TextBox>(form, "txt_ShelfSet").Text = "M-01-03";
                    App.Click(App.Get<Button>(form, "btn_Confirm"));
                }));

                Assert.Equal(0, Qty("M200", "01", "M-01-02", "MLOT3"));
                Assert.Equal(30, Qty("M200", "01", "M-01-03", "MLOT3"));
                // A single 0061 entry is written. It holds the item padded to width, the source
                // and target warehouse and shelf, the lot, the period and the quantity 30 padded
                // to six digits.
                Assert.Equal(new[] { "0061\t01M200" + new string(' ', 44) + "01M-01-02   01M-01-03   MLOT3           20300630        000030" },
                    JournaledSince(before).Select(l => l.TrimEnd()));
                Assert.True(App.Get<TextBox>(form, "txt_ItemNo").Enabled);
            }
            finally { Leave(form, "btn_End"); }
        }

        [Fact]
        public void WarehouseMoveSplitsTheStockIntoWholeCasesAndTheRest()
        {
            Open("倉庫移動");
            var form = Class_Frm.FWareMove;
            var lot = App.Server.Stock("M100-01", "01", "M-01-01", "MLOT1").Single();
            string had = lot["qty"];
            // The lot's quantity is set to 37 only for this test, and the old value is put back in
            // finally.
            lot["qty"] = "37";
            try
            {
                App.Run(() => App.Enter(App.Get<TextBox>(form, "txt_ItemNo"), "M100-01"));
                // 37 splits into 3 cases of 10 plus 7.
                Assert.Equal("3", App.Get<TextBox>(form, "txt_Case").Text);
                Assert.Equal("7", App.Get<TextBox>(form, "txt_ConNum").Text);
                App.Run(() => App.Click(App.Get<Button>(form, "btn_Stop")));

                // With one decimal place the same stock is 3.7 at 1.0 a case: 3 cases and 0.7.
                Leave(form, "btn_End");
                // The job is left and reopened around this setting change, with the point set to
                // 1. The next case split is then shown with one decimal place.
                App.Server.Data.Find("settings", "slot", "1")["point"] = "1";
                Open("倉庫移動");
                App.Run(() => App.Enter(App.Get<TextBox>(form, "txt_ItemNo"), "M100-01"));
                Assert.Equal("3 0.7", App.Get<TextBox>(form, "txt_Case").Text + " " + App.Get<TextBox>(form, "txt_ConNum").Text);
                App.Run(() => App.Click(App.Get<Button>(form, "btn_Stop")));
            }
            finally
            {
                App.Server.Data.Find("settings", "slot", "1")["point"] = "0";
                lot["qty"] = had;
                Leave(form, "btn_End");
            }
        }

        [Fact]
        public void WarehouseMoveOffersLikeWarehousesAndRefusesAMissingABusyOrTheSameShelf()
        {
            Open("倉庫移動");
            var form = Class_Frm.FWareMove;
            var from = App.Get<ComboBox>(form, "cmb_Ware");
            var to = App.Get<ComboBox>(form, "cmb_WareSet");
            var shelf = App.Get<TextBox>(form, "txt_ShelfSet");
            var before = App.Journal();
            try
            {
                // For each source warehouse, the target list must hold exactly the warehouses that
                // share its freeLocal and mix flags, in table order.
                foreach (var w in new[] { "02", "03", "01" })
                {
                    App.Run(() => from.SelectedItem = w);
                    var flags = App.Server.Data.Find("warehouses", "code", w);
                    var like = App.Server.Data.Where("warehouses", x => x["freeLocal"] == flags["freeLocal"] && x["mix"] == flags["mix"]);
                    Assert.Equal(like.Select(x => x["code"]), to.Items.Cast<string>());
                }
                App.Run(() => App.Enter(App.Get<TextBox>(form, "txt_ItemNo"), "M100-01"));
                Assert.Equal("MLOT1", ((string)App.Get<ComboBox>(form, "cmb_Lot").SelectedItem).Trim());
                // A missing shelf, an occupied shelf and the source shelf itself are each refused,
                // with exactly one message apiece.
                foreach (var refusal in new[] { new[] { "M-01-99", "指定の棚番がありません！" }, new[] { "M-01-04", "指定の棚番が空いてません！" },
                    new[] { "M-01-01", "同じ棚番へ移動することができません！" } })
                    Assert.Equal(new[] { refusal[1] }, App.Run(delegate
                    {
                        shelf.Text = refusal[0];
                        App.Click(App.Get<Button>(form, "btn_Confirm"));
                    }));

                // None of the refusals journals anything or moves stock. All of M100-01's stock in
                // 01 stays on M-01-01, and M-01-04 holds none of it.
                Assert.Empty(JournaledSince(before));
                Assert.Equal(App.Server.StockQty("M100-01", "01", "M-01-01"), App.Server.StockQty("M100-01", "01"));
                Assert.Equal(0, App.Server.StockQty("M100-01", "01", "M-01-04"));
                App.Run(() => App.Click(App.Get<Button>(form, "btn_Stop")));
            }
            finally { Leave(form, "btn_End"); }
        }
    }
}
