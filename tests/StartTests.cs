/*
 * Checks the state at start: MainForm exists, the search form was shown, the tree has one root,
 * and emailForm exists hidden.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormShowsTheSearchFormAndTheDeviceTreeRoot()
        {
            Assert.NotNull(App.Main);
            Assert.True(App.SearchShownAtStart);
            Assert.Equal(1, App.Ui(() => App.Main.treeView1.Nodes.Count));
            Assert.True(App.Ui(() => App.Main.emailForm != null && !App.Main.emailForm.Visible));
        }
    }
}
