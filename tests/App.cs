using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _1W340;
using _1W340.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the program's MainForm as Program.Main does, on a UI thread of its own, once for the
    /// whole test run. Tests reach its controls through Ui(). MainForm is never closed: its
    /// FormClosing ends the process.
    /// </summary>
    public static class App
    {
        private static MainForm main;

        /// <summary>Whether the search form was shown when MainForm had loaded.</summary>
        public static bool SearchShownAtStart;

        public static MainForm Main
        {
            get
            {
                bool start;
                lock (typeof(App))
                {
                    start = main == null;
                    if (start) Start();
                }
                // First, as a user does, the search form shown at the start finds the devices (under
                // Xvfb an MDI child opened while it is still up does not close).
                if (start) Devices.Found();
                return main;
            }
        }

        private static void Start()
        {
            // The forms load their icons from Application.StartupPath, here the test host's folder.
            string programFolder = Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
            foreach (string icon in new string[] { "rding.ico", "evleno.ico" })
                if (!File.Exists(Path.Combine(Application.StartupPath, icon)))
                    File.Copy(Path.Combine(programFolder, icon), Path.Combine(Application.StartupPath, icon));
            Settings.Default.Reset();
            Settings.Default.Save();
            ManualResetEvent loaded = new ManualResetEvent(false);
            Thread ui = new Thread(delegate ()
            {
                MainForm form = new MainForm();
                form.Load += delegate { main = form; SearchShownAtStart = form.selectDevice.Visible; loaded.Set(); };
                Application.Run(form);
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(loaded.WaitOne(60000), "MainForm did not load");
        }

        public static T Ui<T>(Func<T> f)
        {
            return (T)Main.Invoke(f);
        }

        public static void Ui(Action a)
        {
            Main.Invoke(a);
        }

        /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (Ui(condition)) return true;
                Thread.Sleep(100);
            }
            return Ui(condition);
        }

        /// <summary>A file's lines, read again while polling holds it open for writing.</summary>
        public static string[] Lines(string path)
        {
            for (int attempt = 0; ; attempt++)
            {
                try { return File.ReadAllLines(path); }
                catch (IOException) when (attempt < 50) { Thread.Sleep(100); }
            }
        }

        /// <summary>Waits for a message box, closes it and returns its text; null if none shows.</summary>
        public static string MessageBoxText(int milliseconds)
        {
            string text = null;
            WaitFor(delegate ()
            {
                List<string> texts = CloseMessageBoxes();
                if (texts.Count > 0) text = texts[0];
                return text != null;
            }, milliseconds);
            return text;
        }

        /// <summary>Closes every open message box and returns their texts.</summary>
        public static List<string> CloseMessageBoxes()
        {
            return Ui(delegate ()
            {
                List<string> texts = new List<string>();
                List<Form> boxes = new List<Form>();
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "MessageBoxForm") boxes.Add(f);
                foreach (Form f in boxes)
                {
                    // Mono's message box paints its text from this field.
                    texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.Close();
                }
                return texts;
            });
        }
    }
}
