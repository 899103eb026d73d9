namespace TcpTest.Model
{
    /// <summary>
    /// 探头Model类
    /// </summary>
    public class TantouModel
    {
        public TantouModel()
        {
            // Created with four slots so the multi-point temperature calibration can be indexed
            // without a null check; replacing it through the setter can break that size.
            Adxiaoyan=new double[4];
        }
        /// <summary>
        /// 所在的行号，如果没有确定。默认为1
        /// </summary>
        private int hang=1;

        /// <summary>
        /// 探头的行号
        /// </summary>
        public int Hang
        {
            get { return hang; }
            set { hang = value; }
        }

        /// <summary>
        /// 平均值计数
        /// </summary>
        private int avgcount;

        /// <summary>
        /// 平均值计数
        /// </summary>
        public int Avgcount
        {
            get { return avgcount; }
            set { avgcount = value; }
        }

        /// <summary>
        /// 探头是否连接
        /// </summary>
        private bool isload;

        /// <summary>
        /// 探头是否连接
        /// </summary>
        public bool Isload
        {
            get { return isload; }
            set { isload = value; }
        }
        /// <summary>
        /// 探头类型
        /// </summary>
        private string tantouType;

        /// <summary>
        /// 探头类型
        /// </summary>
        public string TantouType
        {
            get { return tantouType; }
            set { tantouType = value; }
        }
        /// <summary>
        /// 探头ID
        /// </summary>
        private string tantouId;

        /// <summary>
        /// 探头ID
        /// </summary>
        public string TantouId
        {
            get { return tantouId; }
            set { tantouId = value; }
        }

        /// <summary>
        /// 探头名字
        /// </summary>
        private string tantouname;
        /// <summary>
        /// 探头名字
        /// </summary>
        public string Tantouname
        {
            get { return tantouname; }
            set { tantouname = value; }
        }
        /// <summary>
        /// 探头用户名字
        /// </summary>
        private string probeUserName;

        /// <summary>
        /// 探头用户名字
        /// </summary>
        public string ProbeUserName
        {
            get { return probeUserName; }
            set { probeUserName = value; }
        }

        /// <summary>
        /// 湿度校准值
        /// </summary>
        private double humCalib;

        /// <summary>
        /// 湿度校准值
        /// </summary>
        public double HumCalib
        {
            get { return humCalib; }
            set { humCalib = value; }
        }

        /// <summary>
        /// 温度探头校正值
        /// </summary>
        private double temxiaoyan;

        /// <summary>
        /// 温度探头校正值
        /// </summary>
        public double Temxiaoyan
        {
            get { return temxiaoyan; }
            set { temxiaoyan = value; }
        }

        /// <summary>
        /// 温度多点校正
        /// </summary>
        private double[] adxiaoyan;

        /// <summary>
        /// 温度多点校正
        /// </summary>
        public double[] Adxiaoyan
        {
            get { return adxiaoyan; }
            set { adxiaoyan = value; }
        }

        /// <summary>
        /// 温度
        /// </summary>
        private double tem;

        /// <summary>
        /// 温度
        /// </summary>
        public double Tem
        {
            get { return tem; }
            set { tem = value; }
        }
      
        /// <summary>
        /// 湿度
        /// </summary>
        private double? hum;

        /// <summary>
        ///  湿度
        /// </summary>
        public double? Hum
        {
            get { return hum; }
            set { hum = value; }
        }

        /// <summary>
        /// 露点
        /// </summary>
        private double dewPoint;

        /// <summary>
        /// 露点
        /// </summary>
        public double DewPoint
        {
            get { return dewPoint; }
            set { dewPoint = value; }
        }

        private string iobanbei;

        public string Iobanbei
        {
            get { return iobanbei; }
            set { iobanbei = value; }
        }

        private int? iostate;

        public int? Iostate
        {
            get { return iostate; }
            set { iostate = value; }
        }
        /// <summary>
        /// 最大温度值
        /// </summary>
        private double maxtem;
        /// <summary>
        /// 最大温度值
        /// </summary>
        public double Maxtem
        {
            get { return maxtem; }
            set { maxtem = value; }
        }
        /// <summary>
        /// 最小温度值
        /// </summary>
        private double mintem;
        /// <summary>
        /// 最小温度值
        /// </summary>
        public double Mintem
        {
            get { return mintem; }
            set { mintem = value; }
        }
        /// <summary>
        /// 平均温度值
        /// </summary>
        private double avgtem;
        /// <summary>
        /// 平均温度值
        /// </summary>
        public double Avgtem
        {
            get { return avgtem; }
            set { avgtem = value; }
        }

        /// <summary>
        /// 温度延时报警 报警值
        /// </summary>
        private double? alarmValue;

        /// <summary>
        /// 温度延时报警 报警值
        /// </summary>
        public double? AlarmValue
        {
            get { return alarmValue; }
            set { alarmValue = value; }
        }

        /// <summary>
        /// 温度延时报警 延时(总的秒数)
        /// </summary>
        private double? delayValue;

        /// <summary>
        /// 温度延时报警 延时(总的秒数)
        /// </summary>
        public double? DelayValue
        {
            get { return delayValue; }
            set { delayValue = value; }
        }

        /// <summary>
        /// 湿度报警 报警上限
        /// </summary>
        private double? humiUpperlimit;

        /// <summary>
        /// 湿度报警 报警上限
        /// </summary>
        public double? HumiUpperlimit
        {
            get { return humiUpperlimit; }
            set { humiUpperlimit = value; }
        }

        /// <summary>
        /// 湿度报警 报警下限
        /// </summary>
        private double? humiLowerlimit;

        /// <summary>
        /// 湿度报警 报警下限
        /// </summary>
        public double? HumiLowerlimit
        {
            get { return humiLowerlimit; }
            set { humiLowerlimit = value; }
        }

        /// <summary>
        /// 最大湿度
        /// </summary>
        private double maxhum;

        /// <summary>
        /// 最大湿度
        /// </summary>
        public double Maxhum
        {
            get { return maxhum; }
            set { maxhum = value; }
        }

        /// <summary>
        /// 最小湿度
        /// </summary>
        private double minhum;

        /// <summary>
        /// 最小湿度
        /// </summary>
        public double Minhum
        {
            get { return minhum; }
            set { minhum = value; }
        }

        private double avghum;

        /// <summary>
        /// 平均湿度
        /// </summary>
        public double Avghum
        {
            get { return avghum; }
            set { avghum = value; }
        }
        /// <summary>
        /// 探测温度出错个数
        /// </summary>
        private int shtemperrornum;

        /// <summary>
        /// 探测温度出错个数
        /// </summary>
        public int Shtemperrornum
        {
            get { return shtemperrornum; }
            set { shtemperrornum = value; }
        }
        /// <summary>
        /// 探测湿度出错个数
        /// </summary>
        private int shhumerrornum;

        /// <summary>
        /// 探测湿度出错个数
        /// </summary>
        public int Shhumerrornum
        {
            get { return shhumerrornum; }
            set { shhumerrornum = value; }
        }

        /// <summary>
        /// CDC类型探头的最近插值温度
        /// </summary>
        public double? chizhetem;
        /// <summary>
        /// CDC类型探头的最近炮筋温度
        /// </summary>
        public double? paojintem;
    }
}
