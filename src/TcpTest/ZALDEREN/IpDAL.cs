/*
 * Talks to networked probe devices over TCP and keeps the results on DeviceModel and its
 * TantouModel probes, using sockets kept in DBHerpal.sockets under each device's IP. Binary
 * exchanges send a short frame beginning bb, sleep, make one Receive and read fixed byte offsets
 * from the reply, while settings go through a text mode opened with "call obtafen!". GetTantou and
 * GetFM75RID build Tantoulist from probe masks and ID records, Getxiaozhun and its helpers fill
 * per-probe calibration, and GetTem then writes readings into those same models by their position
 * among probes of the same type. When a read fails, GetTem reconnects through Connection or
 * Conntion, which ask DBHerpal.GetSocket for a new socket and swap it into the dictionary. Type,
 * set by getAllVersion from the firmware text, picks commands and paths throughout, so it and
 * Tantoulist must be in place before polling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using TcpTest.Model;
using System.Net.Sockets;
using System.Threading;
using System.Text;
namespace TcpTest.ZALDEREN
{
    /// <summary>
    /// All members are static; the class keeps no per-device state beyond the two counters below,
    /// and each method looks up its socket or models afresh.
    /// </summary>
    public class IpDAL
    {
        /// <summary>
        /// Counts polling passes and failed reconnect attempts: GetTemdata and GetMax6675Temp add
        /// one per call, and Connection and Conntion add one for each new socket that does not
        /// report Connected. It is static, shared by every device handled here, and nothing in this
        /// class resets it.
        /// </summary>
        public static int conncount = 0;
        /// <summary>
        /// Counts GetTem calls that ended without a reported connection failure, whether the first
        /// read worked or a reconnect succeeded within five passes; a call that writes the failure
        /// text into msg leaves it unchanged. Like conncount it is static and never reset here.
        /// </summary>
        public static int truecount = 0;
        /// <summary>
        /// Reads the LCD settings with bb 82 07 and, on a 6-byte reply, unpacks byte 4 into Show,
        /// BackLight and Units. It makes at most two passes: any exchange that does not throw ends
        /// the loop, even one whose reply has another length and changes nothing, while an
        /// exception calls AddDevice.CkeckSocket and tries again. The socket is read from
        /// DBHerpal.sockets on each pass, so a socket stored there between passes is used by the
        /// second one; a socket that is not connected makes the pass do nothing.
        /// </summary>
        public static void GetLCDConfigs(TcpTest.Model.DeviceModel devicemodel)
        {
            // The same frame is sent on both passes; only the socket can differ.
            byte[] cmd = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("07", 16) };
            for (int i = 0; i < 2; i++)
            {
                Socket socket = DBHerpal.sockets[devicemodel.Ip];
                // Each Receive waits at most 5 seconds, the 100 ms sleep after Send gives the
                // device time to answer, and whatever that single Receive returns is treated as
                // the whole reply, here and in the other exchanges of this class.
                socket.ReceiveTimeout = 5000;
                if (socket.Connected)
                {
                    try
                    {
                        byte[] mybytes = new byte[socket.ReceiveBufferSize];
                        socket.Send(cmd, cmd.Length, SocketFlags.None);
                        Thread.Sleep(100);
                        int readbyte = socket.Receive(mybytes);
                        byte[] receivedata = new byte[readbyte];
                        for (int j = 0; j < readbyte; j++)
                        {
                            receivedata[j] = mybytes[j];
                        }
                        if (receivedata.Length == 6)
                        {
                            // Byte 4 holds the flags: bit 0 is Show, bits 1 and 2 the backlight
                            // value and bit 3 Units, the same layout SetLCDConfigs packs.
                            byte bit_temp = receivedata[4];
                            char[] bits_data = GetBits(bit_temp);
                            // GetBits returns only as many characters as the byte has significant
                            // bits, lowest bit first, so copying into this eight-place array of
                            // '0' pads the high bits. For example 0x06 gives "110", reversed to
                            // ['0','1','1'], and Data[3] stays '0'.
                            char[] Data = new char[] { '0', '0', '0', '0', '0', '0', '0', '0' };
                            for (int j = 0; j < bits_data.Length; j++)
                            {
                                Data[j] = bits_data[j];
                            }
                            int Units = 0;
                            int Show = Convert.ToInt32(Data[0].ToString());
                            int BackLight_1 = 0;
                            int BackLight_2 = 0;
                            if (Data[1] == '1')
                            {
                                BackLight_1 = 1;
                            }
                            else
                            {
                                BackLight_1 = 0;
                            }
                            if (Data[2] == '1')
                            {
                                BackLight_2 = 2;
                            }
                            else
                            {
                                BackLight_2 = 0;
                            }
                            // BackLight is rebuilt as bit 1 plus twice bit 2, giving 0 to 3. For
                            // example flag byte 0x0B, binary 1011, gives Show 1, BackLight 1 + 0 =
                            // 1 and Units 1.
                            int BackLight_Temp = BackLight_1 + BackLight_2;
                            Units = Convert.ToInt32(Data[3].ToString());
                            devicemodel.Show = Show;
                            devicemodel.BackLight = BackLight_Temp;
                            devicemodel.Units = Units;
                        }
                        break;
                    }
                    catch (Exception ex)
                    {
                        _1W340.AddDevice.CkeckSocket(devicemodel.Ip);
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// 设置LCD配置信息
        /// </summary>
        public static bool SetLCDConfigs(TcpTest.Model.DeviceModel device, int show, int units, int backline)
        {
            // Starts true and is cleared by any failed check, so the model changes only when the
            // device answers exactly 81 55 55 55; a socket that is not connected gives false
            // without sending.
            bool ISsucess = true;
            // Packs the settings in the layout GetLCDConfigs reads: show in bit 0, backline in
            // bits 1 and 2, units in bit 3. For example units 1, backline 3 and show 1 give 8 | 6
            // | 1 = 0x0F. The values are not masked, so backline above 3 or units above 1 run into
            // higher bits, and Convert.ToByte throws for a result above 255 before the try and
            // before anything is sent.
            byte bytes = Convert.ToByte(((units << 3) | (backline << 1) | show));
            byte[] cmd = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("07", 16), Convert.ToByte("01", 16), bytes, Convert.ToByte("ff", 16) };
            byte[] expectedAck = new byte[] { Convert.ToByte("81", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16) };
            Socket socket = DBHerpal.sockets[device.Ip];
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                try
                {
                    // The buffer is sized to the socket's receive buffer, and the copy keeps only
                    // the bytes read, so the length test below sees the true reply length.
                    byte[] mybytes = new byte[socket.ReceiveBufferSize];
                    socket.Send(cmd, cmd.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    int readbyte = socket.Receive(mybytes);
                    byte[] receivedata = new byte[readbyte];
                    for (int j = 0; j < readbyte; j++)
                    {
                        receivedata[j] = mybytes[j];
                    }
                    // Success requires exactly the four bytes 81 55 55 55.
                    if (receivedata.Length == 4)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            if (receivedata[j] != expectedAck[j])
                            {
                                ISsucess = false;
                            }
                        }
                    }
                    else
                    {
                        ISsucess = false;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception marks failure, hands the IP to AddDevice.CkeckSocket and shows
                    // the exception text in a message box before false is returned.
                    ISsucess = false;
                    _1W340.AddDevice.CkeckSocket(device.Ip);
                    MessageBox.Show(ex.Message);
                }
                if (ISsucess)
                {
                    device.Show = show;
                    device.BackLight = backline;
                    device.Units = units;
                }
            }
            else
            {
                ISsucess = false;
            }
            return ISsucess;
        }

        /// <summary>
        /// Reads the input and relay status with bb 80 03 into InPutStatus and InRelayStatus from
        /// reply bytes 4 and 5. If the socket is not connected or Receive throws, connection
        /// resends the same frame over new sockets and keeps the first one that answers. A reply of
        /// zero bytes changes nothing, and the Send here is outside the try, so a send exception
        /// reaches the caller.
        /// </summary>
        public static void GetDeviceState(TcpTest.Model.DeviceModel devicemodel)
        {
            byte[] cmd = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("03", 16) };
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                byte[] receiveBytes = new byte[socket.ReceiveBufferSize];
                socket.Send(cmd, cmd.Length, SocketFlags.None);
                Thread.Sleep(100);
                int length = 0;
                try
                {
                    length = socket.Receive(receiveBytes);
                }
                catch (Exception ex)
                {
                    connection(devicemodel, cmd);
                }
                if (length > 0)
                {
                    // The reply length is not checked beyond being non-zero; the buffer is freshly
                    // allocated and zeroed, so a reply shorter than six bytes stores 0 for the
                    // bytes it lacks.
                    devicemodel.InPutStatus = receiveBytes[4];
                    devicemodel.InRelayStatus = receiveBytes[5];
                }
            }
            else
            {
                connection(devicemodel, cmd);
            }
        }




        /// <summary>
        /// Retries the frame in bytes on up to three new sockets from DBHerpal.GetSocket for the
        /// device's Ip and Duankong. Each socket that reports Connected after a 100 ms pause gets
        /// the frame; the first non-empty reply sets InPutStatus and InRelayStatus from bytes 4 and
        /// 5 and stores that socket under the IP in place of the old entry. A Receive exception
        /// moves to the next try, and after three tries without a reply the model and dictionary
        /// are as they were.
        /// </summary>
        public static void connection(TcpTest.Model.DeviceModel devicemodel, byte[] bytes)
        {
            for (int i = 0; i < 3; i++)
            {
                // Each try asks for a new socket rather than reusing the stored one; a socket that
                // fails is never put into the dictionary.
                Socket socket = DBHerpal.GetSocket(devicemodel.Ip, devicemodel.Duankong);
                Thread.Sleep(100);
                if (socket.Connected)
                {
                    byte[] receiveBytes = new byte[socket.ReceiveBufferSize];
                    socket.Send(bytes, bytes.Length, SocketFlags.None);
                    int length = 0;
                    try
                    {
                        length = socket.Receive(receiveBytes);
                    }
                    catch (Exception ex)
                    {
                        continue;
                    }
                    if (length > 0)
                    {
                        devicemodel.InPutStatus = receiveBytes[4];
                        devicemodel.InRelayStatus = receiveBytes[5];
                        DBHerpal.sockets.Remove(devicemodel.Ip);
                        DBHerpal.sockets.Add(devicemodel.Ip, socket);
                        break;
                    }
                }
            }
        }


                /// <summary>
        /// 根据ip返回DeviceModel
        /// </summary>
        public static TcpTest.Model.DeviceModel GetDeviceModelByIp(string ip)
        {
            // Returns the first device in ArryModel.devicelist whose Ip equals ip by exact,
            // case-sensitive string comparison, or null when none does; GetProtById and
            // GetProtByName build on this lookup.
            foreach (TcpTest.Model.DeviceModel item in TcpTest.Model.ArryModel.devicelist)
            {
                if (item.Ip == ip)
                {
                    return item;
                }
            }
            return null;
        }

        public static void Getdevicestate(TcpTest.Model.DeviceModel devicemodel)
        {
        }

        /// <summary>
        /// Asks with bb 84 04 for the SH10 probes and, on a 7-byte reply, stores byte 3 in
        /// Sht10Count and adds one SH10 probe to tantoulist for each set bit of byte 5. The probe's
        /// ID is the bit number and its name H followed by that number; for example byte 5 = 0x05
        /// adds H0 and H2 with IDs "0" and "2". Any other reply length leaves both untouched, and
        /// exceptions are swallowed, leaving list and count as they were.
        /// </summary>
        public static void GetSht10(Socket socket, List<TantouModel> tantoulist,ref int Sht10Count)
        {
            byte[] bytes = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("04", 16) };
            if (socket.Connected)
            {
                try
                {
                    byte[] mybytes = new byte[socket.ReceiveBufferSize];
                    socket.Send(bytes, bytes.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    int readbyte = socket.Receive(mybytes);
                    byte[] data = new byte[readbyte];
                    for (int i = 0; i < readbyte; i++)
                    {
                        data[i] = mybytes[i];
                    }

                    // Only a 7-byte reply is parsed, and only its bytes 3 and 5 are used.
                    if (data.Length == 7)
                    {
                        Sht10Count = data[3];
                        char[] bits_data = GetBits(data[5]);
                        int j = 0;
                        foreach (var item in bits_data)
                        {
                            if (item =='1')
                            {
                                TantouModel model = new TantouModel();
                                model.TantouId = j.ToString();
                                model.Tantouname = "H" + j;
                                model.TantouType = "SH10";
                                tantoulist.Add(model);
                            }
                            j++;
                        }
                    }
                }
                catch (Exception)
                {

                }
            }
        }
        /// <summary>
        /// Rebuilds the probe list of a device: FM75 or Max6675 probes from GetFM75RID first, then
        /// SH10 probes from GetSh10, then DS18B20, AD and PIO records from three bb 84 commands, in
        /// the order Tantoulist keeps. That order matters because readings and calibrations are
        /// later matched to probes by position among probes of one type. Type E stops after
        /// GetFM75RID with only those probes and leaves the counters untouched. A Receive exception
        /// in the last stage returns early, so the previous list and counts stay.
        /// </summary>
        public static void GetTantou(TcpTest.Model.DeviceModel devicemodel)
        {
            // The three commands differ only in their last byte and are sent in this order after
            // the SH10 query; the type and the B, A or P name of each record come from its first
            // byte, not from which command was sent.
            byte[] DS18B20 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("00", 16) };
            byte[] AD = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("01", 16) };
            byte[] pio = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("02", 16) };
            ArrayList arraylist = new ArrayList();
            arraylist.Add(DS18B20);
            arraylist.Add(AD);
            arraylist.Add(pio);
            List<TantouModel> tantoulist = new List<TantouModel>();
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            socket.ReceiveTimeout = 5000;
            // The counters start at zero on every call and are written back even when the socket
            // is not connected, so a disconnected device ends with an empty list and zero counts.
            int adcount = 0; int bcount = 0; int iocount = 0; int sht10count = 0;
            if (socket.Connected)
            {
                // GetFM75RID sends its own command chosen by Type and adds to the same list, so
                // Type must already be set.
                GetFM75RID(socket, tantoulist, devicemodel);
                if (devicemodel.Type == "E")
                {
                    devicemodel.Tantoulist = tantoulist;
                    return;
                }
                GetSht10(socket, tantoulist,ref sht10count);
                foreach (var item in arraylist)
                {
                    byte[] kk = (byte[])item;
                    byte[] mybytes = new byte[socket.ReceiveBufferSize];
                    socket.Send(kk, kk.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    int readbyte = 0;
                    try
                    {
                        readbyte = socket.Receive(mybytes);
                    }
                    catch (Exception)
                    {
                        return;

                    }
                    // A zero in byte 3 skips the reply; otherwise the records are bounded by
                    // readbyte, not by byte 3.
                    if (mybytes[3] != 0)
                    {
                        int index = 0; int tindex = 0;
                        // Records are 8 bytes from offset 4, and the bound readbyte - 5 leaves one
                        // byte after the last record: a 21-byte reply gives i = 4 and 12, two
                        // records covering bytes 4 to 19.
                        for (int i = 4; i < readbyte - 5; i += 8)
                        {
                            int id = i;
                            index = id;
                            int num = id + 8; int flag = 0;
                            TantouModel model = new TantouModel();
                            for (; id < num; id++)
                            {
                                if (flag == 0)
                                {
                                    // Only the first byte of a record decides its type, compared
                                    // with 40, 32 and 58; a record whose first byte is none of
                                    // these is still added, with no type or name.
                                    if (mybytes[index] == 40)
                                    {
                                        model.TantouType = "DS18B20";
                                        model.Tantouname = "B" + tindex;
                                        bcount++;
                                    }
                                    if (mybytes[index] == 32)
                                    {
                                        model.TantouType = "AD";
                                        model.Tantouname = "A" + tindex;
                                        adcount++;
                                    }
                                    if (mybytes[index] == 58)
                                    {
                                        model.TantouType = "PIO";
                                        model.Tantouname = "P" + tindex;
                                        iocount++;
                                    }
                                    flag = 1;
                                }
                                if (id + 1 == num)
                                {
                                    // The ID is all eight record bytes in decimal joined by '-',
                                    // such as "40-1-2-3-4-5-6-7"; TantouId starts null, and
                                    // concatenating null with text yields the text alone.
                                    model.TantouId = model.TantouId + mybytes[id].ToString();
                                }
                                else
                                {
                                    model.TantouId = model.TantouId + mybytes[id].ToString() + "-";
                                }
                            }
                            // tindex restarts at 0 for each command, so numbering restarts with
                            // each reply.
                            tindex++;
                            tantoulist.Add(model);
                        }
                    }
                }
            }
            // Counts and list are stored together here; both early returns above skip this step.
            devicemodel.IoCount = iocount;
            devicemodel.BCount = bcount;
            devicemodel.AdCount = adcount;
            devicemodel.Sht10Count = sht10count;
            devicemodel.Tantoulist = tantoulist;
        }

        /// <summary>
        /// Finds the probes reported as two 8-bit channel masks: Type E sends bb 84 05, G sends bb
        /// 84 07 and any other type bb 84 03. Only a 9-byte reply is used; byte 3 goes to
        /// Max6675Count for E and G or to RFCount otherwise, and bytes 5 and 7 are the masks of
        /// channels 1 and 2. Each set bit adds a probe, channel 1 first and lowest bit first.
        /// Exceptions and other reply lengths leave the list and counts unchanged.
        /// </summary>
        public static void GetFM75RID(Socket clienttest, List<TantouModel> tantoulist,TcpTest.Model.DeviceModel device)
        {
            byte[] bytes_w = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("03", 16) };
            byte[] bytes_e = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("05", 16) };
            byte[] bytes_g = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("84", 16), Convert.ToByte("07", 16) };
            int readbyte = 0;
            byte[] mybytes = new byte[clienttest.ReceiveBufferSize];
            try
            {
                if (device.Type == "E")
                {
                    clienttest.Send(bytes_e, bytes_e.Length, SocketFlags.None);
                }
                else if (device.Type == "G")
                {
                    clienttest.Send(bytes_g, bytes_g.Length, SocketFlags.None);
                }
                else
                {
                    clienttest.Send(bytes_w, bytes_w.Length, SocketFlags.None);
                }
                Thread.Sleep(100);
                readbyte = clienttest.Receive(mybytes);
                byte[] data = new byte[readbyte];
                for (int i = 0; i < readbyte; i++)
                {
                    data[i] = mybytes[i];
                }
                if (data.Length == 9)
                {
                    if (device.Type == "E" || device.Type == "G")
                    {
                        device.Max6675Count = data[3];
                    }
                    else
                    {
                        device.RFCount = data[3];
                    }
                    // Only bytes 5 and 7 carry masks; channel becomes 1 for byte 5 and 2 for byte
                    // 7.
                    byte[] mydata = new byte[] { data[5], data[7] };
                    int channel = 0;
                    for (int i = 0; i < mydata.Length; i++)
                    {
                        channel++;
                        char[] bits_data = GetBits(mydata[i]);
                        int index = 0;
                        foreach (var item in bits_data)
                        {
                            if (item == '1')
                            {
                                TantouModel model = new TantouModel();
                                // The ID is the bit position within its channel's mask.
                                model.TantouId = index.ToString();
                                if (device.Type != "E" && device.Type != "G")
                                {
                                    // Channel-2 IDs start at 8, so they differ from channel 1's:
                                    // the tree, the log columns, the curves and the XML key probes by ID.
                                    model.TantouId = (index + 8 * (channel - 1)).ToString();
                                    // For example masks 0x03 and 0x01 give F0-1 with ID 0, F1-1
                                    // with ID 1 and F0-2 with ID 8; GetFMModellist later splits
                                    // FM75 probes by the -1 or -2 ending of these names.
                                    model.Tantouname = "F" + index + "-" + channel;
                                    model.TantouType = "FM75";
                                }
                                else
                                {
                                    // Max6675 probes of E and G keep the plain bit number as ID
                                    // and in the name, so a bit set in both masks adds two probes
                                    // with the same ID and the same TH name.
                                    model.Tantouname = "TH" + index.ToString();
                                    model.TantouType = "Max6675";
                                }
                                
                                tantoulist.Add(model);
                            }
                            index++;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reads Max6675 temperatures into the existing probe models. Any exception sets failed to
        /// true, as GetTemdata does, so the caller reconnects.
        /// </summary>
        private static void GetMax6675Temp(byte[] by,Socket clienttest,TcpTest.Model.DeviceModel device,ref bool failed)
        {
            conncount++;
            try
            {
                byte[] mybytes = new byte[clienttest.ReceiveBufferSize];
                clienttest.Send(by, by.Length, SocketFlags.None);
                Thread.Sleep(100);
                clienttest.Receive(mybytes);
                // Byte 3 gives how many 2-byte values follow from offset 4; value i is matched to
                // Tantoulist[i] by position, and entries that are not Max6675 are passed over
                // unchanged. For example bytes 0x01 0x90 give 400 × 0.25 = 100.0, plus Temxiaoyan.
                // A count above the length of Tantoulist throws, which sets failed.
                int index = 0; int i = 0; int j = 4; 
                while (i<mybytes[3])
                {
                    TcpTest.Model.TantouModel model = device.Tantoulist[index];
                    if (model.TantouType == "Max6675")
                    {
                        model.Tem = (mybytes[j] * 256 + mybytes[j + 1]) * 0.25 + model.Temxiaoyan;
                    }
                    index++; i++; j += 2;
                }
            }
            catch (Exception)
            {
                failed = true;
            }
        }

        /// <summary>
        /// Sends each command of arraylist in turn on one socket and writes the replies into the
        /// probe models of the matching list: blist DS18B20, alist AD, plist PIO, rlist FM75 and
        /// slist SH10. For the first four lists the values are 2 bytes each from offset 4, up to
        /// the count in byte 3, and are matched to list entries by position, so the lists must keep
        /// Tantoulist's order. Models are changed in place, and failed is set only by a send or
        /// receive exception.
        /// </summary>
        private static void GetTemdata(TcpTest.Model.DeviceModel device, ArrayList arraylist, List<TantouModel> blist, List<TantouModel> alist, List<TantouModel> plist,List<TantouModel> rlist,List<TantouModel> slist,Socket clienttest,ref bool failed )
        {
            conncount++;
            int commandIndex = 0;
            foreach (var item in arraylist)
            {
                // Each ArrayList entry is cast back to a byte array, so the list may hold nothing
                // else.
                byte[] kk = (byte[])item;
                byte[] mybytes = new byte[clienttest.ReceiveBufferSize];
                try
                {
                    // commandIndex tracks the position in arraylist: 0 DS18B20, 1 AD, 2 IO, 3 FM75 and 4
                    // SH10. A command whose probe list is empty is not sent, but commandIndex still
                    // advances so later replies are matched to the right list.
                    if (blist.Count == 0 && commandIndex == 0)
                    {
                        commandIndex++;
                        continue;
                    }
                    if (alist.Count == 0 && commandIndex == 1)
                    {
                        commandIndex++;
                        continue;
                    }
                    if (plist.Count == 0 && commandIndex == 2)
                    {
                        commandIndex++;
                        continue;
                    }
                    if (rlist.Count == 0 && commandIndex == 3)
                    {
                        commandIndex++;
                        continue;
                    }
                    if (slist.Count == 0 && commandIndex == 4)
                    {
                        commandIndex++;
                        continue;
                    }
                    // The reply goes into a fresh zeroed buffer each time, so bytes past the
                    // received length read as zero rather than as an earlier reply; only the count
                    // in byte 3 bounds the parse.
                    clienttest.Send(kk, kk.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    clienttest.Receive(mybytes);
                }
                catch
                {
                    // failed = true tells the caller that a send or receive failed, which makes GetTem
                    // reconnect. commandIndex still advances, so the remaining commands are still tried
                    // and matched to their own lists.
                    failed = true;
                    commandIndex++;
                    continue;
                }
                try
                {
                    int j = 0; int i = 0; int index = 4;
                    // i counts values up to byte 3, j is the position in the list and index the
                    // byte offset, moving 2 per value; a count larger than the list throws after
                    // the earlier models were already updated.
                    while (i < mybytes[3])
                    {
                        TantouModel model = null;
                        if (commandIndex == 0)
                        {
                            if (blist.Count == 0)
                            {
                                break;
                            }
                            model = blist[j];
                        }
                        if (commandIndex == 1)
                        {
                            if (alist.Count == 0)
                            {
                                break;
                            }
                            model = alist[j];
                        }
                        if (commandIndex == 2)
                        {
                            if (plist.Count == 0)
                            {
                                break;
                            }
                            model = plist[j];
                        }
                        if (commandIndex == 3)
                        {
                            if (rlist.Count == 0)
                            {
                                break;
                            }
                            model = rlist[j];
                        }
                        // SH10 replies use 4-byte records, so the shared loop is left at once and
                        // the block after it reads them.
                        if (commandIndex == 4)
                        {
                            break;
                        }
                        // DS18B20 values are 16-bit counts of 1/16 degree: a high byte up to 7 is
                        // positive and anything higher is taken as two's complement. For example
                        // 0x01 0x91 is 401 × 0.0625 = 25.0625, and 0xFF 0x5E is -(65536 − 65374) ×
                        // 0.0625 = -10.125. No calibration offset is added to these values.
                        if (commandIndex == 0 && model.TantouType == "DS18B20")
                        {
                            if (mybytes[index] <= 7)
                            {
                                model.Tem = (mybytes[index] * 256 + mybytes[index + 1]) * 0.0625;
                            }
                            else
                            {
                                model.Tem = -1 * ((65536 - (mybytes[index] * 256 + mybytes[index + 1])) * 0.0625);
                            }
                        }
                        // PIO uses only the second byte: bit 2 clear sets Iobanbei to B and bit 0
                        // clear sets it to A, A winning when both are clear; with both bits set
                        // Iobanbei keeps its earlier value, while Iostate always takes the whole
                        // byte.
                        if (commandIndex == 2)
                        {
                            if ((mybytes[index + 1] & 0x04) == 0)
                            {
                                model.Iobanbei = "B";
                            }
                            if ((mybytes[index + 1] & 0x01) == 0)
                            {
                                model.Iobanbei = "A";
                            }

                            model.Iostate = mybytes[index + 1];
                        }
                        if (commandIndex == 3 && model.TantouType == "FM75")
                        {
                            // FM75 values are whole degrees in the first byte and sixteenths in
                            // the upper nibble of the second. For example 0x19 0x80 gives 25 + 8 ×
                            // 0.0625 = 25.5, and 0xF5 0xC0 gives -(11 + 12 × 0.0625) = -11.75,
                            // each plus Temxiaoyan.
                            if (mybytes[index] <= 128)
                            {
                                model.Tem = mybytes[index] + ((mybytes[index + 1] >> 4) & 0x0F) * 0.0625 + model.Temxiaoyan;
                            }
                            else
                            {
                                model.Tem = -1 * ((256 - mybytes[index]) + ((mybytes[index + 1] >> 4) & 0x0F) * 0.0625) + model.Temxiaoyan;
                            }
                        }
                        j++; i++; index += 2;
                    }
                    
                    if (commandIndex == 4)
                    {
                        // Each SH10 record is a 16-bit temperature word followed by a 16-bit
                        // humidity word, matched to slist by position and counted by byte 3.
                        int t_slist_count = 0;int k = 0;int index1 = 4;
                        while (k<mybytes[3])
                        {
                            TantouModel model = slist[t_slist_count];
                            if (model.TantouType == "SH10")
                            {
                                double tt = 0;  //温度
                                double hh = 0;  //湿度
                                // Temperature is word × 0.01 − 40 plus the calibration offset; for
                                // example 0x19 0x64 is 6500, giving 25.0.
                                tt = (mybytes[index1] * 256 + mybytes[index1 + 1]) * 0.01 - 40 + model.Temxiaoyan;
                                // Humidity compensation uses tt, the temperature of this same reading.
                                hh = GetHUM(tt, mybytes[index1 + 2], mybytes[index1 + 3]) + model.HumCalib;
                                //判断如是温度异常为死值不跳转
                                if (tt > 120)
                                {
                                    // A reading above 120 is counted in Shtemperrornum and stored
                                    // only when the count reaches 4, which resets it; a reading in
                                    // range is stored at once and leaves the count as it is, so
                                    // the four need not come one after another.
                                    model.Shtemperrornum += 1;
                                    if (model.Shtemperrornum == 4)
                                    {
                                        model.Tem = tt;
                                        model.Shtemperrornum = 0;
                                    }
                                }
                                else
                                {
                                    model.Tem = tt;
                                }
                                if (hh >= 100)
                                {
                                    // GetHUM returns at most 100, so this branch is reached when
                                    // it hits that cap and HumCalib is not negative; Shhumerrornum
                                    // then works like the temperature count.
                                    model.Shhumerrornum += 1;
                                    if (model.Shhumerrornum == 4)
                                    {
                                        model.Hum = hh;
                                        model.Shhumerrornum = 0;
                                    }
                                }
                                else
                                {
                                    model.Hum = hh;
                                }
                                
                            }
                            t_slist_count++; k++; index1 += 4;
                        }
                    }
                    
                    commandIndex++;
                }
                catch (Exception)
                {
                    // A reply that does not fit its list still moves commandIndex on to the next list.
                    commandIndex++;
                }
                
            }
        }

        /// <summary>
        /// Turns a 16-bit humidity word into relative humidity: a quadratic in the raw value, then
        /// a temperature correction that vanishes at 25 degrees, clamped to 0.1 to 100. For example
        /// raw 1000 gives -2.8 + 40.5 − 4 = 33.7, and with temp 25 the result stays 33.7.
        /// </summary>
        public static double GetHUM(double temp, byte humg, byte humd)
        {
            double humRead = humg * 256 + humd;
            double humLinear = (-0.0000028 * humRead * humRead) + (0.0405 * humRead) - 4;
            double val = ((temp - 25.0) * (0.01 + (0.00008 * humRead))) + humLinear;
            if (val > 100)
                val = 100;
            if (val < 0.1)
                val = 0.1;
            return val;

        }
        /// <summary>
        /// Groups the probes by type and runs one GetTemdata pass with the same five commands
        /// GetTem uses, but without any reconnect: failed is not looked at, and nothing is added to
        /// truecount or reported. A null Tantoulist or a socket that is not connected returns
        /// without sending, and Max6675 probes are not grouped, so this method does not read them.
        /// </summary>
        public static void CheckAlarmTemp(TcpTest.Model.DeviceModel devicemodel)
        {
            byte[] DS18B20 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("00", 16) };
            byte[] AD = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("01", 16) };
            byte[] IO = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("02", 16) };
            byte[] FM75 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("04", 16) };
            byte[] SH10 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("05", 16) };
            ArrayList arraylist = new ArrayList();
            bool failed = false;
            arraylist.Add(DS18B20);
            arraylist.Add(AD);
            arraylist.Add(IO);
            arraylist.Add(FM75);
            arraylist.Add(SH10);
            // The capacity of 6 only presizes each list; more probes of a type still fit.
            List<TantouModel> blist = new List<TantouModel>(6);
            List<TantouModel> alist = new List<TantouModel>(6);
            List<TantouModel> plist = new List<TantouModel>(6);
            List<TantouModel> rlist = new List<TantouModel>(6);
            List<TantouModel> slist = new List<TantouModel>(6);
            if (devicemodel.Tantoulist == null)
            {
                return;
            }
            // Each probe goes to at most one list by its exact type text, other types such as
            // Max6675 are left out, and each list keeps Tantoulist's order, which GetTemdata
            // relies on.
            foreach (var item in devicemodel.Tantoulist)
            {
                if (item.TantouType == "DS18B20")
                {
                    blist.Add(item);
                }
                if (item.TantouType == "AD")
                {
                    alist.Add(item);
                }
                if (item.TantouType == "PIO")
                {
                    plist.Add(item);
                }
                if (item.TantouType == "FM75")
                {
                    rlist.Add(item);
                }
                if (item.TantouType == "SH10")
                {
                    slist.Add(item);
                }
            }
            // The dictionary is indexed directly, so the device's IP must already have an entry.
            Socket clienttest = DBHerpal.sockets[devicemodel.Ip];
            clienttest.ReceiveTimeout = 5000;
            if (clienttest.Connected)
            {
                GetTemdata(devicemodel, arraylist, blist, alist, plist, rlist,slist, clienttest, ref failed);
            }
        }
        /// <summary>
        /// Reconnect path for Type E devices: up to five passes, each taking a new socket from
        /// DBHerpal.GetSocket and, if it is connected, reading Max6675 values with bytes6. The
        /// first pass without failure stores its socket under the IP and ends the loop; num is the
        /// number of passes before it, so success on the third pass returns 2 and five failures
        /// return 5, which GetTem treats as a lost connection.
        /// </summary>
        public static int Conntion(TcpTest.Model.DeviceModel devicemodel, byte[] bytes6,Socket clienttest, ref bool failed)
        {
            Socket socket = null;
            int num = 0;
            for (int i = 0; i < 5; i++, num++)
            {
                // failed is reset for each pass, so only a pass that fails continues.
                failed = false;
                // A new socket on every pass; the stored entry changes only after a pass succeeds.
                socket = DBHerpal.GetSocket(devicemodel.Ip, devicemodel.Duankong);
                Thread.Sleep(100);
                if (socket.Connected)
                {
                    GetMax6675Temp(bytes6, socket, devicemodel, ref failed);
                    if (failed)
                    {
                        continue;
                    }
                    DBHerpal.sockets.Remove(devicemodel.Ip);
                    DBHerpal.sockets.Add(devicemodel.Ip, socket);
                    break;

                }
                else
                {
                    conncount ++;    
                }
            }
            return num;
        }

        /// <summary>
        /// Polling entry for one device: groups the probes by type, then reads them over the stored
        /// socket with GetTemdata, or with GetMax6675Temp for Type E. If that read fails or the
        /// socket is not connected, it reconnects through Connection or Conntion, which retry the
        /// read up to five times; a result of 5 writes the IP followed by a failure text into msg
        /// and returns, and any other outcome adds one to truecount. msg is otherwise left as the
        /// caller passed it, and a null Tantoulist returns at once with nothing counted.
        /// </summary>
        public static void GetTem(TcpTest.Model.DeviceModel devicemodel,ref string msg)
        {
            byte[] DS18B20 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("00", 16) };
            byte[] AD = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("01", 16) };
            byte[] IO = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("02", 16) };
            byte[] FM75 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("04", 16) };
            byte[] SH10 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("80", 16), Convert.ToByte("05", 16) };
            // The bb 80 06 frame stays out of arraylist: only Type E sends it, through
            // GetMax6675Temp, and GetTemdata never sees it.
            byte[] max6675 = new byte[] {Convert.ToByte("bb", 16),Convert.ToByte("80",16),Convert.ToByte("06",16)};
            // The order of arraylist fixes commandIndex in GetTemdata, 0 for DS18B20 up to 4 for
            // SH10, so a command added here must be matched by a list at the same position.
            ArrayList arraylist = new ArrayList(8);
            bool failed = false;
            arraylist.Add(DS18B20);
            arraylist.Add(AD);
            arraylist.Add(IO);
            arraylist.Add(FM75);
            arraylist.Add(SH10);
            List<TantouModel> blist = new List<TantouModel>(6);
            List<TantouModel> alist = new List<TantouModel>(6);
            List<TantouModel> plist = new List<TantouModel>(6);
            List<TantouModel> rlist = new List<TantouModel>(6);
            List<TantouModel> slist = new List<TantouModel>(6);
            if (devicemodel.Tantoulist == null)
            {
                return;
            }
            foreach (var item in devicemodel.Tantoulist)
            {
                if (item.TantouType == "DS18B20")
                {
                    blist.Add(item);
                }
                if (item.TantouType == "AD")
                {
                    alist.Add(item);
                }
                if (item.TantouType == "PIO")
                {
                    plist.Add(item);
                }
                if (item.TantouType == "FM75")
                {
                    rlist.Add(item);
                }
                if (item.TantouType == "SH10")
                {
                    slist.Add(item);
                }
            }
            Socket clienttest = DBHerpal.sockets[devicemodel.Ip];
            clienttest.ReceiveTimeout = 5000;
            if (clienttest.Connected)
            {
                // Type E is read only through the Max6675 command; every other type, G included,
                // uses the five-command list.
                if (devicemodel.Type != "E")
                {
                    GetTemdata(devicemodel, arraylist, blist, alist, plist, rlist, slist, clienttest, ref failed);
                }
                else
                {
                    GetMax6675Temp(max6675, clienttest, devicemodel, ref failed);
                }
                if (failed)
                {
                    // The reconnect reruns the whole read on the new socket, so values from a
                    // partial first pass are read again.
                    int cc = 0;
                    if (devicemodel.Type != "E")
                    {
                        cc = Connection(arraylist, blist, alist, plist, rlist, slist, devicemodel);
                    }
                    else
                    {
                        cc = Conntion(devicemodel,max6675,clienttest,ref failed);
                    }
                    // 5 means every pass failed; with 0 to 4 the new socket is already stored
                    // under the IP.
                    if (cc == 5)
                    {
                        msg = devicemodel.Ip + "连接失败";
                        return;
                    }
                    truecount++;
                }
                else
                {
                    truecount++;
                }
            }
            else
            {
                int cc = 0;
                if (devicemodel.Type != "E")
                {
                    cc = Connection(arraylist, blist, alist, plist, rlist, slist, devicemodel);
                }
                else
                {
                    cc = Conntion(devicemodel, max6675, clienttest, ref failed);
                }
                if (cc == 5)
                {
                    msg = devicemodel.Ip + "连接失败";
                    return;
                }
                truecount++;
            }
        }

       /// <summary>
       /// Reconnect path for types other than E, matching Conntion: each pass asks
       /// DBHerpal.GetSocket for a new socket for the device's Ip and Duankong and reruns the full
       /// GetTemdata read on it with the same lists.
       /// </summary>
       public static int  Connection(ArrayList arraylist, List<TantouModel> blist, List<TantouModel> alist, List<TantouModel> plist, List<TantouModel> rlist, List<TantouModel> slist,TcpTest.Model.DeviceModel devicemodel)
       {
           Socket socket = null;
           bool failed = false;
           int num = 0;
           // num counts the attempts before success, and GetTem treats 5 as a failed connection.
           // failed is reset for each pass, so only a pass that fails continues.
           for (int i = 0; i < 5; i++, num++)
           {
               failed = false;
               socket = DBHerpal.GetSocket(devicemodel.Ip, devicemodel.Duankong);
               Thread.Sleep(100);
               if (socket.Connected)
               {
                   GetTemdata(devicemodel, arraylist, blist, alist, plist, rlist, slist, socket, ref failed);
                   if (failed)
                   {
                       socket.Close();
                       continue;
                   }
                   
                   // The replaced socket is closed, as is each socket of a failed attempt.
                   Socket old;
                   if (DBHerpal.sockets.TryGetValue(devicemodel.Ip, out old)) old.Close();
                   DBHerpal.sockets.Remove(devicemodel.Ip);
                   DBHerpal.sockets.Add(devicemodel.Ip, socket);
                   break;
               }
               else
               {
                   socket.Close();
                   conncount ++;
               }
           }
           return num;
        }

        /// <summary>
        /// 获取设备信息
        /// </summary>
        public static void getAllVersion(TcpTest.Model.DeviceModel devicemodel)
        {
            // Reads the device's text configuration and fills MAC, HostAddress, Wangguan, Netmask,
            // EditionInfo and Type from it. It enters the text mode, checks the answer, sends
            // "display configs!", parses the reply line by line and then leaves the mode.
            // EditionInfo ends up holding the whole configuration text, or "error" when the mode
            // was not entered or the socket is not connected, and Type is then chosen from the
            // firmware text in it.
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            string msg = "";
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                // A fixed 4000-byte buffer takes each reply, and only one Receive is parsed, so
                // the whole configuration must arrive in that read.
                byte[] data = new byte[4000];
                int bytecount = 0;
                // Text commands are encoded with Encoding.Default and replies decoded as ASCII.
                byte[] sinBuf = System.Text.Encoding.Default.GetBytes("call obtafen!".ToCharArray());
                try
                {
                    socket.Send(sinBuf, sinBuf.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    bytecount = socket.Receive(data);
                }
                catch (Exception ex)
                {
                    // A failed first exchange sets EditionInfo to "error" and returns before Type
                    // is looked at.
                    devicemodel.EditionInfo = "error";
                    return;
                }
                string resultone = Encoding.ASCII.GetString(data, 0, bytecount);
                // The device enters its text config mode on "call obtafen!" and must answer
                // "enter config state." before "display configs!" is sent. "bye obtafen!" leaves
                // the mode.
                if (!resultone.Contains("enter config state."))
                {
                    msg = "error";
                }
                else
                {
                    byte[] sinBuf1 = System.Text.Encoding.Default.GetBytes("display configs!".ToCharArray());
                    try
                    {
                        socket.Send(sinBuf1, sinBuf1.Length, SocketFlags.None);
                        Thread.Sleep(100);
                        bytecount = socket.Receive(data);
                    }
                    catch (Exception ex)
                    {
                        // msg is still empty at this point, so a failed configuration read leaves
                        // EditionInfo empty and Type unchanged.
                        devicemodel.EditionInfo = msg;
                        return;
                    }
                    msg += Encoding.ASCII.GetString(data, 0, bytecount);
                    // The reply is split on '\n' and read by position; it must hold at least five
                    // lines, because indexing a shorter array throws and nothing here catches it.
                    // Lines keep any trailing '\r': MAC, host address and gateway are trimmed,
                    // while the netmask is stored as split.
                    string[] deviceinforarray = msg.Split('\n');
                    string line2 = deviceinforarray[2];
                    string line3 = deviceinforarray[3];

                    string line1 = deviceinforarray[1];

                    string line0 = deviceinforarray[0];
                    // Each value is the text between the first ':' of its line and the next one,
                    // because the Split result is indexed at 1.
                    if (line0.Contains("MAC"))
                    {
                        string[] deviceMAC = line0.Split(':');
                        devicemodel.MAC = deviceMAC[1].Trim();
                    }

                    string line4 = deviceinforarray[4];
                    // Host address, gateway and netmask are each looked for on two neighbouring
                    // lines, 3 or 4, 2 or 3, and 1 or 2, and a match on the later line overrides
                    // the earlier one.
                    if (line3.Contains("host ipaddress:"))
                    {
                        string[] devicehostipaddress = line3.Split(':');
                        devicemodel.HostAddress = devicehostipaddress[1].Trim();
                    }
                    if (line4.Contains("host ipaddress:"))
                    {
                        string[] devicehostipaddress = line4.Split(':');
                        devicemodel.HostAddress = devicehostipaddress[1].Trim();
                    }
                    string[] comapdata = line2.Split(':');
                    if (comapdata[0].Contains("device gateway"))
                    {
                        devicemodel.Wangguan = comapdata[1].Trim();
                    }
                    string[] compatedataT = line3.Split(':');
                    if (compatedataT[0].Contains("device gateway"))
                    {
                        devicemodel.Wangguan = compatedataT[1].Trim();
                    }
                    string[] deviceinfor = line1.Split(':');
                    string[] deviceinforT = line2.Split(':');
                    if (deviceinfor[0].Contains("device netmask"))
                    {
                        devicemodel.Netmask = deviceinfor[1];
                    }
                    if (deviceinforT[0].Contains("device netmask"))
                    {
                        devicemodel.Netmask = deviceinforT[1];
                    }
                    byte[] sinBuf2 = System.Text.Encoding.Default.GetBytes("bye obtafen!".ToCharArray());
                    // The closing "bye obtafen!" is sent outside any try, and its reply is read
                    // and dropped.
                    socket.Send(sinBuf2, sinBuf2.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    try
                    {
                        bytecount = socket.Receive(data);
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            else
            {
                msg = "error";
            }
            // Type comes from the first firmware text found, in this order; LAN2thermocouple and
            // 1W340E both map to E, and with no match Type keeps its earlier value.
            if (msg.Contains("firmware:1W340A"))
            {
                devicemodel.Type = "A";
            }
            else if (msg.Contains("firmware:1W340B"))
            {
                devicemodel.Type = "B";
            }
            else if (msg.Contains("firmware:1W340C"))
            {
                devicemodel.Type = "C";
            }
            else if (msg.Contains("firmware:1W340D"))
            {
                devicemodel.Type = "D";
            }
            else if (msg.Contains("firmware:LAN2thermocouple"))
            {
                devicemodel.Type = "E";
            }
            else if (msg.Contains("firmware:1W340E"))
            {
                devicemodel.Type = "E";
            }
            else if (msg.Contains("firmware:LAN3thermocouple"))
            {
                devicemodel.Type = "G";
            }
            devicemodel.EditionInfo = msg;
        }

        /// <summary>
        /// 继电器电平状态
        /// </summary>
        public static bool Channljidianstate(TcpTest.Model.DeviceModel devicemodel, int state)
        {
            // Sets the relay level with bb 83 02 01 and one state byte, and when the first four
            // reply bytes are 83 55 55 55 stores state in InRelayStatus. Extra reply bytes are
            // ignored, a shorter reply fails, and a send or receive exception returns false.
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            // state goes through its decimal text parsed as hexadecimal, so 1 is sent as 0x01 but
            // 10 as 0x10, which is 16; digits that make more than 0xFF throw here, outside any
            // try.
            byte[] sendata = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("83", 16), Convert.ToByte("02", 16), Convert.ToByte("01", 16), Convert.ToByte(state.ToString(), 16) };
            bool Issucess = false;
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                byte[] mybytes = new byte[socket.ReceiveBufferSize];
                // The acknowledgement begins with 83, where the set commands elsewhere in this
                // class expect 81.
                byte[] expectedAck = new byte[] { Convert.ToByte("83", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16) };
                byte OK1 = Convert.ToByte("83", 16);
                byte OK2 = Convert.ToByte("FF", 16);
                byte OK3 = Convert.ToByte("FF", 16);
                byte OK4 = Convert.ToByte("FF", 16);
                int readbyte = 0;
                try
                {
                    socket.Send(sendata, sendata.Length, SocketFlags.None);
                    // This exchange waits 200 ms before reading, twice the pause used elsewhere.
                    Thread.Sleep(200);
                    readbyte = socket.Receive(mybytes);
                }
                catch (Exception ex)
                {
                    Issucess = false;
                    return Issucess;
                }
                // When at least four bytes arrived only the first four are kept; otherwise the
                // array keeps the short length and fails the length test.
                byte[] receiveddata = new byte[readbyte];
                if (readbyte>=4)
                {
                    receiveddata = new byte[4];
                    for (int j = 0; j < 4; j++)
                    {
                        receiveddata[j] = mybytes[j];
                    }
                }
                bool checkbyte = false;
                if (receiveddata.Length == 4)
                {
                    for (int j = 0; j < receiveddata.Length; j++)
                    {
                        if (expectedAck[j] != receiveddata[j])
                        {
                            checkbyte = true;

                        }
                    }
                }
                // checkbyte is set by a mismatch, the opposite sense of the variable of that name
                // in RelayClear and SetRelayInfo, where true means a match.
                if (!checkbyte && receiveddata.Length == 4)
                {
                    Issucess = true;
                    devicemodel.InRelayStatus = state;
                }
            }
            return Issucess;
        }

        /// <summary>
        /// Changes the device gateway through the text mode in four steps: "call obtafen!", "set
        /// device gateway:" with the new value, "save configs!" and "device reset!". An exception
        /// in any of the first three steps returns false. The model is updated and true returned
        /// only from the catch of the reset step, that is when its Send or Receive throws; if the
        /// reset is answered normally, the method returns false with the model unchanged.
        /// </summary>
        public static bool UpdateGateway(TcpTest.Model.DeviceModel device, string newgateway)
        {
            Socket socket = DBHerpal.sockets[device.Ip];
            socket.ReceiveTimeout = 5000;
            int readbyte = 0;
            string msg = "";
            if (socket.Connected)
            {
                string modifyip = "set device gateway:" + newgateway;
                byte[] buffer = new byte[socket.ReceiveBufferSize];
                byte[] mybytes = System.Text.Encoding.Default.GetBytes("call obtafen!".ToCharArray());
                try
                {
                    socket.Send(mybytes, mybytes.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(buffer);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(buffer, 0, readbyte);
                byte[] mybytes1 = System.Text.Encoding.Default.GetBytes(modifyip.ToCharArray());
                try
                {
                    socket.Send(mybytes1, mybytes1.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(mybytes1);
                }
                catch (Exception ex)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(buffer, 0, readbyte);
                byte[] mybytes2 = System.Text.Encoding.Default.GetBytes("save configs!".ToCharArray());
                try
                {
                    socket.Send(mybytes2, mybytes2.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(buffer);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(buffer, 0, readbyte);
                byte[] mybytes3 = System.Text.Encoding.Default.GetBytes("device reset!".ToCharArray());
                try
                {
                    socket.Send(mybytes3, mybytes3.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(mybytes3);
                }
                catch (Exception ex)
                {
                    device.Wangguan = newgateway;
                    string str2 = device.EditionInfo;
                    string[] Allstr = str2.Split('\n');
                    string oldgateway = Allstr[2];
                    string[] oldgatewaystr = oldgateway.Split(':');
                    string oldip = oldgatewaystr[0];
                    string newip = newgateway + "\r";
                    string newdevicestr = oldip + ":" + newip;
                    Allstr[2] = newdevicestr;
                    string strall = "";
                    foreach (var item in Allstr)
                    {
                        strall += item + "\n";
                    }

                    device.EditionInfo = strall;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Same four-step text sequence as UpdateGateway, and likewise it reports success only when
        /// the reset step throws. Instead of rewriting a line it replaces every occurrence of
        /// "device gateway:" plus the current Wangguan in EditionInfo; if that exact text is
        /// absent, EditionInfo stays as it was while Wangguan still changes.
        /// </summary>
        public static bool UpdateDeviceGateway(TcpTest.Model.DeviceModel device, string Gateway)
        {
            Socket socket = DBHerpal.sockets[device.Ip];
            socket.ReceiveTimeout = 5000;
            int readbyte = 0;
            string msg = "";
            if (socket.Connected)
            {
                string modifyip = "set device gateway:" + Gateway;
                byte[] mybytes = new byte[socket.ReceiveBufferSize];
                byte[] sinBuf = System.Text.Encoding.Default.GetBytes("call obtafen!".ToCharArray());
                try
                {
                    socket.Send(sinBuf, sinBuf.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(mybytes);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(mybytes, 0, readbyte);
                byte[] sinBuf1 = System.Text.Encoding.Default.GetBytes(modifyip.ToCharArray());
                try
                {
                    socket.Send(sinBuf1, sinBuf1.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(sinBuf1);
                }
                catch (Exception ex)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(mybytes, 0, readbyte);
                byte[] sinBuf2 = System.Text.Encoding.Default.GetBytes("save configs!".ToCharArray());
                try
                {
                    socket.Send(sinBuf2, sinBuf2.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(mybytes);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(mybytes, 0, readbyte);
                byte[] sinBuf3 = System.Text.Encoding.Default.GetBytes("device reset!".ToCharArray());
                try
                {
                    socket.Send(sinBuf3, sinBuf3.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(sinBuf3);
                }
                catch (Exception ex)
                {
                    string deviceold = "device gateway:" + device.Wangguan;
                    string devicenew = "device gateway:" + Gateway;
                    device.EditionInfo = device.EditionInfo.Replace(deviceold, devicenew);
                    device.Wangguan = Gateway;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 修改网络子网掩码
        /// </summary>
        public static bool UpdateDeviceNetmask(TcpTest.Model.DeviceModel device, string netmask)
        {
            // Same four-step sequence for the netmask; when the reset step throws it replaces
            // "device netmask:" plus the stored Netmask in EditionInfo and stores the new netmask.
            // getAllVersion stores Netmask exactly as split from its line, so the text replaced is
            // the one it read there.
            Socket socket = DBHerpal.sockets[device.Ip];
            socket.ReceiveTimeout = 5000;
            int readbyte = 0;
            string msg = "";
            if (socket.Connected)
            {
                string modifyip = "set device netmask:" + netmask;
                byte[] data = new byte[socket.ReceiveBufferSize];
                byte[] sinBuf = System.Text.Encoding.Default.GetBytes("call obtafen!".ToCharArray());
                try
                {
                    socket.Send(sinBuf, sinBuf.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf1 = System.Text.Encoding.Default.GetBytes(modifyip.ToCharArray());
                try
                {
                    socket.Send(sinBuf1, sinBuf1.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(sinBuf1);
                }
                catch (Exception ex)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf2 = System.Text.Encoding.Default.GetBytes("save configs!".ToCharArray());
                try
                {
                    socket.Send(sinBuf2, sinBuf2.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf3 = System.Text.Encoding.Default.GetBytes("device reset!".ToCharArray());
                try
                {
                    socket.Send(sinBuf3, sinBuf3.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(sinBuf3);
                }
                catch (Exception ex)
                {
                    string oldinfo = "device netmask:" + device.Netmask;
                    string newinfo = "device netmask:" + netmask;
                    device.EditionInfo = device.EditionInfo.Replace(oldinfo, newinfo);
                    device.Netmask = netmask;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same four-step sequence with "set host ipaddress:"; when the reset step throws it
        /// replaces "host ipaddress:" plus HostAddress in EditionInfo and stores hostip, reporting
        /// true.
        /// </summary>
        public static bool UpdateHostAddress(TcpTest.Model.DeviceModel device, string hostip)
        {
            Socket socket = DBHerpal.sockets[device.Ip];
            socket.ReceiveTimeout = 5000;
            int readbyte = 0;
            string msg = "";
            if (socket.Connected)
            {
                string modifyip = "set host ipaddress:" + hostip;
                byte[] data = new byte[socket.ReceiveBufferSize];
                byte[] sinBuf = System.Text.Encoding.Default.GetBytes("call obtafen!".ToCharArray());
                try
                {
                    socket.Send(sinBuf, sinBuf.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf1 = System.Text.Encoding.Default.GetBytes(modifyip.ToCharArray());
                try
                {
                    socket.Send(sinBuf1, sinBuf1.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(sinBuf1);
                }
                catch (Exception ex)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf2 = System.Text.Encoding.Default.GetBytes("save configs!".ToCharArray());
                try
                {
                    socket.Send(sinBuf2, sinBuf2.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                }
                catch (Exception ex1)
                {
                    return false;
                }
                msg = msg + Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf3 = System.Text.Encoding.Default.GetBytes("device reset!".ToCharArray());
                try
                {
                    socket.Send(sinBuf3, sinBuf3.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(sinBuf3);
                }
                catch (Exception ex)
                {
                    string oldinfo = "host ipaddress:" + device.HostAddress;
                    string newinfo = "host ipaddress:" + hostip;
                    device.EditionInfo = device.EditionInfo.Replace(oldinfo, newinfo);
                    device.HostAddress = hostip;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same four-step sequence with "set device ipaddress:", with a further 50 ms pause after
        /// each read. When the reset step throws only the model's Ip becomes newip: EditionInfo is
        /// not touched and DBHerpal.sockets keeps its entry under the old IP, so lookups such as
        /// DBHerpal.sockets[devicemodel.Ip] here need a socket stored under the new IP.
        /// </summary>
        public static bool UpdateIp(TcpTest.Model.DeviceModel devicemodel, string newip)
        {
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            string msg = "";
            int readbyte = 0;
            socket.ReceiveTimeout = 5000;

            if (socket.Connected)
            {
                byte[] data = new byte[socket.ReceiveBufferSize];
                string modifyip = "set device ipaddress:" + newip;
                byte[] sinBuf = System.Text.Encoding.Default.GetBytes("call obtafen!".ToCharArray());
                try
                {
                    socket.Send(sinBuf, sinBuf.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                    Thread.Sleep(50);
                }
                catch (Exception ex1)
                {

                    return false;
                }
                msg += Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf1 = System.Text.Encoding.Default.GetBytes(modifyip.ToCharArray());
                try
                {
                    socket.Send(sinBuf1, sinBuf1.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                    Thread.Sleep(50);
                }
                catch (Exception ex)
                {
                    return false;
                }
                msg += Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf2 = System.Text.Encoding.Default.GetBytes("save configs!".ToCharArray());
                try
                {
                    socket.Send(sinBuf2, sinBuf2.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                    Thread.Sleep(50);

                }
                catch (Exception ex1)
                {

                    return false;
                }

                msg += Encoding.ASCII.GetString(data, 0, readbyte);
                byte[] sinBuf3 = System.Text.Encoding.Default.GetBytes("device reset!".ToCharArray());
                try
                {
                    socket.Send(sinBuf3, sinBuf3.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(data);
                    Thread.Sleep(50);
                }
                catch (Exception ex)
                {
                    devicemodel.Ip = newip;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 得到FM两路探头
        /// </summary>
        public static void GetFMModellist(TcpTest.Model.DeviceModel devicemodel, ref List<TcpTest.Model.TantouModel> FM1, ref List<TcpTest.Model.TantouModel> FM2)
        {
            // Splits the FM75 probes into two channels by the -1 or -2 ending GetFM75RID puts in
            // their names, for example F3-2 into FM2, keeping Tantoulist order. The lists are
            // added to rather than replaced, and Tantoulist must not be null.
            foreach (var item in devicemodel.Tantoulist)
            {
                if (item.TantouType == "FM75")
                {
                    if (item.Tantouname.Contains("-1")) //第一路
                    {
                        FM1.Add(item);
                    }
                    if (item.Tantouname.Contains("-2")) //第二路
                    {
                        FM2.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 通过socket发送命令读取数据
        /// </summary>
        public static byte[] ReadData(Socket clienttest, byte[] bytes)
        {
            // Sends one frame and returns exactly the bytes of one Receive, an empty array when
            // zero bytes come back, or null after any send or receive exception; callers test for
            // null before checking an acknowledgement.
            byte[] bcollect = null;
            try
            {
                int readbyte = 0;
                byte[] mybytes = new byte[clienttest.ReceiveBufferSize];
                clienttest.Send(bytes, bytes.Length, SocketFlags.None);
                Thread.Sleep(100);
                readbyte = clienttest.Receive(mybytes);
                bcollect = new byte[readbyte];
                for (int i = 0; i < readbyte; i++)
                {
                    bcollect[i] = mybytes[i];
                }
            }
            catch (Exception)
            {

            }
            return bcollect;
        }
        public static bool SetFMxiaozhun(TcpTest.Model.DeviceModel devicemodel, int num, int tempindex, int tempcalib)
        {
            // Writes one FM75 or Max6675 calibration value: the frame is chosen by Type, E, G or
            // any other, and carries num, tempindex and tempcalib as single bytes before ff.
            // Convert.ToByte throws for values outside 0 to 255 while the frames are built, before
            // the socket is checked, so a negative offset must arrive already as a byte value.
            // Success needs exactly 81 55 55 55; a null reply, another length or a differing byte
            // gives false.
            bool ISsucess = true;
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            byte[] wSetOffset = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("05", 16), Convert.ToByte(num), Convert.ToByte(tempindex), Convert.ToByte(tempcalib), Convert.ToByte("ff", 16) };
            byte[] eSetOffset = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("08", 16), Convert.ToByte(num), Convert.ToByte(tempindex), Convert.ToByte(tempcalib), Convert.ToByte("ff", 16) };
            byte[] gSetOffset = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("0f", 16), Convert.ToByte(num), Convert.ToByte(tempindex), Convert.ToByte(tempcalib), Convert.ToByte("ff", 16) };
            byte[] expectedAck = new byte[] { Convert.ToByte("81", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16) };
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                byte[] reply = null;
                if (devicemodel.Type == "E")
                {
                    reply = ReadData(socket, eSetOffset);
                }
                else if (devicemodel.Type == "G")
                {
                    reply = ReadData(socket, gSetOffset);
                }
                else
                {
                    reply = ReadData(socket, wSetOffset);
                }
                if (reply != null)
                {
                    if (reply.Length == 4)
                    {
                        for (int i = 0; i < reply.Length; i++)
                        {
                            if (reply[i] != expectedAck[i])
                            {
                                ISsucess = false;
                            }
                        }
                    }
                    else
                    {
                        ISsucess = false;
                    }
                }
                else
                {
                    ISsucess = false;
                }
            }
            else
            {
                ISsucess = false;
            }
            return ISsucess;
        }

        public static TantouModel GetProtById(string id,string ip)
        {
            // Returns the first probe of the device at ip whose TantouId equals id, or null. The
            // IP must belong to a device in ArryModel.devicelist with a Tantoulist, or the null
            // device or list throws. IDs can repeat across types, as an FM75 on bit 2 of channel 1
            // and an SH10 on bit 2 both have ID "2", so the first in list order wins.
            TantouModel model = null;
            DeviceModel device = GetDeviceModelByIp(ip);
            for (int i = 0; i < device.Tantoulist.Count; i++)
            {
                if (device.Tantoulist[i].TantouId == id)
                {
                    model = device.Tantoulist[i];
                    break;
                }
            }
            return model;
        }
        public static TantouModel GetProtByName(string name, string ip)
        {
            // Same lookup and preconditions as GetProtById, matching Tantouname exactly and
            // returning the first match in list order.
            TantouModel model = null;
            DeviceModel device = GetDeviceModelByIp(ip);
            for (int i = 0; i < device.Tantoulist.Count; i++)
            {
                if (device.Tantoulist[i].Tantouname == name)
                {
                    model = device.Tantoulist[i];
                    break;
                }
            }
            return model;
        }
        /// <summary>
        /// Reads SH10 calibration with bb 82 06: from offset 4, each pair of bytes gives a
        /// temperature offset and a humidity offset for the next SH10 probe in list order. Each
        /// byte is signed, in 1/16 units: 0x10 gives 1.0 and 0xF8 gives -(256 − 248) × 0.0625 =
        /// -0.5. A reply of 5 bytes or fewer changes nothing, and every exception, including more
        /// pairs than SH10 probes, is swallowed after the earlier probes were already set.
        /// </summary>
        public static void GetSH10Calib(Socket clienttest,TcpTest.Model.DeviceModel devicemodel)
        {
            try
            {
                byte[] cmd = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("06", 16) };
                if (clienttest.Connected)
                {
                    int readbyte = 0; byte[] mybytes = new byte[clienttest.ReceiveBufferSize];
                    clienttest.Send(cmd, cmd.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = clienttest.Receive(mybytes);
                    byte[] databyte = new byte[readbyte];
                    for (int i = 0; i < readbyte; i++)
                    {
                        databyte[i] = mybytes[i];
                    }
                    int index = 0;
                    if (databyte.Length > 5)
                    {
                        TantouModel model = null;
                        for (int j = 4; j < databyte.Length - 1; j = j + 2)
                        {
                            // The pairs attach to the SH10 probes in the order Tantoulist holds
                            // them; the FM75 or Max6675 probes listed before them are skipped.
                            while (devicemodel.Tantoulist[index].TantouType != "SH10") index++;
                            model = devicemodel.Tantoulist[index];
                            if (model.TantouType == "SH10")
                            {
                                if (databyte[j] <= 127)
                                {
                                    model.Temxiaoyan = databyte[j] * 0.0625;
                                }
                                else
                                {
                                    int ll = 256 - databyte[j];
                                    model.Temxiaoyan = -1 * (ll * 0.0625);
                                }
                                if (databyte[j + 1] <= 127)
                                {
                                    model.HumCalib = databyte[j + 1] * 0.0625;
                                }
                                else
                                {
                                    int ll = 256 - databyte[j + 1];
                                    model.HumCalib = -1 * (ll * 0.0625);
                                }
                                index++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes one SH10 calibration with bb 81 06 followed by num, probeindex and the two
        /// offsets as single bytes, then ff. Convert.ToByte on a double rounds to the nearest
        /// integer, halves to even, and throws outside 0 to 255 before the socket is checked, so
        /// the offsets must already be byte values. Success needs exactly 81 55 55 55.
        /// </summary>
        public static bool SetSH10Calib(TcpTest.Model.DeviceModel device,int num,int probeindex,double tempcalib,double humcalib)
        {
            bool ISsucess = true;
            byte[] tcmd = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("06", 16), Convert.ToByte(num), Convert.ToByte(probeindex), Convert.ToByte(tempcalib), Convert.ToByte(humcalib), Convert.ToByte("ff", 16) };
            byte[] expectedAck = new byte[] { Convert.ToByte("81", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16) };
            Socket socket = DBHerpal.sockets[device.Ip];
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                byte[] reply = ReadData(socket, tcmd);
                if (reply != null)
                {
                    if (reply.Length == 4)
                    {
                        for (int i = 0; i < reply.Length; i++)
                        {
                            if (reply[i] != expectedAck[i])
                            {
                                ISsucess = false;
                            }
                        }
                    }
                    else
                    {
                        ISsucess = false;
                    }
                }
                else
                {
                    ISsucess = false;
                }
            }
            else
            {
                ISsucess = false;
            }

            return ISsucess;

        }

        /// <summary>
        /// Reads FM75 or Max6675 calibration offsets into Temxiaoyan. Type E sends bb 82 07 and G
        /// bb 82 0f, once each, applied to every entry of Tantoulist in order; other types send bb
        /// 82 05 00 with a last byte of 0 and then 1, filling channel-1 probes from the first reply
        /// and channel-2 probes from the second. Each reply byte from offset 4 up to the one before
        /// the last encodes one offset in its decimal digits and is matched to the probe list by
        /// position.
        /// </summary>
        public static void GetFMxiaozhun(Socket clienttest,TcpTest.Model.DeviceModel devicemodel)
        {
            byte[] bytes_w = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("05", 16), Convert.ToByte("00"), 0 };
            byte[] bytes_1 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("07", 16) };
            byte[] bytes_e = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("0f", 16) };
            
            List<TantouModel> FM1 = new List<TantouModel>();
            List<TantouModel> FM2 = new List<TantouModel>();
            List<TantouModel> list = new List<TantouModel>();
            // For E and G the whole Tantoulist becomes FM1, so offsets are matched by position to
            // every probe, whatever its type.
            if (devicemodel.Type == "E" || devicemodel.Type == "G")
            {
                FM1 = devicemodel.Tantoulist;
            }
            else
            {
                GetFMModellist(devicemodel, ref FM1, ref FM2);
            }
            
            for (int j = 0; j < 2; j++)
            {
                int readbyte = 0;
                byte[] mybytes = new byte[clienttest.ReceiveBufferSize];
                byte[] data = null;
                // For types other than E and G the last frame byte selects the channel, 0 on the
                // first pass and 1 on the second.
                bytes_w[4] = Convert.ToByte(j);
                try
                {
                    if (devicemodel.Type == "E")
                    {
                        clienttest.Send(bytes_1, bytes_1.Length, SocketFlags.None);
                    }
                    else if (devicemodel.Type == "G")
                    {
                        clienttest.Send(bytes_e, bytes_e.Length, SocketFlags.None);
                    }
                    else
                    {
                        clienttest.Send(bytes_w, bytes_w.Length, SocketFlags.None);
                    }
                    Thread.Sleep(100);
                    readbyte = clienttest.Receive(mybytes);
                }
                catch (Exception)
                {
                    // A failed exchange skips this pass; for E and G the continue also passes over
                    // the break and return below, so the same command is sent a second time.
                    continue;
                }
                data = new byte[readbyte];
                for (int i = 0; i < readbyte; i++)
                {
                    data[i] = mybytes[i];
                }
                if (data[3] > 0)
                {
                    int index = 0;
                    for (int i = 4; i < readbyte - 1; i++)
                    {
                        try
                        {
                            // Each byte is read in decimal: the last digit is a code and the
                            // digits before it the value. Codes 0 and 1 put the decimal point one
                            // digit in, 2 and 3 put every digit after it, 4 and 5 give whole
                            // degrees; 1, 2 and 4 are positive, 0, 3 and 5 negative. For example
                            // 121 gives 1.2, 250 gives -2.5, 123 gives -0.12 and 254 gives 25.
                            string str = data[i].ToString();
                            string code = str.Substring(str.Length - 1, 1);
                            string digits = "";
                            digits = str.Substring(0, str.Length - 1);
                            int decimals = 0;
                            // A single-digit byte has no value digits and gives 0; code 0 or 1
                            // with one digit gets no decimals and also gives 0, as 51 does, and
                            // codes 6 to 9 always give 0.
                            if (digits.Length >= 1)
                            {
                                if (code == "0" || code == "1")
                                {
                                    decimals = digits.Length - 1;
                                }
                                else if (code == "2" || code == "3")
                                {
                                    decimals = digits.Length;
                                }
                                else if (code == "4" || code == "5")
                                {
                                    decimals = 0;
                                }
                            }
                            int value = 0;
                            try
                            {
                                // Convert.ToInt32 of empty digits throws and is caught, leaving
                                // value at 0.
                                value = Convert.ToInt32(digits);
                            }
                            catch (Exception) { }
                            if (j == 0)
                            {
                                if (FM1.Count == 0)
                                {
                                    // With no probes for the channel the byte is skipped without
                                    // advancing index.
                                    continue;
                                }
                                if (decimals == 0)
                                {
                                    if (data[i] == 0)
                                    {
                                        FM1[index].Temxiaoyan = 0;
                                    }
                                    else if (digits == "")
                                    {
                                        FM1[index].Temxiaoyan = 0;
                                    }
                                    else if (code == "4")
                                    {
                                        FM1[index].Temxiaoyan = value;
                                    }
                                    else if (code == "5")
                                    {
                                        FM1[index].Temxiaoyan = -value;
                                    }
                                    else
                                    {
                                        FM1[index].Temxiaoyan = 0;
                                    }
                                }
                                else
                                {
                                    if (data[i] == 0)
                                    {
                                        FM1[index].Temxiaoyan = 0;
                                    }
                                    else if (digits == "")
                                    {
                                        FM1[index].Temxiaoyan = 0;
                                    }
                                    else if (code == "1" || code == "2")
                                    {
                                        FM1[index].Temxiaoyan = value / Math.Pow(10, decimals);
                                    }
                                    else if (code == "0" || code == "3")
                                    {
                                        FM1[index].Temxiaoyan = -value / Math.Pow(10, decimals);
                                    }
                                    else
                                    {
                                        FM1[index].Temxiaoyan = 0;
                                    }
                                }
                                list.Add(FM1[index]);

                                // The copy into Tantoulist matches on TantouId and type, so an SH10
                                // probe with the same bit number keeps its own value.
                                for (int ii = 0; ii < devicemodel.Tantoulist.Count; ii++)
                                {
                                    if (devicemodel.Tantoulist[ii].TantouId == FM1[index].TantouId && devicemodel.Tantoulist[ii].TantouType == FM1[index].TantouType)
                                    {
                                        devicemodel.Tantoulist[ii].Temxiaoyan = FM1[index].Temxiaoyan;
                                    }
                                }
                            }
                            else if (j == 1)
                            {
                                if (FM2.Count == 0)
                                {
                                    continue;
                                }
                                if (decimals == 0)
                                {
                                    if (data[i] == 0)
                                    {
                                        FM2[index].Temxiaoyan = 0;
                                    }
                                    else if (digits == "")
                                    {
                                        FM2[index].Temxiaoyan = 0;
                                    }
                                    else if (code == "4")
                                    {
                                        FM2[index].Temxiaoyan = value;
                                    }
                                    else if (code == "5")
                                    {
                                        FM2[index].Temxiaoyan = -value;
                                    }
                                    else
                                    {
                                        FM2[index].Temxiaoyan = 0;
                                    }
                                }
                                else
                                {
                                    if (data[i] == 0)
                                    {
                                        FM2[index].Temxiaoyan = 0;
                                    }
                                    else if (digits == "")
                                    {
                                        FM2[index].Temxiaoyan = 0;
                                    }
                                    else if (code == "1" || code == "2")
                                    {
                                        FM2[index].Temxiaoyan = value / Math.Pow(10, decimals);
                                    }
                                    else if (code == "0" || code == "3")
                                    {
                                        FM2[index].Temxiaoyan = -value / Math.Pow(10, decimals);
                                    }
                                    else
                                    {
                                        FM2[index].Temxiaoyan = 0;
                                    }
                                }
                                for (int ii = 0; ii < devicemodel.Tantoulist.Count; ii++)
                                {
                                    if (devicemodel.Tantoulist[ii].TantouId == FM2[index].TantouId && devicemodel.Tantoulist[ii].TantouType == FM2[index].TantouType)
                                    {
                                        devicemodel.Tantoulist[ii].Temxiaoyan = FM2[index].Temxiaoyan;
                                    }
                                }
                                list.Add(FM2[index]);
                            }
                            // index advances only after a byte was stored, so when handling a byte
                            // throws, the next byte goes to the same probe.
                            index++;
                        }
                        catch (Exception exch)
                        {
                            // An exception whose message contains "Index" shows a message box in
                            // the language chosen by Settings.Default.Language, English when it is
                            // true; other exceptions are ignored.
                            if (exch.Message.Contains("Index"))
                            {
                                if (_1W340.Properties.Settings.Default.Language)
                                {
                                    MessageBox.Show("Get probe calibration value error!");
                                }
                                else
                                {
                                    MessageBox.Show("获取探头校准值出错！");
                                }
                            }
                        }

                    }
                }
                // E stops after one pass with break and G returns; other types go on to the second
                // channel.
                if (devicemodel.Type == "E")
                {
                    break;
                }
                if (devicemodel.Type == "G")
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Maps a 4-bit value to its signed meaning: 8 to 15 become -8 to -1, so 13 gives -3, and
        /// every other value, including those above 15, is returned unchanged.
        /// </summary>
        public static int GetCalibraition(int value)
        {
            int x = 0;
            int shifu = value;
            switch (shifu)
            {
                case 15:
                    x = -1;
                    break;
                case 14:
                    x = -2;
                    break;
                case 13:
                    x = -3;
                    break;
                case 12:
                    x = -4;
                    break;
                case 11:
                    x = -5;
                    break;
                case 10:
                    x = -6;
                    break;
                case 9:
                    x = -7;
                    break;
                case 8:
                    x = -8;
                    break;
                default:
                    x = value;
                    break;
            }
            return x;
        }

        /// <summary>
        /// Reads all stored calibration of a device: first FM75 or Max6675 offsets through
        /// GetFMxiaozhun, where Type E stops, then SH10 through GetSH10Calib, then DS18B20 offsets
        /// with bb 82 00 and AD values with bb 82 03. kk counts the commands, so it decides which
        /// probe type a reply fills even when a reply is skipped. A receive exception stops the
        /// remaining commands.
        /// </summary>
        public static void Getxiaozhun(TcpTest.Model.DeviceModel devicemodel)
        {
            byte[] bytes1 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("00", 16) };
            byte[] bytes2 = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("03", 16) };
            ArrayList arraylist = new ArrayList();
            arraylist.Add(bytes1);
            arraylist.Add(bytes2);

            byte[] info = null;
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                GetFMxiaozhun(socket,devicemodel);
                if (devicemodel.Type == "E")
                {
                    return;
                }
                GetSH10Calib(socket, devicemodel);
                int kk = 0;
                foreach (var item in arraylist)
                {
                    byte[] iitem = (byte[])item;
                    byte[] mybytes = new byte[socket.ReceiveBufferSize];
                    int readbyte = 0;
                    try
                    {
                        socket.Send(iitem, iitem.Length, SocketFlags.None);
                        Thread.Sleep(100);
                        readbyte = socket.Receive(mybytes);
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    info = new byte[readbyte];
                    for (int i = 0; i < readbyte; i++)
                    {
                        info[i] = mybytes[i];
                    }
                    // A zero in byte 3 leaves nothing to apply; kk still advances so the AD reply
                    // is not taken for the DS18B20 one.
                    if (info[3] == 0)
                    {
                        kk++;
                        continue;
                    }
                    else
                    {
                        if (devicemodel.Tantoulist==null)
                        {
                            return;
                        }
                        int index = 4;
                        foreach (var item1 in devicemodel.Tantoulist)
                        {
                            if (kk == 0)
                            {
                                if (item1.TantouType == "DS18B20")
                                {
                                    try
                                    {
                                        // Each DS18B20 probe, in list order, takes one byte from
                                        // offset 4 and keeps only its upper four bits as a signed
                                        // whole-degree offset: 0xD0 is 208 / 16 = 13, giving -3.
                                        int shifu = mybytes[index] / 16;
                                        int yushu = GetCalibraition(shifu);
                                        item1.Temxiaoyan = yushu;
                                    }
                                    catch (Exception)
                                    {
                                        item1.Temxiaoyan = 0;
                                    }
                                    index++;
                                }
                            }
                            if (kk == 1)
                            {
                                if (item1.TantouType == "AD")
                                {
                                    // Each AD probe takes the next four bytes unchanged into
                                    // Adxiaoyan[0] to [3]; index runs on across probes, so they
                                    // are filled in list order.
                                    for (int k = 0; k < 4; k++)
                                    {
                                        item1.Adxiaoyan[k] = info[index];
                                        index++;
                                    }
                                }
                            }
                        }
                        kk++;
                    }
                }
            }
        }

        /// <summary>
        /// Sends a frame built by the caller and returns true only for a reply of exactly 81 55 55
        /// 55. Expected and received bytes are compared as decimal text with a space after each
        /// byte, so a longer or shorter reply fails. Send and receive exceptions are swallowed;
        /// with nothing read the text is empty and the result false.
        /// </summary>
        public static bool Setxiaozhun(TcpTest.Model.DeviceModel devicemodel, byte[] command)
        {
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            socket.ReceiveTimeout = 5000;
            string reallbytestr = Convert.ToByte("81", 16).ToString() + " " + Convert.ToByte("55", 16).ToString() + " " + Convert.ToByte("55", 16).ToString() + " " + Convert.ToByte("55", 16).ToString() + " ";
            if (socket.Connected)
            {
                string receivebytestr = "";
                byte[] mybytes = new byte[socket.ReceiveBufferSize];
                try
                {
                    socket.Send(command, command.Length, SocketFlags.None);
                }
                catch (Exception ex)
                {

                }
                Thread.Sleep(100);
                int readbyte = 0;
                try
                {
                    readbyte = socket.Receive(mybytes);
                }
                catch (Exception ex) { }
                for (int i = 0; i < readbyte; i++)
                {
                    receivebytestr += mybytes[i].ToString() + " ";
                }
                if (receivebytestr == reallbytestr)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends the relay frame of SetRelayInfo with the control byte and all four value bytes
        /// zero; GetRelayInfo treats a zero control byte or four zero value bytes as no control
        /// probe. A send exception is ignored and a receive exception returns false.
        /// </summary>
        public static bool RelayClear(TcpTest.Model.DeviceModel devicemodel)
        {
            // Bytes 3 and 4 are 06 and 00 as in SetRelayInfo, and the five zeros sit where
            // SetRelayInfo puts the control byte and the two values.
            byte[] bytes = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("04", 16), Convert.ToByte("06", 16), Convert.ToByte("00", 16), 0, 0, 0, 0, 0 };
            byte[] expectedAck = new byte[] { Convert.ToByte("81", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16) };
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            socket.ReceiveTimeout = 5000;

            byte[] mybytes = new byte[socket.ReceiveBufferSize];
            if (socket.Connected)
            {
                bool checkbyte = true;
                try
                {
                    socket.Send(bytes, bytes.Length, SocketFlags.None);
                }
                catch (Exception) { }
                Thread.Sleep(100);
                int readbyte = 0; 
                try
                {
                    readbyte = socket.Receive(mybytes);
                }
                catch (Exception ex)
                {
                    return false;
                }
                // The comparison covers the bytes received, and only the whole 4-byte
                // acknowledgement counts; zero bytes is no success.
                for (int i = 0; i < readbyte; i++)
                {
                    if (mybytes[i] != expectedAck[i])
                    {
                        checkbyte = false;
                    }
                }
                return checkbyte && readbyte == expectedAck.Length;
            }
            return false;
        }

        /// <summary>
        /// Writes the relay control settings: a control byte of 0x80 with type in bits 4 to 6 and
        /// index in bits 0 to 3, then chizhitem in bytes 6 and 7 and paojintem in bytes 8 and 9,
        /// encoded by type. Type 0 uses counts of 1/16 degree, type 2 whole degrees plus sixteenths
        /// and type 3 hundredths offset by 40; any other type sends zero for both values. On an
        /// exact 81 55 55 55 reply Chizhitem, Paojintem and Kongzhitantou are updated.
        /// </summary>
        public static bool SetRelayInfo(TcpTest.Model.DeviceModel devicemodel, int type, int index, double paojintem, double chizhitem)
        {
            byte[] bytes = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("81", 16), Convert.ToByte("04", 16), Convert.ToByte("06", 16), Convert.ToByte("00", 16), 0, 0, 0, 0, 0 };
            // Shifts bind tighter than |, so this is 0x80 | (type << 4) | index; type 2 and index
            // 3 give 0xA3. A type above 7 or an index above 15 runs into other bits, and a total
            // above 255 makes Convert.ToByte throw below.
            int control = 0x80 | type << 4 | index;
            int qf = 0;
            int qh = 0;
            int pf = 0;
            int ph = 0;
            if (type == 0)
            {
                if (chizhitem > 0)
                {
                    // Positive values are split high byte first: 25 degrees is 400 sixteenths, so
                    // qf is 1 and qh 144, 0x90.
                    qf = (int)(chizhitem / 0.0625 / 256);
                    qh = (int)(chizhitem / 0.0625) % 256;
                }
                else
                {
                    // Zero and negative values are sent as the 16-bit two's complement of the
                    // count, as the device sends negative DS18B20 readings. For example, −10 °C
                    // is −160 steps, 0xFF60.
                    qf = ((int)(chizhitem / 0.0625) >> 8) & 0xFF;
                    qh = (int)(chizhitem / 0.0625) & 0xFF;
                }
                if (paojintem > 0)
                {
                    // For paojintem the names are swapped, pf the low byte and ph the high, and
                    // the writes below swap back, so both values go high byte first.
                    pf = (int)((paojintem / 0.0625) % 256 );
                    ph =(int)( paojintem / 0.0625 / 256);
                }
                else
                {
                    pf = (int)(paojintem / 0.0625) & 0xFF;
                    ph = ((int)(paojintem / 0.0625) >> 8) & 0xFF;
                }

            }
            if (type == 2)
            {
                if (chizhitem > 0)
                {
                    qf = (int)chizhitem;
                    // In the FM75 form the whole degrees go into the first byte and the
                    // sixteenths of the fraction into the upper nibble of the second. For
                    // example, 25.5 gives 0x19, 0x80. Convert.ToByte throws above 255.
                    qh = (int)((chizhitem - qf) * 16) << 4;
                }
                else
                {
                    // Zero and negative values are two's complement, whole degrees rounded
                    // down: −10.25 gives 0xF5 (−11) and 0xC0 (+0.75).
                    qf = (int)Math.Floor(chizhitem) & 0xFF;
                    qh = (int)((chizhitem - Math.Floor(chizhitem)) * 16) << 4;
                }

                if (paojintem > 0)
                {
                    pf = (int)paojintem;
                    // paojintem uses the same form but goes fraction byte first, bytes 8 and 9
                    // getting ph and then pf, which is how GetRelayInfo reads it back.
                    ph = (int)((paojintem - pf) * 16) << 4;
                }
                else
                {
                    pf = (int)Math.Floor(paojintem) & 0xFF;
                    ph = (int)((paojintem - Math.Floor(paojintem)) * 16) << 4;
                }
            }
            if (type == 3)
            {
                // Type 3 adds 40 and counts hundredths, rounding with Convert.ToInt32, halves to
                // even: 25 gives 6500, sent as 0x19 0x64. Both values go high byte first; qh and
                // pf hold the high bytes here, unlike the other types.
                int dd = Convert.ToInt32((chizhitem + 40) * 100);
                int ff = Convert.ToInt32((paojintem + 40) * 100);
                qh = (dd >> 8) & 0xff;
                qf = (dd) & 0xff;
                pf = (ff >> 8) & 0xff;
                ph = (ff) & 0xff;
            }
            bytes[5] = Convert.ToByte(control);
            if (type == 3)
            {
                bytes[7] = Convert.ToByte(qf);
                bytes[6] = Convert.ToByte(qh);
                bytes[8] = Convert.ToByte(pf);
                bytes[9] = Convert.ToByte(ph);
            }
            else
            {
                bytes[7] = Convert.ToByte(qh);
                bytes[6] = Convert.ToByte(qf);
                bytes[8] = Convert.ToByte(ph);
                bytes[9] = Convert.ToByte(pf);
            }
            byte[] expectedAck = new byte[] { Convert.ToByte("81", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16), Convert.ToByte("55", 16) };
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            socket.ReceiveTimeout = 5000;
            int readbyte = 0;
            byte[] mybytes = new byte[socket.ReceiveBufferSize];
            if (socket.Connected)
            {
                try
                {
                    socket.Send(bytes, bytes.Length, SocketFlags.None);
                    Thread.Sleep(100);
                    readbyte = socket.Receive(mybytes);
                }
                catch (Exception ex)
                {
                    // An exception shows its text and leaves readbyte at 0, which the check below
                    // turns into false.
                    MessageBox.Show(ex.Message);
                }
                // The reply must be the whole 4-byte acknowledgement; a failed Receive or zero bytes
                // is no success. The model is updated only when none of the bytes differ.
                bool checkbyte = readbyte == expectedAck.Length;
                for (int i = 0; i < readbyte; i++)
                {
                    if (mybytes[i] != expectedAck[i])
                    {
                        checkbyte = false;
                    }
                }
                if (checkbyte)
                {
                    devicemodel.Chizhitem = chizhitem;
                    devicemodel.Paojintem = paojintem;
                    devicemodel.Kongzhitantou = index;
                }
                return checkbyte;
            }
            return false;
        }

        /// <summary>
        /// Reads the relay settings back with bb 82 04. A zero control byte, byte 5, or four zero
        /// value bytes, 6 to 9, clear Kongzhitantou; otherwise the low nibble of byte 5 becomes
        /// Kongzhitantou and bits 4 to 6 pick how bytes 6 to 9 decode into Chizhitem and Paojintem,
        /// the reverse of SetRelayInfo. A receive exception returns with the model unchanged, while
        /// a send exception is ignored and the receive still runs.
        /// </summary>
        public static void GetRelayInfo(TcpTest.Model.DeviceModel devicemodel)
        {
            byte[] bytes = new byte[] { Convert.ToByte("bb", 16), Convert.ToByte("82", 16), Convert.ToByte("04", 16) };
            Socket socket = DBHerpal.sockets[devicemodel.Ip];
            socket.ReceiveTimeout = 5000;
            if (socket.Connected)
            {
                byte[] mybytes = new byte[socket.ReceiveBufferSize];
                try
                {
                    socket.Send(bytes, bytes.Length, SocketFlags.None);
                }
                catch (Exception ex) { }
                Thread.Sleep(100);
                try
                {
                    socket.Receive(mybytes);
                }
                catch (Exception ex)
                {
                    return;
                }

                // The reply length is not checked; the buffer is freshly zeroed, so a short reply
                // reads as zeros here and clears Kongzhitantou.
                if (mybytes[5] == 0)
                {
                    devicemodel.Kongzhitantou = null;
                    return;
                }
                if (mybytes[6] == 0 && mybytes[7] == 0 && mybytes[8] == 0 && mybytes[9] == 0)
                {
                    devicemodel.Kongzhitantou = null;
                    return;
                }
                // Convert.ToString gives no leading zeros, so the four characters from position 4
                // are the low nibble only when bit 7 is set, as in every control byte SetRelayInfo
                // builds; with a smaller byte the string is shorter and Substring throws. For
                // example 0xA3 gives "10100011", then "0011" and 3.
                string bits = Convert.ToString(mybytes[5], 2);
                string lowNibble = bits.Substring(4, 4);
                string[] data = new string[4];
                for (int k = 0; k < data.Length; k++)
                {
                    data[k] = lowNibble.Substring(k, 1);
                }
                int number = zhuanhuan(data);
                devicemodel.Kongzhitantou = number;
                int sensorType = mybytes[5] & 0x70;
                if (sensorType == 0x00)
                {
                    // 0x00 decodes counts of 1/16 degree, 0x20 whole degrees plus sixteenths with
                    // Paojintem's fraction in byte 8, and 0x30 hundredths minus 40, where 0x19
                    // 0x64 gives 6500 × 0.01 − 40 = 25. Any other value leaves both temperatures
                    // unchanged.
                    devicemodel.Chizhitem = (mybytes[6] * 256 + mybytes[7]) * 0.0625;
                    devicemodel.Paojintem = (mybytes[8] * 256 + mybytes[9]) * 0.0625;
                }
                if (sensorType == 0x20)
                {
                    devicemodel.Chizhitem = mybytes[6] + ((mybytes[7] >> 4 & 0x0F) * 0.0625);
                    devicemodel.Paojintem = mybytes[9] + ((mybytes[8] >> 4 & 0x0F) * 0.0625);
                }
                if (sensorType == 0x30)
                {
                    devicemodel.Chizhitem = (mybytes[6] * 256 + mybytes[7]) * 0.01 - 40;
                    devicemodel.Paojintem = (mybytes[8] * 256 + mybytes[9]) * 0.01 - 40;
                }
            }
        }


        /// <summary>
        /// 将byte值转二进制数组
        /// </summary>
        /// <param name="by">byte值</param>
        /// <returns>二进制数组</returns>
        public static char[] GetBits(byte by)
        {
            // Returns the binary digits of by lowest bit first, so element k is bit k; the array
            // is only as long as the highest set bit, with a single '0' for zero. For example 6
            // gives "110" and the array ['0','1','1']. Callers index it by bit number and pad it
            // when they need eight places.
            string bitstr = Convert.ToString(by, 2);
            char[] bits = new char[bitstr.Length];
            int i = 0;
            foreach (char c in bitstr)
            {
                bits[bits.Length - (i + 1)] = c;
                i++;
            }
            return bits;
        }

        /// <summary>
        /// 继电器状态转换
        /// </summary>
        /// <param name="strs">原数组</param>
        /// <returns>转换后数据</returns>
        public static int zhuanhuan(string[] strs)
        {
            // Reads the strings as binary digits, most significant first: {"0","0","1","1"} gives
            // 3. Each string goes through int.Parse, which throws for text that is not a number.
            int sum = 0;
            int i = 0;
            int[] arry = new int[strs.Length];
            while (i <= arry.Length - 1)
            {
                arry[i] = int.Parse(strs[i]);
                sum = sum * 2 + arry[i];
                i++;
            }
            return sum;
        }

        /// <summary>
        /// Runs nbtstat -A on the address from DBHerpal.GetMyIPAddress and returns the text after
        /// "MAC Address =" in upper case, or an empty string when that label is absent; case and
        /// spaces around the label are ignored. Line breaks and tabs are removed and "__MAC"
        /// appended, so the lazy group runs to the first "__MAC", normally the appended one, taking
        /// the rest of the output. Exceptions are rethrown to the caller.
        /// </summary>
        public static string GetRemoteMacByNetBIOS(string clientIP)
        {
            try
            {
                string strClientIP = clientIP;
                strClientIP = DBHerpal.GetMyIPAddress();
                string output = string.Empty;
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                startInfo.FileName = "nbtstat.exe";	//进程的名称  
                startInfo.RedirectStandardOutput = true;	//返回信息   
                startInfo.RedirectStandardError = true;	//重定向标准错误   
                startInfo.Arguments = "-A " + strClientIP;
                startInfo.UseShellExecute = false;
                p = System.Diagnostics.Process.Start(startInfo);
                output = p.StandardOutput.ReadToEnd();
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                output = output.Replace("\r", "").Replace("\n", "").Replace("\t", "");
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("Mac[ ]{0,}Address[ ]{0,}=[ ]{0,}(?<key>(.)*?)__MAC", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled);
                System.Text.RegularExpressions.Match mac = reg.Match(output + "__MAC");
                if (mac.Success)
                {
                    return mac.Groups["key"].Value.ToUpper();
                }
                return "";
            }
            catch (Exception e)
            {
                throw;
            }
        }
    }
}
