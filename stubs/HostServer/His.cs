// Stand-in for the HIS back end (/his), part of HostServer (see Program.cs).
// Request {"code":"0501xxxx","params":[{admID, ...}]}: answers from the HIS tables of schema.sql (patients, visits,
// diagnoses, fees, prescriptions, users) and writes the insurance results back (registration, settlement,
// prescription status) so that a later read shows them. Reply {"errorCode":0,"errorMessage":"","result":...}.
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HostServer
{
    public static class His
    {
        private const string FeeSql = "SELECT CAST(F.ID AS TEXT) AS feedetl_sn, F.PrescNo AS rxno, F.OccurTime AS fee_ocur_time, F.ItemCode AS medins_list_codg, "
            + "F.ItemName AS medins_list_name, F.Spec AS spec, F.Qty AS cnt, F.Price AS pric, ROUND(F.Qty*F.Price,2) AS det_item_fee_sumamt, F.DeptCode AS bilg_dept_codg, "
            + "F.DeptName AS bilg_dept_name, F.DocCode AS bilg_dr_codg, F.DocName AS bilg_dr_name, '0' AS hosp_appr_flag, F.ValidFlag AS validFlag FROM HIS_Fee F ";

        public static object Handle(JObject req)
        {
            string code = (string)req["code"];
            JObject p = (req["params"] as JArray)?.FirstOrDefault() as JObject ?? new JObject();
            object adm = V(p["admID"]);
            switch (code)
            {
                case "05010001": return Db.Reply(new JObject { { "patient_dtos", PatientDtos(p) } });
                case "05010005": return Db.Reply(new JObject { { "data", new JObject { { "syscode", "HIS" }, { "trig_scen", p["trigScen"] }, { "patient_dtos", PatientDtos(p) } } } });
                case "05010002": return Diagnoses(p);
                case "05010003":
                    Visit(adm);
                    return Db.Reply(Db.Query("SELECT P.Name AS patName, P.Gender AS gender, P.Birthday AS birthday, P.IDNo AS idNo, P.Tel AS tel, V.AdmID AS admID, "
                        + "V.AdmType AS admType, V.DeptName AS deptName, V.MdtrtID AS mdtrtID FROM HIS_Visit V JOIN HIS_Patient P ON P.PatientID = V.PatientID WHERE V.AdmID=@p0", adm)[0]);
                case "05010004":
                    Visit(adm);
                    return Db.Reply(new JObject { { "data", Db.Query(FeeSql + "WHERE F.AdmID=@p0 ORDER BY F.ID", adm) } });
                case "05010006": // 医保登记回写
                    Visit(adm);
                    Db.Exec("UPDATE HIS_Visit SET InsuRegFlag='Y', MdtrtID=@p1, PsnNo=@p2, InsuType=@p3, MedType=@p4, InsuplcAdmdvs=@p5 WHERE AdmID=@p0",
                        adm, V(p["mdtrtID"]), V(p["psnNo"]), V(p["insuType"]), V(p["medType"]), V(p["insuplcAdmdvs"]));
                    return Db.Reply(Visit(adm));
                case "05010007":
                    if (Db.Exec("UPDATE HIS_Visit SET InsuRegFlag='N', MdtrtID='' WHERE AdmID=@p0 AND InsuRegFlag='Y'", adm) == 0)
                        return Db.Error(-1, "就诊 " + adm + " 未做医保登记");
                    return Db.Reply(Visit(adm));
                case "05010009":
                case "05010010": return Settle(p, "P");
                case "05010011":
                case "05010012": return Settle(p, "S");
                case "05010008": // 取消结算
                    string setlID = (string)p["setlID"] ?? "";
                    int n = Db.Exec("UPDATE HIS_Settlement SET Status='C' WHERE AdmID=@p0 AND Status='S' AND (@p1='' OR SetlID=@p1)", adm, setlID);
                    return n == 0 ? Db.Error(-1, "未查询到就诊 " + adm + " 的HIS结算记录") : Db.Reply(new JObject { { "count", n } });
                case "05010013":
                    if (Db.Exec("UPDATE HIS_Prescription SET Status=@p1, HiRxno=@p2 WHERE PrescNo=@p0", V(p["prescNo"]), V(p["status"]), V(p["hiRxno"])) == 0)
                        return Db.Error(-1, "无此处方：" + p["prescNo"]);
                    return Db.Reply(Prescription(p["prescNo"]));
                case "05010014": return PrescriptionFile(p);
                case "05010015":
                    return Db.Reply(new JObject { { "rows", Db.Query("SELECT V.AdmID AS ID, V.AdmID AS admID, IFNULL(R.PrescNo,'') AS prescNo, V.DocName AS doc, V.DeptName AS loc, "
                        + "V.AdmDateTime AS admDate, P.Name AS patName, IFNULL(R.Status,'') AS prescStatus FROM HIS_Visit V JOIN HIS_Patient P ON P.PatientID = V.PatientID "
                        + "LEFT JOIN HIS_Prescription R ON R.AdmID = V.AdmID WHERE V.AdmType='O' AND P.IDNo=@p0 AND (IFNULL(@p1,'')='' OR V.AdmDateTime>=@p1) "
                        + "AND (IFNULL(@p2,'')='' OR V.AdmDateTime<=@p2) ORDER BY V.AdmDateTime DESC", V(p["patInfo"]), V(p["stDate"]), V(p["endDate"])) } });
                case "05010016":
                    return Db.Reply(new JObject { { "rows", Db.Query("SELECT PrescNo AS prescNo, ItemCode AS itemCode, ItemName AS itemName, Spec AS spec, Unit AS unit, Qty AS qty, "
                        + "Price AS price, ROUND(Qty*Price,2) AS amount, Usage AS usage, Frequency AS frequency, Dose AS dose, Days AS days FROM HIS_Fee "
                        + "WHERE PrescNo=@p0 AND ValidFlag='Y' ORDER BY ID", V(p["prescNo"])) } });
                case "05010017": return PreVerification(p);
                case "05010018":
                    return Db.Reply(new JObject { { "rows", Db.Query("SELECT Code, Descripts AS descripts, InsuUserCode AS insuUserCode, CredNo AS credNo, Title AS title "
                        + "FROM HIS_User WHERE IFNULL(@p0,'')='' OR Code=@p0 ORDER BY Code", V(p["userCode"])) } });
                default: return Db.Error(-1, "未知的HIS服务编码：" + code);
            }
        }

        private static object V(JToken t)
        {
            return t is JValue v ? v.Value : t?.ToString(Formatting.None);
        }

        // first non-empty value
        private static JToken Or(JToken a, JToken b)
        {
            return a == null || a.ToString() == "" ? b : a;
        }

        private static JObject Visit(object admID)
        {
            JArray rows = Db.Query("SELECT V.*, P.Name, P.Gender, P.Birthday, P.IDNo FROM HIS_Visit V JOIN HIS_Patient P ON P.PatientID = V.PatientID WHERE V.AdmID=@p0", admID);
            if (rows.Count == 0) throw new Exception("未找到就诊记录：" + admID);
            return (JObject)rows[0];
        }

        private static JObject Prescription(JToken prescNo)
        {
            JArray rows = Db.Query("SELECT R.*, V.AdmDateTime, V.MdtrtID, V.PsnNo, V.MedType, V.InsuplcAdmdvs, P.Name, P.Gender, P.Birthday, P.IDNo, "
                + "U.Descripts AS DocName, U.InsuUserCode, U.Title FROM HIS_Prescription R JOIN HIS_Visit V ON V.AdmID = R.AdmID "
                + "JOIN HIS_Patient P ON P.PatientID = V.PatientID LEFT JOIN HIS_User U ON U.Code = R.DocCode WHERE R.PrescNo=@p0", V(prescNo));
            if (rows.Count == 0) throw new Exception("无此处方：" + prescNo);
            return (JObject)rows[0];
        }

        // diseinfo and mdtrtinfo of a visit
        private static JObject Diagnoses(JObject p)
        {
            object adm = V(p["admID"]);
            JObject mdtrtinfo = (JObject)Db.Query("SELECT AdmDateTime AS begntime, DisDateTime AS endtime, AdmID AS ipt_no, MedRecordNo AS medrcdno, DocCode AS atddr_no, "
                + "DocName AS chfpdr_name, DeptCode AS adm_dept_codg, DeptName AS adm_dept_name, Bed AS adm_bed, ConerName AS coner_name, ConerTel AS tel, "
                + "MainCondDscr AS main_cond_dscr FROM HIS_Visit WHERE AdmID=@p0", adm).FirstOrDefault() ?? throw new Exception("未找到就诊记录：" + adm);
            JArray diseinfo = Db.Query("SELECT DiagType AS diag_type, DiaTypeCode AS diaTypeCode, MainFlag AS maindiag_flag, DiagCode AS diag_code, DiagName AS diag_name, "
                + "ID AS diag_srt_no, DiagTime AS diag_time, DeptName AS diag_dept, DocCode AS dise_dor_no, DocName AS dise_dor_name, '1' AS vali_flag "
                + "FROM HIS_Diagnosis WHERE AdmID=@p0 ORDER BY ID", adm);
            JToken admDiag = diseinfo.FirstOrDefault(d => (string)d["diaTypeCode"] != "DIS" && (string)d["maindiag_flag"] == "1");
            JToken main = diseinfo.LastOrDefault(d => (string)d["diaTypeCode"] == "DIS" && (string)d["maindiag_flag"] == "1") ?? admDiag;
            mdtrtinfo["adm_diag_dscr"] = admDiag?["diag_name"] ?? "";
            mdtrtinfo["dscg_maindiag_code"] = main?["diag_code"] ?? "";
            mdtrtinfo["dscg_maindiag_name"] = main?["diag_name"] ?? "";
            return Db.Reply(new JObject { { "diseinfo", diseinfo }, { "mdtrtinfo", mdtrtinfo } });
        }

        // the visit as the analysis services (3101/3102) take it: patient, encounter, diagnoses, orders
        private static JArray PatientDtos(JObject p)
        {
            object adm = V(p["admID"]);
            JObject v = Visit(adm);
            JObject encounter = new JObject {
                { "mdtrt_id", Or(p["mdtrtID"], v["MdtrtID"]) }, { "adm_date", v["AdmDateTime"] }, { "dscg_date", v["DisDateTime"] },
                { "dr_codg", v["DocCode"] }, { "adm_dept_codg", v["DeptCode"] }, { "adm_dept_name", v["DeptName"] },
                { "med_mdtrt_type", (string)v["AdmType"] == "I" ? "2" : "1" }, { "med_type", Or(p["medType"], v["MedType"]) },
                { "insutype", Or(p["insuType"], v["InsuType"]) },
                { "fsi_diagnose_dtos", Db.Query("SELECT CAST(ID AS TEXT) AS dise_id, CASE WHEN DiaTypeCode='DIS' THEN '2' ELSE '1' END AS inout_dise_type, "
                    + "MainFlag AS maindise_flag, ID AS dias_srt_no, DiagCode AS dise_codg, DiagName AS dise_name, DiagTime AS dise_date FROM HIS_Diagnosis WHERE AdmID=@p0 ORDER BY ID", adm) },
                { "fsi_order_dtos", Db.Query("SELECT CAST(ID AS TEXT) AS rx_id, PrescNo AS rxno, ItemCode AS hosplist_code, ItemName AS hosplist_name, Qty AS cnt, Price AS pric, "
                    + "(SELECT D.Code FROM HB_MedInsuDirectoryContrast C JOIN HB_MedInsuDirectory D ON D.ID = C.Directory_Dr WHERE C.HisCode = ItemCode AND C.ValidFlag = 1 LIMIT 1) AS hilist_code, "
                    + "ROUND(Qty*Price,2) AS sumamt, Spec AS spec, Unit AS spec_unt, OccurTime AS drord_begn_date, DeptCode AS drord_dept_codg, DeptName AS drord_dept_name, "
                    + "DocCode AS drord_dr_codg, DocName AS drord_dr_name FROM HIS_Fee WHERE AdmID=@p0 AND ValidFlag='Y' ORDER BY ID", adm) } };
            return new JArray(new JObject {
                { "patn_id", Or(p["psnNo"], v["PsnNo"]) }, { "patn_name", v["Name"] }, { "gend", v["Gender"] }, { "brdy", v["Birthday"] },
                { "poolarea", Or(p["insuplcAdmdvs"], v["InsuplcAdmdvs"]) }, { "curr_mdtrt_id", Or(p["mdtrtID"], v["MdtrtID"]) },
                { "fsi_encounter_dtos", new JArray(encounter) } });
        }

        // pre-settlement (P) replaces the earlier one; settlement (S) replaces the pre-settlement
        private static JObject Settle(JObject p, string status)
        {
            object adm = V(p["admID"]);
            JObject v = Visit(adm);
            JObject s = p["setlinfo"] as JObject ?? new JObject();
            Db.Exec("DELETE FROM HIS_Settlement WHERE AdmID=@p0 AND Status='P'", adm);
            Db.Exec("INSERT INTO HIS_Settlement (AdmID, BillID, RecordID, MdtrtID, SetlID, Status, Sumamt, FundPay, AcctPay, CashPay, SetlInfo, OccurTime) "
                + "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11)", adm, V(p["billID"]), V(p["recordID"]), V(Or(s["mdtrt_id"], v["MdtrtID"])),
                V(s["setl_id"]) ?? "", status, V(s["medfee_sumamt"]), V(s["fund_pay_sumamt"]), V(s["acct_pay"]), V(s["psn_cash_pay"]), s.ToString(Formatting.None),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return Db.Reply(Db.Query("SELECT ID AS hisSettlID, AdmID AS admID, BillID AS billID, Status AS status, Sumamt AS sumamt, FundPay AS fundPay, "
                + "AcctPay AS acctPay, CashPay AS cashPay FROM HIS_Settlement WHERE ID=@p0", Db.LastId())[0]);
        }

        // 处方笺：处方头与药品明细的文本，base64 后放在 result（JSON 字符串）的 base64Str
        private static JObject PrescriptionFile(JObject p)
        {
            JObject r = Prescription(p["prescNo"]);
            StringBuilder text = new StringBuilder();
            text.AppendLine((string)p["title"] ?? "处方笺");
            text.AppendLine("处方号：" + r["PrescNo"] + "  开具时间：" + r["PrescTime"]);
            text.AppendLine("患者：" + r["Name"] + "  科室：" + r["DeptName"] + "  医师：" + r["DocName"]);
            foreach (JObject d in Db.Query("SELECT ItemName, Spec, Qty, Unit, Usage, Frequency, Dose FROM HIS_Fee WHERE PrescNo=@p0 AND ValidFlag='Y' ORDER BY ID", r["PrescNo"].ToString()))
                text.AppendLine(d["ItemName"] + " " + d["Spec"] + " " + d["Qty"] + d["Unit"] + " " + d["Usage"] + " " + d["Frequency"] + " " + d["Dose"]);
            string base64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(text.ToString()));
            return Db.Reply(new JObject { { "base64Str", base64 } }.ToString(Formatting.None));
        }

        // 电子处方上传预核验入参（驼峰键，药品为HIS编码，由平台按目录对照转换）：dllinput.params
        private static JObject PreVerification(JObject p)
        {
            JObject r = Prescription(p["prescNo"]);
            JArray drugs = Db.Query("SELECT ItemCode AS medListCodg, ItemCode AS fixmedinsHilistId, ItemName AS fixmedinsHilistName, ItemName AS drugGenname, Spec AS drugSpec, "
                + "Unit AS drugDosunt, Qty AS drugCnt, Qty AS drugTotlcnt, Usage AS medcWayDscr, Frequency AS usedFrquDscr, Dose AS sinDosDscr, Days AS medcDays, '0' AS hospApprFlag "
                + "FROM HIS_Fee WHERE PrescNo=@p0 AND ValidFlag='Y' ORDER BY ID", r["PrescNo"].ToString());
            JArray diags = Db.Query("SELECT DiagType AS diagType, MainFlag AS maindiagFlag, ID AS diagSrtNo, DiagCode AS diagCode, DiagName AS diagName, DeptName AS diagDept, "
                + "DocCode AS diagDrNo, DocName AS diagDrName, DiagTime AS diagTime FROM HIS_Diagnosis WHERE AdmID=@p0 ORDER BY ID", V(r["AdmID"]));
            JToken main = diags.FirstOrDefault(d => (string)d["maindiagFlag"] == "1");
            DateTime prscTime = DateTime.Parse((string)r["PrescTime"]), birthday = DateTime.Parse((string)r["Birthday"]);
            int age = prscTime.Year - birthday.Year - (prscTime.DayOfYear < birthday.DayOfYear ? 1 : 0);
            JObject input = new JObject {
                { "mdtrtCertType", "02" }, { "mdtrtCertNo", r["IDNo"] }, { "hospRxno", r["PrescNo"] }, { "initRxno", "" }, { "rxTypeCode", "1" },
                { "prscTime", r["PrescTime"] }, { "rxDrugCnt", drugs.Count }, { "valiDays", r["ValiDays"] },
                { "valiEndTime", prscTime.AddDays((long)r["ValiDays"]).ToString("yyyy-MM-dd HH:mm:ss") }, { "rxdrugdetail", drugs },
                { "mdtrtinfo", new JObject {
                    { "fixmedinsCode", "" }, { "fixmedinsName", "" }, { "mdtrtId", r["MdtrtID"] }, { "medType", r["MedType"] }, { "iptOtpNo", r["AdmID"] },
                    { "otpIptFlag", "1" }, { "psnNo", r["PsnNo"] }, { "patnName", r["Name"] }, { "psnCertType", "01" }, { "certno", r["IDNo"] },
                    { "patnAge", age }, { "gend", r["Gender"] }, { "prscDeptName", r["DeptName"] }, { "prscDeptCode", r["DeptCode"] },
                    { "drCode", r["InsuUserCode"] }, { "prscDrName", r["DocName"] }, { "drProfttlCodg", "" }, { "drProfttlName", r["Title"] },
                    { "mdtrtTime", r["AdmDateTime"] }, { "diseCodg", main?["diagCode"] ?? "" }, { "diseName", main?["diagName"] ?? "" }, { "spDiseFlag", "0" },
                    { "maindiagCode", main?["diagCode"] ?? "" }, { "maindiagName", main?["diagName"] ?? "" }, { "extras", new JObject() } } },
                { "diseinfo", diags } };
            JObject reply = Db.Reply(input);
            reply["dllinput"] = new JObject { { "params", new JArray(input.DeepClone()) } };
            return reply;
        }
    }
}
