/*
 * Email settings window that stores SMTP sender, recipient and schedule settings and mails probe
 * readings taken from ArryModel.devicelist. Two timed modes share one interval slider and exclude
 * each other: timer1by1Email mails a report of every device and probe on a background thread
 * through SendMail, while timerAlarmEmail picks probes that break per-probe or global thresholds,
 * groups them by device IP and hands them to SendbaojinMail asynchronously. Each send path
 * rebuilds its MailMessage and SmtpClient from the text boxes, counts the outcome in sentCount or
 * failedCount, and marshals the sent/total tally back to the UI thread. timer_1s drives a
 * one-second countdown on the progress bar, and checkemail runs before every timed send, stopping
 * all timers when any field fails. Closing only hides the form, so the timers keep running while
 * it is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using _1W340;
using System.Threading;
using System.Net.Mail;
using System.Net;
using TcpTest.ZALDEREN;
using TcpTest.Model;
using System.Text;
using _1W340.Properties;

namespace TEMPerV21
{
    /// <summary>
    /// Settings form for email alerts; one instance is meant to live for the program's run, since
    /// Email_FormClosing cancels the close and hides it instead.
    /// </summary>
    public class Email : Form
    {
        /// <summary>
        /// Owning main window; it must be assigned before AlertCheckeEmail, checkemail or
        /// Email_FormClosing run, because each of them dereferences it to write to tbxmessage or
        /// set isfouce.
        /// </summary>
        public MainForm mainform;
        private IContainer components;
        /// <summary>
        /// Count of sends that SmtpClient.Send accepted. It is raised with Interlocked because
        /// SendMail and SendbaojinMail run off the UI thread, and together with failedCount it
        /// forms the "sent/total" text on lb_allmail.
        /// </summary>
        private int sentCount;
        /// <summary>
        /// Red label that changeText fills with "sent/total", for example "3/4" after three
        /// successes and one failure.
        /// </summary>
        private Label lb_allmail;
        /// <summary>
        /// Count of send attempts that threw inside the try block of SendMail or SendbaojinMail; it
        /// is never reset while the form instance lives.
        /// </summary>
        private int failedCount;
        private GroupBox groupBox4;
        /// <summary>
        /// Holds the text placed after "@" in the sender address; it is saved as
        /// Settings.Default.mailpop3smtp and is filled by comboBox_emailType presets.
        /// </summary>
        private TextBox textBox5;
        /// <summary>
        /// Holds the SMTP host name given to every SmtpClient; saved as Settings.Default.popsmtp
        /// and refilled with a default host by textBox4_Leave when left empty.
        /// </summary>
        private TextBox textBox4;
        /// <summary>
        /// Preset picker whose index fills textBox4 and textBox5 with a host and domain pair in
        /// comboBox_emailType_SelectedIndexChanged.
        /// </summary>
        private ComboBox comboBox_emailType;
        private Label label24;
        private Label label12;
        private Label label23;
        private Label label5;
        private Label label22;
        private Label label10;
        private Label label19;
        /// <summary>
        /// Optional heading text; when non-empty it is put, followed by ":" and a newline, in front
        /// of report bodies and in front of every probe block of alarm bodies.
        /// </summary>
        private TextBox tbx_say;
        /// <summary>
        /// Display name used both as part of the subject "1W340: name" and as the sender's display
        /// name.
        /// </summary>
        private TextBox tBx_sendName;
        private Label label16;
        private TextBox tbx_recvName2;
        private TextBox tbx_receviceEmailName2;
        private TextBox tbx_recvName;
        private TextBox tbx_receviceEmailName;
        /// <summary>
        /// Sender password as typed; it is saved only in the form returned by MSN.ProtectPassword
        /// and loaded back through MSN.UnprotectPassword.
        /// </summary>
        private TextBox tbx_sendEMailPassword;
        private Label label15;
        private Label label11;
        private TextBox tbx_sendEMailName;
        private Button btn_applyemail;
        /// <summary>
        /// Timer for report mode; each tick validates the settings and starts SendMail on byemail.
        /// Its Interval is kept equal to timerAlarmEmail's by hScrollBar2EmailTimerInterval and
        /// Email_Load.
        /// </summary>
        private System.Windows.Forms.Timer timer1by1Email;
        private GroupBox groupBox1;
        private CheckBox checkBox_1by1;
        private CheckBox checkBox_AlarmSend;
        private GroupBox groupBox2;
        private CheckBox checkBox_Emailenable;
        private GroupBox groupBox3;
        private GroupBox groupBox5;
        /// <summary>
        /// Slider whose value encodes both amount and unit: 1–60 seconds, 61–120 minutes, 121–144
        /// hours and 145–168 days, decoded in hScrollBar2EmailTimerInterval.
        /// </summary>
        private HScrollBar hScrollBar_EmailInterval;
        /// <summary>
        /// Read-only display of the decoded amount, for example "15" for slider value 75.
        /// </summary>
        private TextBox tbx_TimeInterval;
        /// <summary>
        /// Read-only display of the unit word chosen by the slider range.
        /// </summary>
        private TextBox textBox_S_M_H;
        /// <summary>
        /// Worker thread running SendMail; timer1by1Email_Tick replaces it only when it is null or
        /// Stopped, so at most one report send runs at a time.
        /// </summary>
        private Thread byemail;
        /// <summary>
        /// Timer for alarm mode; each tick scans every probe against thresholds and mails only the
        /// probes that break them.
        /// </summary>
        private System.Windows.Forms.Timer timerAlarmEmail;
        /// <summary>
        /// Counter of devices scanned by timerAlarmEmail_Tick; it is raised once per device and put
        /// back to 0 when it reaches the device count at the start of a tick.
        /// </summary>
        private int index;
        /// <summary>
        /// Shows the seconds left until the next timed send; its Maximum is the active timer's
        /// Interval divided by 1000 and jindu lowers Value once per second.
        /// </summary>
        private ProgressBar progressBar_emailRemain;
        private GroupBox groupBox6;
        /// <summary>
        /// Shows the same remaining-seconds number as the progress bar, as text.
        /// </summary>
        private Label label_Remain;
        /// <summary>
        /// One-second timer that drives the countdown display; it only spawns a thread per tick and
        /// never sends mail itself.
        /// </summary>
        private System.Windows.Forms.Timer timer_1s;
        /// <summary>
        /// Its Text stores the send interval in milliseconds; Email_Load, checkBox_1by1_Click and
        /// checkBox_Emailenable_CheckedChanged parse it with Convert.ToInt32, so it has to hold an
        /// integer string.
        /// </summary>
        private Label label_timer1by1emailInterval;
        private Label label1;
        private Label label2;
        /// <summary>
        /// True while textBox4 holds a default host rather than one the user saved or typed;
        /// static, so every instance of the form shares the one value.
        /// </summary>
        private static bool smtpIsPlaceholder;
        /// <summary>
        /// Instance used only for validAtSym; checkemial is called on the type itself.
        /// </summary>
        EvleNoHelp help = new EvleNoHelp();


        /// <summary>
        /// Only builds the controls; saved settings are read in Email_Load when the form is first
        /// shown.
        /// </summary>
        public Email()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Matches the changeUIValue delegate so worker threads can run it through Invoke; it
        /// writes sent over total, e.g. sent 5 and failed 2 gives "5/7".
        /// </summary>
        public void changeText(Label lblTxt, int sent, int failed)
        {
            // Putting the bar at 0 makes jindu wrap it back to Maximum on the next one-second
            // tick, so the countdown restarts after each send.
            progressBar_emailRemain.Value = 0;
            lblTxt.Text = sent + "/" + (sent + failed);
        }

        /// <summary>
        /// Sends msgtext with the same sender, recipient and host rules as the other send methods,
        /// but through SendAsync with a null user token, so it returns before delivery ends and
        /// updates neither counter nor lb_allmail.
        /// </summary>
        public void SendbaojinMail(string msgtext)
        {
            MailMessage mailmsg = new MailMessage();
            // 发件人，收件人，主题，内容               
            string sendMail = tbx_sendEMailName.Text.Trim() + "@" + textBox5.Text.Trim();
            // Password and both recipient fields are trimmed; an all-blank recipient field counts
            // as empty in the tests below.
            string passmail = tbx_sendEMailPassword.Text.Trim();
            string recviceMail = tbx_receviceEmailName.Text.Trim();
            string recviceMail2 = tbx_receviceEmailName2.Text.Trim();
            //主题
            string tiltle = "1W340" + ": " + tBx_sendName.Text;
            //发件人
            MailAddress sendAddress = new MailAddress(sendMail, tiltle, System.Text.Encoding.Default);
            //收件人 
            if (recviceMail != "" && recviceMail2 != "")
            {
                string invitor = recviceMail + "," + recviceMail2;
                mailmsg.To.Add(invitor);
            }
            else if (recviceMail != "")
            {
                mailmsg.To.Add(recviceMail);
            }
            else if (recviceMail2 != "")
            {
                mailmsg.To.Add(recviceMail2);
            }

            mailmsg.From = sendAddress;
            mailmsg.Subject = tiltle;
            mailmsg.Body = msgtext;

            //第一个参数发送smtp服务器，根据发送邮箱的不同，配置不同的主机地址
            SmtpClient client = new SmtpClient();
            // The host comes from textBox4 with surrounding spaces removed and decides which of
            // the three branches below configures the client.
            client.Host = textBox4.Text.Trim();
            //如果是Gmail的smtp服务器，使用587端口>,不然不能通过验证
            if (client.Host == "smtp.gmail.com")
            {
                // That host is sent on port 587 with SSL on; other hosts keep the client's port.
                client.Port = 587;
                client.EnableSsl = true;
            }
            else if (client.Host == "mail.probevendor.example")
            {
                
            }
            else
            {
                // Every host other than the two named ones sends without SSL; the second named
                // host leaves Port and EnableSsl as the new client starts them.
                client.EnableSsl = false;
            }

            try
            {
                // The user name given to the server is the whole sender address built above, not
                // just the part before "@".
                client.Credentials = new NetworkCredential(sendMail, passmail);
                //邮件在网络中传输方式设置：以网络方式传输
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Only errors thrown before SendAsync returns, such as a missing recipient, reach
                // the catch blocks, and they are dropped without counting; errors during delivery
                // are reported only through the client's SendCompleted event.
                client.SendAsync(mailmsg, null);
            }
            //发送邮件最好使用try catch
            catch (SmtpException)
            {
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the report-mode body: a "Time:" header with the current local time, then one
        /// "Device:ip:" line per device followed by one line per probe, e.g.
        /// "ID:1,\tName:room,\tTemp:25.00C\tMaxTemp:...".
        /// </summary>
        public string sendMessageToEmail()
        {
            //构造邮件正文信息
            string messages = string.Format("Time:" + DateTime.Now + "\n");
            // Reads ArryModel.devicelist directly; with no devices the result is just the time
            // header line.
            for (int i = 0; i < ArryModel.devicelist.Count; i++)
            {
                DeviceModel device = ArryModel.devicelist[i];

                //构造邮件正文信息
                messages = messages + "Device:" + device.Ip + ": " + "\n";
                // A device whose probe list is null contributes only its "Device:" line.
                if (device.Tantoulist != null)
                {
                    for (int j = 0; j < device.Tantoulist.Count; j++)
                    {
                        TantouModel tantou = device.Tantoulist[j];

                        string temp = "";
                        string maxtemp = "";
                        string mintemp = "";
                        string avgtemp = "";
                        // Readings outside -50 to 120 are shown as "error" in all four temperature
                        // columns, including max, min and average, even if those are in range.
                        if (tantou.Tem >= -50 && tantou.Tem <= 120)
                        {
                            // Settings.Default.Units false selects Fahrenheit via 32 + C × 1.8,
                            // e.g. 25 becomes "77.00F" and -50 becomes "-58.00F"; true keeps
                            // Celsius with a "C" suffix.
                            if (!Settings.Default.Units)
                            {
                                temp = (32 + tantou.Tem * 1.8).ToString("F2") + "F";
                                maxtemp = (32 + tantou.Maxtem * 1.8).ToString("F2") + "F";
                                mintemp = (32 + tantou.Mintem * 1.8).ToString("F2") + "F";
                                avgtemp = (32 + tantou.Avgtem * 1.8).ToString("F2") + "F";

                            }
                            else
                            {
                                temp = (tantou.Tem).ToString("F2") + "C";
                                maxtemp = (tantou.Maxtem).ToString("F2") + "C";
                                mintemp = (tantou.Mintem).ToString("F2") + "C";
                                avgtemp = (tantou.Avgtem).ToString("F2") + "C";

                            }
                        }
                        else
                        {
                            temp = "error";
                            maxtemp = "error";
                            mintemp = "error";
                            avgtemp = "error";
                        }

                        // Humidity columns are added only for probes of type "SH10" that have a
                        // Hum value; every other probe, and an SH10 without a humidity reading,
                        // gets the temperature-only line.
                        if (tantou.TantouType != "SH10" || tantou.Hum == null)
                        {
                            messages = messages + "ID:" + tantou.TantouId + ",\tName:" + tantou.Tantouname + ",\tTemp:" + temp + "\tMaxTemp:" + maxtemp + ",\tMinTemp:" + mintemp + ",\tAvgTemp:" + avgtemp + "\n";
                        }
                        else
                        {
                            // Reached only with Hum set, since the test above sends any probe with
                            // null Hum to the first branch, so Hum.Value is read here with a value
                            // present.
                            if (tantou.Hum != null)
                            {
                                messages = messages + "ID:" + tantou.TantouId + ",\tName:" + tantou.Tantouname + ",\tTemp:" + temp + "\tMaxTemp:" + maxtemp + ",\tMinTemp:" + mintemp + ",\tAvgTemp:" + avgtemp + ",\tHum:" + tantou.Hum.Value.ToString("F2") + ",\tMaxHum:" + tantou.Maxhum.ToString("F2") + ",\tMinHum" + tantou.Minhum.ToString("F2") + ",\tAvgHum:" + tantou.Avghum.ToString("F2") + "\n";
                            }

                        }
                    }
                }
            }
            // The string grows by concatenation per probe, so its length rises with the total
            // probe count across all devices.
            return messages;
        }


        //报警专用
        public void SendbaojinMail(string ip, Dictionary<string, List<TantouModel>> dics)
        {
            // Alarm-mode sender: the body is GetAltermMsg over the probes grouped by IP, and the
            // send is synchronous. timerAlarmEmail_Tick calls it through mysendmail.BeginInvoke,
            // so it runs on a thread-pool thread and the UI stays responsive while Send blocks.
            MailMessage mailmsg = new MailMessage();
            // 发件人，收件人，主题，内容               
            string sendMail = tbx_sendEMailName.Text.Trim() + "@" + textBox5.Text.Trim();
            string passmail = tbx_sendEMailPassword.Text.Trim();
            string recviceMail = tbx_receviceEmailName.Text.Trim();
            string recviceMail2 = tbx_receviceEmailName2.Text.Trim();
            //主题
            string tiltle = "1W340" + ": " + tBx_sendName.Text;
            //发件人
            MailAddress sendAddress = new MailAddress(sendMail, tiltle, System.Text.Encoding.Default);
            //收件人  
            if (recviceMail != "" && recviceMail2 != "")
            {
                string invitor = recviceMail + "," + recviceMail2;
                mailmsg.To.Add(invitor);
            }
            else if (recviceMail != "")
            {
                mailmsg.To.Add(recviceMail);
            }
            else if (recviceMail2 != "")
            {
                mailmsg.To.Add(recviceMail2);
            }
            mailmsg.From = sendAddress;
            mailmsg.Subject = tiltle;
            // Each probe in dics yields its own block with a timestamp, so one alarm mail can list
            // several devices and probes.
            mailmsg.Body = GetAltermMsg(dics);

            //第一个参数发送smtp服务器，根据发送邮箱的不同，配置不同的主机地址
            SmtpClient client = new SmtpClient();
            client.Host = textBox4.Text.Trim();
            //如果是Gmail的smtp服务器，使用587端口>,不然不能通过验证
            if (client.Host == "smtp.gmail.com")
            {
                client.Port = 587;
                client.EnableSsl = true;
            }
            else if (client.Host == "mail.probevendor.example")
            {
  
            }
            else
            {
                client.EnableSsl = false;
            }

            try
            {
                client.Credentials = new NetworkCredential(sendMail, passmail);
                //邮件在网络中传输方式设置：以网络方式传输
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Send blocks this worker until the server accepts or rejects the message; only a
                // return without exception reaches the success count.
                client.Send(mailmsg);
                Interlocked.Increment(ref sentCount);
            }
            //发送邮件最好使用try catch
            catch (SmtpException)
            {
                // Server rejections and protocol errors land here and raise failedCount.
                Interlocked.Increment(ref failedCount);
            }
            catch (Exception)
            {
                // Any other exception thrown inside the try, such as InvalidOperationException
                // when no recipient was added, is counted as a failure as well.
                Interlocked.Increment(ref failedCount);
            }
            finally
            {
                // Client and message are disposed after every attempt, whether it succeeded or
                // threw.
                client.Dispose();
                mailmsg.Dispose();
                changeUIValue ct = changeText;
                // Control.Invoke runs changeText on the UI thread and makes this worker wait for
                // it; the counters are read after the increment, so the label includes this
                // attempt.
                this.Invoke(ct, lb_allmail, sentCount, failedCount);
            }
        }

        /// <summary>
        /// Has the AsyncCompletedEventHandler signature, so it can be attached to
        /// SmtpClient.SendCompleted. It casts UserState to string, which is null for the SendAsync
        /// call above because that call passes null as its token.
        /// </summary>
        public void SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            string msgText = (string)e.UserState;
            if (e.Cancelled == true)
            {
                String.Concat(msgText, " Send canceled.");
            }
            if (e.Error != null)
            {
                String.Concat(msgText, " ", e.Error.ToString(), " ");
            }
        }

        /// <summary>
        /// Joins one GetMsg block per probe, with devices in dictionary enumeration order; an empty
        /// dictionary gives an empty body.
        /// </summary>
        public string GetAltermMsg(Dictionary<string, List<TantouModel>> probelist)
        {
            string msg = "";
            foreach (string key in probelist.Keys)
            {
                List<TantouModel> tantoulist = probelist[key];
                foreach (TantouModel tantou in tantoulist)
                {
                    // The dictionary key, a device IP, becomes the "Device:" value of every block
                    // for that device.
                    msg += GetMsg(key, tantou);
                }
            }
            return msg;
        }

        /// <summary>
        /// Formats one probe for an alarm mail with the same range check and unit conversion as
        /// sendMessageToEmail, plus a ",\tTime:" stamp taken when the block is built.
        /// </summary>
        public string GetMsg(string address, TantouModel tantou)
        {
            string temp = "";
            string maxtemp = "";
            string mintemp = "";
            string avgtemp = "";
            // Out-of-range readings become "error" in all four temperature fields, as in the
            // report body.
            if (tantou.Tem >= -50 && tantou.Tem <= 120)
            {
                // Units false converts to Fahrenheit, e.g. Tem 30 gives "86.00F"; true keeps
                // Celsius.
                if (!Settings.Default.Units)
                {
                    temp = (32 + tantou.Tem * 1.8).ToString("F2") + "F";
                    maxtemp = (32 + tantou.Maxtem * 1.8).ToString("F2") + "F";
                    mintemp = (32 + tantou.Mintem * 1.8).ToString("F2") + "F";
                    avgtemp = (32 + tantou.Avgtem * 1.8).ToString("F2") + "F";
                }
                else
                {
                    temp = (tantou.Tem).ToString("F2") + "C";
                    maxtemp = (tantou.Maxtem).ToString("F2") + "C";
                    mintemp = (tantou.Mintem).ToString("F2") + "C";
                    avgtemp = (tantou.Avgtem).ToString("F2") + "C";
                }
            }
            else
            {
                temp = "error";
                maxtemp = "error";
                mintemp = "error";
                avgtemp = "error";
            }
            string messages = "";
            // The tbx_say heading is repeated in each probe's block, so an alarm mail about three
            // probes shows it three times.
            if (tbx_say.Text != "")
            {
                // Humidity fields appear only for type "SH10" with a Hum value; all other probes
                // get temperature fields only.
                if (tantou.TantouType != "SH10" || tantou.Hum == null)
                {
                    messages = tbx_say.Text + ":" + "\n" + "Device:" + address + "\n" + "ID:" + tantou.TantouId + ",\tName:" +
                        tantou.Tantouname + ",\tTemp:" + temp + ",\tMaxTemp:" + maxtemp + ",\tMinTemp:" + mintemp + ",\tAvgTemp:" + avgtemp + ",\tTime:" + DateTime.Now + "\n";
                }
                else
                {
                    messages = tbx_say.Text + ":" + "\n" + "Device:" + address + "\n" + "ID:" + tantou.TantouId + ",\tName:" + tantou.Tantouname + ",\tTemp:" +
                        temp + ",\tMaxTemp:" + maxtemp + ",\tMinTemp:" + mintemp + ",\tAvgTemp:" + avgtemp + ",\tHum:" + tantou.Hum.Value.ToString("F2") + ",\tMaxHum:" + tantou.Maxhum.ToString("F2") + ",\tMinHum:" + tantou.Minhum.ToString("F2") + ",\tAvgHum:" + tantou.Avghum.ToString("F2") + ",\tTime:" + DateTime.Now + "\n";
                }
            }
            else
            {
                if (tantou.TantouType != "SH10" || tantou.Hum == null)
                {
                    messages = "Device:" + address + "\n" + "ID:" + tantou.TantouId + ",\tName:" +
                        tantou.Tantouname + ",\tTemp:" + temp + ",\tMaxTemp:" + maxtemp + ",\tMinTemp:" + mintemp + ",\tAvgTemp:" + avgtemp +
                        ",\tTime:" + DateTime.Now + "\n";
                }
                else
                {
                    messages = "Device:" + address + "\n" + "ID:" + tantou.TantouId + ",\tName:" + tantou.Tantouname + ",\tTemp:" + temp + ",\tMaxTemp:" + maxtemp + ",\tMinTemp:" + mintemp + ",\tAvgTemp:" + avgtemp + ",\tHum:" + tantou.Hum.Value.ToString("F2") + ",\tMaxHum:" + tantou.Maxhum.ToString("F2") + ",\tMinHum:" + tantou.Minhum.ToString("F2") + ",\tAvgHum:" +
                        tantou.Avghum.ToString("F2") + ",\tTime:" + DateTime.Now + "\n";
                }

            }
            return messages;
        }

        /// <summary>
        /// Report-mode sender run on the byemail thread started by timer1by1Email_Tick; it builds
        /// the full device report, sends it synchronously and updates the counters and lb_allmail
        /// like the alarm sender.
        /// </summary>
        public void SendMail()
        {
            MailMessage mailmsg = new MailMessage();
            // 发件人，收件人，主题，内容               
            string sendMail = tbx_sendEMailName.Text.Trim() + "@" + textBox5.Text.Trim();
            string passmail = tbx_sendEMailPassword.Text.Trim();
            string recviceMail = tbx_receviceEmailName.Text.Trim();
            string recviceMail2 = tbx_receviceEmailName2.Text.Trim();
            //主题
            string tiltle = "1W340" + ": " + tBx_sendName.Text;
            //发件人
            MailAddress sendAddress = new MailAddress(sendMail, tiltle, System.Text.Encoding.Default);
            //收件人  
            if (recviceMail != "" && recviceMail2 != "")
            {
                string invitor = recviceMail + "," + recviceMail2;
                mailmsg.To.Add(invitor);
            }
            else if (recviceMail != "")
            {
                mailmsg.To.Add(recviceMail);
            }
            else if (recviceMail2 != "")
            {
                mailmsg.To.Add(recviceMail2);
            }
            // Sender, subject and recipient logic are the same as in both SendbaojinMail methods;
            // only the body source differs.
            mailmsg.From = sendAddress;

            mailmsg.Subject = tiltle;
            // A non-empty tbx_say becomes a first line ending in ":" before the report, e.g.
            // "Lab:\nTime:...".
            if (tbx_say.Text != "")
            {
                mailmsg.Body = tbx_say.Text + ":" + "\n" + sendMessageToEmail();
            }
            else
            {
                mailmsg.Body = sendMessageToEmail();
            }


            //第一个参数发送smtp服务器，根据发送邮箱的不同，配置不同的主机地址
            SmtpClient client = new SmtpClient(textBox4.Text);
            //如果是Gmail的smtp服务器，使用587端口>,不然不能通过验证
            if (client.Host == "smtp.gmail.com")
            {
                // Here the host is textBox4's text as typed, without Trim, so a host with trailing
                // spaces matches neither named host and falls to the no-SSL branch.
                client.Port = 587;
                client.EnableSsl = true;
            }
            else if (client.Host == "mail.probevendor.example")
            {
 
            }
            else
            {
                // Every host other than the two named ones sends without SSL.
                client.EnableSsl = false;
            }

            try
            {
                client.Credentials = new NetworkCredential(sendMail, passmail);
                //邮件在网络中传输方式设置：以网络方式传输
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // Blocks this background thread until the server answers; meanwhile byemail is not
                // Stopped, so further timer ticks skip starting a second send.
                client.Send(mailmsg);
                // Counted with Interlocked because the UI thread may read the counters through
                // changeText at the same time.
                Interlocked.Increment(ref sentCount);
            }
            //发送邮件最好使用try catch
            catch (SmtpException)
            {
                Interlocked.Increment(ref failedCount);
            }
            catch (Exception)
            {
                Interlocked.Increment(ref failedCount);
            }
            finally
            {
                client.Dispose();
                mailmsg.Dispose();
                changeUIValue ct = changeText;
                // Marshals the tally update to the UI thread and waits for it before the thread
                // ends.
                this.Invoke(ct, lb_allmail, sentCount, failedCount);
            }
        }




        /// <summary>
        /// Performs the same checks in the same order as checkemail, but writes each problem to
        /// mainform.tbxmessage and leaves the timers untouched; returns true only when every check
        /// passes.
        /// </summary>
        public bool AlertCheckeEmail()
        {


            // The domain is checked before the host, so when both are empty only the domain
            // message is written.
            if (textBox5.Text == "")
            {
                mainform.tbxmessage.AppendText("Please enter the email sent" + "\n");
                textBox5.Focus();
                textBox5.SelectAll();
                return false;
            }
            // An empty SMTP host stops validation here and selects the field's text.
            if (textBox4.Text == "")
            {
                mainform.tbxmessage.AppendText("Please enter the SMTP" + "\n");
                textBox4.Focus();
                textBox4.SelectAll();
                return false;
            }



            // Sender name and password must be non-blank; the password is tested only for
            // presence, never against the server.
            if (tbx_sendEMailName.Text.Trim() != "" && tbx_sendEMailPassword.Text.Trim() != "" && textBox5.Text != "")
            {
                string mail = tbx_sendEMailName.Text + "@" + textBox5.Text;
                // The whole sender address, name plus "@" plus domain, must satisfy
                // EvleNoHelp.checkemial.
                if (!EvleNoHelp.checkemial(mail))
                {
                    tbx_sendEMailName.Focus();
                    mainform.tbxmessage.AppendText("E-mail is not legitimate" + "\n");
                    return false;
                }

                // At least one of the two recipient fields has to be filled.
                if (tbx_receviceEmailName.Text.Trim() == "" && tbx_receviceEmailName2.Text.Trim() == "")
                {
                        tbx_sendEMailName.Focus();
                    
                        mainform.tbxmessage.AppendText("Please enter the recipient's mailbox" + "\n");
                    
                    
                    return false;
                }

                // Both recipient fields are checked even if the first fails, so one call can write
                // messages for both; an empty field counts as valid.
                bool bl0 = true;
                if (tbx_receviceEmailName.Text.Trim() != "")
                {
                    if (EvleNoHelp.checkemial(tbx_receviceEmailName.Text) && help.validAtSym(tbx_receviceEmailName.Text))
                    {
                        bl0 = true;

                    }
                    else
                    {

                        bl0 = false;
                        tbx_receviceEmailName.Focus();
                        tbx_receviceEmailName.SelectAll();
                        mainform.tbxmessage.AppendText("E-mail 1 format is not correct" + "\n");
                        
                    }
                }
                bool bl1 = true;
                if (tbx_receviceEmailName2.Text.Trim() != "")
                {
                    if (EvleNoHelp.checkemial(tbx_receviceEmailName2.Text) && help.validAtSym(tbx_receviceEmailName2.Text))
                    {
                        bl1 = true;
                    }
                    else
                    {
                        bl1 = false;
                        tbx_receviceEmailName2.Focus();
                        tbx_receviceEmailName2.SelectAll();
                        mainform.tbxmessage.AppendText("E-mail 2 format is not correct" + "\n");
                    }
                }
                // True only when every filled recipient passed both checkemial and validAtSym.
                if (bl0 && bl1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                tbx_sendEMailName.Focus();
                
                    mainform.tbxmessage.AppendText("Please enter the email sent" + "\n");
                
               
                return false;
            }
        }

        /// <summary>
        /// Validates the settings before each timed send; any failure disables all three timers
        /// before reporting. With i equal to 0 later problems are shown in message boxes, otherwise
        /// they are written to mainform.tbxmessage, while the empty domain and host checks always
        /// use message boxes.
        /// </summary>
        public bool checkemail(int i)
        {

            if (textBox5.Text == "")
            {
                // Timers are stopped before the modal box opens, so no further tick arrives while
                // the user reads it; callers still reset the checkboxes and saved flags
                // themselves.
                if (timer1by1Email.Enabled == true)
                {
                    timer1by1Email.Enabled = false;
                }
                if (timerAlarmEmail.Enabled == true)
                {
                    timerAlarmEmail.Enabled = false;
                }
                if (timer_1s.Enabled == true)
                {
                    timer_1s.Enabled = false;
                }
                textBox5.SelectAll();
                // Settings.Default.Language true shows the English text, false the Chinese one;
                // this choice is repeated for every message in this method.
                if (Settings.Default.Language)
                {
                    MessageBox.Show("Please enter the email sent");
                }
                else
                {
                    MessageBox.Show("请输入Emial!");
                }
                return false;
            }
            if (textBox4.Text == "")
            {
                if (timer1by1Email.Enabled == true)
                {
                    timer1by1Email.Enabled = false;
                }
                if (timerAlarmEmail.Enabled == true)
                {
                    timerAlarmEmail.Enabled = false;
                }
                if (timer_1s.Enabled == true)
                {
                    timer_1s.Enabled = false;
                }
                textBox4.SelectAll();
                if (Settings.Default.Language)
                {
                    MessageBox.Show("Please enter the SMTP!");
                }
                else
                {
                    MessageBox.Show("请输入Emial的SMTP!");
                }
                return false;
            }



            // Name and password must both be non-blank; otherwise the final else stops the timers
            // and asks for the sender address.
            if (tbx_sendEMailName.Text.Trim() != "" && tbx_sendEMailPassword.Text.Trim() != "" && textBox5.Text != "")
            {
                string mail = tbx_sendEMailName.Text + "@" + textBox5.Text;
                         
                // The combined sender address must pass EvleNoHelp.checkemial before recipients
                // are looked at.
                if (!EvleNoHelp.checkemial(mail))
                {
                    if (timer1by1Email.Enabled == true)
                    {
                        timer1by1Email.Enabled = false;
                    }
                    if (timerAlarmEmail.Enabled == true)
                    {
                        timerAlarmEmail.Enabled = false;
                    }
                    if (timer_1s.Enabled == true)
                    {
                        timer_1s.Enabled = false;
                    }
                    tbx_sendEMailName.Focus();
                    if (Settings.Default.Language)
                    {
                        MessageBox.Show("E-mail is not legitimate");
                    }
                    else
                    {
                        MessageBox.Show("输入的Emial不合法!");
                    }
                    return false;
                }


                // With both recipient fields empty nothing could be addressed, so the check fails
                // before any format test.
                if (tbx_receviceEmailName.Text.Trim() == "" && tbx_receviceEmailName2.Text.Trim() == "")
                {
                    if (timer1by1Email.Enabled == true)
                    {
                        timer1by1Email.Enabled = false;
                    }
                    if (timerAlarmEmail.Enabled == true)
                    {
                        timerAlarmEmail.Enabled = false;
                    }
                    if (timer_1s.Enabled == true)
                    {
                        timer_1s.Enabled = false;
                    }
                    if (i == 0)
                    {
                        if (Settings.Default.Language)
                    {
                        // Application.DoEvents handles pending window messages before the modal
                        // box takes over the thread.
                        Application.DoEvents();
                        MessageBox.Show("Please enter the recipient's mailbox");
                    }
                    else
                    {
                        Application.DoEvents();
                        MessageBox.Show("请输入接收邮箱");
                    }
                    }
                    else
                    {
                        mainform.tbxmessage.AppendText("Please enter the recipient's mailbox");
                    
                    }
                    return false;
                }

                // Each filled recipient must pass both EvleNoHelp.checkemial and help.validAtSym;
                // an empty field is treated as valid.
                bool bl0 = true;
                if (tbx_receviceEmailName.Text.Trim() != "")
                {
                    if (EvleNoHelp.checkemial(tbx_receviceEmailName.Text) && help.validAtSym(tbx_receviceEmailName.Text))
                    {
                        bl0 = true;

                    }
                    else
                    {

                        bl0 = false;
                        tbx_receviceEmailName.Focus();
                        tbx_receviceEmailName.SelectAll();
                        if (timer1by1Email.Enabled == true)
                        {
                            timer1by1Email.Enabled = false;
                        }
                        if (timerAlarmEmail.Enabled == true)
                        {
                            timerAlarmEmail.Enabled = false;
                        }
                        if (timer_1s.Enabled == true)
                        {
                            timer_1s.Enabled = false;
                        }
                        // The caller's i picks message box or log line, as with every later
                        // failure here.
                        if (i == 0)
                        {
                            if (Settings.Default.Language)
                            {
                                Application.DoEvents();
                                MessageBox.Show("E-mail 1 format is not correct");
                            }
                            else
                            {
                                Application.DoEvents();
                                MessageBox.Show("邮箱1格式不正确");
                            }
                        }
                        else
                        {
                            mainform.tbxmessage.AppendText("E-mail 1 format is not correct");
                        }
                    }
                }
                // The second recipient is checked even after the first failed, so both can be
                // reported in one call.
                bool bl1 = true;
                if (tbx_receviceEmailName2.Text.Trim() != "")
                {
                    if (EvleNoHelp.checkemial(tbx_receviceEmailName2.Text) && help.validAtSym(tbx_receviceEmailName2.Text))
                    {
                        bl1 = true;

                    }
                    else
                    {
                        bl1 = false;
                        tbx_receviceEmailName2.Focus();
                        tbx_receviceEmailName2.SelectAll();
                        if (timer1by1Email.Enabled == true)
                        {
                            timer1by1Email.Enabled = false;
                        }
                        if (timerAlarmEmail.Enabled == true)
                        {
                            timerAlarmEmail.Enabled = false;
                        }
                        if (timer_1s.Enabled == true)
                        {
                            timer_1s.Enabled = false;
                        }
                        if (i == 0)
                        {
                            if (Settings.Default.Language)
                            {
                                MessageBox.Show("E-mail 2 format is not correct");
                            }
                            else
                            {
                                MessageBox.Show("邮箱2格式不正确");
                            }
                        }
                        else
                        {
                            mainform.tbxmessage.AppendText("E-mail 2 format is not correct");
                        }

                    }
                }
                // Returns true only if neither filled recipient failed; timers stay stopped after
                // any failure.
                if (bl0 && bl1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                
                tbx_sendEMailName.Focus();
                if (timer1by1Email.Enabled == true)
                {
                    timer1by1Email.Enabled = false;
                }
                if (timerAlarmEmail.Enabled == true)
                {
                    timerAlarmEmail.Enabled = false;
                }
                if (timer_1s.Enabled == true)
                {
                    timer_1s.Enabled = false;
                }

                // Reached when name, password or domain is blank; a blank password gives the same
                // sender-address message as a blank name.
                if (i == 0)
                {
                    if (Settings.Default.Language)
                    {
                        Application.DoEvents();
                        MessageBox.Show("Please enter the email sent");
                    }
                    else
                    {
                        Application.DoEvents();
                        MessageBox.Show("请输入发送的Email");
                    }
                }
                else
                {
                    mainform.tbxmessage.AppendText("Please enter the email sent");
                }
                return false;
            }

        }

        /// <summary>
        /// Saves every field, the mode flags and the interval state to Settings and writes them at
        /// once with Save.
        /// </summary>
        private void btn_applyemail_Click(object sender, EventArgs e)
        {
            Settings.Default.fromemail = tbx_sendEMailName.Text.Trim();
            // The stored password is the result of MSN.ProtectPassword; Email_Load turns it back
            // with MSN.UnprotectPassword, so both sides must keep using that pair.
            Settings.Default.fromemailpassword = MSN.ProtectPassword(tbx_sendEMailPassword.Text.Trim());
            Settings.Default.toemail2 = tbx_receviceEmailName2.Text.Trim();
            Settings.Default.toemail = tbx_receviceEmailName.Text.Trim();
            Settings.Default.mailpop3smtp = textBox5.Text.Trim();
            Settings.Default.receiverName = tbx_recvName.Text.Trim();
            Settings.Default.receiverName2 = tbx_recvName2.Text.Trim();
            Settings.Default.sendName = tBx_sendName.Text.Trim();

            Settings.Default.popsmtp = textBox4.Text.Trim();
            Settings.Default.Email_1by1Flag = this.checkBox_1by1.Checked;
            Settings.Default.Email_AlarmFlag = this.checkBox_AlarmSend.Checked;
            Settings.Default.Email_enableFlag = checkBox_Emailenable.Checked;
            // The slider value and the three derived texts are all saved, because Email_Load takes
            // the timer intervals from txthaomiao rather than decoding the slider again.
            Settings.Default.Email_hScrollBar = this.hScrollBar_EmailInterval.Value;
            // Interval in milliseconds as text, e.g. "900000" for fifteen minutes; Email_Load
            // parses it with Convert.ToInt32.
            Settings.Default.txthaomiao = this.label_timer1by1emailInterval.Text;
            Settings.Default.txttime = this.tbx_TimeInterval.Text;
            Settings.Default.txttimeunit = this.textBox_S_M_H.Text;
            Settings.Default.Save();
            // Once a non-empty host is saved, clicking textBox4 no longer clears it.
            if (Settings.Default.popsmtp != null && Settings.Default.popsmtp != "")
            {
                smtpIsPlaceholder = false;
            }
            if (Settings.Default.Language)
            {
                MessageBox.Show("Saved successfully!");
            }
            else
            {
                MessageBox.Show("保存成功！");
            }
        }

        /// <summary>
        /// Indices 0 to 4 load a fixed host and domain pair into textBox4 and textBox5; any other
        /// index, such as -1 when no item is selected, leaves both fields as they are.
        /// </summary>
        private void comboBox_emailType_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.comboBox_emailType.SelectedIndex)
            {
                case 0:
                    // The first two presets share one host and differ only in the domain placed
                    // after "@".
                    textBox4.Text = "smtp.live.com";
                    textBox5.Text = "live.cn";
                    break;
                case 1:
                    textBox4.Text = "smtp.live.com";
                    textBox5.Text = "msn.com";
                    break;
                case 2:
                    // This preset's host is the one that makes the send methods use port 587 with
                    // SSL.
                    textBox4.Text = "smtp.gmail.com";
                    textBox5.Text = "gmail.com";
                    break;
                case 3:
                    textBox4.Text = "mail.probevendor.example";
                    textBox5.Text = "probevendor.example";
                    break;
                case 4:
                    textBox4.Text = "smtp.163.com";
                    textBox5.Text = "163.com";
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Decodes the slider into the display texts, label_Remain and both timer intervals, so the
        /// report and alarm timers always get the same interval from here.
        /// </summary>
        private void hScrollBar2EmailTimerInterval()
        {
            // Seconds range: the value is the amount, e.g. 45 gives "45", "seconds" and an
            // Interval of 45000 ms.
            if (this.hScrollBar_EmailInterval.Value <= 60)
            {
                this.tbx_TimeInterval.Text = Convert.ToString(this.hScrollBar_EmailInterval.Value);
                this.textBox_S_M_H.Text = "seconds";
                timer1by1Email.Interval = hScrollBar_EmailInterval.Value * 1000;
                timerAlarmEmail.Interval = hScrollBar_EmailInterval.Value * 1000;
                this.label_timer1by1emailInterval.Text = Convert.ToString(this.timer1by1Email.Interval);
                label_Remain.Text = tbx_TimeInterval.Text;
            }
            // Minutes range: value minus 60 is the amount, e.g. 75 gives 15 minutes, label_Remain
            // 900 and an Interval of 900000 ms.
            if (this.hScrollBar_EmailInterval.Value > 60 && this.hScrollBar_EmailInterval.Value <= 120)
            {
                this.tbx_TimeInterval.Text = Convert.ToString(this.hScrollBar_EmailInterval.Value - 60);
                this.textBox_S_M_H.Text = "minuts";
                label_Remain.Text = (Convert.ToInt32(tbx_TimeInterval.Text) * 60).ToString();
                this.label_timer1by1emailInterval.Text = (Convert.ToInt32(label_Remain.Text) * 1000).ToString();
                timer1by1Email.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);
                timerAlarmEmail.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);
            }
            // Hours range: value minus 120 is the amount, e.g. 130 gives 10 hours, 36000 seconds
            // and 36,000,000 ms.
            if (this.hScrollBar_EmailInterval.Value > 120 && this.hScrollBar_EmailInterval.Value <= 144)
            {
                this.tbx_TimeInterval.Text = Convert.ToString(this.hScrollBar_EmailInterval.Value - 120);
                this.textBox_S_M_H.Text = "hours";
                label_Remain.Text = (Convert.ToInt32(tbx_TimeInterval.Text) * 3600).ToString();
                this.label_timer1by1emailInterval.Text = (Convert.ToInt32(label_Remain.Text) * 1000).ToString();
                timer1by1Email.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);
                timerAlarmEmail.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);
            }
            // Days range: value minus 144 is the amount; the top value 168 gives 24 days,
            // 2,073,600 seconds and 2,073,600,000 ms, still below Int32.MaxValue of 2,147,483,647.
            if (this.hScrollBar_EmailInterval.Value > 144 && this.hScrollBar_EmailInterval.Value <= 168)
            {
                this.tbx_TimeInterval.Text = Convert.ToString(this.hScrollBar_EmailInterval.Value - 144);
                this.textBox_S_M_H.Text = "day";
                label_Remain.Text = (Convert.ToInt32(tbx_TimeInterval.Text) * 86400).ToString();
                this.label_timer1by1emailInterval.Text = (Convert.ToInt32(label_Remain.Text) * 1000).ToString();
                timer1by1Email.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);
                timerAlarmEmail.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);
            }
            // Values above 168 match no branch and leave the intervals unchanged, but this line
            // still resets the bar's Maximum from the report timer's current interval.
            progressBar_emailRemain.Maximum = timer1by1Email.Interval / 1000;
        }


        /// <summary>
        /// CheckedChanged also fires when code sets Checked to a new value, including in
        /// Email_Load, which is where saved modes get their timers started.
        /// </summary>
        private void checkBox_Emailenable_CheckedChanged(object sender, EventArgs e)
        {
            // Enabling shows the mode box and starts whichever mode checkbox is already ticked.
            if (checkBox_Emailenable.Checked)
            {
                groupBox1.Enabled = true;
                Settings.Default.Email_enableFlag = true;
                if (checkBox_1by1.Checked)
                {
                    timer_1s.Enabled = true;
                    timer1by1Email.Enabled = true;
                    progressBar_emailRemain.Maximum = timer1by1Email.Interval / 1000;
                    // The countdown starts full, so the first visible value is the whole interval
                    // in seconds.
                    progressBar_emailRemain.Value = progressBar_emailRemain.Maximum;
                }
                if (checkBox_AlarmSend.Checked)
                {
                    // If both mode boxes were checked, this branch runs second and its Maximum is
                    // the one that remains.
                    progressBar_emailRemain.Maximum = timerAlarmEmail.Interval / 1000;
                    progressBar_emailRemain.Value = progressBar_emailRemain.Maximum;
                    label_Remain.Text = progressBar_emailRemain.Value.ToString();
                    timer_1s.Enabled = true;
                    timerAlarmEmail.Enabled = true;
                }
            }
            else
            {
                // Disabling stops all three timers without clearing the mode checkboxes, so
                // ticking the box again restarts the same mode.
                groupBox1.Enabled = false;
                Settings.Default.Email_enableFlag = false;
                timer_1s.Enabled = false;
                timer1by1Email.Enabled = false;
                timerAlarmEmail.Enabled = false;
                progressBar_emailRemain.Value = 0;
                // label_Remain shows the full interval in seconds, e.g. "900000" gives 900.
                label_Remain.Text = (Convert.ToInt32(label_timer1by1emailInterval.Text) / 1000).ToString();
            }
            // The enable flag is saved right away, unlike the other fields, which wait for the
            // apply button.
            Settings.Default.Save();
        }

        /// <summary>
        /// Scroll fires only on user interaction, so setting Value in Email_Load does not rerun the
        /// decoding.
        /// </summary>
        private void hScrollBar_EmailInterval_Scroll(object sender, ScrollEventArgs e)
        {
            hScrollBar2EmailTimerInterval();
        }

        /// <summary>
        /// Wired to Click, so it runs only when the user clicks; code that sets
        /// checkBox_AlarmSend.Checked elsewhere must stop the timers and save the flag itself.
        /// </summary>
        private void checkBox_AlarmSend_Click(object sender, EventArgs e)
        {
            // Shows the full alarm interval in seconds before the branch below decides whether the
            // countdown runs.
            label_Remain.Text = Convert.ToString(timerAlarmEmail.Interval / 1000);
            if (checkBox_AlarmSend.Checked)
            {
                // The slider is locked while a mode runs and unlocked when that mode is switched
                // off.
                hScrollBar_EmailInterval.Enabled = false;
                Settings.Default.Email_AlarmFlag = true;
                progressBar_emailRemain.Maximum = timerAlarmEmail.Interval / 1000;
                progressBar_emailRemain.Value = timerAlarmEmail.Interval / 1000;
                timerAlarmEmail.Enabled = true;
                timer_1s.Enabled = true;
                // Alarm and report modes exclude each other; turning alarm on switches report mode
                // off.
                if (checkBox_1by1.Checked)
                {
                    // Setting Checked here does not raise checkBox_1by1_Click, so that mode's
                    // timer and saved flag are turned off directly.
                    checkBox_1by1.Checked = false;
                    timer1by1Email.Enabled = false;
                    Settings.Default.Email_1by1Flag = false;
                }
            }
            else
            {
                hScrollBar_EmailInterval.Enabled = true;
                timerAlarmEmail.Enabled = false;
                timer_1s.Enabled = false;
                progressBar_emailRemain.Value = 0;
                Settings.Default.Email_AlarmFlag = false;
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// Report-mode counterpart of checkBox_AlarmSend_Click, also wired to Click, with the same
        /// slider lock and mutual exclusion.
        /// </summary>
        private void checkBox_1by1_Click(object sender, EventArgs e)
        {
            // Takes the seconds from the millisecond text in label_timer1by1emailInterval, e.g.
            // "60000" gives "60".
            label_Remain.Text = (Convert.ToInt32(label_timer1by1emailInterval.Text) / 1000).ToString();
            if (checkBox_1by1.Checked)
            {
                hScrollBar_EmailInterval.Enabled = false;
                Settings.Default.Email_1by1Flag = true;
                progressBar_emailRemain.Maximum = timer1by1Email.Interval / 1000;
                progressBar_emailRemain.Value = timer1by1Email.Interval / 1000;
                timer1by1Email.Enabled = true;
                timer_1s.Enabled = true;
                timer_1s.Start();
                // Turning report mode on switches alarm mode off, with its timer and flag handled
                // directly because setting Checked raises no Click.
                if (checkBox_AlarmSend.Checked)
                {
                    checkBox_AlarmSend.Checked = false;
                    timerAlarmEmail.Enabled = false;
                    Settings.Default.Email_AlarmFlag = false;
                }
            }
            else
            {
                hScrollBar_EmailInterval.Enabled = true;
                Settings.Default.Email_1by1Flag = false;
                timer_1s.Enabled = false;
                timer1by1Email.Enabled = false;
                // Emptying the bar leaves it ready for jindu, which wraps 0 back to Maximum once
                // timer_1s runs again.
                progressBar_emailRemain.Value = 0;
            }

            Settings.Default.Save();
        }

        /// <summary>
        /// Runs on the UI thread once per second via jishi; it lowers the bar by one and wraps to
        /// Maximum after 0, e.g. with Maximum 3 the shown values run 2, 1, 0, 3.
        /// </summary>
        public void jindu()
        {

            if (progressBar_emailRemain.Value > 0)
            {
                progressBar_emailRemain.Value = progressBar_emailRemain.Value - 1;
            }
            else
            {
                progressBar_emailRemain.Value = progressBar_emailRemain.Maximum;
            }
            label_Remain.Text = Convert.ToString(progressBar_emailRemain.Value);
            // Also mirrors the report timer's interval into the label, which is then the source
            // for later parsing and saving.
            label_timer1by1emailInterval.Text = Convert.ToString(timer1by1Email.Interval);
        }

        /// <summary>
        /// Runs on the short-lived thread made by timer_1s_Tick and forwards to jindu on the UI
        /// thread.
        /// </summary>
        public void jishi()
        {
            try
            {
                xianshijindu jd = jindu;
                // Invoke waits until jindu finishes; any exception, such as Invoke failing when
                // the form has no window handle, is discarded so the thread ends quietly.
                this.Invoke(jd);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Starts a new background thread every second; IsBackground lets the process exit without
        /// waiting for these threads.
        /// </summary>
        private void timer_1s_Tick(object sender, EventArgs e)
        {
            Thread by = new Thread(jishi);
            by.IsBackground = true;
            by.Start();
        }

        /// <summary>
        /// Restores every saved field and mode; the mode timers start through
        /// checkBox_Emailenable_CheckedChanged when that box's value changes, and their intervals
        /// are assigned a few lines after it.
        /// </summary>
        private void Email_Load(object sender, EventArgs e)
        {
            // With no saved host textBox4 keeps its initial text and is marked as a placeholder,
            // so the first click clears it.
            if (Settings.Default.popsmtp == null || Settings.Default.popsmtp == "")
            {
                smtpIsPlaceholder = true;
            }
            else
            {
                this.textBox4.Text = Settings.Default.popsmtp;
            }
            // The icon file is read from the program's folder; the Icon constructor throws if the
            // file is absent.
            this.Icon = new Icon(Application.StartupPath + "/evleno.ico");
            this.tbx_sendEMailName.Text = Settings.Default.fromemail;
            // Reverses the protection applied in btn_applyemail_Click.
            this.tbx_sendEMailPassword.Text = MSN.UnprotectPassword(Settings.Default.fromemailpassword);
            this.tbx_receviceEmailName2.Text = Settings.Default.toemail2;
            this.tbx_receviceEmailName.Text = Settings.Default.toemail;
            this.textBox5.Text = Settings.Default.mailpop3smtp;
            this.tbx_recvName.Text = Settings.Default.receiverName;
            this.tbx_recvName2.Text = Settings.Default.receiverName2;
            this.tBx_sendName.Text = Settings.Default.sendName;

            // Both mode boxes are set before the enable box, so the CheckedChanged it may raise
            // sees the restored modes.
            this.checkBox_1by1.Checked = Settings.Default.Email_1by1Flag;
            this.checkBox_AlarmSend.Checked = Settings.Default.Email_AlarmFlag;
            this.checkBox_Emailenable.Checked = Settings.Default.Email_enableFlag;

            // Restoring the slider raises no Scroll, so the intervals come from the saved
            // millisecond text instead.
            this.hScrollBar_EmailInterval.Value = Settings.Default.Email_hScrollBar;
            this.label_timer1by1emailInterval.Text = Settings.Default.txthaomiao;
            this.tbx_TimeInterval.Text = Settings.Default.txttime;
            this.textBox_S_M_H.Text = Settings.Default.txttimeunit;
            this.comboBox_emailType.Text = Settings.Default.mailpop3smtp;
            // The saved millisecond text must be an integer string here, since Convert.ToInt32
            // throws on non-numeric text; e.g. "300000" gives label_Remain "300".
            label_Remain.Text = (Convert.ToInt32(label_timer1by1emailInterval.Text) / 1000).ToString();
            // Both timers receive the same saved interval, matching what
            // hScrollBar2EmailTimerInterval would set.
            timer1by1Email.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);
            timerAlarmEmail.Interval = Convert.ToInt32(label_timer1by1emailInterval.Text);

            if (this.checkBox_Emailenable.Checked)
            {
                this.groupBox1.Enabled = true;
            }
            else
            {
                this.groupBox1.Enabled = false;
            }

            // Only timer_1s is started here; timer1by1Email and timerAlarmEmail are enabled
            // through the enable box's CheckedChanged.
            if (this.checkBox_1by1.Checked && this.checkBox_Emailenable.Checked)
            {
                progressBar_emailRemain.Maximum = timer1by1Email.Interval / 1000;
                progressBar_emailRemain.Value = timer1by1Email.Interval / 1000;
                timer_1s.Enabled = true;
                hScrollBar_EmailInterval.Enabled = false;
            }
            // When alarm mode is also checked its values are applied last and set label_Remain and
            // the bar.
            if (this.checkBox_AlarmSend.Checked && this.checkBox_Emailenable.Checked)
            {
                label_Remain.Text = Convert.ToString(timerAlarmEmail.Interval / 1000);
                progressBar_emailRemain.Maximum = timerAlarmEmail.Interval / 1000;
                progressBar_emailRemain.Value = timerAlarmEmail.Interval / 1000;
                timer_1s.Enabled = true;
                hScrollBar_EmailInterval.Enabled = false;
            }
        }

        /// <summary>
        /// Cancels the close and hides the form, so the same instance, its settings and its running
        /// timers stay alive and it can be shown again.
        /// </summary>
        private void Email_FormClosing(object sender, FormClosingEventArgs e)
        {
            mainform.isfouce = false;
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Each report-mode tick validates settings, stops report mode when there are no devices,
        /// and otherwise starts SendMail unless the previous send is still running.
        /// </summary>
        private void timer1by1Email_Tick(object sender, EventArgs e)
        {
            // checkemail(0) shows message boxes on failure and has already stopped all timers
            // before the else branch below runs.
            if (checkemail(0))
            {
                // With an empty device list report mode is switched off entirely, with flag and
                // checkbox reset, rather than skipping one tick.
                if (ArryModel.devicelist.Count == 0)
                {
                    timer1by1Email.Enabled = false;
                    // Setting Checked does not raise checkBox_1by1_Click, so the timers, saved
                    // flag and slider are handled by the lines around it.
                    checkBox_1by1.Checked = false;
                    timer_1s.Enabled = false;
                    Settings.Default.Email_1by1Flag = false;
                    Settings.Default.Save();
                    progressBar_emailRemain.Value = 0;
                    hScrollBar_EmailInterval.Enabled = true;
                    label_Remain.Text = progressBar_emailRemain.Maximum.ToString();
                    if (Settings.Default.Language)
                    {
                        MessageBox.Show("No equipment, check equipment");
                    }
                    else
                    {
                        MessageBox.Show("无设备，请检查设备！");
                    }
                }
                else
                {
                    // A new thread is made only when none exists or the last one has Stopped; a
                    // send still in any other state makes this tick send nothing.
                    if (byemail == null)
                    {
                        byemail = new Thread(SendMail);
                        byemail.IsBackground = true;
                        byemail.Start();
                    }
                    else if (byemail.ThreadState == ThreadState.Stopped)
                    {
                        byemail = new Thread(SendMail);
                        byemail.IsBackground = true;
                        byemail.Start();
                    }

                }
            }
            else
            {
                if (byemail != null)
                {
                    // Ends a report send that may still be running on byemail before report mode
                    // is turned off.
                    byemail.Abort();
                }
                timer1by1Email.Enabled = false;
                checkBox_1by1.Checked = false;
                progressBar_emailRemain.Value = 0;
                hScrollBar_EmailInterval.Enabled = true;
                Settings.Default.Email_1by1Flag = false;
                Settings.Default.Save();
                timer_1s.Enabled = false;
            }
        }

        /// <summary>
        /// Each alarm-mode tick checks settings, then collects every probe that breaks a per-probe
        /// limit (EmailDelimit) or a global limit (EmailAll) into lists keyed by device IP, and
        /// mails them in one message if any were found.
        /// </summary>
        private void timerAlarmEmail_Tick(object sender, EventArgs e)
        {
            // On failure checkemail has already stopped the timers; the else branch at the end
            // resets the checkbox and saved flag.
            if (checkemail(0))
            {
                // Alarm mode needs at least one of EmailAll or EmailDelimit; with neither it
                // switches itself off and tells the user.
                if (!Settings.Default.EmailAll && !Settings.Default.EmailDelimit)
                {
                    timerAlarmEmail.Enabled = false;
                    timer_1s.Enabled = false;
                    progressBar_emailRemain.Value = 0;
                    hScrollBar_EmailInterval.Enabled = true;
                    Settings.Default.Email_AlarmFlag = false;
                    Settings.Default.Save();
                    checkBox_AlarmSend.Checked = false;
                    label_Remain.Text = progressBar_emailRemain.Maximum.ToString();
                    if (Settings.Default.Language)
                    {
                        MessageBox.Show("Alarm settings not enabled!" + "\n" + "You Must enable All Temperature alarm or Custom temperature alarm");
                    }
                    else
                    {
                        MessageBox.Show("您没有启用所有探头报警和自定义报警其中任何一个!请到设置窗体中设置!");
                    }


                }
                else
                {
                    // Puts index back to 0 once it reaches the device count, before this tick
                    // raises it again per device.
                    if (index >= ArryModel.devicelist.Count)
                    {
                        index = 0;
                    }
                    // No devices switches alarm mode off, as report mode does.
                    if (ArryModel.devicelist.Count == 0)
                    {
                        timerAlarmEmail.Enabled = false;
                        checkBox_AlarmSend.Checked = false;
                        timer_1s.Enabled = false;
                        Settings.Default.Email_AlarmFlag = false;
                        Settings.Default.Save();
                        progressBar_emailRemain.Value = 0;
                        hScrollBar_EmailInterval.Enabled = true;
                        label_Remain.Text = progressBar_emailRemain.Maximum.ToString();
                        if (Settings.Default.Language)
                        {
                            MessageBox.Show("No device found" + "\n" + "please check equipment");
                        }
                        else
                        {
                            MessageBox.Show("无设备，请检查设备！");
                        }
                    }
                    else
                    {
                        // Maps device IP to its offending probes; only devices with at least one
                        // such probe get an entry.
                        Dictionary<string, List<TantouModel>> dics = new Dictionary<string, List<TantouModel>>();
                        // Delegate around the alarm SendbaojinMail overload so the send can start
                        // through BeginInvoke.
                        mysendmail mysendmail = new mysendmail(SendbaojinMail);
                        for (int i = 0; i < ArryModel.devicelist.Count; i++)
                        {
                            List<TantouModel> tolist = new List<TantouModel>();
                            DeviceModel device = ArryModel.devicelist[i];
                            // A null probe list ends the loop at once, so such a device adds
                            // nothing.
                            for (int j = 0; device.Tantoulist != null && j < device.Tantoulist.Count; j++)
                            {
                                // Marks that a per-probe rule already matched this probe, so later
                                // rules in this block skip adding it again and the global rules
                                // below are skipped.
                                bool falg = false;
                                TantouModel tantou = device.Tantoulist[j];
                                // Per-probe limits are stored on each probe; a null limit switches
                                // that test off for that probe.
                                if (Settings.Default.EmailDelimit)
                                {
                                    // AlarmValue is the upper temperature limit, tested only when
                                    // the reading is within -50 to 120.
                                    if (tantou.AlarmValue != null && (tantou.Tem >= -50 && tantou.Tem <= 120))
                                    {
                                        if (tantou.Tem > tantou.AlarmValue)
                                        {
                                            // IpDAL.CheckAlarmTemp(device) runs first and the
                                            // limit is tested again after it, so the probe is
                                            // added only if it still exceeds AlarmValue afterward.
                                            IpDAL.CheckAlarmTemp(device);
                                            if (tantou.Tem > tantou.AlarmValue)
                                            {
                                                tolist.Add(tantou);
                                                falg = true;
                                            }
                                        }
                                    }
                                    // DelayValue is the lower temperature limit, e.g. DelayValue 5
                                    // with Tem 3.2 adds the probe.
                                    if (tantou.DelayValue != null && (tantou.Tem >= -50 && tantou.Tem <= 120))
                                    {
                                        if (tantou.Tem < tantou.DelayValue)
                                        {
                                            // A probe already added for the upper limit is not
                                            // added twice; falg is set even when the retest after
                                            // CheckAlarmTemp fails.
                                            if (!falg)
                                            {
                                                IpDAL.CheckAlarmTemp(device);
                                                if (tantou.Tem < tantou.DelayValue)
                                                {
                                                    tolist.Add(tantou);
                                                }
                                            }
                                            falg = true;
                                        }
                                    }
                                    // Humidity limits apply to any probe with a Hum reading,
                                    // whatever its type.
                                    if (tantou.Hum != null)
                                    {
                                        if (tantou.HumiLowerlimit != null)
                                        {
                                            // Below the lower limit, e.g. HumiLowerlimit 30 with
                                            // Hum 25, adds the probe unless a previous rule
                                            // matched.
                                            if (tantou.HumiLowerlimit > tantou.Hum)
                                            {
                                                if (!falg)
                                                {
                                                    IpDAL.CheckAlarmTemp(device);
                                                    if (tantou.HumiLowerlimit > tantou.Hum)
                                                    {
                                                        tolist.Add(tantou);
                                                    }
                                                }
                                                falg = true;
                                            }
                                        }
                                        if (tantou.HumiUpperlimit != null)
                                        {
                                            // Above the upper limit adds the probe after
                                            // CheckAlarmTemp without testing the reading again.
                                            if (tantou.HumiUpperlimit < tantou.Hum)
                                            {
                                                if (!falg)
                                                {
                                                    IpDAL.CheckAlarmTemp(device);
                                                    tolist.Add(tantou);
                                                }
                                                falg = true;
                                            }
                                        }
                                    }
                                }
                                // Global limits from Settings apply only to probes no per-probe
                                // rule flagged, and only when EmailAll is on.
                                if (!falg && Settings.Default.EmailAll)
                                {
                                    // When all four global limits are empty, alarm mode is
                                    // switched off and the tick returns at once, so probes already
                                    // collected in dics are not mailed.
                                    if (Settings.Default.TemAlerting == "" || Settings.Default.TemAlerting == null)
                                    {
                                        if (Settings.Default.Emaildelaying == "" || Settings.Default.Emaildelaying == null)
                                        {
                                            if (Settings.Default.HumiLower == "" || Settings.Default.HumiLower == null)
                                            {
                                                if (Settings.Default.HumiUpper == "" || Settings.Default.HumiUpper == null)
                                                {
                                                    timerAlarmEmail.Enabled = false;
                                                    timer_1s.Enabled = false;
                                                    progressBar_emailRemain.Value = 0;
                                                    hScrollBar_EmailInterval.Enabled = true;
                                                    Settings.Default.Email_AlarmFlag = false;
                                                    Settings.Default.Save();
                                                    checkBox_AlarmSend.Checked = false;
                                                    label_Remain.Text = progressBar_emailRemain.Maximum.ToString();
                                                    if (Settings.Default.Language)
                                                    {
                                                        MessageBox.Show("Email all the probes you enable an alarm," + "\n" + " but did not set the alarm value");
                                                    }
                                                    else
                                                    {
                                                        MessageBox.Show("您启用了所有探头Email报警,\n但没有设置报警值");
                                                    }

                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    // Plays the same role for the global rules as falg does for
                                    // the per-probe ones: one addition per probe at most.
                                    bool falg1 = false;
                                    if (tantou.Tem >= -50 && tantou.Tem <= 120)
                                    {
                                        if (Settings.Default.TemAlerting != "" && Settings.Default.TemAlerting != null)
                                        {
                                            if (tantou.Tem > Convert.ToDouble(Settings.Default.TemAlerting))
                                            {
                                                IpDAL.CheckAlarmTemp(device);
                                                if (tantou.Tem > Convert.ToDouble(Settings.Default.TemAlerting))
                                                {
                                                    tolist.Add(tantou);
                                                }
                                                // Set whenever the first test passed, even if the
                                                // retest after CheckAlarmTemp removed the reason.
                                                falg1 = true;
                                            }
                                        }
                                        if (Settings.Default.Emaildelaying != "" && Settings.Default.Emaildelaying != null)
                                        {
                                            if (tantou.Tem < Convert.ToDouble(Settings.Default.Emaildelaying))
                                            {
                                                if (!falg1)
                                                {
                                                    IpDAL.CheckAlarmTemp(device);
                                                    if (tantou.Tem < Convert.ToDouble(Settings.Default.Emaildelaying))
                                                    {
                                                        tolist.Add(tantou);
                                                    }
                                                }
                                                falg1 = true;
                                            }
                                        }
                                    }
                                    // Global humidity limits are tested even when the temperature
                                    // is out of range, since this block is outside the range
                                    // check.
                                    if (tantou.Hum != null)
                                    {
                                        if (Settings.Default.HumiLower != "" && Settings.Default.HumiLower != null)
                                        {
                                            if (tantou.Hum < Convert.ToDouble(Settings.Default.HumiLower))
                                            {
                                                if (!falg1)
                                                {
                                                    IpDAL.CheckAlarmTemp(device);
                                                    if (tantou.Hum < Convert.ToDouble(Settings.Default.HumiLower))
                                                    {
                                                        tolist.Add(tantou);
                                                    }
                                                }
                                                falg1 = true;
                                            }
                                        }
                                        if (Settings.Default.HumiUpper != "" && Settings.Default.HumiUpper != null)
                                        {
                                            if (tantou.Hum > Convert.ToDouble(Settings.Default.HumiUpper))
                                            {
                                                if (!falg1)
                                                {
                                                    IpDAL.CheckAlarmTemp(device);
                                                    if (tantou.Hum > Convert.ToDouble(Settings.Default.HumiUpper))
                                                    {
                                                        tolist.Add(tantou);
                                                    }
                                                }
                                                falg1 = true;
                                            }
                                        }
                                    }
                                }
                            }
                            // Counts every scanned device, including those without alarms.
                            index++;
                            if (tolist.Count > 0)
                            {
                                // Dictionary.Add throws ArgumentException if two devices report
                                // the same Ip, since each IP can be a key only once.
                                dics.Add(device.Ip, tolist);
                            }
                        }
                        if (dics.Count > 0)
                        {
                            // BeginInvoke runs SendbaojinMail on a thread-pool thread with an
                            // empty ip argument; this tick returns without waiting for the send.
                            mysendmail.BeginInvoke("", dics, null, null);
                        }

                    }
                }

            }
            else
            {
                // Validation failed: checkemail stopped the timers, and this branch resets the
                // display, saved flag and checkbox.
                timerAlarmEmail.Enabled = false;
                timer_1s.Enabled = false;
                progressBar_emailRemain.Value = 0;
                hScrollBar_EmailInterval.Enabled = true;
                Settings.Default.Email_AlarmFlag = false;
                Settings.Default.Save();
                // Setting Checked does not raise checkBox_AlarmSend_Click, which is why the timers
                // and flag were handled just above.
                checkBox_AlarmSend.Checked = false;
            }
        }

        /// <summary>
        /// Clears the default host on click so the user can type a new one; a saved or typed host
        /// is left alone.
        /// </summary>
        private void textBox4_Click(object sender, EventArgs e)
        {
            if (smtpIsPlaceholder)
            {
                // A TextBox reads back an empty string after Text is set to null.
                textBox4.Text = null;
            }
        }

        private void textBox4_Move(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Leaving textBox4 empty refills it with a default host and marks it as a placeholder, so
        /// checkemail's empty-host test passes afterward; any typed value clears the placeholder
        /// flag.
        /// </summary>
        private void textBox4_Leave(object sender, EventArgs e)
        {
            if (textBox4.Text == "" || textBox4.Text == null)
            {
                textBox4.Text = "smtp.163.com";
                smtpIsPlaceholder = true;
            }
            else
            {
                smtpIsPlaceholder = false;
            }
        }

        /// <summary>
        /// Disposes the container holding the three timers and other components, then the form
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Builds and lays out every control from the form's resources and wires the handlers: the
		/// mode boxes react to Click while the enable box reacts to CheckedChanged. It gives the
		/// slider a range of 1 to 177 starting at 1, the progress bar a Maximum of 0, timer_1s a
		/// 1000 ms interval and timerAlarmEmail a 5000 ms interval until Email_Load replaces it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new global::System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(global::TEMPerV21.Email));
			this.lb_allmail = new global::System.Windows.Forms.Label();
			this.groupBox4 = new global::System.Windows.Forms.GroupBox();
			this.groupBox5 = new global::System.Windows.Forms.GroupBox();
			this.label2 = new global::System.Windows.Forms.Label();
			this.label_timer1by1emailInterval = new global::System.Windows.Forms.Label();
			this.textBox_S_M_H = new global::System.Windows.Forms.TextBox();
			this.hScrollBar_EmailInterval = new global::System.Windows.Forms.HScrollBar();
			this.tbx_TimeInterval = new global::System.Windows.Forms.TextBox();
			this.textBox5 = new global::System.Windows.Forms.TextBox();
			this.textBox4 = new global::System.Windows.Forms.TextBox();
			this.comboBox_emailType = new global::System.Windows.Forms.ComboBox();
			this.label23 = new global::System.Windows.Forms.Label();
			this.label5 = new global::System.Windows.Forms.Label();
			this.label22 = new global::System.Windows.Forms.Label();
			this.tbx_say = new global::System.Windows.Forms.TextBox();
			this.tBx_sendName = new global::System.Windows.Forms.TextBox();
			this.label16 = new global::System.Windows.Forms.Label();
			this.tbx_sendEMailPassword = new global::System.Windows.Forms.TextBox();
			this.label15 = new global::System.Windows.Forms.Label();
			this.label11 = new global::System.Windows.Forms.Label();
			this.tbx_sendEMailName = new global::System.Windows.Forms.TextBox();
			this.label24 = new global::System.Windows.Forms.Label();
			this.label12 = new global::System.Windows.Forms.Label();
			this.label10 = new global::System.Windows.Forms.Label();
			this.label19 = new global::System.Windows.Forms.Label();
			this.tbx_recvName2 = new global::System.Windows.Forms.TextBox();
			this.tbx_receviceEmailName2 = new global::System.Windows.Forms.TextBox();
			this.tbx_recvName = new global::System.Windows.Forms.TextBox();
			this.tbx_receviceEmailName = new global::System.Windows.Forms.TextBox();
			this.btn_applyemail = new global::System.Windows.Forms.Button();
			this.timer1by1Email = new global::System.Windows.Forms.Timer(this.components);
			this.groupBox1 = new global::System.Windows.Forms.GroupBox();
			this.checkBox_1by1 = new global::System.Windows.Forms.CheckBox();
			this.checkBox_AlarmSend = new global::System.Windows.Forms.CheckBox();
			this.groupBox2 = new global::System.Windows.Forms.GroupBox();
			this.checkBox_Emailenable = new global::System.Windows.Forms.CheckBox();
			this.groupBox3 = new global::System.Windows.Forms.GroupBox();
			this.timerAlarmEmail = new global::System.Windows.Forms.Timer(this.components);
			this.progressBar_emailRemain = new global::System.Windows.Forms.ProgressBar();
			this.groupBox6 = new global::System.Windows.Forms.GroupBox();
			this.label1 = new global::System.Windows.Forms.Label();
			this.label_Remain = new global::System.Windows.Forms.Label();
			this.timer_1s = new global::System.Windows.Forms.Timer(this.components);
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.lb_allmail, "lb_allmail");
			this.lb_allmail.ForeColor = global::System.Drawing.Color.Red;
			this.lb_allmail.Name = "lb_allmail";
			this.groupBox4.Controls.Add(this.groupBox5);
			this.groupBox4.Controls.Add(this.textBox5);
			this.groupBox4.Controls.Add(this.textBox4);
			this.groupBox4.Controls.Add(this.comboBox_emailType);
			this.groupBox4.Controls.Add(this.label23);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.label22);
			this.groupBox4.Controls.Add(this.tbx_say);
			this.groupBox4.Controls.Add(this.tBx_sendName);
			this.groupBox4.Controls.Add(this.label16);
			this.groupBox4.Controls.Add(this.tbx_sendEMailPassword);
			this.groupBox4.Controls.Add(this.label15);
			this.groupBox4.Controls.Add(this.label11);
			this.groupBox4.Controls.Add(this.tbx_sendEMailName);
			resources.ApplyResources(this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
			this.groupBox5.Controls.Add(this.label2);
			this.groupBox5.Controls.Add(this.label_timer1by1emailInterval);
			this.groupBox5.Controls.Add(this.textBox_S_M_H);
			this.groupBox5.Controls.Add(this.hScrollBar_EmailInterval);
			this.groupBox5.Controls.Add(this.tbx_TimeInterval);
			resources.ApplyResources(this.groupBox5, "groupBox5");
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.TabStop = false;
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			resources.ApplyResources(this.label_timer1by1emailInterval, "label_timer1by1emailInterval");
			this.label_timer1by1emailInterval.Name = "label_timer1by1emailInterval";
			resources.ApplyResources(this.textBox_S_M_H, "textBox_S_M_H");
			this.textBox_S_M_H.Name = "textBox_S_M_H";
			this.textBox_S_M_H.ReadOnly = true;
			resources.ApplyResources(this.hScrollBar_EmailInterval, "hScrollBar_EmailInterval");
			this.hScrollBar_EmailInterval.Maximum = 177;
			this.hScrollBar_EmailInterval.Minimum = 1;
			this.hScrollBar_EmailInterval.Name = "hScrollBar_EmailInterval";
			this.hScrollBar_EmailInterval.Scroll += new global::System.Windows.Forms.ScrollEventHandler(this.hScrollBar_EmailInterval_Scroll);
			this.hScrollBar_EmailInterval.Value = 1;
			resources.ApplyResources(this.tbx_TimeInterval, "tbx_TimeInterval");
			this.tbx_TimeInterval.Name = "tbx_TimeInterval";
			this.tbx_TimeInterval.ReadOnly = true;
			this.textBox5.BackColor = global::System.Drawing.Color.White;
			this.textBox5.BorderStyle = global::System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.textBox5, "textBox5");
			this.textBox5.Name = "textBox5";
			resources.ApplyResources(this.textBox4, "textBox4");
			this.textBox4.Name = "textBox4";
			this.textBox4.Click += new global::System.EventHandler(this.textBox4_Click);
			this.textBox4.Leave += new global::System.EventHandler(this.textBox4_Leave);
			this.textBox4.Move += new global::System.EventHandler(this.textBox4_Move);
			this.comboBox_emailType.FormattingEnabled = true;
			this.comboBox_emailType.Items.AddRange(new object[] {
			resources.GetString("comboBox_emailType.Items"),
			resources.GetString("comboBox_emailType.Items1"),
			resources.GetString("comboBox_emailType.Items2"),
			resources.GetString("comboBox_emailType.Items3"),
			resources.GetString("comboBox_emailType.Items4")});
			resources.ApplyResources(this.comboBox_emailType, "comboBox_emailType");
			this.comboBox_emailType.Name = "comboBox_emailType";
			this.comboBox_emailType.SelectedIndexChanged += new global::System.EventHandler(this.comboBox_emailType_SelectedIndexChanged);
			resources.ApplyResources(this.label23, "label23");
			this.label23.Name = "label23";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			resources.ApplyResources(this.label22, "label22");
			this.label22.Name = "label22";
			resources.ApplyResources(this.tbx_say, "tbx_say");
			this.tbx_say.Name = "tbx_say";
			resources.ApplyResources(this.tBx_sendName, "tBx_sendName");
			this.tBx_sendName.Name = "tBx_sendName";
			resources.ApplyResources(this.label16, "label16");
			this.label16.Name = "label16";
			resources.ApplyResources(this.tbx_sendEMailPassword, "tbx_sendEMailPassword");
			this.tbx_sendEMailPassword.Name = "tbx_sendEMailPassword";
			this.tbx_sendEMailPassword.UseSystemPasswordChar = true;
			resources.ApplyResources(this.label15, "label15");
			this.label15.Name = "label15";
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			resources.ApplyResources(this.tbx_sendEMailName, "tbx_sendEMailName");
			this.tbx_sendEMailName.Name = "tbx_sendEMailName";
			resources.ApplyResources(this.label24, "label24");
			this.label24.Name = "label24";
			resources.ApplyResources(this.label12, "label12");
			this.label12.Name = "label12";
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			resources.ApplyResources(this.label19, "label19");
			this.label19.Name = "label19";
			resources.ApplyResources(this.tbx_recvName2, "tbx_recvName2");
			this.tbx_recvName2.Name = "tbx_recvName2";
			resources.ApplyResources(this.tbx_receviceEmailName2, "tbx_receviceEmailName2");
			this.tbx_receviceEmailName2.Name = "tbx_receviceEmailName2";
			resources.ApplyResources(this.tbx_recvName, "tbx_recvName");
			this.tbx_recvName.Name = "tbx_recvName";
			resources.ApplyResources(this.tbx_receviceEmailName, "tbx_receviceEmailName");
			this.tbx_receviceEmailName.Name = "tbx_receviceEmailName";
			resources.ApplyResources(this.btn_applyemail, "btn_applyemail");
			this.btn_applyemail.Name = "btn_applyemail";
			this.btn_applyemail.UseVisualStyleBackColor = true;
			this.btn_applyemail.Click += new global::System.EventHandler(this.btn_applyemail_Click);
			this.timer1by1Email.Tick += new global::System.EventHandler(this.timer1by1Email_Tick);
			this.groupBox1.Controls.Add(this.checkBox_1by1);
			this.groupBox1.Controls.Add(this.checkBox_AlarmSend);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			resources.ApplyResources(this.checkBox_1by1, "checkBox_1by1");
			this.checkBox_1by1.Name = "checkBox_1by1";
			this.checkBox_1by1.UseVisualStyleBackColor = true;
			this.checkBox_1by1.Click += new global::System.EventHandler(this.checkBox_1by1_Click);
			resources.ApplyResources(this.checkBox_AlarmSend, "checkBox_AlarmSend");
			this.checkBox_AlarmSend.Name = "checkBox_AlarmSend";
			this.checkBox_AlarmSend.UseVisualStyleBackColor = true;
			this.checkBox_AlarmSend.Click += new global::System.EventHandler(this.checkBox_AlarmSend_Click);
			this.groupBox2.Controls.Add(this.label12);
			this.groupBox2.Controls.Add(this.tbx_receviceEmailName);
			this.groupBox2.Controls.Add(this.label19);
			this.groupBox2.Controls.Add(this.label24);
			this.groupBox2.Controls.Add(this.tbx_recvName);
			this.groupBox2.Controls.Add(this.tbx_receviceEmailName2);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.tbx_recvName2);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			resources.ApplyResources(this.checkBox_Emailenable, "checkBox_Emailenable");
			this.checkBox_Emailenable.Name = "checkBox_Emailenable";
			this.checkBox_Emailenable.UseVisualStyleBackColor = true;
			this.checkBox_Emailenable.CheckedChanged += new global::System.EventHandler(this.checkBox_Emailenable_CheckedChanged);
			this.groupBox3.Controls.Add(this.lb_allmail);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			this.timerAlarmEmail.Interval = 5000;
			this.timerAlarmEmail.Tick += new global::System.EventHandler(this.timerAlarmEmail_Tick);
			resources.ApplyResources(this.progressBar_emailRemain, "progressBar_emailRemain");
			this.progressBar_emailRemain.Maximum = 0;
			this.progressBar_emailRemain.Name = "progressBar_emailRemain";
			this.groupBox6.Controls.Add(this.label1);
			this.groupBox6.Controls.Add(this.label_Remain);
			this.groupBox6.Controls.Add(this.progressBar_emailRemain);
			resources.ApplyResources(this.groupBox6, "groupBox6");
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.TabStop = false;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			resources.ApplyResources(this.label_Remain, "label_Remain");
			this.label_Remain.Name = "label_Remain";
			this.timer_1s.Interval = 1000;
			this.timer_1s.Tick += new global::System.EventHandler(this.timer_1s_Tick);
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.groupBox6);
			base.Controls.Add(this.groupBox3);
			base.Controls.Add(this.checkBox_Emailenable);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox1);
			base.Controls.Add(this.groupBox4);
			base.Controls.Add(this.btn_applyemail);
			base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.Fixed3D;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Email";
			base.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler(this.Email_FormClosing);
			base.Load += new global::System.EventHandler(this.Email_Load);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
    }
}
