/*
 * Tests drive the program through the App helper: start it, reach the login form, log in, walk the
 * menu and system settings screens, and then check shared state in Global and the Class_Frm forms.
 * Each UI test calls App.Start first. The settings test also checks that values are written to
 * APP.XML on exit and read back on launch. The XML test works without the UI and only checks how
 * Tool.XMLFile treats a damaged file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Define;
using PDAVII;
using Xunit;

namespace PDAVII.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReachesLoginWithTheServersWorkers()
        {
            // The assertions below expect App.Start to leave the connection flag set and the login
            // form showing.
            App.Start();

            Assert.True(Global.connect);
            Assert.True(Class_Frm.FLogin.Visible);
            ComboBox workers = App.Get<ComboBox>(Class_Frm.FLogin, "comboBox1");
            Assert.True(workers.Enabled);
            // The combo holds one entry per row of the server's workers table, in table order. Row
            // 0's userID must equal entry 0 once the entry is trimmed.
            Assert.Equal(App.Server.Data.Table("workers").Count, workers.Items.Count);
            Assert.Equal(App.Server.Data.Table("workers")[0]["userID"], workers.Items[0].ToString().Trim());
        }

        [Fact]
        public void LoginWithTheRightPasswordOpensTheMenuAndAWrongOneIsRefused()
        {
            App.Start();
            // Row 1 is read here and index 1 is passed to App.Login, so the password and name
            // checks are for the same worker.
            var worker = App.Server.Data.Table("workers")[1];

            // Appending "9" gives a wrong password for a real worker. The refusal raises exactly
            // one dialog and leaves the login form in front.
            var refused = App.Login(1, worker["password"] + "9");
            Assert.Equal(new[] { "指定したユーザーＩＤが存在していません" }, refused);
            Assert.True(Class_Frm.FLogin.Visible);

            // An empty result means login raised no dialog at all.
            Assert.Empty(App.Login(1, worker["password"]));
            Assert.True(Class_Frm.FMenu.Visible);
            Assert.False(Class_Frm.FLogin.Visible);
            Assert.Equal(worker["name"], App.Get<Label>(Class_Frm.FMenu, "lbl_User").Text);
            Assert.Equal(worker["userID"], Global.workerID.Trim());

            // The menu's btnClose leads back to login, the same exit the stocktaking tests' Leave
            // uses.
            App.Run(() => App.Click(App.Get<Button>(Class_Frm.FMenu, "btnClose")));
            Assert.True(Class_Frm.FLogin.Visible);
        }

        [Fact]
        public void ASettingsFileThatIsNoXmlIsDroppedAndTheDefaultsServe()
        {
            string file = Path.Combine(Path.GetTempPath(), "PDAVII-broken.xml");
            // The text stops before its closing tags, so it is not well-formed XML. XMLFile must
            // then return the default given to GetAttribute and delete the file.
            File.WriteAllText(file, "<ITMATEXII><SETTING><IP>127.0.0.1</IP>");
            var settings = new Tool.XMLFile(file, "ITMATEXII");
            Assert.Equal("12001", settings.GetAttribute("SETTING", "PORT", "12001"));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void SystemSettingsAreCheckedStoredAndSurviveExitAndRestart()
        {
            App.Start();
            // Typing "009" into txtSaGyouMei on the login form opens FSet, and its btnSys opens
            // FSys.
            App.Run(delegate
            {
                App.Enter(App.Get<TextBox>(Class_Frm.FLogin, "txtSaGyouMei"), "009");
                App.Click(App.Get<Button>(Class_Frm.FSet, "btnSys"));
            });
            Assert.True(Class_Frm.FSys.Visible);
            Assert.Equal(Global.serverPort, App.Get<TextBox>(Class_Frm.FSys, "txtPort").Text);

            string timeout = Global.waitTime;
            // An empty timeout raises exactly one validation dialog, keeps the old waitTime and
            // leaves FSys open.
            Assert.Equal(new[] { "正しいタイムアウトを入力してください！" }, App.Run(delegate
            {
                App.Get<TextBox>(Class_Frm.FSys, "txtTimeOut").Text = "";
                App.Click(App.Get<Button>(Class_Frm.FSys, "btnOK"));
            }));
            Assert.Equal(timeout, Global.waitTime);
            Assert.True(Class_Frm.FSys.Visible);

            App.Run(delegate
            {
                App.Get<TextBox>(Class_Frm.FSys, "txtTimeOut").Text = "3";
                App.Click(App.Get<Button>(Class_Frm.FSys, "btnOK"));
            });
            Assert.Equal("3", Global.waitTime);
            Assert.True(Class_Frm.FSet.Visible);

            // btnMenu leaves without storing, so the typed 4 is dropped and waitTime stays 3.
            App.Run(delegate
            {
                App.Get<TextBox>(Class_Frm.FSys, "txtTimeOut").Text = "4";
                App.Click(App.Get<Button>(Class_Frm.FSys, "btnMenu"));
            });
            Assert.Equal("3", Global.waitTime);

            // Setting waitTime to null before App.Launch shows that the 3 comes back from APP.XML
            // and not from memory.
            App.Exit();
            Assert.Contains("<TIMEOUT>3</TIMEOUT>", File.ReadAllText(App.Folder + "/APP.XML"));
            Global.waitTime = null;
            App.Launch();
            Assert.Equal("3", Global.waitTime);
        }
    }
}
