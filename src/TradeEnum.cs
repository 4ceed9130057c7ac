/*
 * Lists the insurance-center trades, each tagged with a trade code and a Chinese display name
 * through TradeAttribute, and reads those tags back by reflection. GetCode and GetName find the
 * enum field whose name matches the value's ToString and return the attribute's Code or Name.
 * GetByCode goes the other way by scanning every value, so codes must stay unique among the
 * members for a lookup to give a predictable result. The file also declares the string-in,
 * string-out entry points that a HIS calls.
 */
using System;
using System.Reflection;
using DordaVik.Entity;

namespace DordaVik
{
    public enum ModeEnum
    {
        REST
    }

    /// <summary>
    /// 中心交易
    /// </summary>
    public enum TradeEnum
    {
        /// <summary>
        /// DEFAULT carries an empty code and GetByCode skips it, so it comes back only as the
        /// not-found result, including when the code asked for is empty.
        /// </summary>
        [Trade("", "未知交易")] DEFAULT,
        [Trade("9001", "签到")] SignIn,
        [Trade("1101", "人员信息获取")] PatientInfo,
        [Trade("1161", "读卡信息")] ReadCardInfo,
        [Trade("1192", "身份验证")] IdentityVerify,
        [Trade("1163", "社保卡密码校验")] InsuCardCheckPassWord,
        [Trade("2201", "门诊挂号")] OutpatientRegistration,
        [Trade("2202", "门诊挂号撤销")] OutpatientRegistionCancel,
        [Trade("2203", "门诊就诊信息上传")] OutpatientAdmUpload,
        [Trade("2204", "门诊费用明细上传")] OutpatientFeeUpload,
        [Trade("2205", "门诊费用明细撤销")] OutpatientFeeCancel,
        [Trade("2206", "门诊预结算")] OutpatientPreSettlement,
        [Trade("2207", "门诊结算")] OutpatientSettlement,
        [Trade("2208", "门诊结算撤销")] OutpatientSettlementCancel,
        [Trade("2301", "住院费用明细上传")] InpatientFeeUpload,
        [Trade("2302", "住院费用明细撤销")] InpatientFeeCancel,
        [Trade("2303", "住院预结算")] InpatientPreSettlement,
        [Trade("2304", "住院结算")] InpatientSettlement,
        [Trade("2305", "住院结算撤销")] InpatientSettlementCancel,
        [Trade("2401", "入院办理")] InpatientReg,
        [Trade("2402", "出院办理")] InpatientExit,
        [Trade("2404", "入院办理撤销")] InpaitentRegCancel,
        [Trade("2405", "出院办理撤销")] InpatientExitCancel,
        [Trade("3101", "明细审核事前分析")] PreAnalysis,
        [Trade("3102", "明细审核事中分析")] InProcessAnalysis,
        [Trade("3103", "事前事中服务反馈")] FeedbackAnalysis,
        [Trade("3201", "医药机构费用结算对总账")] FeeSummaryCheck,
        [Trade("3202", "医药机构费用结算对明细账")] FeeDetailCheck,
        [Trade("3203", "医药机构月结算申请")] ClearingApply,
        [Trade("3204", "医药机构月结算申请撤销")] ClearingCancel,
        [Trade("3260", "跨省异地清分明细查询")] QueryOutOfAreaClearingDetail,
        [Trade("3261", "跨省异地清分结果确认")] OutOfAreaClearingConfirm,
        [Trade("3262", "跨省异地清分结果确认回退")] OutOfAreaClearingRollBack,
        [Trade("9101", "文件上传")] FileUpload,
        [Trade("9102", "文件下载")] FileDownload,
        [Trade("7101", "电子处方上传预核验")] RxUploadChk,
        [Trade("7102", "电子处方医保电子签名")] RxFixmedinsSign,
        [Trade("7103", "电子处方上传")] RxFileUpld,
        [Trade("7104", "电子处方撤销")] RxUndo,
        [Trade("7105", "电子处方信息查询")] RxDetlQuery,
        [Trade("7106", "电子处方审核结果查询")] RxChkInfoQuery,
        [Trade("7107", "电子处方取药结果查询")] RxSetlInfoQuery,
        [Trade("7108", "药店库存查询")] RxDrugStoreQuery,
        [Trade("1301", "西药中成药目录下载")] CMDirectory,
        [Trade("1302", "中药饮片目录下载")] CMPiecesDirectory,
        [Trade("1303", "医疗机构制剂目录下载")] MedOrgSelfDrug,
        [Trade("1305", "医疗服务项目目录下载")] MedicalServiceDirectory,
        [Trade("1306", "医用耗材目录下载")] MaterialDirectory,
        [Trade("1307", "疾病与诊断目录下载")] DiseaseDiagDirectory,
        [Trade("1308", "手术操作目录下载")] OperationDirectory,
        [Trade("1309", "门诊慢特病种目录下载")] OPSDiseaseDirectory,
        [Trade("1310", "按病种付费病种目录下载")] DRGDiseaseDirectory,
        [Trade("1311", "日间手术治疗病种目录下载")] DayOperationDiseaseDirectory,
        [Trade("1313", "肿瘤形态学目录下载")] TumorDirectory,
        [Trade("1314", "中医疾病目录下载")] CMDiseaseDirectory,
        [Trade("1315", "中医证候目录下载")] CMSyndromeDirectory,
        [Trade("1901", "字典表查询")] DictionaryDownload,
        [Trade("5203", "结算信息查询")] SettlementInfoQuery,
        [Trade("5205", "人员慢特病用药记录查询")] PsnChronicDrugQuery,
        [Trade("6201", "移动支付费用明细上传")] MobilePayFeeUpload,
        [Trade("6202", "移动支付下单")] MobilePayOrder,
        [Trade("6203", "移动支付医保退费")] MobilePayRefund,
        [Trade("6301", "移动支付订单结算结果查询")] MobilePayQuery,
    }

