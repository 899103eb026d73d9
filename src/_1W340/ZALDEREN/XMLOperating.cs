/*
 * Loads devices listed in an XML address file into the main window at start-up, and writes the
 * in-memory device list back into such a file. SearchXML reads every address element and skips any
 * IP already in ArryModel.devicelist. For each address that passes AddDevice.CkeckSocket, it fills
 * a DeviceModel through LoadDevice and LoadXMLDeviceInfo, builds its window and tree entries
 * through LoadForm, and appends it to the list. All window work goes through mainform.Invoke, and
 * static fields carry state between the steps: mainform must be set first, nodes is reused by
 * LoadXMLDeviceInfo, and datatime feeds the elapsed-time message. CreateXML, CreateNode and the
 * three changnode methods go the other way, keying address elements by MAC or IP and Probe
 * children by a type letter plus probe id.
 */
using System;
using TcpTest.Model;
using System.Windows.Forms;
using TcpTest.ZALDEREN;
using System.Drawing;
using System.Xml;
using _1W340.Properties;


namespace _1W340.ZALDEREN
{
    /// <summary>
    /// Every member is static, so the loaded document, node list, colour toggle and form reference
    /// are shared process-wide rather than held per instance.
    /// </summary>
    public class XMLOperating
    {

        

          #region 委托

       /// <summary>
       /// Signature of ShowRictText; SearchXML wraps it so the message box can be updated through
       /// mainform.Invoke with a DeviceModel argument.
       /// </summary>
       public delegate void  MainFormShow(DeviceModel device);
        /// <summary>
        /// Target of every Invoke call and of all window updates in this class; it must be assigned
        /// before SearchXML or LoadForm runs, otherwise the first access to it throws
        /// NullReferenceException.
        /// </summary>
        public static MainForm mainform = null;
        /// <summary>
        /// Drives the colour of the connecting message: ShowRictText picks red when it is true and
        /// blue when it is false, then flips it, so successive devices alternate colours starting
        /// with blue.
        /// </summary>
        public static bool isred = false;

        /// <summary>
        /// Wraps mainform.StartTick so SearchXML can run it through Invoke once every address has
        /// been processed.
        /// </summary>
        public delegate void StartTimer();

        /// <summary>
        /// Signature of LoadForm, used to run the per-device window and tree setup through
        /// mainform.Invoke.
        /// </summary>
        public delegate void dlgLoadForm(DeviceModel device);
        #endregion 
        /// <summary>
        /// Start time of the current SearchXML pass; the finish message measures elapsed time from
        /// here to the moment it is shown.
        /// </summary>
        public static DateTime datatime;
        /// <summary>
        /// Document last loaded by SearchXML, kept static so the parse outlives the call.
        /// </summary>
        public static XmlDocument xmldocument;
        /// <summary>
        /// Every address element of that document; LoadXMLDeviceInfo falls back to scanning this
        /// list, so the list only holds file data after SearchXML has loaded the file.
        /// </summary>
        public static XmlNodeList nodes;
        /// <summary>
        /// Colour restored to the message box when loading finishes, ending the red/blue
        /// alternation; nothing here assigns it, so it holds default(Color) until set elsewhere.
        /// </summary>
        public static Color tbxfont;

        /// <summary>
        /// 查询XML文件中的IP地址
        /// </summary>
        public static void SearchXML()
        {

            // Recorded before the file is loaded, so the reported time covers the load and every
            // device check.
            datatime = DateTime.Now;
           xmldocument = new XmlDocument();
           // Load throws if the file is missing or does not parse; no catch surrounds it, so the
           // exception leaves SearchXML before any message is shown.
           xmldocument.Load(MainForm.xmlurl);
           // Matches address elements at any depth, not only direct children of the root.
           nodes = xmldocument.GetElementsByTagName("address");
           if (nodes == null)
           {
               return;
           }
           //根据ip开启显示线程
            foreach (XmlNode node in nodes)
            {
               // The IP attribute, not the value attribute, decides which device is contacted;
               // value holds the MAC or IP key that LoadXMLDeviceInfo and the changnode methods
               // match on.
               string ip=node .Attributes["IP"].Value;
               // Only addresses accepted by IPClass.VaildIpv4 go further; any other entry is
               // skipped without a message.
               if (IPClass.VaildIpv4(ip, ip))
               {
                   if (IsExitsIP(ip))
                   {
                       continue;
                   }
                   //在界面显示
                   MainFormShow mainformshow = new MainFormShow(ShowRictText);
                   // This model only carries the IP into the message and is then dropped; a fresh
                   // model is built below for the device that is kept.
                   DeviceModel devicemodel=new DeviceModel(ip ,5200 );
                    //调用委托
                  mainform.Invoke(mainformshow, new Object[] { devicemodel });
 
                   // Only a true result leads to loading; on false the device is left out of the
                   // list and the loop moves on to the next address.
                   bool flag=AddDevice.CkeckSocket(ip);
                   if (flag)
                   {
                       // Pauses this thread for one second between the check and the first query
                       // on the device.
                       System.Threading.Thread.Sleep(1000);
                       DeviceModel dm = new DeviceModel(ip, 5200);
                       // Runs before LoadXMLDeviceInfo, which reads device.MAC and
                       // device.Tantoulist; whatever the IpDAL calls in LoadDevice store there
                       // decides which file settings are applied.
                       LoadDevice(dm);//加载探头个数
                       // Passes the current address element so its own children are tried first
                       // before the shared list is searched.
                       LoadXMLDeviceInfo(dm, node);
                       //加载到传感器界面
                      dlgLoadForm dlgloadform = new dlgLoadForm(LoadForm);
                        // The tree labels built here come from the DeviceName and ProbeUserName
                        // values that LoadXMLDeviceInfo has just copied from the file.
                        mainform.Invoke(dlgloadform, new Object[] { dm });
           // Only devices that passed the check are added; the finish message count and IsExitsIP
           // both read this list.
           ArryModel.devicelist.Add(dm);
                       // Runs once per loaded device, after the device is already in the list.
                       IpDAL.Getxiaozhun(dm);
                   }
               }
            }
           // A DeviceModel whose Ip is null is the signal that makes ShowRictText show the finish
           // message instead of a connecting one.
           MainFormShow finishshow = new MainFormShow(ShowRictText);
           DeviceModel deviceInfo = new DeviceModel(null, 5200);
            //调用委托
           mainform.Invoke(finishshow, new Object[] {deviceInfo});

           // StartTick runs once, after every address has been processed and the finish message
           // has been shown.
           XMLOperating.StartTimer startTimer = new StartTimer(mainform.StartTick);
           mainform.Invoke(startTimer);
        }


