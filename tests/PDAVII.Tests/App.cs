/*
 * Test harness: runs the terminal client as a user starts it, on a UI thread of its own.
 * It starts the stand-in warehouse server on a free loopback port, writes \ITMATEXII\APP.XML
 * pointing at it, then calls Class_Frm.Main, so the mutex check, settings, splash and InitFrame
 * all run as on the device. Tests hand screen actions to the UI thread with Run(), which answers
 * the message boxes that the action opens and returns their texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PDAVII;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PDAVII.Tests
{
    public static class App
    {
        public const string Folder = "/ITMATEXII";
        public static WarehouseServer.Server Server;
        static Thread ui;

        /// <summary>Starts the stand-in and the client once; later calls find them running.</summary>
        public static void Start()
        {
            if (ui != null && ui.IsAlive && Class_Frm.FLogin != null)
                return;
            if (Server == null)
            {
                string data = Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "data.txt");
                Server = new WarehouseServer.Server(data, Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "journal.txt"));
                Server.Start(0);
                Directory.CreateDirectory(Folder);
                File.WriteAllText(Folder + "/APP.XML", "<ITMATEXII><SETTING><MACNO>01</MACNO><IP>127.0.0.1</IP><PORT>"
                    + Server.Port + "</PORT><TIMEOUT>2</TIMEOUT></SETTING></ITMATEXII>");
            }
            Launch();
        }

        /// <summary>Runs Class_Frm.Main on a new UI thread and waits for the login screen.</summary>
        public static void Launch()
        {
            Class_Frm.FLogin = null;
            Exception error = null;
            ui = new Thread(delegate()
            {
                try { typeof(Class_Frm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null); }
                catch (Exception e) { error = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Wait(() => error != null || (Class_Frm.FLogin != null && Class_Frm.FLogin.IsHandleCreated && Class_Frm.FLogin.Visible), "login screen");
            if (error != null)
                throw new Exception("the program did not start", error);
        }

        /// <summary>Leaves the program as a user does (Class_Frm.CloseApp, which writes the settings file).</summary>
        public static void Exit()
        {
            Class_Frm.FLogin.BeginInvoke((MethodInvoker)(() => typeof(Class_Frm).GetMethod("CloseApp", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null)));
            Assert.True(ui.Join(30000));
        }

        public static void Wait(Func<bool> done, string what, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("waiting for " + what);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Runs the action on the UI thread. Each message box it opens is answered with the next of
        /// the answers (OK, or Yes when none are left) and its text is returned. Other modal forms
        /// go to onDialog.
        /// </summary>
        public static List<string> Run(Action action, DialogResult[] answers = null, Action<Form> onDialog = null)
        {
            var texts = new List<string>();
            var queue = new Queue<DialogResult>(answers ?? new DialogResult[0]);
            var done = new ManualResetEvent(false);
            Exception error = null;
            Control anchor = Class_Frm.FLogin;
            anchor.BeginInvoke((MethodInvoker)delegate
            {
                try { action(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            DateTime end = DateTime.Now.AddSeconds(120);
            var seen = new HashSet<Form>();
            while (!done.WaitOne(100))
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("screen action did not finish; messages: " + string.Join(" / ", texts));
                anchor.Invoke((MethodInvoker)delegate
                {
                    foreach (Form f in new List<Form>(OpenForms()))
                    {
                        if (!f.Visible || !f.Modal || seen.Contains(f))
                            continue;
                        if (f.GetType().Name != "MessageBoxForm")
                        {
                            if (onDialog == null)
                                continue;
                            seen.Add(f);
                            onDialog(f);
                            continue;
                        }
                        seen.Add(f);
                        texts.Add(Get<string>(f, "msgbox_text"));
                        DialogResult answer = queue.Count > 0 ? queue.Dequeue() : DialogResult.Yes;
                        f.DialogResult = Get<MessageBoxButtons>(f, "msgbox_buttons") == MessageBoxButtons.OK ? DialogResult.OK : answer;
                    }
                });
            }
            if (error != null)
                throw new Exception("screen action failed", error);
            return texts;
        }

        static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        /// <summary>The stand-in's journal lines so far (it outlives test runs: compare before and after).</summary>
        public static string[] Journal()
        {
            return File.Exists(Server.Data.JournalPath) ? File.ReadAllLines(Server.Data.JournalPath) : new string[0];
        }

        /// <summary>Bytes [start, start+length) of the last journaled body of the request ID.</summary>
        public static string LastBody(string id, int start, int length) =>
            WarehouseServer.Sjis.Slice(Journal().Last(l => l.Split('\t')[1] == id).Split('\t')[2], start, length);

        /// <summary>Makes the stand-in refuse (1099) the next request of this ID, as a post that fails.</summary>
        public static void RefuseOnce(string id)
        {
            var handler = Server.Handlers[id];
            Server.Handlers[id] = r => { Server.Handlers[id] = handler; return r.Nothing(); };
        }

        /// <summary>The request IDs journaled since the given count of journal lines.</summary>
        public static string[] Posted(int since)
        {
            return Journal().Skip(since).Select(l => l.Split('\t')[1]).ToArray();
        }

        /// <summary>Reads a private field, as the screens keep their controls private.</summary>
        public static T Get<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>Presses a key in a control, as the scanner or keypad does.</summary>
        public static void Key(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>
        /// Types keys (SendKeys codes) into the focused control as the X keyboard does. Mono's SendKeys
        /// sends only to an active window, and Xvfb has no window manager to make one active.
        /// </summary>
        public static void Type(string keys)
        {
            const BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Static;
            Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            typeof(SendKeys).GetMethod("Parse", hidden).Invoke(null, new object[] { keys });
            var queue = (System.Collections.Queue)typeof(SendKeys).GetField("keys", hidden).GetValue(null);
            xplat.GetMethod("SendInput", hidden).Invoke(null, new object[] { xplat.GetMethod("GetFocus", hidden).Invoke(null, null), queue });
            queue.Clear();
            Application.DoEvents();
        }

        /// <summary>Types text into a box and presses Enter.</summary>
        public static void Enter(Control control, string text)
        {
            control.Text = text;
            Key(control, Keys.Return);
        }

        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Logs in as the given worker from the login screen.</summary>
        public static List<string> Login(int worker, string password)
        {
            return Run(delegate
            {
                Class_Frm.FLogin.SetDef();
                Get<ComboBox>(Class_Frm.FLogin, "comboBox1").SelectedIndex = worker;
                Enter(Get<TextBox>(Class_Frm.FLogin, "txtSaGyouMei"), password);
            });
        }
    }
}
