using System.Collections.Generic;
using System.Windows.Forms;
using TcpTest.Model;

namespace TEMPerV21
{
    // Delegates through which the mail threads update the Email form and send alarm mail.
    public delegate void changeUIValue(Label lblTxt, int sent, int failed);
    public delegate void xianshijindu();
    public delegate void mysendmail(string ip, Dictionary<string, List<TantouModel>> dics);
}
