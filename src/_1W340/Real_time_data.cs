/*
 * Builds a read-only grid that fills the form, with eleven columns headed in the chosen language.
 * A user's close becomes Hide, so the same instance and its rows survive and can be shown again.
 */
using System;
using System.Windows.Forms;
using _1W340.Properties;

namespace _1W340
{
    /// <summary>
    /// The shared real-time table of every probe (IsOneForm). Rows are created by
    /// MainForm.LoadRealTempForm before the form is shown, so the columns exist after the
    /// constructor; closing only hides it.
    /// </summary>
    public class Real_time_data : Form
    {
        public DataGridView rowUnitView1;

        public Real_time_data()
        {
            bool en = Settings.Default.Language;
            string[] headers = en
                ? new string[] { "Device", "IP", "Probe", "Temp", "Max temp", "Min temp", "Avg temp", "Hum", "Max hum", "Min hum", "Avg hum" }
                : new string[] { "设备", "IP", "探头", "温度", "最高温度", "最低温度", "平均温度", "湿度", "最高湿度", "最低湿度", "平均湿度" };
            rowUnitView1 = new DataGridView();
            rowUnitView1.Name = "rowUnitView1";
            rowUnitView1.Dock = DockStyle.Fill;
            rowUnitView1.AllowUserToAddRows = false;
            rowUnitView1.AllowUserToDeleteRows = false;
            rowUnitView1.ReadOnly = true;
            rowUnitView1.RowHeadersVisible = false;
            rowUnitView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (string header in headers)
            {
                // The name is taken from the count before each add, so each column's name is its
                // index. For example, "Temp" becomes col3 and the last header becomes col10.
                rowUnitView1.Columns.Add("col" + rowUnitView1.Columns.Count, header);
            }
            Controls.Add(rowUnitView1);
            Name = "Real_time_data";
            Text = en ? "Real-time data" : "实时数据";
            Size = new System.Drawing.Size(740, 300);
            FormClosing += new FormClosingEventHandler(Real_time_data_FormClosing);
        }

        private void Real_time_data_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled. Any other CloseReason, such as application
            // exit, lets the form close so the program can end.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
