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
            App.Run(() => App.Click(Class_Frm.FMenu.Controls.OfType<Button>().First(b => b.Visible && b.Text == caption)));
        }

        /// <summary>終了 to the menu, then the menu's close button to the login screen.</summary>
        static void Leave(Form job, string end)
        {
            App.Run(delegate
            {
                App.Click(App.Get<Button>(job, end));
                App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose"));
            });
            Assert.True(Class_Frm.FLogin.Visible);
        }

        static int Journaled(string id, string text) =>
            System.IO.File.ReadAllLines(App.Server.Data.JournalPath).Count(l => l.Contains("\t" + id + "\t") && l.Contains(text));

        [Fact]
        public void InputInspectionCountsEachMaterialToTheSlipsEnd()
        {
            Open("投入検品");
            var form = Class_Frm.FBatchCheck;
            var slip = App.Get<TextBox>(form, "txt_OrderNo");
            var code = App.Get<TextBox>(form, "txt_ProCode");
            try
            {
                Assert.Empty(App.Run(() => App.Enter(slip, "M-P0002")));
                Assert.Equal("M-PRD-002", App.Get<TextBox>(form, "txt_ItemNo").Text);
                Assert.Equal("2", App.Get<TextBox>(form, "txt_SumNum").Text);
                Assert.Equal("0", App.Get<TextBox>(form, "txt_FinNum").Text);

                Assert.Equal(new[] { "前のバッチに検品していない原料があります！" }, App.Run(() => App.Enter(code, "MAT00012LOT2")));
                Assert.Equal(new[] { "原料コードが間違っています！" }, App.Run(() => App.Enter(code, "MAT00099LOT2")));
                Assert.Empty(App.Run(() => App.Enter(code, "MAT00011LOT1")));
                Assert.Equal("1", App.Get<TextBox>(form, "txt_FinNum").Text);
                Assert.Equal(new[] { "指定した伝票番号の作業が完了しました。" }, App.Run(() => App.Enter(code, "MAT00012LOT2")));
                Assert.False(slip.ReadOnly);
                Assert.True(code.ReadOnly);

                var lines = App.Server.Data.Where("process_lines", "slip", "M-P0002");
                Assert.All(lines, l => Assert.Equal("done", l["status"]));
                Assert.Equal(new[] { "LOT1", "LOT2" }, lines.Select(l => l["lot"]));
                Assert.Equal(1, Journaled("0049", "M-P0002         MAT00011LOT1"));
                Assert.Equal(1, Journaled("0049", "M-P0002         MAT00012LOT2"));
                Assert.Equal(0, Journaled("0049", "MAT00099"));

                Assert.Equal(new[] { "指定した伝票に指示データがありません！" }, App.Run(() => App.Enter(slip, "M-P0002")));
            }
            finally { Leave(form, "btn_End"); }
        }
    }
}
