using System.Drawing;
using System.Windows.Forms;
using _1W340.Properties;

namespace _1W340
{
    /// <summary>
    /// A read-only text with a close button: the base of Tips, Help and HelpForm. Texts are
    /// given in English and Chinese and chosen by Settings.Default.Language.
    /// </summary>
    public class TextForm : Form
    {
        public TextBox txtContent;

        public TextForm(string name, string titleEn, string titleCn, string textEn, string textCn, Size size)
        {
            bool en = Settings.Default.Language;
            txtContent = new TextBox();
            txtContent.Multiline = true;
            txtContent.ReadOnly = true;
            txtContent.ScrollBars = ScrollBars.Vertical;
            txtContent.TabStop = false;
            txtContent.SetBounds(12, 12, size.Width - 24, size.Height - 58);
            txtContent.Text = en ? textEn : textCn;
            Button close = new Button();
            close.Text = en ? "Close" : "关闭";
            close.SetBounds(size.Width - 87, size.Height - 38, 75, 26);
            close.Click += delegate { Close(); };
            Controls.Add(txtContent);
            Controls.Add(close);
            Name = name;
            Text = en ? titleEn : titleCn;
            ClientSize = size;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
        }
    }
}
