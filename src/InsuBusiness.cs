/*
 * Routes medical-insurance requests from the hospital system to a handler chosen by a business
 * code, and always answers with JSON text. Most public entry points parse the request into the
 * instance fields with parseInparam, run init (environment setup and sign-in through Init), and
 * load the patient into the shared Global.pat through a HisMainBusiness call. They then switch on
 * businessType to a process or service class and return its output. Failures come back as
 * JsonHelper error JSON rather than exceptions, and every entry point logs its input and output.
 * The parsed fields and the static Global objects outlive a call, so values set by one request are
 * still present when the next call on the same instance starts.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using DordaVik.Business;
using DordaVik.Common;
using DordaVik.Helper;
using System.Windows.Forms;
using DordaVik.Variables;
using DordaVik.Forms;
using System.IO;
using SelfService = DordaVik.Business.Core.SelfServiceMachine;
using SelfServiceScheduler = DordaVik.Business.Core.SelfServiceMachine.ProcessScheduler;

namespace DordaVik
{
    public class InsuBusiness:IInsuBusiness
    {
        /// <summary>
        /// Parts of the current request, filled by parseInparam and read by the entry points after
        /// it; they are not cleared between calls, so joInsuAdmObj keeps an earlier request's value
        /// when a later request has an empty insuAdmObj.
        /// </summary>
        private JObject joInParam;
        private JArray jaSession;
        private JArray jaParams;
        private JObject joParam;
        private JObject joInterface;
        private JObject joInsuAdmObj;

        /// <summary>
        /// Both come from the request's top level: businessType picks the switch branch in each
        /// entry point and also decides in Init whether sign-in can be skipped; operationType is
        /// only passed on to the Charge and Register services.
        /// </summary>
        private string businessType;
        private string operationType;
        /// <summary>
        /// Helper objects created once per instance; hBus does environment setup and patient
        /// loading, mIS checks sign-in and queries registration, and invoker makes the raw calls
        /// for PlatformDirectConnect.
        /// </summary>
        private CenterBusiness cBus = new CenterBusiness();
        private HisMainBusiness hBus = new HisMainBusiness();
        private HisIrisServices hIS = new HisIrisServices();
        private MIIrisServices mIS = new MIIrisServices();
        private InvokeHelper invoker = new InvokeHelper();

        public InsuBusiness()
        {
            // Records the folder of the running assembly, the MAC and the IP in the shared event
            // object once, when the instance is built, before any request is served.
            Global.curEvt.path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            ComputerInfo ci = new ComputerInfo();
            Global.curEvt.mac = ci.GetMAC();
            Global.curEvt.ip = ci.GetIP();

            // Starts with no insured-area code; PreAndInProcessAnalysis and PlatformDirectConnect
            // fill it later from the request or a registration query.
            Global.pat.insuplc_admdvs = "";
        }

        /// <summary>
        /// Splits one request string into the instance fields and returns 0, or -1 with a message
        /// in errMsg. The expected shape is an object with session and params as JSON-array text,
        /// interfaceinfo as object text, an optional insuAdmObj, and businessType and operationType
        /// strings. Only params[0] is kept as joParam.
        /// </summary>
        private int parseInparam(string inParam, out string errMsg)
        {
            errMsg = "";
            try
            {
                // Any parse failure throws, including an empty params array at jaParams[0], and
                // the catch below turns it into the -1 result, so callers only ever see a return
                // code.
                joInParam = JObject.Parse(inParam);
                jaSession = JArray.Parse(JsonHelper.getDestValue(joInParam, "session"));
                // The session array is also copied to Global so that classes which never get the
                // request can still read it.
                Global.curEvt.jaSession = jaSession;
                jaParams = JArray.Parse(JsonHelper.getDestValue(joInParam, "params"));
                joParam = JObject.FromObject(jaParams[0]);
                // insuAdmObj is optional; when it is empty the field is left as it was, which can
                // be null on a fresh instance or an earlier request's object.
                if (JsonHelper.getDestValue(joInParam, "insuAdmObj") != "")
                    joInsuAdmObj = JObject.Parse(JsonHelper.getDestValue(joInParam, "insuAdmObj"));
                joInterface = JObject.Parse(JsonHelper.getDestValue(joInParam, "interfaceinfo"));
                businessType = JsonHelper.getDestValue(joInParam, "businessType");
                operationType = JsonHelper.getDestValue(joInParam, "operationType");

                // The three mobile-payment business codes change the process-wide working
                // directory to a fixed folder before they run. This affects every later relative
                // path in the process, not just this request.
                if (businessType == "M6" || businessType == "M6C" || businessType == "M6Confirm")
                {
                    Environment.CurrentDirectory = "D:\\HttpServerAPI\\bin";
                }

                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "parseInparam 解析入参异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 不要改动此函数
        /// 要改 “非必要初始化”的业务 请在该函数补充
        /// </summary>
        public string Init(string InParam)
        {
            // outParam receives initEnvironment's message; tmpOutParam is the JSON that the method
            // returns and that the finally block logs.
            string outParam;
            string tmpOutParam = "";

            // This local replaces the field inside Init, so sign-in is always given an empty
            // object, not the request's insuAdmObj.
            JObject joInsuAdmObj = new JObject();

            try
            {
                // Environment setup runs on every call, before the sign-in check. A non-zero
                // result stops here with code -100 and its message.
                if (hBus.initEnvironment(InParam, out outParam) != 0)
                {
                    return (JsonHelper.setExceptionJson(-100, "initEnvironment 失败", outParam)).ToString();
                }

                // isSigned can fill Global.curEvt.signno through the ref argument; sign-in only
                // runs when it reports no active sign-in.
                if (!mIS.isSigned(ref Global.curEvt.signno))
                {
                    // businessType is the field from the last parseInparam on this instance,
                    // because Init does not parse the request itself. These three codes do not
                    // need a real sign-in: a fixed sign number is stored, and success is reported
                    // with a message saying initialization was not needed.
                    if (businessType == "BasicData" || businessType == "Print" || businessType == "MedInsuQuery")
                    {
                        Global.curEvt.signno = "ABC123";
                        tmpOutParam = (JsonHelper.setIrisReturnValue(0, "非必要初始化业务！", null)).ToString();
                    }
                    else
                    {
                        // Every other business code goes through the sign-in process, and its Data
                        // string is returned as the result, whether it reports success or failure.
                        SignInProcess sp = new SignInProcess();
                        CallResult rslt = sp.Process(joInsuAdmObj);
                        tmpOutParam = rslt.Data;
                    }
                }
                else
                {
                    tmpOutParam = (JsonHelper.setIrisReturnValue(0, "初始化成功！", null)).ToString();
                }


                return tmpOutParam;
            }
            catch (Exception ex)
            {
                tmpOutParam = (JsonHelper.setExceptionJson(-100, "Init 异常", ex.Message)).ToString();
                return tmpOutParam;
            }
            finally
            {
                // Runs on every path, including the early return and the catch, so each
                // initialization result is logged once.
                Global.writeLog("初始化结果：" + tmpOutParam);
            }
        }

        /// <summary>
        /// Wraps Init for the entry points: it turns Init's JSON into 0 or -1 by checking its
        /// return code, and on failure puts an error JSON with Init's message into outParam.
        /// </summary>
        private int init(string inParam, out string outParam)
        {
            outParam = "";
            try
            {
                string errMsg;
                // If Init's text is not valid JSON, JObject.Parse throws and the catch reports it
                // as an exception result, not a normal failure.
                JObject subOut = JObject.Parse(Init(inParam));
                if (JsonHelper.parseIrisRtnValue(subOut, out errMsg) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-100, "init(HIS医保环境初始化)", errMsg)).ToString();
                    return -1;
                }

                return 0;
            }
            catch(Exception ex)
            {
                outParam = (JsonHelper.setExceptionJson(-100, "init(HIS医保环境初始化)异常", ex.Message)).ToString();
                return -1;
            }
        }
        /// <summary>
        /// 为前置功能提供病人基本信息
        /// </summary>
        public string GetPatientInfo(string InParam)
        {
            // This entry point does not call parseInparam, so the instance fields stay as an
            // earlier call left them, and it reads the request itself below.
            Global.writeLog("GetPatientInfo入参:" + InParam.Compress());
            string outParam = "";

            string jsonParam;
            // An init failure returns init's error JSON unchanged.
            if (init(InParam, out jsonParam) != 0)
            {
                outParam = jsonParam;
                return outParam;
            }

            JObject joInParam = JObject.Parse(InParam);
            string businessType = JsonHelper.getDestValue(joInParam, "businessType");
            // The preset ID number is stored before the branch, so it is set even when the
            // business code is not handled here.
            Global.pat.presetIDNO = JsonHelper.getDestValue(joInParam, "params[0].idNo");
            try
            {
                // Only the M1 and Z1 codes read patient data. Any other code falls to default and
                // returns an empty string, not an error JSON.
                switch (businessType)
                {
                    case "M1":
                    case "Z1":
                        Global.pat.admID = JsonHelper.getDestValue(joInParam, "params[0].admID");
                        // An empty admID leaves adm_Dr as it was. A non-numeric admID, for example
                        // "A12", makes int.Parse throw, and the catch returns a -1 result.
                        if (!string.IsNullOrEmpty(Global.pat.admID))
                        {
                            Global.pat.adm_Dr = int.Parse(Global.pat.admID);
                        }
                        PatientService hm = new PatientService();
                        hm.readPatientInfo(out jsonParam);
                        // readPatientInfo's output goes through ParseReturnObject before it is
                        // returned to the caller.
                        outParam = jsonParam.ParseReturnObject();
                        break;
                    default:
                        break;
                }
                return outParam;
            }
            catch (Exception ex)
            {
                outParam = (JsonHelper.setIrisReturnValue(-1, "GetPatientInfo发生异常;" + ex.Message, null)).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("GetPatientInfo出参:" + outParam.Compress());
            }
        }

        public string Register(string InParam)
        {
            Global.writeLog("Register 入参:" + InParam.Compress());
            string outParam = "";
            try
            {
                // parseInparam's message arrives in outParam, which is then wrapped in an error
                // JSON. On success it leaves outParam empty, so any branch that only breaks
                // returns "".
                if (parseInparam(InParam, out outParam) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "", outParam)).ToString();
                    return outParam;
                }

                string tempOutParam;
                // init runs after parsing, so Init sees this request's businessType when it
                // decides whether sign-in is needed.
                if (init(InParam, out tempOutParam) != 0)
                {
                    outParam = tempOutParam;
                    return outParam;
                }

                //医保业务
                hBus.GetRegPatInfo(businessType, joInParam, out Global.pat);
                switch (businessType)
                {
                    // These outpatient registration codes, and Z6, are accepted but do nothing
                    // here; the caller gets an empty string.
                    case "M2":
                    case "M2C":
                    case "Z0":
                        break;
                    case "Z2":
                        // Inpatient registration sets the clearing way to "1" before the process
                        // runs, because the process reads it from Global.Set.
                        Global.Set.clearingWay = "1";
                        InpatientRegistionProcess inpreg = new InpatientRegistionProcess();
                        // Each inpatient process gets only params[0] and returns its Data string,
                        // whether the process succeeded or not.
                        outParam = inpreg.Process(joParam).Data;
                        break;
                    case "Z2C":
                        InpatientRegCancelProcess inpregcancel = new InpatientRegCancelProcess();
                        outParam = inpregcancel.Process(joParam).Data;
                        break;
                    case "Z6":
                        break;
                    case "Z6C":
                        InpatientExitCancelProcess inoutcancel = new InpatientExitCancelProcess();
                        outParam = inoutcancel.Process(joParam).Data;
                        break;
                    default:
                        // An unknown code returns an error JSON at once, without reaching the
                        // return at the end of the switch.
                        outParam = (JsonHelper.setExceptionJson(-1, "Register 交易", "传入的业务编码不对！")).ToString();
                        return outParam;

                }
                return outParam;
            }
            catch (Exception ex)
            {
                outParam = (JsonHelper.setIrisReturnValue(-1, "Register 发生异常;" + ex.Message, null)).ToString();
                return outParam;

            }
            finally
            {
                Global.writeLog("Register 出参:" + outParam.Compress());
            }

        }

        public string FeeUpload(string InParam)
        {
            Global.writeLog("FeeUpload 入参:" + InParam.Compress());
            string outParam = "";
            try
            {
                if (parseInparam(InParam, out outParam) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "", outParam)).ToString();
                    return outParam;
                }

                string tempOutParam;
                if (init(InParam, out tempOutParam) != 0)
                {
                    outParam = tempOutParam;
                    return outParam;
                }

                //医保业务
                hBus.GetFeeHisInfo(businessType, joInParam, out Global.pat);
                switch (businessType)
                {
                    // Outpatient fee codes are accepted without any action and return "".
                    case "M3":
                    case "M3C":
                        break;

                    case "Z3":
                        // Upload and cancel each get only params[0] and return the process's Data
                        // as it is.
                        InpatientFeeUploadProcess inp = new InpatientFeeUploadProcess();
                        outParam = inp.Process(joParam).Data;
                        break;
                    case "Z3C":
                        InpatientFeeUploadCancelProcess inpc = new InpatientFeeUploadCancelProcess();
                        outParam = inpc.Process(joParam).Data;
                        break;
                    default:
                        outParam = (JsonHelper.setExceptionJson(-1, "FeeUpload 交易", "传入的业务编码不对！")).ToString();
                        return outParam;
                }
                return outParam;
            }
            catch (Exception ex)
            {
                outParam = (JsonHelper.setExceptionJson(-1, "FeeUpload 交易", ex.Message)).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("FeeUpload 出参：" + outParam.Compress());
            }
        }

        public string Settlement(string InParam)
        {
            Global.writeLog("Settlement 入参：" + InParam.Compress());
            string outParam = "";
            string tempOutParam = "";
            try
            {
                if (parseInparam(InParam, out outParam) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "", outParam)).ToString();
                    return outParam;
                }

                if (init(InParam, out tempOutParam) != 0)
                {
                    outParam = tempOutParam;
                    return outParam;
                }

                //医保业务
                hBus.GetSettlementHisInfo(businessType, joInParam, out Global.pat);

                switch (businessType)
                {
                    // The M4 codes are accepted without any action and return "".
                    case "M4":
                    case "M4C":
                        break;
                    case "M5":
                        // Outpatient settlement sets clearing way "6" (inpatient uses "1"). Charge
                        // gets the whole request, while the refund at M5C gets only params[0].
                        Global.Set.clearingWay = "6";
                        OPSettlementService opsettl = new OPSettlementService();
                        outParam = opsettl.Charge(operationType, joInParam);
                        break;
                    case "M5C":
                        OPSettlementService opsettlc = new OPSettlementService();
                        outParam = opsettlc.DisCharge(joParam);
                        break;
                    // The mobile-payment branches share one pattern: the MobilePay constructor
                    // reports a setup problem by making its out string non-empty, which ends the
                    // call with an error JSON. Otherwise the step's return code picks between
                    // wrapping its message as an error and returning its output as it is.
                    case "M6":
                        //门诊移动支付结算
                        MobilePay mp = new MobilePay(InParam, out tempOutParam);
                        if (tempOutParam != "")
                        {
                            outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", tempOutParam)).ToString();
                            return outParam;
                        }
                        if (mp.MobilePaySettlement(out tempOutParam) != 0)
                            outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", tempOutParam)).ToString();
                        else
                            outParam = tempOutParam;
                        return outParam;

                    case "M6C":
                        //门诊移动支付退费
                        string onlineYBFalg = "";
                        // The flag comes from the insuAdmObj field; when it is absent or empty,
                        // the refund below runs with "N".
                        onlineYBFalg = JsonHelper.getDestValue(joInsuAdmObj, "onlineYBFalg");

                        MobilePay mpc = new MobilePay(InParam, out tempOutParam);
                        if (tempOutParam != "")
                        {
                            outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", tempOutParam)).ToString();
                            return outParam;
                        }

                        if (string.IsNullOrEmpty(onlineYBFalg))
                        {
                            // The flag is set after the constructor and before the refund call,
                            // because the cancel reads it from MSettl.
                            mpc.MSettl.onlineYBFalg = "N";
                        }
                        else
                        {
                            mpc.MSettl.onlineYBFalg = onlineYBFalg;
                        }
                        if (mpc.MobilePayCancelSettlement(out tempOutParam) != 0)
                            outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", tempOutParam)).ToString();
                        else
                            outParam = tempOutParam;
                        return outParam;
                    // Confirms fees for a mobile payment. It follows the same construct-check-run
                    // pattern as M6, and this code also switched the working directory in
                    // parseInparam.
                    case "M6Confirm":
                        //门诊共济移动支付确费（仅对于申请有异常处理的进行处理）
                        MobilePay mpConfirm = new MobilePay(InParam, out tempOutParam);
                        if (tempOutParam != "")
                        {
                            outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", tempOutParam)).ToString();
                            return outParam;
                        }
                        if (mpConfirm.MobilePayConfirmSettlement(out tempOutParam) != 0)
                            outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", tempOutParam)).ToString();
                        else
                            outParam = tempOutParam;
                        return outParam;
                    case "M6Q":
                        //医保移动支付状态查询
                        MobilePay mpq = new MobilePay(InParam, out tempOutParam);
                        if (tempOutParam != "")
                        {
                            outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", tempOutParam)).ToString();
                            return outParam;
                        }
                        // The query's return code is not checked; its output goes back to the
                        // caller as it is, even when the query fails.
                        mpq.MobilePayQuery(out tempOutParam);
                        return tempOutParam;
                    case "Z4":
                        //在院结算
                        Global.pat.RYorCY = "2";
                        IPPreSettlementProcess ipPreSet = new IPPreSettlementProcess();
                        CallResult rslt = ipPreSet.Process(joParam);
                        // On success the caller gets only a success message; the pre-settlement
                        // data is not passed back. On failure the process's Data becomes the error
                        // text.
                        if (!rslt.Success)
                        {
                            outParam = (JsonHelper.setExceptionJson(-1, "结算信息展示", rslt.Data)).ToString();
                        }
                        else
                        {
                            outParam = (JsonHelper.setIrisReturnValue(0, "预结算成功", null)).ToString();
                        }
                        break;
                    case "Z4C":
                        // Cancelling a pre-settlement is always refused with code -100.
                        outParam = (JsonHelper.setExceptionJson(-100, "该接口不支持预结算取消！", null)).ToString();
                        return outParam;

                    case "Z5":
                        Global.Set.clearingWay = "1";
                        IPSettlementService ipsetl = new IPSettlementService();
                        // Inpatient settlement uses clearing way "1" and gets only params[0],
                        // unlike outpatient Charge, which gets the whole request.
                        outParam = ipsetl.Charge(operationType, joParam);

                        break;
                    case "Z5C":
                        IPSettlementService ipsettlc = new IPSettlementService();
                        outParam = ipsettlc.DisCharge(joParam);
                        break;
                    default:
                        outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", "传入的业务编码不对！")).ToString();
                        return outParam;
                }

                return outParam;
            }
            catch (Exception ex)
            {
                outParam = (JsonHelper.setExceptionJson(-1, "Settlement 交易", ex.Message)).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("Settlement 出参：" + outParam.Compress());
            }
        }

        public string AgentFun(string InParam)
        {
            Global.writeLog("AgentFun 入参:" + InParam.Compress());
            string outParam = "";
            try
            {
                if (parseInparam(InParam, out outParam) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "", outParam)).ToString();
                    return outParam;
                }
                string tempOutParam;
                // Unlike the other entry points, a failed init does not stop here. The error JSON
                // stays in outParam and is returned by every branch that ends without setting
                // outParam, such as a successful form dialog, so maintenance screens still open
                // when sign-in fails.
                if (init(InParam, out tempOutParam) != 0)
                {
                    Global.writeLog("初始化异常:" + tempOutParam);
                    outParam = tempOutParam;
                    //从医保管理列表进入，初始化方法执行失败会返回，此处不直接返回，不影响及时下载
                }

                // Replaces Global.pat for the agent function before the dialogs and processes read
                // it.
                hBus.GetAgentFunHisInfo(businessType, joInParam, out Global.pat);
                switch (businessType)
                {
                    case "BasicData":
                        BasicData frmBasicData = new BasicData();
                        // The maintenance dialogs are modal. Closing one with any result other
                        // than OK returns code -100 with a message saying the screen was left; OK
                        // falls through and returns outParam.
                        if (frmBasicData.ShowDialog() != DialogResult.OK)
                        {
                            outParam = (JsonHelper.setExceptionJson(-100, "", "已退出基础数据维护界面")).ToString();
                            return outParam;
                        }

                        break;
                    case "Exception":
                        HandleException frmException = new HandleException();
                        if (frmException.ShowDialog() != DialogResult.OK)
                        {
                            outParam = (JsonHelper.setExceptionJson(-100, "", "已退出异常处理界面")).ToString();
                            return outParam;
                        }
                        break;
                    case "CheckAndClearing":
                        Clearing frmClearing = new Clearing();
                        if (frmClearing.ShowDialog() != DialogResult.OK)
                        {
                            outParam = (JsonHelper.setExceptionJson(-100, "", "已退出对账清算界面")).ToString();
                            return  outParam;
                        }
                        break;
                    case "Print":
                        // Printing always reports success, whatever printFastReport did.
                        printFastReport();
                        return (JsonHelper.setIrisReturnValue(0, "", null)).ToString();
                    case "PrescribeCirculation":
                        // The prescription-circulation window runs on a new
                        // single-threaded-apartment thread, as WinForms needs, and Join blocks
                        // this call until that thread's method returns.
                        STA staOpen1 = new STA();
                        Thread thOpen1 = new Thread(staOpen1.PrescribeCirculation);
                        thOpen1.SetApartmentState(ApartmentState.STA);
                        thOpen1.IsBackground = true;
                        thOpen1.Start();
                        thOpen1.Join();
                        break;
                    case "Log":
                        // Log and RecordUpload only show the business code in a message box and
                        // then return outParam.
                        MessageBox.Show(businessType);
                        break;
                    case "RecordUpload":
                        MessageBox.Show(businessType);
                        break;
                    case "HospitalRegister":
                        ToRecordChoose trc = new ToRecordChoose();
                        trc.ShowDialog();
                        break;
                    case "ToPutOnRecord":
                        STA staOpen = new STA();
                        Thread thOpen = new Thread(staOpen.ToPutOnRecord);
                        thOpen.SetApartmentState(ApartmentState.STA);
                        thOpen.IsBackground = true;
                        thOpen.Start();
                        thOpen.Join();

                        break;
                    case "PreAndInProcessAnalysis":
                        // admID comes from insuAdmObj, not params. A missing or non-numeric value
                        // makes int.Parse throw, and the catch returns a -1 error.
                        Global.pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInParam, "insuAdmObj.admID"));
                        Global.pat.psn_no = JsonHelper.getDestValue(joInParam, "params[0].insuData.patient_dtos[0].patn_id");
                        Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joInParam, "params[0].insuData.patient_dtos[0].poolarea");
                        Global.pat.insuType = JsonHelper.getDestValue(joInParam, "params[0].insuData.patient_dtos[0].fsi_encounter_dtos[0].insutype");
                        Global.pat.medType = JsonHelper.getDestValue(joInParam, "params[0].insuData.patient_dtos[0].fsi_encounter_dtos[0].med_type");
                        // When the request gives no insured area, registration query type 3 is
                        // tried. On a non-zero result the area stays empty and analysis goes on
                        // anyway.
                        if (string.IsNullOrEmpty(Global.pat.insuplc_admdvs))
                        {
                            if (mIS.queryRegisterInfo(3, out tempOutParam) == 0)
                            {
                                JObject joOutput = JObject.Parse(tempOutParam);
                                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joOutput, "data.InsuranceAreaCode");
                            }
                        }
                        JObject joRecord = new JObject();
                        // The insurance data from params[0] is wrapped under a "result" key; this
                        // object is what PreAnalysis receives.
                        joRecord.Add("result", JObject.Parse(JsonHelper.getDestValue(joParam, "insuData")));
                        // With analysis turned off the branch only fills Global.pat and returns
                        // outParam. A failed analysis shows its message and also returns outParam,
                        // while a successful one returns a plain success JSON.
                        if (Global.curEvt.ext.isOpenAnalysis)
                        {
                            if (hBus.PreAnalysis("5", joRecord.ToString(), out tempOutParam) != 0)
                            {
                                MessageBox.Show(tempOutParam);
                                break;
                            }
                            return (JsonHelper.setIrisReturnValue(0, "", null)).ToString();
                        }
                        break;
                    case "HistoryPrescriptionQuery":
                        string funNO = JsonHelper.getDestValue(joInParam, "funNO");
                        // The trade is chosen by the request's funNO; the query's reply goes back to the caller.
                        TradeEnum te = TradeEnum.DEFAULT.GetByCode(funNO);
                        OtherQueryProcess oqp = new OtherQueryProcess(te);
                        outParam = oqp.Process(JObject.Parse(InParam)).Data;
                        break;
                    case "DualChannelRecord":
                        DualChannelRecordForm dcr = new DualChannelRecordForm();
                        dcr.ShowDialog();
                        break;
                    case "CenterQuery":
                        // The center query window uses the same single-threaded-apartment thread
                        // pattern as the other window branches, and this call waits for it.
                        STA center = new STA();
                        Thread queryCenter = new Thread(center.CenterQuery);
                        queryCenter.SetApartmentState(ApartmentState.STA);
                        queryCenter.IsBackground = true;
                        queryCenter.Start();
                        queryCenter.Join();

                        break;
                    case "MedInsuQuery":
                        MedInsuQuery miq = new MedInsuQuery();
                        if (miq.ShowDialog() != DialogResult.OK)
                        {
                            outParam = (JsonHelper.setExceptionJson(-100, "", "已退出医保查询界面")).ToString();
                            return outParam;
                        }
                        break;
                    default:
                        // The unknown-code error is set with break rather than return, so it still
                        // reaches the common return below.
                        outParam = (JsonHelper.setExceptionJson(-1, "AgentFun 交易", "传入的业务编码不对！")).ToString();
                        break;

                }


                return outParam;
            }
            catch (Exception ex)
            {
                outParam = (JsonHelper.setExceptionJson(-1, "AgentFun 交易", ex.Message)).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("AgentFun 出参：" + outParam.Compress());
            }
        }


        /// <summary>
        /// With no insuAdmObj, the print screen opens for the user to choose a record. With one,
        /// the screen is built for that record: exactly one settlement prints at once without
        /// showing the screen, none or several open it (SettleBillPrintProcess).
        /// </summary>
        private void printFastReport()
        {
            // Passes the whole parsed request, not only params[0], so the process can read
            // insuAdmObj and the other top-level keys.
            new SettleBillPrintProcess().Process(joInParam);
        }

        /// <summary>
        /// 平台直连
        /// </summary>
        public string PlatformDirectConnect(string InParam)
        {
            string errMsg;
            string outParam = "";
            try
            {
                Global.writeLog("PlatformDirectConnect 入参:" + InParam.Compress());
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "", errMsg)).ToString();
                    return outParam;
                }

                // Global.businessType is set before init and cleared in finally, so it is only set
                // while this request is running, including while sign-in runs.
                Global.businessType = businessType;
                //医保业务
                string jsonParam;
                // funNO names the platform function to call directly, and params[0] is sent as its
                // input.
                string funNO = JsonHelper.getDestValue(joInParam, "funNO");
                if (init(InParam, out jsonParam) != 0)
                {
                    outParam = jsonParam;
                    return outParam;
                }

                // The insured area comes from the top level of the request and replaces any
                // earlier value, even with an empty one.
                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(joInParam, "insuplc_admdvs");

                JObject joOutput = invoker.invokeCenterAgentService(funNO, joParam);
                // The platform's reply is checked by parseCenterRtnValue; a non-zero result
                // returns its message as an error. On success the whole reply is sent back as data
                // in a code-0 result.
                if (JsonHelper.parseCenterRtnValue(joOutput, out errMsg) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "平台直连错误", errMsg)).ToString();
                    return outParam;
                }

                outParam = (JsonHelper.setIrisReturnValue(0, "", joOutput)).ToString();
                return outParam;
            }
            catch (Exception ex)
            {
                outParam = (JsonHelper.setExceptionJson(-1, "PlatformDirectConnect 交易", ex.Message)).ToString();
                return outParam;
            }
            finally
            {
                // P1 chooses the platform's interface mapping for this request only.
                Global.businessType = "";
                Global.writeLog("PlatformDirectConnect 出参：" + outParam.Compress());
            }
        }

        /// <summary>
        /// 自助机
        /// </summary>
        public string SelfServiceMachine(string InParam)
        {
            Global.writeLog("SelfServiceMachine 入参：" + InParam.Compress());
            string errMsg;
            string tempOutParam = "";
            string outParam = "";
            try
            {
                if (parseInparam(InParam, out errMsg) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "parseInparam", errMsg)).ToString();
                    return outParam;
                }

                // The patient is loaded before init here, the reverse of the other entry points,
                // so Global.pat is already filled while environment setup and sign-in run.
                hBus.GetSelfServiceMachineInfo(businessType, joInParam, out Global.pat);
                // init's error JSON arrives in errMsg and is wrapped again inside an "InitA"
                // error, so the caller gets the original error nested in a second one.
                if (init(InParam, out errMsg) != 0)
                {
                    outParam = (JsonHelper.setExceptionJson(-1, "InitA", errMsg)).ToString();
                    return outParam;
                }

                Global.writeLog("InitA初始化成功！");

                switch (businessType)
                {
                    // Each self-service branch builds its own service from the SelfServiceMachine
                    // namespaces and returns that service's output unchanged.
                    case "GetPatientInfo":
                        SelfService.PatientService ps = new SelfService.PatientService();
                        outParam = ps.GetPatientInfo();
                        break;
                    case "OPReg":
                        SelfServiceScheduler.OPRegService oprs = new SelfServiceScheduler.OPRegService();
                        outParam = oprs.Charge(operationType, joInParam);
                        break;
                    case "OPSettl":
                        SelfServiceScheduler.OPSettlementService opss = new SelfServiceScheduler.OPSettlementService();
                        outParam = opss.Charge(operationType, joInParam);
                        break;
                    case "IPInReg":
                        SelfServiceScheduler.IPAdmRegService iar = new SelfServiceScheduler.IPAdmRegService();
                        outParam = iar.Register(operationType, joInParam);
                        break;
                    case "IPInRegCancel":
                        SelfServiceScheduler.IPAdmRegService iarc = new SelfServiceScheduler.IPAdmRegService();
                        outParam = iarc.CancelRegister(operationType, joInParam);
                        break;
                    // These inpatient steps are accepted but do nothing, and parseInparam left
                    // outParam empty, so the caller gets "".
                    case "IPOutReg":
                        break;
                    case "IPUpoload":
                        break;
                    case "IPPreSettl":
                        break;
                    case "IPSettl":
                        // The last two branches return straight from the switch; the finally block
                        // still logs their output.
                        SelfServiceScheduler.IPSettlementService isss = new SelfServiceScheduler.IPSettlementService();
                        outParam = isss.Charge(joInParam);
                        return outParam;
                    case "DischargeAudit":
                        SelfServiceScheduler.DischargeAuditService das = new SelfServiceScheduler.DischargeAuditService();
                        outParam = das.Audit(joInParam);
                        return outParam;
                    default:
                        outParam = (JsonHelper.setExceptionJson(-1, "SelfServiceMachine 交易", "传入的业务编码不对！")).ToString();
                        return outParam;
                }

                return outParam;
            }
            catch (Exception ex)
            {
                outParam = (JsonHelper.setExceptionJson(-1, "SelfServiceMachine 交易", ex.Message)).ToString();
                return outParam;
            }
            finally
            {
                Global.writeLog("SelfServiceMachine 出参：" + outParam.Compress());
            }
        }
    }
}