        /// <summary>
        /// 判断结点中IP是否存在集合中，如存在则跳过。
        /// </summary>
        /// <param name="ip">判断IP</param>
        /// <returns></returns>
        public static bool IsExitsIP(string ip)
        {
            // Linear scan using ordinal, case-sensitive string equality; an empty list returns
            // false.
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                if (device.Ip == ip)
                {
                    return true;
                }
            }
            return false;
        }


        #region ShowRictText 解决对象未初始化问题
         /// <summary>
         /// Runs on the UI thread through Invoke. A non-null Ip shows a connecting message and
         /// flips the colour; a null Ip shows the finished message with the device count and
         /// elapsed time.
         /// </summary>
         public static void ShowRictText(DeviceModel device)
        {
            if (device.Ip != null)
            {
                // A Language setting of false selects the Chinese text and true selects the
                // English text; DateDiff makes the same choice.
                if (Settings.Default .Language != true)
                {
                    mainform.tbxmessage.Text = "正在连接设备IP:" + device.Ip + "...";
                }
                else
                {
                    mainform.tbxmessage.Text = "Connecting the device IP:" + device.Ip + "...";
                }
                // Example: isred starts false, so the first device is shown in blue and sets
                // isred; the second is shown in red and clears it, and so on.
                if (isred)
                {
                    mainform.tbxmessage.ForeColor = Color.Red;
                    isred = false;
                }
                else
                {
                    mainform.tbxmessage.ForeColor = Color.Blue;
                    isred = true;
                }
            }
            else
            {
                if (Settings.Default.Language != true)
                {
                    // Replaces the connecting message; the count is read at display time, after
                    // every addition made in SearchXML.
                    mainform.tbxmessage.Text = "加载完成," + ArryModel.devicelist.Count + "个设备。\n";
                }
                else
                {
                    mainform.tbxmessage.Text = "Finished loading,to find" + ArryModel.devicelist.Count + " devices.\n";
                }
                // Restores the stored colour so the final message is not left red or blue.
                mainform.tbxmessage.ForeColor = tbxfont;
                // Elapsed time since SearchXML started; AppendText puts it after the newline that
                // ends the count message.
                string formatTime = DateDiff(datatime, DateTime.Now);
                mainform.tbxmessage.AppendText(formatTime);
            }
        }
        #endregion 解决对象未初始化问题

         #region  DateDiff计算加载完成所用时间
        /// <summary>
        /// Formats the gap between two times; Duration makes it absolute, so the result is the same
        /// whichever argument is later.
        /// </summary>
        public static string DateDiff(DateTime begintime, DateTime endtime)
        {
           // Wrapping the tick counts as TimeSpans lets Subtract take the difference; the DateTime
           // Kind plays no part.
           TimeSpan begin = new TimeSpan(begintime.Ticks);
           TimeSpan end = new TimeSpan(endtime.Ticks);
           TimeSpan diff = end.Subtract(begin).Duration();
            string formatTime;
           if (Settings.Default.Language != true)
           {
               // Only whole days, hours, minutes and seconds are shown. Example: a start at
               // 10:00:00.300 and an end at 10:01:05.900 differ by 65.6 seconds, shown as 0 days,
               // 0 hours, 1 minute, 5 seconds.
               formatTime = "用时：" + diff.Days + "天" + diff.Hours + "小时" + diff.Minutes + "分" + diff.Seconds + "秒";
           }
           else
           {
               // The English form has no separators between number and unit, for example
               // Spent:0Day0Hour1Minute5Seconds.
               formatTime = "Spent:" + diff.Days + "Day" + diff.Hours + "Hour" + diff.Minutes + "Minute" + diff.Seconds + "Seconds";
           }
           return formatTime;
        }
        #endregion  DateDiff计算加载完成所用时间


