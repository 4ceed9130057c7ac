/*
 * Wraps the SSCard.dll readers behind one process-wide instance, turning raw native buffers into
 * strings and return codes. Callers store the service URL and user with Initialize, then call Init
 * to start the native library before reading cards, ID cards or QR data. Besides their out
 * strings, the readers write side results into the shared Global.pat: signed data goes to
 * Global.pat.card.BusinessCode, and parseECTokenOutput copies the QR holder's identity. Memory
 * from AllocHGlobal is freed in finally blocks. Most wrappers catch managed exceptions and return
 * the message in place of data.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DordaVik.CardReaders
{
    /// <summary>
    /// 今日医保 卡控制器 读卡
    /// </summary>
    class CardReader : MarshalByRefObject
    {

        /// <summary>
        /// Takes raw pointers rather than strings so Init can pass its own null-terminated ASCII
        /// copies of URL and User.
        /// </summary>
        [DllImport("SSCard.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int Init(IntPtr pURL, IntPtr pUser);

        /// <summary>
        ///     读基本信息
        /// </summary>
        /// <param name="pOutBuff">输出，读基本信息</param>
        /// <param name="nOutBuffLen">入参，输出缓存区大小</param>
        /// <param name="pSignBuff">输出，获取除BasInfo中sfzh证件值意外的加密数据</param>
        /// <param name="nSignBuffLen">入参，获取除BasInfo中sfzh证件值意外的加密数据</param>
        /// <returns>Error Code:</returns>
        [DllImport("SSCard.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int ReadCardBas(IntPtr pOutBuff, int nOutBuffLen, IntPtr pSignBuff, int nSignBuffLen);

        /// <summary>
        ///     PIN码的校验
        /// </summary>
        /// <param name="pOutBuff">输出，读基本信息</param>
        /// <param name="nOutBuffLen">入参，输出缓存区大小</param>
        /// <returns></returns>
        [DllImport("SSCard.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int VerifyPIN(StringBuilder pOutBuff, int nOutBuffLen);

        /// <summary>
        ///    PIN码修改
        /// </summary>
        /// <param name="pOutBuff">输出，读基本信息</param>
        /// <param name="nOutBuffLen">入参，输出缓存区大小</param>
        /// <returns></returns>
        [DllImport("SSCard.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int ChangePIN(StringBuilder pOutBuff, int nOutBuffLen);

        /// <summary> 
        ///     读取身份证信息
        /// </summary>
        /// <param name="pOutBuff">输出：读身份证信息(pOutBuff输出说明.xls)</param>
        /// <param name="nOutBuffLen">入参：pOutBuff的长度</param>
        /// <param name="pSignBuff">输出：获取除BasInfo中sfzh证件值意外的加密数据</param>
        /// <param name="nSignBuffLen">入参：pSignBuff的长度</param>
        /// <returns>Error Code:按第三方通用错误码出参</returns>
        [DllImport("SSCard.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int ReadSFZ(StringBuilder pOutBuff, int nOutBuffLen, StringBuilder pSignBuff, int nSignBuffLen);

        /// <summary>
        ///     调用二维码数据采集SDK获取二维码数据
        /// </summary>
        /// <param name="nTimeout">如果nTimeout为0则一直等待扫描二维码等操作，否则等待nTimeout秒后退出。</param>
        /// <param name="pOutBuff">输出：读获取到的二维码数据。</param>
        /// <param name="nOutBuffLen">入参：pOutBuff的长度。</param>
        /// <param name="pSignBuff">输出：获取除BasInfo中sfzh证件值意外的加密数据</param>
        /// <param name="nSignBuffLen">入参：pSignBuff的长度</param>
        /// <returns>Error Code:按第三方通用错误码出参</returns>
        [DllImport("SSCard.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern int GetQRBase(int nTimeout, StringBuilder pOutBuff, int nOutBuffLen, StringBuilder pSignBuff, int nSignBuffLen);


        #region 国家编码的待遇接口

        //char *strUrl, char *InData, char *OutData
        [DllImport("NationECCode.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern IntPtr NationEcTrans(StringBuilder strUrl, StringBuilder InData, StringBuilder OutData);
        #endregion



        /// <summary>
        /// Lazy in its default thread-safe mode builds exactly one CardReader on the first read of
        /// Instance; the private constructors keep other code from making more.
        /// </summary>
        private static readonly Lazy<CardReader> _lazyInstance = new Lazy<CardReader>(() => new CardReader());
        /// <summary>
        /// Guards the check-then-store in Initialize so two threads cannot both write settings.
        /// </summary>
        private static readonly object _lock = new object();

        private static CardReader _instance;

        private string URL;
        private string User;

        /// <summary>
        /// Set once Init's native call returns without throwing; while it is true, Init skips the
        /// DLL and reports 0.
        /// </summary>
        private bool initilaized = false;

        private CardReader()
        {
        }

        public static CardReader Instance => _lazyInstance.Value;

        /// <summary>
        /// Stores the URL and user only while both are still empty, so later calls leave the first
        /// settings in place even when their values differ. Call this before Init, otherwise Init
        /// sends empty strings, because a null field concatenated with '\0' yields just the
        /// terminator.
        /// </summary>
        public void Initialize(string url, string user)
        {

            lock (_lock)
            {
                if (string.IsNullOrEmpty(URL) && string.IsNullOrEmpty(User))
                {
                    URL = url;
                    User = user;
                }
                else
                {
                }
            }
        }
        private CardReader(string URL, string User)
        {
            this.URL = URL;
            this.User = User;
        }


        private const string DllPath = "SSCard.dll";


        /// <summary>
        /// 卡初始化
        /// </summary>
        /// <returns></returns>
        public int Init()
        {
            // Returns 0 without calling the DLL once an earlier call completed, whatever native
            // code that call returned.
            if (initilaized)
            {
                Global.writeLog_debug("检测到已经初始化，本次不再初始化！");
                return 0;
            }
            countinit++;
            Global.writeLog_debug($"开始初始化:{countinit}");
            string msg = "";
            int ret = -1;
            // Appends a terminator so the native side sees C strings; for example "abc" becomes 4
            // bytes. Encoding.ASCII turns any non-ASCII character into '?'.
            byte[] urlBytes = Encoding.ASCII.GetBytes(URL + '\0');
            byte[] userBytes = Encoding.ASCII.GetBytes(User + '\0');
            IntPtr urlPtr = Marshal.AllocHGlobal(urlBytes.Length);
            IntPtr userPtr = Marshal.AllocHGlobal(userBytes.Length);
            try
            {
                Marshal.Copy(urlBytes, 0, urlPtr, urlBytes.Length);
                Marshal.Copy(userBytes, 0, userPtr, userBytes.Length);
                ret = Init(urlPtr, userPtr);
                initilaized = true;
                return ret;
            }
            catch (Exception ex)
            {
                // ret is still -1 here when the P/Invoke itself threw (for example, the DLL could
                // not be loaded), and initilaized stays false, so a later Init tries again.
                msg = ex.Message;
                return ret;
            }
            finally
            {
                // Logs the attempt number and the outcome, then frees both unmanaged copies on
                // every path out of the try.
                Global.writeLog_debug("初始化", $"countinit:{countinit}", ret.ToString() + ":" + msg);
                if (urlPtr != IntPtr.Zero) Marshal.FreeHGlobal(urlPtr);
                if (userPtr != IntPtr.Zero) Marshal.FreeHGlobal(userPtr);
            }
        }

        /// <summary>
        /// 读社保卡卡面基本信息，1024缓存读社保卡面基本信息
        /// </summary>
        /// <param name="basInfo">基本信息</param>
        /// <returns>成功：PYYYYY 社保机构编号</returns>
        public int ReadCardBas(out string basInfo)
        {
            basInfo = "";
            int ret = -1;
            // These sizes match the lengths passed to the DLL: 1024 bytes for card text and 8192
            // for signed data.
            IntPtr outBuffPtr = Marshal.AllocHGlobal(1024);  // 用于存储读基本信息
            IntPtr signBuffPtr = Marshal.AllocHGlobal(8192); // 用于存储加密数据

            try
            {
                ret = ReadCardBas(outBuffPtr, 1024, signBuffPtr, 8192);
                // Only a successful read stores the signed data into Global.pat.card.BusinessCode.
                // On failure, basInfo still receives whatever text the DLL left in the output
                // buffer, so callers must check the return code.
                if (ret == 0)
                {
                    string resultOutBuff = Marshal.PtrToStringAnsi(outBuffPtr);
                    string resultSignBuff = Marshal.PtrToStringAnsi(signBuffPtr);
                    basInfo = resultOutBuff;
                    Global.pat.card.BusinessCode = resultSignBuff;
                }
                else
                {

                    string resultOutBuff = Marshal.PtrToStringAnsi(outBuffPtr);
                    basInfo = resultOutBuff;
                }
                return ret;
            }
            catch (Exception ex)
            {
               // The result is -1 if the native call threw. It can be 0 when the failure came
               // after that call, such as while writing to Global.pat.
               basInfo = "ReadCardBas异常:"+ ex.Message;
                return ret;
            }
            finally
            {
                // Logs basInfo, whether data or error text, and frees both buffers only after
                // their contents were copied into managed strings.
                Global.writeLog("读社保卡", "", basInfo);
                Marshal.FreeHGlobal(outBuffPtr);
                Marshal.FreeHGlobal(signBuffPtr);
            }
        }


        /// <summary>
        /// Does the same read as the one-argument overload but also returns the signed data as
        /// regInfo, on failure as well as on success. BusinessCode is still updated only on
        /// success.
        /// </summary>
        public int ReadCardBas(out string basInfo, out string regInfo)
        {
            basInfo = "";
            regInfo = "";
            int ret = -1;
            IntPtr outBuffPtr = Marshal.AllocHGlobal(1024);  // 用于存储读基本信息
            IntPtr signBuffPtr = Marshal.AllocHGlobal(8192); // 用于存储加密数据

            try
            {
                ret = ReadCardBas(outBuffPtr, 1024, signBuffPtr, 8192);
                if (ret == 0)
                {
                    string resultOutBuff = Marshal.PtrToStringAnsi(outBuffPtr);
                    string resultSignBuff = Marshal.PtrToStringAnsi(signBuffPtr);
                    basInfo = resultOutBuff;
                    regInfo = resultSignBuff;

                    Global.pat.card.BusinessCode = resultSignBuff;
                }
                else
                {

                    string resultOutBuff = Marshal.PtrToStringAnsi(outBuffPtr);
                    string resultSignBuff = Marshal.PtrToStringAnsi(signBuffPtr);
                    basInfo = resultOutBuff;
                    regInfo = resultSignBuff;
                }
                return ret;
            }
            catch (Exception ex)
            {
                basInfo = "ReadCardBas异常:" + ex.Message;
                return ret;
            }
            finally
            {
                Global.writeLog("读社保卡", "", basInfo);
                Marshal.FreeHGlobal(outBuffPtr);
                Marshal.FreeHGlobal(signBuffPtr);
            }
        }
        /// <summary>
        /// 二代身份证
        /// </summary>
        /// <param name="OutBuff"></param>
        /// <returns></returns>
        public int ReadSFZ(out string OutBuff)
        {
            OutBuff = "";
            int ret = -1;
            try
            {
                StringBuilder pOutBuff = new StringBuilder(1024);
                StringBuilder pSignBuff = new StringBuilder(1024);
                ret = ReadSFZ(pOutBuff, 1024, pSignBuff, 1024);
                OutBuff = pOutBuff.ToString();
                // Unlike ReadCardBas, this overwrites BusinessCode whatever ret is.
                Global.pat.card.BusinessCode = pSignBuff.ToString();
                return ret;
            }
            catch (Exception ex)
            {
                OutBuff = "ReadSFZ 异常:" + ex.Message;
                return ret;
            }
        }

        /// <summary>
        /// 二维码读取
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="inputParam"></param>
        /// <param name="sOutPar"></param>
        /// <returns></returns>
        public int ReadECToken(string URL, string inputParam, out string sOutPar)
        {
            sOutPar = "";
            StringBuilder strUrl = new StringBuilder(URL);
            StringBuilder InData = new StringBuilder(inputParam);
            // Reserves 40,960 characters (1024 * 40) for the JSON reply. The IntPtr the native
            // function returns is not read; success is judged from the reply's code field instead.
            StringBuilder OutData = new StringBuilder(1024 * 40);
            NationEcTrans(strUrl, InData, OutData);

            string data = OutData.ToString();
            sOutPar = data;
            // This is not wrapped in try, so a reply that is not JSON makes JObject.Parse throw to
            // the caller. Otherwise only a code of "0" yields 0.
            JObject jo = JObject.Parse(data);
            string code = JsonHelper.getDestValue(jo, "code");
            if (code != "0")
            {
                return -1;
            }
            return 0;

        }

        /// <summary>
        /// 二维码读取
        /// </summary>
        /// <param name="OutBuff"></param>
        /// <returns></returns>
        public int ECQuery(out string OutBuff)
        {
            OutBuff = "";
            try
            {
                // Builds the query from the hospital and logged-in user held in Global. It is sent
                // as an "ec.query" transaction through NationECCodeAPI at Global.inf.ecURL, not
                // through the NationEcTrans import.
                EcQueryData data = new EcQueryData();
                data.orgId = Global.inf.hospitalNO;
                data.operatorId = Global.user.ID;
                data.operatorName = Global.user.name;
                data.officeId = Global.user.officeID;
                data.officeName = Global.user.officeName;
                data.businessType = Global.businessType;
                NationECInput input = new NationECInput();
                input.data = data;
                input.orgId = Global.inf.hospitalNO;
                input.transType = "ec.query";
                input.extra = "";
                NationECCodeAPI api = new NationECCodeAPI(Global.inf.ecURL);
                int ret = api.NationEcTrans(input, out OutBuff);
                return ret;

            }
            catch (Exception ex)
            {
                // Any exception, including one from a null Global.inf or Global.user, becomes -1
                // with its message in OutBuff.
                OutBuff = "ECQuery 异常:" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Copies the token and holder identity from the reply's data object into Global.pat, using
        /// the token also as mdtrtcertNO, and returns the input unchanged. A non-JSON string makes
        /// JObject.Parse throw.
        /// </summary>
        public static string parseECTokenOutput(string data)
        {

            JObject jo = JObject.Parse(data);
            Global.pat.ecToken = JsonHelper.getDestValue(jo, "data.ecToken");
            Global.pat.certNO = JsonHelper.getDestValue(jo, "data.idNo");
            Global.pat.name = JsonHelper.getDestValue(jo, "data.userName");
            Global.pat.certType = JsonHelper.getDestValue(jo, "data.idType");
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(jo, "data.insuOrg");
            Global.pat.mdtrtcertNO = Global.pat.ecToken;
            return data;
        }

        public static int count = 0;

        public static int countA = 0;
        /// <summary>
        /// Incremented by each Init call that gets past the initilaized check; Init uses it to tag
        /// its debug logs.
        /// </summary>
        public static int countinit = 0;

    }
}
