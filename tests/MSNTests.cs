/*
 * Tests the MSN form opened from the main menu: signing in lists contacts from a file, and a
 * contact connected over TCP can ask for the polled readings of each device. The other tests cover
 * refused names and passwords, a failed sign-in when the port is taken, and automatic sign-in
 * saved in the settings. Each test restores the MSN name and related settings and closes its forms
 * in a finally block. Form controls are reached by name and run on the UI thread through App.Ui,
 * or through BeginInvoke when a modal box would block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using _1W340.Properties;
using DotMSN;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The MSN form (menu tsmMSN) against the DotMSN stand-in: a contact is a TCP client of the
    /// stand-in's port that sends its address, then messages, and reads the answers line by line.
    /// </summary>
    public class MSNTests
    {
        /// <summary>
        /// One contacts file per port, in the temp directory.
        /// </summary>
        private static readonly string ContactsFile = Path.Combine(Path.GetTempPath(), "msn-contacts-" + Messenger.Port + ".txt");

        /// <summary>
        /// The constructor runs before each test, so every test starts with the same two contacts
        /// and DOTMSN_CONTACTS pointing at them.
        /// </summary>
        public MSNTests()
        {
            File.WriteAllLines(ContactsFile, new[] { "alice@example.com", "bob@example.com" });
            Environment.SetEnvironmentVariable("DOTMSN_CONTACTS", ContactsFile);
        }

        [Fact]
        public void SignInListsContactsAndAnswersOneWithThePolledReadingsOfEachDevice()
        {
            Devices.Found();
            App.Ui(() => App.Main.RealTempTimer.Enabled = true);
            string name = App.Ui(() => Settings.Default.MSNname);
            Form msn = Open();
            // Channel 1 of device B is probe H0, which must show 31.50C before the contact asks.
            Devices.Server.SetValue(Devices.B, 1, 31.5);
            try
            {
                Devices.Shows(Devices.B, "H0", 3, "31.50C");
                Devices.Shows(Devices.D, "F0-2", 3, "-10.25C");
                SignIn(msn, "monitor@example.com", "secret1");
                Assert.True(App.WaitFor(() => Contacts(msn).Count == 2, 10000), "contacts not listed");
                Assert.Equal(new[] { "alice@example.com", "bob@example.com" }, App.Ui(() => Contacts(msn).ToArray()));

                // The client acts as a contact: its first line names the sender, then each line is
                // a message.
                using (TcpClient contact = new TcpClient("127.0.0.1", Messenger.Port))
                {
                    StreamReader reader = new StreamReader(contact.GetStream(), Encoding.UTF8);
                    StreamWriter writer = new StreamWriter(contact.GetStream()) { AutoFlush = true };
                    // Without a timeout, a missing answer would hang ReadLine instead of failing
                    // the test.
                    contact.ReceiveTimeout = 10000;
                    writer.WriteLine("alice@example.com");
                    Assert.Contains("\"1\"", reader.ReadLine());
                    writer.WriteLine("1");
                    // One line per device, B first; device B's line carries both its probes.
                    string b = reader.ReadLine(), d = reader.ReadLine();
                    Assert.StartsWith("Device:" + Devices.B, b);
                    Assert.Contains("Tem:31.50", b);
                    Assert.Contains("Tem:25.50", b);
                    Assert.StartsWith("Device:" + Devices.D, d);
                    foreach (string tem in new[] { "Tem:26.25", "Tem:-10.25", "Tem:19.00" })
                        Assert.Contains(tem, d);
                    writer.WriteLine("temperature?");
                    // Any other text gets this hint, matched exactly, double space included.
                    Assert.Equal("view realtime temperature please send  1 ", reader.ReadLine());

                    App.Ui(() => SignOut(msn));
                    // Signing out closes the contact's connection, so ReadLine returns null at the
                    // end of the stream.
                    Assert.Null(reader.ReadLine());
                }
                Assert.Empty(App.Ui(() => Contacts(msn)));
                Assert.True(App.Ui(() => msn.Controls.Find("panel_login", true)[0].Visible));
            }
            finally
            {
                Devices.Server.SetValue(Devices.B, 1, 22.5);
                App.Ui(delegate { SignOut(msn); msn.Close(); Settings.Default.MSNname = name; Settings.Default.Save(); });
            }
        }

        [Fact]
        public void ShortPasswordOrNameWithoutAtIsRefusedAndAFailedSignInGivesTheLoginBack()
        {
            string name = App.Ui(() => Settings.Default.MSNname);
            Form msn = Open();
            try
            {
                // A five-character password and a name with no "@" are both refused with the same
                // text.
                foreach (string[] account in new[] { new[] { "monitor@example.com", "12345" }, new[] { "monitor.example.com", "123456" } })
                {
                    // BeginInvoke, because the refusal is a modal box that Box waits for and
                    // closes.
                    App.Main.BeginInvoke(new Action(() => SignIn(msn, account[0], account[1])));
                    Assert.Equal("User name or password is invalid, please enter again.", Box());
                    Assert.True(App.Ui(() => msn.Controls.Find("panel_login", true)[0].Visible));
                }

                // The service cannot be reached: its port is taken.
                TcpListener taken = new TcpListener(System.Net.IPAddress.Loopback, Messenger.Port);
                taken.Start();
                try
                {
                    App.Main.BeginInvoke(new Action(() => SignIn(msn, "monitor@example.com", "secret1")));
                    Assert.Equal("Login failed. Please login again.", Box());
                }
                finally { taken.Stop(); }
                // Polled, as the login panel comes back after the box is closed.
                Assert.True(App.WaitFor(() => msn.Controls.Find("panel_login", true)[0].Visible && msn.Controls.Find("MSNname", true)[0].Visible, 5000), "login panel not shown again");
                Assert.Empty(App.Ui(() => Contacts(msn)));
            }
            finally
            {
                // Closes any box still open if an assertion failed while one was shown.
                App.CloseMessageBoxes();
                App.Ui(delegate { msn.Close(); Settings.Default.MSNname = name; Settings.Default.Save(); });
            }
        }

        [Fact]
        public void AutoLoginKeepsNameAndProtectedPasswordAndSignsInWhenTheFormNextLoads()
        {
            string name = App.Ui(() => Settings.Default.MSNname);
            Form msn = Open(), next = null;
            try
            {
                App.Ui(delegate
                {
                    msn.Controls.Find("MSNname", true)[0].Text = "monitor@example.com";
                    msn.Controls.Find("MSNpassword", true)[0].Text = "secret12";
                    // A user's click on "Sign in automatically": Click checks it and runs its handler.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(msn.Controls.Find("checkBox_msnAutoLogin", true)[0], new object[] { EventArgs.Empty });
                });
                // Reload reads the stored values, proving the click saved them and did not only
                // change memory.
                Settings.Default.Reload();
                Assert.True(Settings.Default.MSNAutoLogin);
                Assert.Equal("monitor@example.com", Settings.Default.MSNname);
                // The stored password is not the typed text, yet not empty.
                Assert.NotEqual("secret12", Settings.Default.MSNpassword);
                Assert.NotEmpty(Settings.Default.MSNpassword);

                // The next start: a new MSN form, as the menu makes one, signs in by itself.
                next = App.Ui(delegate
                {
                    TEMPerV21.MSN form = new TEMPerV21.MSN();
                    form.MdiParent = App.Main;
                    form.mainForm = App.Main;
                    form.Show();
                    return form;
                });
                // Two contacts listed without any click show the new form signed in by itself.
                Assert.True(App.WaitFor(() => Contacts(next).Count == 2, 10000), "no automatic sign-in");
                // The form shows the saved password as it was typed.
                Assert.Equal("secret12", App.Ui(() => next.Controls.Find("MSNpassword", true)[0].Text));
                App.Ui(() => SignOut(next));
            }
            finally
            {
                App.Ui(delegate
                {
                    // The second form is signed out and disposed before the first is closed, then
                    // the automatic login and password are cleared.
                    if (next != null) { SignOut(next); next.Dispose(); }
                    msn.Close();
                    Settings.Default.MSNAutoLogin = false;
                    Settings.Default.MSNpassword = "";
                    Settings.Default.MSNname = name;
                    Settings.Default.Save();
                });
            }
        }

        /// <summary>Opens the MSN form from its menu and returns it.</summary>
        private static Form Open()
        {
            // Clicking the menu opens the form; it is found among the MDI children by its name,
            // and null is returned if none matches.
            return App.Ui(delegate
            {
                App.Main.tsmMSN.PerformClick();
                foreach (Form f in App.Main.MdiChildren)
                    if (f.Name == "MSN") return f;
                return null;
            });
        }

        /// <summary>
        /// Must run on the UI thread, through App.Ui or BeginInvoke.
        /// </summary>
        private static void SignIn(Form msn, string name, string password)
        {
            msn.Controls.Find("MSNname", true)[0].Text = name;
            msn.Controls.Find("MSNpassword", true)[0].Text = password;
            ((Button)msn.Controls.Find("btnMSNLoad", true)[0]).PerformClick();
        }

        /// <summary>Clicks "Sign out" when it is shown.</summary>
        private static void SignOut(Form msn)
        {
            ((Button)msn.Controls.Find("btn_MSNlogout", true)[0]).PerformClick();
        }

        private static List<string> Contacts(Form msn)
        {
            List<string> names = new List<string>();
            // Contacts are the children of the tree's first root node; a tree with no root node
            // throws.
            foreach (TreeNode n in ((TreeView)msn.Controls.Find("tVContactor", true)[0]).Nodes[0].Nodes)
                names.Add(n.Text);
            return names;
        }

        /// <summary>Waits for a message box and closes it, returning its text (Mono keeps it in msgbox_text).</summary>
        private static string Box()
        {
            // Waits up to 10 s; no box gives "", so the equality check fails with a readable
            // message.
            return App.MessageBoxText(10000) ?? "";
        }
    }
}