         #region  加载传感器界面
       /// <summary>
       /// Runs on the UI thread through Invoke. It loads the device's display, then calls LoadLog
       /// and Loadcur, then adds one tree node for the device with one child per probe.
       /// </summary>
       public static void LoadForm(DeviceModel device)
        {
            // IsOneForm chooses between the two display loaders; exactly one of them runs for each
            // device.
            if (Settings.Default.IsOneForm)
            {
                mainform.LoadRealTempForm(device);
            }
            else
            {
                mainform.NewLoadShi(device);
            }
           
            // These two calls run for every device, whichever display loader was chosen.
            mainform.LoadLog(device);
            mainform.Loadcur(device);
            TreeNode node = null;
            // The device node is keyed by IP in both cases; only its label changes, to DeviceName
            // when the file supplied one.
            if (device.DeviceName == null)
            {
                // Nodes[0] is the existing first root of treeView1; devices are added as its
                // children, so the tree must already have at least one root node.
                node = mainform.treeView1.Nodes[0].Nodes.Add(device.Ip, device.Ip);
            }
            else
            {
                 node = mainform.treeView1.Nodes[0].Nodes.Add(device.Ip, device.DeviceName);
            }
            // The device node gets the device context menu, and probe children below get
            // cmsProbeedit.
            node.ContextMenuStrip = mainform.cmsTreeView;
            // Each probe child is keyed by TantouId and labelled with ProbeUserName when the file
            // supplied one, otherwise with Tantouname.
            foreach (TantouModel probe in device.Tantoulist)
            {

                if (probe.ProbeUserName == null)
                {
                    node.Nodes.Add(probe.TantouId, probe.Tantouname).ContextMenuStrip = mainform.cmsProbeedit;
                    
                }
                else
                {
                    node.Nodes.Add(probe.TantouId, probe.ProbeUserName).ContextMenuStrip = mainform.cmsProbeedit;

                }
            }
            // Expands the whole tree after every device is added, so new entries are visible at
            // once.
            mainform.treeView1.ExpandAll();
        }
       #endregion 加载传感器界面

