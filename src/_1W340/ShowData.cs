/*
 * Lists the .csv files in Settings.Default.FilePath and shows the chosen one in a monospace,
 * non-wrapping box scrolled to its end. Choosing a file and pressing Refresh both call
 * btnRefresh_Click, which rereads the whole file each time, so Refresh also shows rows appended
 * since the last read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using _1W340.Properties;

namespace _1W340
{
    /// <summary>
    /// Shows the data that CSVDemo.WriteTxt records under Settings.Default.FilePath
    /// (&lt;ip&gt;.csv, &lt;ip&gt;-N.csv). Files are read with FileShare.ReadWrite because polling
    /// appends to them meanwhile.
    /// </summary>
    public class ShowData : Form
    {
        public MainForm mainForm;
        public ComboBox cbofiles;
        public TextBox txtData;
        public Button btnRefresh;

        public ShowData()
        {
            bool en = Settings.Default.Language;
            // Sized before the anchored text box is added, or the anchors stretch it past the form.
            ClientSize = new Size(684, 416);
            Label label = new Label();
            label.Text = en ? "Data file:" : "数据文件：";
            label.SetBounds(12, 15, 90, 20);
            cbofiles = new ComboBox();
            cbofiles.DropDownStyle = ComboBoxStyle.DropDownList;
            cbofiles.SetBounds(104, 12, 260, 22);
            // Selecting a file loads it at once. Setting SelectedIndex to 0 in Load does the first
            // load the same way.
            cbofiles.SelectedIndexChanged += new EventHandler(btnRefresh_Click);
            btnRefresh = new Button();
            btnRefresh.Text = en ? "Refresh" : "刷新";
            btnRefresh.SetBounds(374, 10, 80, 26);
            btnRefresh.Click += new EventHandler(btnRefresh_Click);
            txtData = new TextBox();
            txtData.Multiline = true;
            txtData.ReadOnly = true;
            txtData.WordWrap = false;
            txtData.ScrollBars = ScrollBars.Both;
            txtData.Font = new Font(FontFamily.GenericMonospace, 9);
            txtData.SetBounds(12, 44, 660, 360);
            txtData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(label);
            Controls.Add(cbofiles);
            Controls.Add(btnRefresh);
            Controls.Add(txtData);
            Name = "ShowData";
            Text = en ? "View data" : "查看数据";
            Load += new EventHandler(ShowData_Load);
        }

        private void ShowData_Load(object sender, EventArgs e)
        {
            string path = Settings.Default.FilePath;
            if (Directory.Exists(path))
            {
                string[] files = Directory.GetFiles(path, "*.csv");
                // Names sort as text, not by number: 192.168.1.10.csv comes before
                // 192.168.1.9.csv.
                Array.Sort(files);
                foreach (string file in files)
                {
                    cbofiles.Items.Add(Path.GetFileName(file));
                }
            }
            if (cbofiles.Items.Count > 0)
            {
                cbofiles.SelectedIndex = 0;
            }
            else
            {
                // Shown when the folder does not exist or holds no .csv file.
                txtData.Text = Settings.Default.Language ? "No data recorded in " + path : path + " 中没有记录的数据";
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (cbofiles.SelectedItem == null) return;
            // The folder and name are joined with a backslash, the Windows path separator.
            string file = Settings.Default.FilePath + "\\" + cbofiles.SelectedItem;
            try
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                {
                    // Line endings are unified so that both kinds show as line breaks. "a\r\nb\nc"
                    // first becomes "a\nb\nc" and then "a\r\nb\r\nc". Reversing the two steps
                    // would turn \r\n into \r\r\n.
                    txtData.Text = sr.ReadToEnd().Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
                // Moving the caret to the end scrolls to the newest rows.
                txtData.SelectionStart = txtData.TextLength;
                txtData.ScrollToCaret();
            }
            catch (Exception ex)
            {
                // A read error, such as a file removed since the list was filled, is shown in the
                // box instead of the data.
                txtData.Text = ex.Message;
            }
        }
    }
}
