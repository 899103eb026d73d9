/*
 * Appends one row of values to a per-device CSV log named after the device IP, in the folder from
 * the application settings, and starts a new numbered file when the current one exceeds the
 * configured row limit. The row limit is checked by reading each existing file and counting its
 * lines, less five for every "NO,time" header found after the first. A device flag records whether
 * the current file still needs a date-and-header block, and the shared dictionary makes sure each
 * rollover notice is shown in the form's message box only once. Any error is reported in that
 * message box rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using _1W340;
using System.Windows.Forms;

namespace TcpTest.ZALDEREN
{
    public class CSVDemo
    {
        public static Dictionary<string, bool> dicip = new Dictionary<string, bool>();

        #region Write log
        /// <summary>
        /// Write log
        /// </summary>
        /// <param name="device">equipment</param>
        /// <param name="text">Log content</param>
        /// <param name="gv">Grid whose column headers are written</param>
        /// <param name="mainForm">Interface</param>
        public static void WriteTxt(TcpTest.Model.DeviceModel device, object[] text, DataGridView gv, MainForm mainForm)
        {
            // Declared outside the try, so the catch can close the writer and the file.
            StreamWriter sw = null;
            FileStream fs = null;
            try
            {
                string path = _1W340.Properties.Settings.Default.FilePath;//Path
                // The base file for a device has no index suffix; rollover files add "-1", "-2"
                // and so on.
                string filePath = path + "\\" + device.Ip + ".csv"; //Equipment log path
                StreamReader sr = null;
                int count = 0;// Used to record the number of files saved
                int filenum = _1W340.Properties.Settings.Default.MaxFileNum;//Number of drop files
                // A limit of zero turns off rollover, and every row goes to the base file.
                if (filenum != 0)
                {
                    if (!File.Exists(filePath))
                    {
                        fs = new FileStream(filePath, FileMode.Append, FileAccess.Write);
                        sw = new StreamWriter(fs, Encoding.Default);
                    }
                    else
                    {
                        fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        sr = new StreamReader(fs, Encoding.Default);
                        string content = sr.ReadToEnd();
                        // The row count is the number of '\n'-separated pieces, so a file ending
                        // in a newline counts one extra empty piece.
                        string[] sp_text = content.Split('\n');
                        count = sp_text.Length; //number of rows;
                        string[] sps = { "NO,time" };
                        // Each additional "NO,time" piece takes five lines off the count. For
                        // example, 1012 pieces and 3 header pieces give 1012 - (3 - 1) * 5 = 1002.
                        string[] sps_text = content.Split(sps, StringSplitOptions.RemoveEmptyEntries);
                        int sum = sps_text.Length - 1;
                        sum *= 5;
                        count -= sum;
                        fs.Close();
                        sr.Close();
                        // Nulling fs lets the "open base file" branch below run when no rollover
                        // is needed.
                        fs = null;
                    }
                    // The base file rolls over only when its count is strictly above the limit.
                    // With a limit of 1000, the 1002 above triggers the search.
                    if (count > filenum)
                    {
                        int fileIndex = 0;
                        bool openedNew = false;
                        // Walks ip-1.csv, ip-2.csv and so on. It stops at the first missing file,
                        // which is then created, or at the first existing file whose count is
                        // below the limit, because the loop continues while count >= filenum.
                        do
                        {
                            fileIndex++;
                            filePath = path + "\\" + device.Ip + "-" + fileIndex + ".csv";
                            if (File.Exists(filePath))
                            {
                                count = 0;
                                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                                sr = new StreamReader(fs, Encoding.Default);
                                string content = sr.ReadToEnd();
                                string[] sp_text = content.Split('\n');
                                string[] sps = { "NO,time" };
                                string[] sps_text = content.Split(sps, StringSplitOptions.RemoveEmptyEntries);
                                int sum = sps_text.Length - 1;
                                sum *= 5;
                                count = sp_text.Length;//number of rows;
                                count -= sum;
                                fs.Close();
                                sr.Close();
                            }
                            else
                            {
                                // Streams left from the previous count are closed before the new
                                // file is opened for writing.
                                if (fs != null)
                                {
                                    fs.Close();
                                }
                                if (sr != null)
                                {
                                    sr.Close();
                                }
                                if (sw != null)
                                {
                                    sw.Close();
                                }
                                fs = new FileStream(filePath, FileMode.Append, FileAccess.Write);
                                sw = new StreamWriter(fs, Encoding.Default);
                                // A brand-new file always gets the date and header block before
                                // its first row.
                                device.Isloadwrite = false;
                                if (!dicip.ContainsKey(device.Ip + "-" + fileIndex))
                                {
                                    dicip.Add(device.Ip + "-" + fileIndex, false);
                                }
                                if (!dicip[device.Ip + "-" + fileIndex])
                                {
                                    dicip[device.Ip + "-" + fileIndex] = true;
                                    string message = "";
                                    if (device.DeviceName == null)
                                    {
                                        message = device.Ip + "Equipment log file has exceeded the maximum value you set will be saved to another file:" + device.Ip + "-" + fileIndex + ".csv。" + "\n";
                                    }
                                    else
                                    {
                                        message = device.DeviceName + "(" + device.Ip + ")" + "Equipment log file has exceeded the maximum value you set will be saved to another file:" + device.Ip + "-" + fileIndex + ".csv。" + "\n";
                                    }
                                    mainForm.tbxmessage.AppendText(message);
                                }
                                openedNew = true;
                                break;
                            }
                        } while (count >= filenum);
                        // Reached when an existing numbered file still has room. That file is
                        // announced once, then opened for append.
                        if (!openedNew)
                        {
                            if (!dicip.ContainsKey(device.Ip + "-" + fileIndex))
                            {
                                dicip.Add(device.Ip + "-" + fileIndex, false);
                            }
                            if (!dicip[device.Ip + "-" + fileIndex])
                            {
                                dicip[device.Ip + "-" + fileIndex] = true;
                                string message = "";
                                if (device.DeviceName == null)
                                {
                                    message = device.Ip + "Equipment log file has exceeded the maximum value you set will be saved to another file:" + device.Ip + "-" + fileIndex + ".csv。" + "\n";
                                }
                                else
                                {
                                    message = device.DeviceName + "(" + device.Ip + ")" + "Equipment log file has exceeded the maximum value you set will be saved to another file:" + device.Ip + "-" + fileIndex + ".csv。" + "\n";
                                }
                                mainForm.tbxmessage.AppendText(message);
                            }
                            // An existing file whose count is zero is treated like a new one and
                            // gets a header block.
                            if (count == 0)
                            {
                                device.Isloadwrite = false;
                            }
                            fs = new FileStream(filePath, FileMode.Append, FileAccess.Write);
                            sw = new StreamWriter(fs, Encoding.Default);
                        }
                    }
                    else if (fs == null && sw == null)
                    {
                        // The base file is under the limit, or did not exist and was already
                        // opened above, so it is opened here only if nothing is open yet.
                        fs = new FileStream(filePath, FileMode.Append, FileAccess.Write);
                        sw = new StreamWriter(fs, Encoding.Default);
                    }
                }
                else
                {
                    // With no limit, the base file is appended to if present and created
                    // otherwise.
                    if (File.Exists(filePath))
                    {
                        fs = new FileStream(filePath, FileMode.Append, FileAccess.Write);
                    }
                    else
                    {
                        fs = new FileStream(filePath, FileMode.CreateNew);
                    }
                    sw = new StreamWriter(fs, Encoding.Default);
                }
                // The header block is two blank lines, today's date as yyyy-MM-dd, then every grid
                // column header followed by a comma. Any error while writing it is ignored, and
                // the flag then stays false.
                if (!device.Isloadwrite)
                {
                    try
                    {
                        sw.WriteLine("");
                        sw.WriteLine("");
                        sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd"));
                        string headtext = "";
                        for (int i = 0; i < gv.ColumnCount; i++)
                        {
                            headtext = headtext + gv.Columns[i].HeaderText + ",";
                        }
                        sw.WriteLine(headtext);
                        device.Isloadwrite = true;
                    }
                    catch (Exception) { }
                }
                string texts = "";
                // A null row closes the file after any header block has been written, so a call
                // with null can be used just to write headers.
                if (text == null)
                {
                    sw.Close();
                    fs.Close();
                    return;
                }
                try
                {
                    // Each value is written as its ToString() plus a comma, so every row ends with
                    // a trailing comma. A null element throws, and the outer catch reports it.
                    foreach (object obj in text)
                    {
                        texts = texts + obj.ToString() + ",";
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                // The row is flushed and both streams are closed on every successful call, so the
                // file stays unlocked between calls.
                sw.WriteLine(texts);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
                // Any failure, including an IOException when another program has the file open,
                // ends up here. The message names the device, or just the IP when the device name
                // is null.
                string message = "";
                if (device.DeviceName == null)
                {
                    message = device.Ip + ".CSV An unexpected error occurred writing file,This file may be opened \n";
                }
                else
                {
                    message = device.DeviceName + "(" + device.Ip + ")" + ".CSV An unexpected error occurred writing file,This file may be opened \n";
                }

                mainForm.tbxmessage.AppendText(message);
                // The streams opened before the failure are closed, so the file is not left locked.
                if (sw != null)
                {
                    sw.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
        #endregion
    }
}