        #region 加载设备信息
        /// <summary>
        /// Copies the saved settings of one device from the XML into its DeviceModel and probes. It
        /// first tries xmlnode, the address element SearchXML is handling; if that element's value
        /// differs from device.MAC, it searches the shared nodes list for the element whose value
        /// equals device.MAC.
        /// </summary>
        public static void LoadXMLDeviceInfo(DeviceModel device,XmlNode xmlnode)
        {
            // Stays empty if reading the attributes fails; that sends the method to the fallback
            // search unless device.MAC is also empty.
            string MAC ="";
            try
            {
                // A missing attribute makes this throw and the empty catch swallows it, so the
                // name is only set when the attribute exists and is non-empty.
                if (xmlnode.Attributes["DeviceName"].Value !="")
                {
                    device.DeviceName = xmlnode.Attributes["DeviceName"].Value;
                }

                // Read after DeviceName, so a missing DeviceName attribute also leaves MAC empty.
                MAC = xmlnode.Attributes["value"].Value;
            }
            catch
            {
              
            }
            // Matches only when the element is keyed by MAC; an element keyed by IP goes to the
            // search below, which also compares against device.MAC.
            if (MAC == device.MAC)
            {
                // Every child is compared with every probe, and a probe takes settings from each
                // child whose key matches it.
                foreach (XmlNode node in xmlnode.ChildNodes)
                {
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        if (tantou != null)
                        {
                            // Key used in the file: FM75 adds F, SH10 adds S, Max6675 adds M, and
                            // any other type uses the bare id. Example: an FM75 probe with id 3
                            // matches a Probe whose value is F3.
                            string tType =tantou.TantouId  ;
                            if (tantou.TantouType == "FM75")
                            {
                                tType = "F" + tantou.TantouId;
                            }
                            if (tantou.TantouType == "SH10")
                            {
                                tType = "S" + tantou.TantouId;
                            }
                            if (tantou.TantouType == "Max6675")
                            {
                                tType = "M" + tantou.TantouId;
                            }
                            if (tType == node.Attributes["value"].Value)
                            {
                                try
                                {
                                    // The inner text holds two comma-separated numbers in the form
                                    // changnode writes, with a single space marking an unset
                                    // value. Example: 25.5,10 sets AlarmValue 25.5 and DelayValue
                                    // 10, while " ,10" leaves AlarmValue as it was.
                                    string data = node.InnerText;
                                    string[] arr = data.Split(',');
                                    if (arr[0] != " ")
                                    {
                                        tantou.AlarmValue = Convert.ToDouble(arr[0]);
                                    }
                                    // Text with no comma has no arr[1]; the exception is caught,
                                    // so the alarm value already set is kept and the delay and
                                    // attribute fields are skipped.
                                    if (arr[1] != " ")
                                    {
                                        tantou.DelayValue = Convert.ToDouble(arr[1]);
                                    }
                                    // An empty attribute leaves the probe's existing limit
                                    // untouched; a missing attribute throws and ends this probe's
                                    // update through the catch.
                                    if (node.Attributes["HumiLowerlimit"].Value != "")
                                    {
                                        tantou.HumiLowerlimit = Convert.ToDouble(node.Attributes["HumiLowerlimit"].Value);
                                    }
                                    if (node.Attributes["HumiUpperlimit"].Value != "")
                                    {
                                        tantou.HumiUpperlimit = Convert.ToDouble(node.Attributes["HumiUpperlimit"].Value);
                                    }
                                    if (node.Attributes["ProbeName"].Value != "")
                                    {
                                        // ProbeUserName set here later becomes the probe's tree
                                        // label in LoadForm.
                                        tantou.ProbeUserName = node.Attributes["ProbeName"].Value;
                                    }
                                }
                                catch 
                                {
                                  
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Fallback: the first address in the shared list whose value equals device.MAC is
                // used; if none matches, the device keeps its current values.
                foreach (XmlNode mac in nodes)
                {
                    if (mac.Attributes["value"].Value == device.MAC)
                    {
                        foreach (XmlNode node in mac.ChildNodes)
                        {
                            foreach (TantouModel tantou in device.Tantoulist)
                            {
                                if (tantou != null)
                                {
                                    // Same key rule and the same parsing as the branch above,
                                    // applied to the children of the address element that was
                                    // found.
                                    string tType = tantou.TantouId;
                                    if (tantou.TantouType == "FM75")
                                    {
                                        tType = "F" + tantou.TantouId;
                                    }
                                    if (tantou.TantouType == "SH10")
                                    {
                                        tType = "S" + tantou.TantouId;
                                    }
                                    if (tantou.TantouType == "Max6675")
                                    {
                                        tType = "M" + tantou.TantouId;
                                    }
                                    if (tType == node.Attributes["value"].Value)
                                    {
                                        try
                                        {
                                            string data = node.InnerText;
                                            string[] arr = data.Split(',');
                                            if (arr[0] != " ")
                                            {
                                                tantou.AlarmValue = Convert.ToDouble(arr[0]);
                                            }
                                            if (arr[1] != " ")
                                            {
                                                tantou.DelayValue = Convert.ToDouble(arr[1]);
                                            }
                                            if (node.Attributes["HumiLowerlimit"].Value != "")
                                            {
                                                tantou.HumiLowerlimit = Convert.ToDouble(node.Attributes["HumiLowerlimit"].Value);
                                            }
                                            if (node.Attributes["HumiUpperlimit"].Value != "")
                                            {
                                                tantou.HumiUpperlimit = Convert.ToDouble(node.Attributes["HumiUpperlimit"].Value);
                                            }
                                            if (node.Attributes["ProbeName"].Value != "")
                                            {
                                                tantou.ProbeUserName = node.Attributes["ProbeName"].Value;
                                            }
                                        }
                                        catch 
                                        {
                                          
                                        }
                                    }
                                }
                            }
                        }
                        // Stops after the first matching address, so later address elements with
                        // the same key are ignored.
                        break;
                    }
                }
            }
        }
        #endregion 加载设备信息

        #region 获取设备信息填充到数据模型中
        /// <summary>
        /// 根据ip填充DeviceModel对象。
        /// </summary>
        /// <param name="device"></param>
        public static  void LoadDevice(DeviceModel device)
        {
            // Type is tested only after these three queries, so it reflects whatever they stored
            // on the device.
            IpDAL.getAllVersion(device);// 获取硬件版本，软件版本,设备类型
            IpDAL.GetTantou(device);//获取探头id
            IpDAL.GetDeviceState(device);//获取设备状态
           if (device.Type=="D")
           {
               // Only devices whose Type is D get this extra query.
               IpDAL.GetLCDConfigs(device);
           }
        }
        #endregion 获取设备信息填充到数据模型中


        #region 新建XML并初始化信息
        /// <summary>
        /// 新建XML并初始化信息
        /// </summary>
        /// <param name="StrPath"></param>
        public static void CreateXML(string StrPath)
        {
            // Writes a new file holding only the header and an empty root; Save replaces any
            // existing file at StrPath.
            XmlDocument xmldoc = new XmlDocument();
            XmlNode Incoding;
            XmlElement root = null;
            //创建xml头
            Incoding = xmldoc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"gb2312\"");
            xmldoc.AppendChild(Incoding);
            // The root name and its Name attribute match what CreateNode writes; the changnode
            // methods append under whatever the document element is.
            root = xmldoc.CreateElement("AddressInfo");
            root.SetAttribute("Name", "PC");
            xmldoc.AppendChild(root);
            // No catch here, so a bad path or an I/O failure reaches the caller.
            xmldoc.Save(StrPath);
        }
        #endregion 新建XML并初始化信息


        #region 以最新的结点信息更新xml
        /// <summary>
        /// 以最新的结点信息更新xml
        /// </summary>
        /// <param name="xmlUrl"></param>
        /// <returns></returns>
        public static bool CreateNode(string xmlUrl)
        {
            // Returns true when the file was loaded and saved, and false on any exception, which
            // the catch swallows.
            bool isSHow;
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlElement address = null;
                XmlElement probe = null; 
                XmlNode Incoding;
                XmlElement root = null ;
                // Loading only checks that the file exists and parses; RemoveAll then discards all
                // of its content, so the file is rebuilt from ArryModel.devicelist alone.
                xmldoc.Load(xmlUrl);
                xmldoc.RemoveAll();
                //创建xml头
                Incoding = xmldoc.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"gb2312\"");
                xmldoc.AppendChild(Incoding);
                root = xmldoc.CreateElement("AddressInfo");
                root.SetAttribute("Name", "PC");
                xmldoc.AppendChild(root);
                // Each address here is keyed by IP in both value and IP and carries no DeviceName
                // attribute, so devices not in the list disappear from the file.
                foreach (DeviceModel device in ArryModel.devicelist)
                {
                    address = xmldoc.CreateElement("address");
                    address.SetAttribute("value", device.Ip);
                    address.SetAttribute("IP", device.Ip);
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        if (tantou != null)
                        {
                            probe = xmldoc.CreateElement("Probe");
                            // The Probe value is the bare TantouId without an F, S or M prefix,
                            // and the text is AlarmValue alone, with no delay part and no limit or
                            // ProbeName attributes.
                            probe.SetAttribute("value", tantou.TantouId);
                            probe.InnerText = tantou.AlarmValue.ToString();
                            address.AppendChild(probe);
                        }
                    }
                    root.AppendChild(address); 
                }

                xmldoc.Save(xmlUrl);
                isSHow = true;
            }
            catch
            {
                // Any load, build or save failure yields false; because Save is the last step, a
                // failure before it leaves the file unchanged.
                isSHow = false;
            }
            return isSHow;
        }
        #endregion 以最新的结点信息更新xml


