/*
 * Holds process-wide state as public static fields with no locking: the current patient and card,
 * the interface settings, the operator, the session and debug flags, the settlement settings and
 * two endpoint configurations. Any caller may read or overwrite these fields at any time. The
 * class also writes log lines to a per-day file under curEvt.path. Because path starts as "", it
 * must be set before the first log call; otherwise the directory becomes "\Log", which on Windows
 * sits at the root of the current drive.
 */
using System;
using DordaVik.Common;
using Newtonsoft.Json.Linq;

namespace DordaVik.Variables
{
    /// <summary>
    /// 全局变量：当前患者、接口、操作员、环境与配置
    /// </summary>
    public static class Global
    {
        public static Patients pat = new Patients();
        public static InterfaceInfo inf = new InterfaceInfo();
        /// <summary>
        /// IrisConfigue is a struct with no initializer, so ip, url and authorization stay null
        /// until a whole value is assigned.
        /// </summary>
        public static IrisConfigue hisConfig;
        public static IrisConfigue insuConfig;
        public static User user = new User();
        public static CurEvt curEvt = new CurEvt();
        public static Settings Set = new Settings();
        public static SelfServiceMachineParam ssmp = new SelfServiceMachineParam();
        public static string businessType = "";
        public static string operationType = "";
        public static string currentDirectory = "";

        /// <summary>
        /// 写日志（日志目录为DLL所在目录下的Log，按天一个文件）
        /// </summary>
        public static void writeLog(string content)
        {
            // A new Log is built on every call. The file name is taken from the clock each time,
            // so a run that crosses midnight continues in the next day's file. Each line is
            // prefixed with the time to the millisecond, e.g. "09:05:03.120 " followed by the
            // content.
            new Log(curEvt.path + "\\Log", DateTime.Now.ToString("yyyy-MM-dd") + ".log")
                .Write(DateTime.Now.ToString("HH:mm:ss.fff") + " " + content);
        }

        public static void writeLog(string title, string inParam, string outParam)
        {
            // Writes one entry over three CRLF-separated lines: the title, then the 入参 value
            // (input) and the 出参 value (output).
            writeLog(title + "\r\n入参：" + inParam + "\r\n出参：" + outParam);
        }

        public static void writeLog_debug(string content)
        {
            // Debug output is written only while curEvt.enabledDebug is true. Bool fields start
            // false, so nothing is logged here until something sets the flag.
            if (curEvt.enabledDebug) writeLog(content);
        }

        public static void writeLog_debug(string title, string inParam, string outParam)
        {
            if (curEvt.enabledDebug) writeLog(title, inParam, outParam);
        }
    }

    public struct IrisConfigue
    {
        public string ip;
        public string url;
        public string authorization;
    }

    public class Card
    {
        /// <summary>
        /// All card strings start as "" rather than null, so string comparisons on them are safe
        /// until a field is reassigned.
        /// </summary>
        public string BusinessCode = "", Cardtoken = "", NO = "", SN = "", SearchAdmCode = "", SearchAdmKey = "", level = "", type = "";
    }

    public class Patients
    {
        /// <summary>
        /// These counters and ids default to 0. A 0 here means the value was never set, so callers
        /// cannot tell it apart from a real zero.
        /// </summary>
        public int adm_Dr, admType, feeCount;
        public string admID = "", age = "", balc = "", billID = "", brdy = "", DiseasecCode = "", DiseasecName = "", DiseasecType = "",
            ExpContent = "", IDNO = "", IDType = "", RYorCY = "", SettID_YBJSB = "", SettID_HISJSB = "", certNO = "", certType = "",
            cvlserv_flag = "", disCode = "", disName = "", discDiagCode = "", discDiagName = "", ecBusinessType = "", ecToken = "",
            ecCardNo = "", emp_name = "", gend = "", hisDischargeTime = "", insuType = "", insuplc_admdvs = "", insuplc_name = "",
            mdtrtID = "", mdtrtarea_admvs = "", mdtrtcertNO = "", mdtrtcertType = "", medType = "", name = "", naty = "",
            operCode = "", operName = "", paus_insu_date = "", payOrdId = "", presetIDNO = "", psn_insu_date = "", psn_insu_stas = "",
            psn_no = "", psn_type = "", recordID = "", settlID = "";
        public Card card = new Card();
    }

    public class InterfaceInfo
    {
        public int hospitalDr, hisHospitalDr, interfaceDr, InsuCurrencyCataLogue, interfaceDr_TY;
        public string hospitalName = "", interfaceID = "", centerURL = "", centerURL2 = "", areaCode = "", dllName = "", hospitalNO = "",
            version = "", signatureType = "", recivedSystem = "", dev_safe_info = "", dev_no = "", passid = "", apiSecretKey = "",
            ecURL = "", cardURL = "", fixedPointType = "", cainfo = "", AK = "", SK = "", appId = "", secretKey = "", privateKey = "",
            publicKey = "", operatoType = "", fileName = "";
    }

    public class User
    {
        public string ID = "", name = "", type = "", officeID = "", officeName = "", hosCode = "";
    }

    public class CurEvt
    {
        public string path = "", mac = "", ip = "", signno = "", year = "", month = "";
        public int totalrow;
        public bool enabledDebug, showJson, testMode;
        /// <summary>
        /// jaSession has no initializer, so unlike the other reference fields of CurEvt it stays
        /// null until it is assigned.
        /// </summary>
        public JArray jaSession;
        public CurEvtExt ext = new CurEvtExt();
    }

    public class CurEvtExt
    {
        public bool isOpenAnalysis, BaseLineMode;
        public string centerMode = "";
    }

    public class Settings
    {
        public string clearingWay = "", settlementWay = "", dspoWay = "", dspoWayRea = "", hisAdmTime = "", hisDischargeTime = "",
            mcs_trac_cnt = "", minpacunt_drug_trac_cnt = "";
        /// <summary>
        /// Both day and time limits default to 0 until they are loaded.
        /// </summary>
        public int hospitalizationsDays, hospitalizationsTimes;
    }

    public class SelfServiceMachineParam
    {
        public string cardType = "";
    }
}
