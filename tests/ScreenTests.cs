/*
 * Drives the shared MainForm the way a user would: it clicks menu items through their Click
 * handlers, looks at which MDI child, tree label or message box appears, and closes what opened.
 * One test saves a language in the Setting form and compares the titles of newly opened forms, and
 * the first menu of a newly built MainForm, with the expected Chinese or English texts, then sets
 * English back in a finally block. The other test finds every menu item with a Click handler by
 * reflection and clicks each one with a node under Devices.B selected. It collects the items that
 * threw, raised a ThreadExceptionDialog or showed nothing. Helpers that touch controls go through
 * App.Ui, and OnUi also suppresses execution-context flow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using _1W340;
using _1W340.Properties;
using TcpTest.Model;
using Xunit;

namespace Tests
{
    public class ScreenTests
    {
        [Fact]
        public void ChineseSavedInGeneralSettingsTurnsNewFormsAndMenusChineseAndEnglishTurnsThemBack()
        {
            try
            {
                // rbLanguage1 is expected to leave Language false, the Chinese case, and the
                // titles are only compared once that saved value is confirmed.
                SaveLanguage("rbLanguage1");
                Assert.False(App.Ui(() => Settings.Default.Language));
                // Both forms are opened after the save, so their titles show whether newly built
                // forms take the saved language. 帮助ToolStripMenuItem is found by control name, not
                // by text, so the same name works in both languages.
                Assert.Equal(new[] { "删除设备", "帮助" }, OpenAndClose("deleteDeviceToolStripMenuItem", "帮助ToolStripMenuItem"));
                // The main window takes the language when it is built again (Operation > Restart),
                // as Setting's message says.
                Assert.Equal("设备", MenuOfNewMainForm());

                // rbLanguage2 must turn Language back to true and give English titles in the same
                // forms.
                SaveLanguage("rbLanguage2");
                Assert.True(App.Ui(() => Settings.Default.Language));
                Assert.Equal(new[] { "Delete device", "Help" }, OpenAndClose("deleteDeviceToolStripMenuItem", "帮助ToolStripMenuItem"));
                Assert.Equal("Device", MenuOfNewMainForm());
            }
            finally
            {
                // The restoration runs even after a failed assertion, so later tests start with
                // Language true, saved, and an en-US culture. App.CloseMessageBoxes is called
                // first, before the child windows are closed.
                App.CloseMessageBoxes();
                OnUi(delegate
                {
                    CloseVisibleChildren();
                    Settings.Default.Language = true;
                    Settings.Default.Save();
                    // This sets the culture of the thread the delegate runs on, matching Language
                    // true.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                    // The value is only returned because OnUi takes a Func<T>.
                    return 0;
                });
            }
        }

        [Fact]
        public void EveryMenuItemWithAHandlerOpensItsScreenWithoutAnException()
        {
            Devices.Found();
            List<string> failures = new List<string>();
            List<ToolStripMenuItem> items = App.Ui(() => ItemsWithHandlers());
            // 18 menus of the main window, Log and Curve of each device, 4 of the tree's menus.
            Assert.Equal(26, items.Count);
            // Each item is checked on its own. Visible children left by the previous item are
            // closed first, the click is queued with BeginInvoke so a modal box it opens leaves
            // the test thread free, and the result is inspected afterwards.
            foreach (ToolStripMenuItem item in items)
            {
                App.Ui(() => CloseVisibleChildren());
                string error = null;
                App.Main.BeginInvoke((MethodInvoker)delegate
                {
                    TreeNode device = App.Main.treeView1.Nodes[0].Nodes[Devices.B];
                    // Items owned by cmsProbeedit get the device node's first child selected.
                    // Every other item gets the device node itself.
                    App.Main.treeView1.SelectedNode = item.Owner == App.Main.cmsProbeedit ? device.Nodes[0] : device;
                    try
                    {
                        item.PerformClick();
                    }
                    catch (Exception e)
                    {
                        // A synchronous exception from the click is kept in the captured error, so
                        // the loop can report it with the item's name.
                        error = e.ToString();
                    }
                });
                string shown = App.Ui(() => Shown());
                List<string> boxes = App.CloseMessageBoxes();
                App.Ui(delegate
                {
                    // An item that put the selected node into label editing is ended with cancel
                    // set, so the node's text stays as it was for the next item.
                    if (App.Main.treeView1.SelectedNode.IsEditing) App.Main.treeView1.SelectedNode.EndEdit(true);
                });
                // An item fails if its click threw or a ThreadExceptionDialog came up. It also
                // fails when no titled child, no edited label and no message box appeared.
                if (error != null || App.Ui(() => CloseExceptionDialogs()))
                    failures.Add(item.Name + " threw " + error);
                else if (shown == null && boxes.Count == 0)
                    failures.Add(item.Name + " showed nothing");
            }
            App.Ui(() => CloseVisibleChildren());
            Assert.Empty(failures);
            // The clicks, deleteDeviceToolStripMenuItem among them, must leave
            // ArryModel.devicelist with its two entries.
            Assert.Equal(2, App.Ui(() => ArryModel.devicelist.Count));
        }

        /// <summary>Saves the general settings with the language button chosen and closes the message that follows.</summary>
        private static void SaveLanguage(string radio)
        {
            Click("通用设置ToolStripMenuItem");
            // The form is filled and saved from a queued delegate without the test thread's
            // execution context. A modal box raised by btnSave then does not hold up the test
            // thread.
            using (ExecutionContext.SuppressFlow())
            {
                App.Main.BeginInvoke((MethodInvoker)delegate
                {
                    // Find with searchAllChildren true reaches the buttons inside any nested
                    // container. The [0] index throws if the name is missing.
                    Form setting = App.Main.MdiChildren.First(f => f.Name == "Setting");
                    ((RadioButton)setting.Controls.Find(radio, true)[0]).Checked = true;
                    ((Button)setting.Controls.Find("btnSave", true)[0]).PerformClick();
                });
            }
            Assert.NotEmpty(WaitForMessageBoxes());
            Assert.True(App.WaitFor(() => !App.Main.MdiChildren.Any(f => f.Name == "Setting"), 10000), "Setting stayed open");
        }

        /// <summary>Opens the menus' forms one after the other and returns their titles.</summary>
        private static string[] OpenAndClose(params string[] menus)
        {
            return menus.Select(menu =>
            {
                // The children present before the click are captured so the new form can be told
                // apart from those already open.
                Form[] before = App.Ui(() => App.Main.MdiChildren);
                Click(menu);
                return App.Ui(delegate
                {
                    // Single requires the click to add exactly one new MDI child; none or two
                    // throws and fails the test.
                    Form form = App.Main.MdiChildren.Except(before).Single();
                    string text = form.Text;
                    form.Close();
                    return text;
                });
            }).ToArray();
        }

        /// <summary>The first menu of a MainForm built now on the program's UI thread.</summary>
        private static string MenuOfNewMainForm()
        {
            return OnUi(delegate
            {
                // The form is disposed right after its first menu's text is read, so it is never
                // shown; only the language its constructor picked is tested.
                using (MainForm main = new MainForm())
                {
                    return main.menuStrip1.Items[0].Text;
                }
            });
        }

        private static void Click(string menu)
        {
            OnUi(delegate
            {
                // First throws when no item has that name, so a renamed menu makes the test fail.
                MenuItems().First(item => item.Name == menu).PerformClick();
                return 0;
            });
        }

        /// <summary>
        /// Runs on the UI thread as the message loop does: without the test thread's execution
        /// context, whose culture would otherwise stand in for the culture SetLanguage gave the
        /// UI thread.
        /// </summary>
        private static T OnUi<T>(Func<T> f)
        {
            using (ExecutionContext.SuppressFlow())
            {
                return App.Ui(f);
            }
        }

        private static List<string> WaitForMessageBoxes()
        {
            // This polls every 100 ms for up to 10 seconds until App.CloseMessageBoxes returns a
            // nonempty list. An empty list at the end makes the caller's Assert.NotEmpty fail.
            DateTime end = DateTime.Now.AddSeconds(10);
            List<string> texts = App.CloseMessageBoxes();
            while (texts.Count == 0 && DateTime.Now < end)
            {
                Thread.Sleep(100);
                texts = App.CloseMessageBoxes();
            }
            return texts;
        }

        /// <summary>Every menu item of the main menu and the tree's context menus that has a Click handler, but Restart and Exit.</summary>
        private static List<ToolStripMenuItem> ItemsWithHandlers()
        {
            // Two private field names are tried for the static key under which ToolStripItem keeps
            // its Click handlers, and the first one found is used.
            FieldInfo key = typeof(ToolStripItem).GetField("ClickEvent", BindingFlags.NonPublic | BindingFlags.Static)
                ?? typeof(ToolStripItem).GetField("EventClick", BindingFlags.NonPublic | BindingFlags.Static);
            // Component.Events is the EventHandlerList holding those handlers. Indexing it with
            // the key gives null when no Click handler is attached.
            PropertyInfo events = typeof(Component).GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
            // 重启 rebuilds the main window and 退出 asks whether to exit, so both are kept out of the
            // loop.
            return MenuItems().Where(item => ((EventHandlerList)events.GetValue(item))[key.GetValue(null)] != null
                && item.Name != "重启ToolStripMenuItem" && item.Name != "退出ToolStripMenuItem").ToList();
        }

        private static List<ToolStripMenuItem> MenuItems()
        {
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
            Action<ToolStripItemCollection> walk = null;
            // walk adds each parent before recursing into its DropDownItems. Entries that are not
            // ToolStripMenuItem, such as separators, are skipped by OfType.
            walk = delegate (ToolStripItemCollection collection)
            {
                foreach (ToolStripMenuItem item in collection.OfType<ToolStripMenuItem>())
                {
                    items.Add(item);
                    walk(item.DropDownItems);
                }
            };
            // The order is the main menu, then cmsTreeView, then cmsProbeedit, and
            // ItemsWithHandlers keeps it.
            walk(App.Main.menuStrip1.Items);
            walk(App.Main.cmsTreeView.Items);
            walk(App.Main.cmsProbeedit.Items);
            return items;
        }

        /// <summary>The title of a child window shown, a tree label being edited, or null.</summary>
        private static string Shown()
        {
            // Only a visible child with a nonempty title counts, so a hidden or untitled child is
            // not taken as the item's result.
            Form child = App.Main.MdiChildren.FirstOrDefault(f => f.Visible && f.Text != "");
            if (child != null) return child.Text;
            // A label in edit mode counts as a result, for items whose effect is to start editing
            // the selected node.
            return App.Main.treeView1.SelectedNode.IsEditing ? App.Main.treeView1.SelectedNode.Text : null;
        }

        private static void CloseVisibleChildren()
        {
            // Hidden children are left open.
            foreach (Form f in App.Main.MdiChildren)
                if (f.Visible) f.Close();
        }

        private static bool CloseExceptionDialogs()
        {
            // The dialogs are copied to a list first, because closing a form changes
            // Application.OpenForms while it would be enumerated.
            List<Form> dialogs = Application.OpenForms.Cast<Form>().Where(f => f is ThreadExceptionDialog).ToList();
            dialogs.ForEach(f => f.Close());
            return dialogs.Count > 0;
        }
    }
}
