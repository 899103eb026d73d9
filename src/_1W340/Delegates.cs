/*
 * Only delegate types are declared here, with no state of their own. Each signature fixes the
 * arguments that a method called through Control.Invoke must accept. A target method and its
 * delegate therefore have to change together, or the call fails when it runs rather than at
 * compile time.
 */
using System.Windows.Forms;
using TcpTest.Model;

namespace _1W340
{
    // Delegates through which the polling and search threads hand work to the UI thread.
    public delegate void SelNode(int index);
    public delegate void labelText(int conncount, int truecount);
    public delegate void settext(string ip, string msg);
    public delegate void settextmsg(string msg);
    public delegate void changlbl(RadioButton radio0, RadioButton radio1, Label lbl1, Label lblkongzhi, Label lblbaoji, Label lblchizhi, string lbltext1, string lbltext2, DeviceModel device, TantouModel tantou);
    public delegate void newchangRtext(RichTextBox richtextbox, string[] strs, int shcount);
    public delegate void changRtext(RichTextBox tichtextbox, object[] o);
    public delegate void cleargv(DataGridView gv1, DataGridView gv2);
    public delegate void changgv1(DataGridView gv, object[] o);
    public delegate void changgv(DeviceModel device, DataGridView gv, object[] o, object[] oo);
    public delegate void AlarmFunction(DeviceModel device);
    public delegate void bindtreeview();
}