        #region 根据探头集合更新结点
        /// <summary>
        /// Merges the current device list into the file: it updates each device's existing address
        /// element in place, adds any missing Probe children, and appends a new address element for
        /// each device not found. Entries for devices not in the list are kept, unlike CreateNode.
        /// It returns true whenever it returns; load, lookup and save exceptions propagate to the
        /// caller.
        /// </summary>
        public static bool changnode(string xmlUrl)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlUrl);
            XmlElement address = null;
            XmlElement probe = null;
            //获取字节点
            XmlNodeList nodes = xmldoc.GetElementsByTagName("address");
            // New address elements go under the document element, which CreateXML and CreateNode
            // name AddressInfo.
            XmlElement root = xmldoc.DocumentElement;
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                XmlNode macnode = null;
               
                foreach (XmlNode node in nodes)
                {
                    if (device.MAC == null)
                    {
                        if (device.Ip == node.Attributes["value"].Value)
                        {
                            macnode = node;
                            break;
                        }
                    }

                    else if (device.MAC == node.Attributes["value"].Value )
                    {
                        macnode = node;
                        break;
                    }
                }
                if (macnode != null)
                {
                    // A null DeviceName leaves the saved name as it is; otherwise the existing
                    // DeviceName attribute is overwritten.
                    if (device.DeviceName!=null)
                    {
                           macnode.Attributes["DeviceName"].Value = device.DeviceName;
                    }
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        // Only these four probe types are written, so probes of any other type
                        // never reach the file.
                        if (tantou.TantouType == "DS18B20" || tantou.TantouType == "FM75" || tantou.TantouType == "SH10" || tantou.TantouType == "Max6675")
                        {
                            bool isAdd = false;
                            // Every child is checked, so duplicate children with the same key are
                            // all updated; isAdd records whether any of them matched.
                            foreach (XmlNode node in macnode.ChildNodes)
                            {
                                string type = "";
                                if (tantou.TantouType == "DS18B20")
                                {
                                    type = tantou.TantouId;
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    type = "F" + tantou.TantouId;
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    type = "S" + tantou.TantouId;
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    type = "M" + tantou.TantouId;
                                }
                                if (node.Attributes["value"].Value == type)
                                {
                                    // Builds the text as alarm,delay with a single space for each
                                    // null value, the form LoadXMLDeviceInfo skips. Example:
                                    // AlarmValue 30 and DelayValue null give "30, ", and both null
                                    // give " , ".
                                    string data = "";
                                    if (tantou.AlarmValue != null)
                                    {
                                        data = tantou.AlarmValue + ",";
                                    }
                                    else
                                    {
                                        data = " ,";
                                    }
                                    if (tantou.DelayValue != null)
                                    {
                                        data += tantou.DelayValue;
                                    }
                                    else
                                    {
                                       data+=" ";
                                    }
                                    node.InnerText = data;
                                    // The limits are only overwritten when set, so null values
                                    // keep whatever the file already holds.
                                    if (tantou.HumiUpperlimit != null)
                                    {
                                        node.Attributes["HumiUpperlimit"].Value = tantou.HumiUpperlimit.ToString();
                                    }
                                    if (tantou.HumiLowerlimit != null)
                                    {
                                        node.Attributes["HumiLowerlimit"].Value = tantou.HumiLowerlimit.ToString();

                                    }
                                    if (tantou.Tantouname != null)
                                    {
                                        node.Attributes["ProbeName"].Value = tantou.ProbeUserName;

                                    }
                                    // Marks the probe as present so the append step below is
                                    // skipped for it.
                                    isAdd = true;
                                }

                            }
                            // No child matched, so a complete Probe element is appended, using
                            // empty strings for unset limits and name so later reads and updates
                            // find every attribute they look up.
                            if (!isAdd)
                            {
                                string tType = "";
                                probe = xmldoc.CreateElement("Probe");
                                if (tantou.TantouType == "DS18B20")
                                {
                                    probe.SetAttribute("value", tantou.TantouId);
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    probe.SetAttribute("value", "F" + tantou.TantouId);
                                   
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    probe.SetAttribute("value", "S" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    probe.SetAttribute("value", "M" + tantou.TantouId);
                                }
                                if (tantou.HumiLowerlimit != null)
                                {
                                    probe.SetAttribute("HumiLowerlimit", tantou.HumiLowerlimit.ToString());
                                }
                                else
                                {
                                    probe.SetAttribute("HumiLowerlimit", "");
                                }
                                if (tantou.HumiUpperlimit != null)
                                {
                                    probe.SetAttribute("HumiUpperlimit", tantou.HumiUpperlimit.ToString());
                                }
                                else
                                {
                                    probe.SetAttribute("HumiUpperlimit", "");
                                }
                                if (tantou.AlarmValue != null)
                                {
                                    tType = tantou.AlarmValue + ",";
                                }
                                else
                                {
                                    tType = " ,";
                                }
                                if (tantou.DelayValue != null)
                                {
                                    tType+=tantou.DelayValue;
                                }
                                else
                                {
                                    tType += " ";
                                }
                                probe.InnerText = tType;
                                if (tantou.Tantouname != null)
                                {
                                    probe.SetAttribute("ProbeName", tantou.ProbeUserName);
                                }
                                else
                                {
                                    probe.SetAttribute("ProbeName", "");
                                }
                                // The new probe is added to the existing address element, after
                                // the children already in it.
                                macnode.AppendChild(probe);
                            }
                        }
                    }
                }
                else
                {
                    // For a device not in the file, a new address is keyed by MAC when known,
                    // otherwise by IP, and gets an IP attribute and a DeviceName that is empty
                    // when unset.
                    address = xmldoc.CreateElement("address");
                    if (device.MAC == null)
                    {
                        address.SetAttribute("value", device.Ip);
                    }
                    else
                    {
                        address.SetAttribute("value", device.MAC);
                    }
                    address.SetAttribute("IP", device.Ip);
                    if (device.DeviceName != null)
                    {
                        address.SetAttribute("DeviceName", device.DeviceName);
                    }
                    else
                    {
                        address.SetAttribute("DeviceName","");
                    }
                    // Null entries in Tantoulist are skipped in this branch.
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        if (tantou != null)
                        {
                            if (tantou.TantouType == "DS18B20" || tantou.TantouType == "FM75" || tantou.TantouType == "SH10" || tantou.TantouType == "Max6675")
                            {
                                probe = xmldoc.CreateElement("Probe");
                                if (tantou.TantouType == "DS18B20")
                                {
                                    probe.SetAttribute("value", tantou.TantouId);
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    probe.SetAttribute("value", "F" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    probe.SetAttribute("value", "S" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    probe.SetAttribute("value", "M" + tantou.TantouId);
                                }
                                if (tantou.HumiLowerlimit != null)
                                {
                                    probe.SetAttribute("HumiLowerlimit", tantou.HumiLowerlimit.ToString());
                                }
                                else
                                {
                                    probe.SetAttribute("HumiLowerlimit", "");
                                }
                                if (tantou.HumiUpperlimit != null)
                                {
                                    probe.SetAttribute("HumiUpperlimit", tantou.HumiUpperlimit.ToString());
                                }
                                else
                                {
                                    probe.SetAttribute("HumiUpperlimit", "");
                                }
                                string type = "";
                                if (tantou.AlarmValue != null)
                                {
                                    type = tantou.AlarmValue + ",";
                                }
                                else
                                {
                                    type = " ,";
                                }
                                if (tantou.DelayValue != null)
                                {
                                    type += tantou.DelayValue;
                                }
                                else
                                {
                                    type += " ";
                                }
                                // Same alarm,delay text as in the update branch, with a space for
                                // each null value.
                                probe.InnerText = type;
                                if (tantou.Tantouname != null)
                                {
                                    probe.SetAttribute("ProbeName", tantou.ProbeUserName);
                                }
                                else
                                {
                                    probe.SetAttribute("ProbeName","");
                                }
                                address.AppendChild(probe);
                            }
                        }
                    }
                    // Appending it under the root makes the device findable by key in later runs.
                    root.AppendChild(address);
                }
                
            }
            
            // Saved once after all devices, so an exception earlier in the method leaves the file
            // unchanged.
            xmldoc.Save(xmlUrl);
            return true;
        }

        #region 更新校准参数
        /// <summary>
        /// Same merge as changnode, but the Probe text carries Temxiaoyan and HumCalib instead of
        /// alarm and delay, no limit attributes are written, and only DS18B20, FM75 and SH10 probes
        /// pass the filter.
        /// </summary>
        public static bool changnodexiaozhun(string xmlUrl)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlUrl);
            XmlElement address = null;
            XmlElement probe = null;
            //获取字节点
            XmlNodeList nodes = xmldoc.GetElementsByTagName("address");
            XmlElement root = xmldoc.DocumentElement;
            // Matching of devices to address elements follows the same MAC-or-IP rule as
            // changnode.
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                XmlNode macnode = null;

                foreach (XmlNode node in nodes)
                {
                    if (device.MAC == null)
                    {
                        if (device.Ip == node.Attributes["value"].Value)
                        {
                            macnode = node;
                            break;
                        }
                    }
                    else if (device.MAC == node.Attributes["value"].Value)
                    {
                        macnode = node;
                        break;
                    }
                }
                if (macnode != null)
                {
                    if (device.DeviceName != null)
                    {
                        macnode.Attributes["DeviceName"].Value = device.DeviceName;
                    }
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        // Only these three types pass this filter, so Max6675 probes are neither
                        // updated nor added by this method.
                        if (tantou.TantouType == "DS18B20" || tantou.TantouType == "FM75" || tantou.TantouType == "SH10")
                        {
                            bool isAdd = false;
                            foreach (XmlNode node in macnode.ChildNodes)
                            {
                                string type = "";
                                if (tantou.TantouType == "DS18B20")
                                {
                                    type = tantou.TantouId;
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    type = "F" + tantou.TantouId; ;
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    type = "S" + tantou.TantouId;
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    type = "M" + tantou.TantouId;
                                }
                                if (node.Attributes["value"].Value == type)
                                {
                                    string data = "";
                                    // Zero, not null, marks an unset value here, so a value of
                                    // exactly 0 is written as a single space. Example: Temxiaoyan
                                    // 1.5 and HumCalib 0 give "1.5, ".
                                    if (tantou.Temxiaoyan != 0)
                                    {
                                        data = tantou.Temxiaoyan + ",";
                                    }
                                    else
                                    {
                                        data = " ,";
                                    }
                                    if (tantou.HumCalib != 0)
                                    {
                                        data += tantou.HumCalib;
                                    }
                                    else
                                    {
                                        data += " ";
                                    }
                                    // Replaces the whole inner text of the matching Probe element
                                    // with this pair; its limit attributes are left as they were.
                                    node.InnerText = data;
                                    if (tantou.Tantouname != null)
                                    {
                                        node.Attributes["ProbeName"].Value = tantou.ProbeUserName;

                                    }
                                    isAdd = true;
                                }

                            }
                            // Probes appended here get only value, inner text and ProbeName, with
                            // no HumiLowerlimit or HumiUpperlimit attributes.
                            if (!isAdd)
                            {
                                string tType = "";
                                probe = xmldoc.CreateElement("Probe");
                                if (tantou.TantouType == "DS18B20")
                                {
                                    probe.SetAttribute("value", tantou.TantouId);
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    probe.SetAttribute("value", "F" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    probe.SetAttribute("value", "S" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    probe.SetAttribute("value", "M" + tantou.TantouId);
                                }
                                if (tantou.Temxiaoyan != 0)
                                {
                                    tType = tantou.Temxiaoyan + ",";
                                }
                                else
                                {
                                    tType = " ,";
                                }
                                if (tantou.HumCalib != 0)
                                {
                                    tType += tantou.HumCalib;
                                }
                                else
                                {
                                    tType += " ";
                                }
                                probe.InnerText = tType;
                                if (tantou.Tantouname != null)
                                {
                                    probe.SetAttribute("ProbeName", tantou.ProbeUserName);
                                }
                                else
                                {
                                    probe.SetAttribute("ProbeName", "");
                                }
                                macnode.AppendChild(probe);
                            }
                        }
                    }
                }
                else
                {
                    // A device with no matching address element gets a new one, keyed by MAC or,
                    // failing that, by IP, as in changnode.
                    address = xmldoc.CreateElement("address");
                    if (device.MAC == null)
                    {
                        address.SetAttribute("value", device.Ip);
                    }
                    else
                    {
                        address.SetAttribute("value", device.MAC);
                    }
                    address.SetAttribute("IP", device.Ip);
                    if (device.DeviceName != null)
                    {
                        address.SetAttribute("DeviceName", device.DeviceName);
                    }
                    else
                    {
                        address.SetAttribute("DeviceName", "");
                    }
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        if (tantou != null)
                        {
                            if (tantou.TantouType == "DS18B20" || tantou.TantouType == "FM75" || tantou.TantouType == "SH10")
                            {
                                probe = xmldoc.CreateElement("Probe");
                                if (tantou.TantouType == "DS18B20")
                                {
                                    probe.SetAttribute("value", tantou.TantouId);
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    probe.SetAttribute("value", "F" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    probe.SetAttribute("value", "S" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    probe.SetAttribute("value", "M" + tantou.TantouId);
                                }
                                string type = "";

                                if (tantou.Temxiaoyan != 0)
                                {
                                    type = tantou.Temxiaoyan + ",";
                                }
                                else
                                {
                                    type = " ,";
                                }
                                if (tantou.HumCalib != 0)
                                {
                                    type += tantou.HumCalib;
                                }
                                else
                                {
                                    type += " ";
                                }
                                probe.InnerText = type;
                                if (tantou.Tantouname != null)
                                {
                                    probe.SetAttribute("ProbeName", tantou.ProbeUserName);
                                }
                                else
                                {
                                    probe.SetAttribute("ProbeName", "");
                                }
                                address.AppendChild(probe);
                            }
                        }
                    }
                    root.AppendChild(address);
                }
            }
            // Saved once after all devices; exceptions are not caught, and true is returned only
            // after a successful save.
            xmldoc.Save(xmlUrl);
            return true;
        }
        #endregion 更新校准参数

        #region 报警节点
        /// <summary>
        /// Same merge again, with paojintem and chizhetem as the pair in the Probe text, null
        /// marking an unset value, and the same three-type probe filter as changnodexiaozhun.
        /// </summary>
        public static bool changnodealert(string xmlUrl)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlUrl);
            XmlElement address = null;
            XmlElement probe = null;
            //获取字节点
            XmlNodeList nodes = xmldoc.GetElementsByTagName("address");
            XmlElement root = xmldoc.DocumentElement;
            // Each device is looked up and then updated or appended exactly as in the two methods
            // above.
            foreach (DeviceModel device in ArryModel.devicelist)
            {
                XmlNode macnode = null;

                foreach (XmlNode node in nodes)
                {
                    if (device.MAC == null)
                    {
                        if (device.Ip == node.Attributes["value"].Value)
                        {
                            macnode = node;
                            break;
                        }
                    }
                    else if (device.MAC == node.Attributes["value"].Value)
                    {
                        macnode = node;
                        break;
                    }
                }
                if (macnode != null)
                {
                    if (device.DeviceName != null)
                    {
                        macnode.Attributes["DeviceName"].Value = device.DeviceName;
                    }
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        if (tantou.TantouType == "DS18B20" || tantou.TantouType == "FM75" || tantou.TantouType == "SH10")
                        {
                            bool isAdd = false;
                            foreach (XmlNode node in macnode.ChildNodes)
                            {
                                string type = "";
                                if (tantou.TantouType == "DS18B20")
                                {
                                    type = tantou.TantouId;
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    type = "F" + tantou.TantouId; ;
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    type = "S" + tantou.TantouId;
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    type = "M" + tantou.TantouId;
                                }
                                if (node.Attributes["value"].Value == type)
                                {
                                    string data = "";
                                    // Example: paojintem 80 and chizhetem null give "80, ", and
                                    // both null give " , ".
                                    if (tantou.paojintem != null)
                                    {
                                        data = tantou.paojintem + ",";
                                    }
                                    else
                                    {
                                        data = " ,";
                                    }
                                    if (tantou.chizhetem != null)
                                    {
                                        data += tantou.chizhetem;
                                    }
                                    else
                                    {
                                        data += " ";
                                    }
                                    // Replaces the matching Probe's whole inner text with this
                                    // pair; other attributes except ProbeName stay as they were.
                                    node.InnerText = data;
                                    if (tantou.Tantouname != null)
                                    {
                                        node.Attributes["ProbeName"].Value = tantou.ProbeUserName;

                                    }
                                    isAdd = true;
                                }

                            }
                            // Appended probes get value, inner text and ProbeName only.
                            if (!isAdd)
                            {
                                string tType = "";
                                probe = xmldoc.CreateElement("Probe");
                                if (tantou.TantouType == "DS18B20")
                                {
                                    probe.SetAttribute("value", tantou.TantouId);
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    probe.SetAttribute("value", "F" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    probe.SetAttribute("value", "S" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    probe.SetAttribute("value", "M" + tantou.TantouId);
                                }
                                if (tantou.paojintem != null)
                                {
                                    tType = tantou.paojintem + ",";
                                }
                                else
                                {
                                    tType = " ,";
                                }
                                if (tantou.chizhetem != null)
                                {
                                    tType += tantou.chizhetem;
                                }
                                else
                                {
                                    tType += " ";
                                }
                                probe.InnerText = tType;
                                if (tantou.Tantouname != null)
                                {
                                    probe.SetAttribute("ProbeName", tantou.ProbeUserName);
                                }
                                else
                                {
                                    probe.SetAttribute("ProbeName", "");
                                }
                                macnode.AppendChild(probe);
                            }
                        }
                    }
                }
                else
                {
                    // The new address element takes the same key, IP and DeviceName attributes as
                    // in changnode.
                    address = xmldoc.CreateElement("address");
                    if (device.MAC == null)
                    {
                        address.SetAttribute("value", device.Ip);
                    }
                    else
                    {
                        address.SetAttribute("value", device.MAC);
                    }
                    address.SetAttribute("IP", device.Ip);
                    if (device.DeviceName != null)
                    {
                        address.SetAttribute("DeviceName", device.DeviceName);
                    }
                    else
                    {
                        address.SetAttribute("DeviceName", "");
                    }
                    foreach (TantouModel tantou in device.Tantoulist)
                    {
                        if (tantou != null)
                        {
                            if (tantou.TantouType == "DS18B20" || tantou.TantouType == "FM75" || tantou.TantouType == "SH10")
                            {
                                probe = xmldoc.CreateElement("Probe");
                                if (tantou.TantouType == "DS18B20")
                                {
                                    probe.SetAttribute("value", tantou.TantouId);
                                }
                                if (tantou.TantouType == "FM75")
                                {
                                    probe.SetAttribute("value", "F" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "SH10")
                                {
                                    probe.SetAttribute("value", "S" + tantou.TantouId);
                                }
                                if (tantou.TantouType == "Max6675")
                                {
                                    probe.SetAttribute("value", "M" + tantou.TantouId);
                                }
                                string type = "";

                                if (tantou.paojintem != null)
                                {
                                    type = tantou.paojintem + ",";
                                }
                                else
                                {
                                    type = " ,";
                                }
                                if (tantou.chizhetem != null)
                                {
                                    type += tantou.chizhetem;
                                }
                                else
                                {
                                    type += " ";
                                }
                                probe.InnerText = type;
                                if (tantou.Tantouname != null)
                                {
                                    probe.SetAttribute("ProbeName", tantou.ProbeUserName);
                                }
                                else
                                {
                                    probe.SetAttribute("ProbeName", "");
                                }
                                address.AppendChild(probe);
                            }
                        }
                    }
                    root.AppendChild(address);
                }
            }
            // One save at the end; true is returned only if loading, merging and saving all
            // completed without an exception.
            xmldoc.Save(xmlUrl);
            return true;
        }
        #endregion 报警节点
        #endregion 根据探头集合更新结点
    }
}