    public static class TradeEnumExtension
    {
        /// <summary>
        /// The field name comes from ToString, so an undeclared value such as (TradeEnum)999 gives
        /// "999", GetField returns null and the attribute lookup throws. A declared member without
        /// a Trade attribute gives a null attribute, and GetCode or GetName then throws.
        /// </summary>
        private static TradeAttribute attr(TradeEnum trade)
        {
            return typeof(TradeEnum).GetField(trade.ToString()).GetCustomAttribute<TradeAttribute>();
        }

        /// <summary>
        /// Reflects on every call with no caching, e.g. OutpatientSettlement.GetCode() reads its
        /// attribute and returns "2207".
        /// </summary>
        public static string GetCode(this TradeEnum trade)
        {
            return attr(trade).Code;
        }

        public static string GetName(this TradeEnum trade)
        {
            return attr(trade).Name;
        }

        /// <summary>
        /// 按交易编号取交易，找不到时为 DEFAULT
        /// </summary>
        public static TradeEnum GetByCode(this TradeEnum trade, string code)
        {
            // This is a linear scan over all values, reading each value's attribute by reflection.
            // If two members shared a code, the first declared would win. For example, "2207"
            // gives OutpatientSettlement, while a null or unknown code matches nothing and falls
            // through to DEFAULT.
            foreach (TradeEnum t in Enum.GetValues(typeof(TradeEnum)))
            {
                if (t != TradeEnum.DEFAULT && t.GetCode() == code) return t;
            }
            return TradeEnum.DEFAULT;
        }
    }

    /// <summary>
    /// HIS 调用的医保接口
    /// </summary>
    public interface IInsuBusiness
    {
        /// <summary>
        /// Every member takes one string and returns one string. The layout of that string is
        /// decided by the implementing class, not by this interface.
        /// </summary>
        string Init(string InParam);
        string GetPatientInfo(string InParam);
        string Register(string InParam);
        string FeeUpload(string InParam);
        string Settlement(string InParam);
        string AgentFun(string InParam);
        string PlatformDirectConnect(string InParam);
        string SelfServiceMachine(string InParam);
    }
}
