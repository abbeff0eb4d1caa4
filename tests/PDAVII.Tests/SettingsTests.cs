/*
 * Opens the settings screens from the login form and checks what each one leaves behind. Test
 * printing writes one label file per format into the data folder. Function selection rewrites the
 * menu and the FUNCTION entry of APP.XML. The communication error dialog either carries a failed
 * request on after a retry or ends it on cancel.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Define;
using PDAVII;
using Xunit;

namespace PDAVII.Tests
{
    public class SettingsTests
    {
        static void OpenSettings(string button)
        {
            App.Run(delegate
            {
                // 009 in the worker box opens the settings form, whose button then leads to the
                // screen under test.
                App.Enter(App.Get<TextBox>(Class_Frm.FLogin, "txtSaGyouMei"), "009");
                App.Click(App.Get<Button>(Class_Frm.FSet, button));
            });
        }

        [Fact]
        public void EachTestPrintFormatWritesItsLabelFile()
        {
            App.Start();
            OpenSettings("btnTestPrint");
            // Pairs of button name and the format name expected on the first line of its label.
            var formats = new[] { "btn_NY", "_@NY.GSF", "btn_EN", "_@EN.GSF", "btn_SH", "_@SH.GSF", "btn_ES", "_@ES.GSF" };
            for (int i = 0; i < formats.Length; i += 2)
            {
                App.Run(() => App.Click(App.Get<Button>(Class_Frm.FtestPrint, formats[i])));
                // The newest Test*.csv by write time is taken as the label just written.
                string file = new DirectoryInfo(App.Folder + "/data").GetFiles("Test*.csv").OrderBy(f => f.LastWriteTime).Last().FullName;
                string[] lines = File.ReadAllLines(file, Encoding.GetEncoding(932));
                Assert.Equal(formats[i + 1], lines[0]);
                Assert.StartsWith("'1234567890123456',", lines[1]);
                Assert.Contains("'あいうえおあ'", lines[1]);
                Assert.EndsWith(",'1'", lines[1]);
            }
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FtestPrint, "btnMenu")));
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FSet, "btnMenu")));
            Assert.True(Class_Frm.FLogin.Visible);
        }

        [Fact]
        public void SelectedFunctionsBecomeTheMenuAndAreWrittenAtExit()
        {
            App.Start();
            OpenSettings("btnShiyo");
            App.Run(delegate
            {
                CheckBox[] boxes = App.Get<CheckBox[]>(Class_Frm.FSelectFun, "tempBox");
                for (int i = 0; i < boxes.Length; i++)
                    boxes[i].Checked = i == 1 || i == 4;
                App.Click(App.Get<Button>(Class_Frm.FSelectFun, "btnUpdate"));
                App.Click(App.Get<Button>(Class_Frm.FSet, "btnMenu"));
            });
            Assert.Equal("010010000", Global.function);

            App.Login(0, App.Server.Data.Table("workers")[0]["password"]);
            var shown = App.Get<Button[]>(Class_Frm.FMenu, "funButton").Where(b => b.Visible).Select(b => b.Text);
            Assert.Equal(new[] { "入庫作業", "棚卸作業" }, shown);
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose")));

            // Exit writes APP.XML. The test then turns every function back on and relaunches, so
            // later tests see the full menu.
            App.Exit();
            string settings = File.ReadAllText(App.Folder + "/APP.XML");
            Assert.Contains("<FUNCTION>010010000</FUNCTION>", settings);
            File.WriteAllText(App.Folder + "/APP.XML", settings.Replace("010010000", "111111111"));
            App.Launch();
        }

        [Fact]
        public void CommunicationErrorRetryCarriesOnWithTheReplyAndCancelFails()
        {
            App.Start();
            // With the server stopped, request 0026 fails and Frm_Connect opens; restarting on the
            // same port and pressing Retry lets the call finish with the warehouse list.
            App.Server.Stop();
            App.Run(() => Class_Frm.dataLayer.GetListData("0026", null), null, dialog =>
            {
                Assert.IsType<Frm_Connect>(dialog);
                App.Server.Start(App.Server.Port);
                App.Click(App.Get<Button>(dialog, "btnRetry"));
            });
            Assert.True(Global.connect);
            Assert.Equal(App.Server.Data.Table("warehouses").Count, Class_Frm.dataLayer.warehouseArr.Length);

            cFrame reply = new cFrame();
            // Cancel returns null and clears Global.connect, which is set back so later requests
            // go out.
            App.Run(() => reply = Class_Frm.FConnect.ConnectError(2), null,
                dialog => App.Click(App.Get<Button>(dialog, "btnCancel")));
            Assert.Null(reply);
            Assert.False(Global.connect);
            Global.connect = true;

            // A reply shorter than its length field says is no frame.
            Assert.Null(Class_Frm.dataLayer.Analyze("\u0002" + "010" + "0030" + "1099" + "01"));
        }
    }
}
