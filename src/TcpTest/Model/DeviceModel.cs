/*
 * Holds a device's settings and readings as plain mutable properties. Each property is backed by a
 * private field with no validation, so any value, including null or a negative number, is stored
 * exactly as given. The three constructors differ only in how many of Ip, Duankong and EditionInfo
 * they set. Every other member keeps its default until a caller assigns it. Nullable members start
 * as null, which lets callers tell a value that was never set from a real zero.
 */
using System;
using System.Collections.Generic;

namespace TcpTest.Model
{
  public  class DeviceModel
    {
        /// <summary>
        /// Show, BackLight and Units are nullable, so null means nothing has been assigned yet,
        /// which is distinct from 0.
        /// </summary>
        private int? show;

        public int? Show
        {
            get { return show; }
            set { show = value; }
        }
        private int? backLight;

        public int? BackLight
        {
            get { return backLight; }
            set { backLight = value; }
        }
        private int? units;

        public int? Units
        {
            get { return units; }
            set { units = value; }
        }
        private string netmask;

        public string Netmask
        {
            get { return netmask; }
            set { netmask = value; }
        }
        private string hostAddress;

        public string HostAddress
        {
            get { return hostAddress; }
            set { hostAddress = value; }
        }
        private string mAC;
        /// <summary>
        /// These count fields are plain ints and default to 0, so an unassigned count reads the
        /// same as a count of zero.
        /// </summary>
        private int sht10Count;
        private int rFCount;
        private int ioCount;
        private int bCount;
        private int adCount;
        private int max6675Count;
        private string wangguan;

        public string MAC
        {
            get { return mAC; }
            set { mAC = value; }
        }

        public int Sht10Count
        {
            get { return sht10Count; }
            set { sht10Count = value; }
        }

        public int RFCount
        {
            get { return rFCount; }
            set { rFCount = value; }
        }

        public int IoCount
        {
            get { return ioCount; }
            set { ioCount = value; }
        }

        public int BCount
        {
            get { return bCount; }
            set { bCount = value; }
        }

        public int AdCount
        {
            get { return adCount; }
            set { adCount = value; }
        }

        public int Max6675Count
        {
            get { return max6675Count; }
            set { max6675Count = value; }
        }

        public string Wangguan
        {
            get { return wangguan; }
            set { wangguan = value; }
        }
        private string deviceName;

        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }

        /// <summary>
        /// Maxtem and Mintem are not checked against each other, so nothing here keeps Mintem at or
        /// below Maxtem.
        /// </summary>
        private double maxtem;

        public double Maxtem
        {
            get { return maxtem; }
            set { maxtem = value; }
        }
        private double mintem;

        public double Mintem
        {
            get { return mintem; }
            set { mintem = value; }
        }
        private int logid;

        public int Logid
        {
            get { return logid; }
            set { logid = value; }
        }
        private int curid;
        
        public int Curid
        {
            get { return curid; }
            set { curid = value; }
        }
        private int fileCount;


        public int FileCount
        {
            get { return fileCount; }
            set { fileCount = value; }
        }

        private string ip;

        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }
        private string editionInfo;

        public string EditionInfo
        {
            get { return editionInfo; }
            set { editionInfo = value; }
        }
        private int duankong;

        public int Duankong
        {
            get { return duankong; }
            set { duankong = value; }
        }
        /// <summary>
        /// The explicit null initializers here and below have the same effect as the default for
        /// int?, so InPutStatus and InRelayStatus start unset.
        /// </summary>
        private int? inPutStatus = null;

        public int? InPutStatus
        {
            get { return inPutStatus; }
            set { inPutStatus = value; }
        }
        private int? inRelayStatus=null;

        public int? InRelayStatus
        {
            get { return inRelayStatus; }
            set { inRelayStatus = value; }
        }
        /// <summary>
        /// Ismsg is the only field given a non-default start value, so a new instance reports true
        /// until a caller sets it to false.
        /// </summary>
        private bool ismsg=true;

        public bool Ismsg
        {
            get { return ismsg; }
            set { ismsg = value; }
        }

        /// <summary>
        /// The list starts null and none of the constructors creates one, so a caller must assign a
        /// list before adding items. The property is internal, so it can be reached only from
        /// within the same assembly.
        /// </summary>
        private List<TantouModel> tantoulist;

        internal List<TantouModel> Tantoulist
        {
            get { return tantoulist; }
            set { tantoulist = value; }
        }
        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private bool iszidong;

        public bool Iszidong
        {
            get { return iszidong; }
            set { iszidong = value; }
        }

        private bool isloadwrite;

        public bool Isloadwrite
        {
            get { return isloadwrite; }
            set { isloadwrite = value; }
        }
        private int? kongzhitantou =null ;

        public int? Kongzhitantou
        {
            get { return kongzhitantou; }
            set { kongzhitantou = value; }
        }
        /// <summary>
        /// Paojintem and Chizhitem are nullable, so an unset value stays null rather than reading
        /// as 0.0.
        /// </summary>
        private double? paojintem;

        public double? Paojintem
        {
            get { return paojintem; }
            set { paojintem = value; }
        }
        private double? chizhitem;

        public double? Chizhitem
        {
            get { return chizhitem; }
            set { chizhitem = value; }
        }

        /// <summary>
        /// Leaves every field at its default, with Ip and EditionInfo null and Duankong 0, apart
        /// from Ismsg, which is true.
        /// </summary>
        public DeviceModel()
        { }

        /// <summary>
        /// Assigns through the property setters. EditionInfo stays null.
        /// </summary>
        public  DeviceModel(string ip,int duankong)
        {
            this.Ip = ip;
            this.Duankong = duankong;
        }

        /// <summary>
        /// Repeats the two assignments of the two-argument constructor instead of chaining to it,
        /// so a change to one constructor must also be made in the other.
        /// </summary>
        public DeviceModel(string ip, int duankong,string editionInfo)
        {
            this.Ip = ip;
            this.Duankong = duankong;
            this.EditionInfo = editionInfo;
        }
    }
}
