/*
 * Wraps the insurance platform's services for operator sign-in, patient registration, fee upload
 * records, settlement records, discharge audit and catalogue lookups. Most methods start from
 * newParam, which copies hospital, interface and admission IDs out of Global state, add their own
 * fields, and send the request through invoke. invoke returns 0 or -1 and passes the reply or
 * error text out through outParam. Query-style methods go through query instead and hand back the
 * platform JObject with no return code. Every call reads Global.inf, Global.pat or Global.user, so
 * these must be filled before any method here is used.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 医保平台服务（INSUConfigure.ini 的 [INSU]）：签到、登记、费用、结算、出院审核与目录对照
    /// </summary>
    public partial class MIIrisServices
    {
        /// <summary>
        /// One helper per MIIrisServices object, shared by invoke and query.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();

        //结算信息字段：平台表字段, 中心 setlinfo 字段
        private static readonly string[] settlementFields = {
            "SettlementID", "setl_id", "MdtrtID", "mdtrt_id", "PersonnelNO", "psn_no", "PatientName", "psn_name",
            "InsuranceType", "insutype", "MedicalType", "med_type", "ClearingType", "clr_type", "ClearingWay", "clr_way",
            "ClearingOrgan", "clr_optins", "Sumamt", "medfee_sumamt", "FullOwnPayAmount", "fulamt_ownpay_amt",
            "OverLimitAmount", "overlmt_selfpay", "PreSelfPayAmount", "preselfpay_amt", "InScopeAmount", "inscp_scp_amt",
            "FundPaySumamt", "fund_pay_sumamt", "HealthInsurancePay", "hifp_pay", "CivilserviceAllowancePay", "cvlserv_pay",
            "LargeExpensesSupplementPay", "hifob_pay", "MedicalAssistPay", "maf_pay", "EnterpriseSupplementPay", "hifes_pay",
            "OtherPay", "oth_pay", "AccountPaySumamt", "acct_pay", "AccountMutualAidAmount", "acct_mulaid_pay",
            "PersonCashPay", "psn_cash_pay", "PersonPartAmount", "psn_part_amt", "HospitalPartAmount", "hosp_part_amt",
            "Balance", "balc", "SettlementDateTime", "setl_time" };

        /// <summary>
        /// Base request for almost every call. If Global.pat.adm_Dr has not been set yet, the
        /// request goes out with whatever value it holds.
        /// </summary>
        private JObject newParam()
        {
            JObject joParam = new JObject();
            joParam.Add("Hospital_Dr", Global.inf.hospitalDr);
            joParam.Add("Interface_Dr", Global.inf.interfaceDr);
            joParam.Add("Adm_Dr", Global.pat.adm_Dr);
            return joParam;
        }

        //目录对照所用的目录ID（未设置通用目录时取接口ID）
        private int cataLogueDr
        {
            // Example: with InsuCurrencyCataLogue 12 and interfaceDr 5, the result is 12. With
            // InsuCurrencyCataLogue 0, the result is 5.
            get { return Global.inf.InsuCurrencyCataLogue != 0 ? Global.inf.InsuCurrencyCataLogue : Global.inf.interfaceDr; }
        }

        /// <summary>
        /// 调用平台服务：成功返回0，outParam 为整个返回报文（whole）或其 result；失败返回-1，outParam 为错误信息
        /// </summary>
        private int invoke(string code, JObject joParam, string desc, bool whole, out string outParam)
        {
            // Save and cancel calls pass whole = true and get the full reply. Lookups pass false
            // so they can parse result fields straight from outParam.
            return invoker.invokeIrisService(Global.insuConfig, code, joParam, desc, whole, out outParam);
        }

        //按路径取对象，没有时为空对象
        private static JObject objectAt(JObject jo, string path)
        {
            // Anything that does not start with "{" (a missing path, an array or a scalar) becomes
            // an empty object, so callers can read fields without a null check.
            string value = JsonHelper.getDestValue(jo, path);
            return value.StartsWith("{") ? JObject.Parse(value) : new JObject();
        }

        //SQL 查询：返回平台报文（result.data、result.total）
        private JObject query(string code, JObject joSql, string desc)
        {
            // Returns the platform JObject directly; callers have to inspect its result
            // themselves, since no 0/-1 code comes back.
            return invoker.invokeInsuService(JsonHelper.setIrisInpar(code, joSql).ToString(), desc);
        }

        #region 签到
        //查询操作员当天的签到记录，已签到时取回签到号
        public bool isSigned(ref string signno)
        {
            // Looks only at the current local date, so a sign-in from an earlier day does not
            // count.
            JObject joParam = newParam();
            joParam.Add("UserID", Global.user.ID);
            joParam.Add("SignDate", DateTime.Now.ToString("yyyy-MM-dd"));
            string outParam;
            // A failed call is treated the same as not signed in.
            if (invoke("09010001", joParam, "查询签到信息", false, out outParam) != 0)
                return false;
            string no = JsonHelper.getDestValue(JObject.Parse(outParam), "data[0].SignNO");
            // An empty SignNO in the first data row means no record; signno is left unchanged
            // whenever false is returned.
            if (no == "")
                return false;
            signno = no;
            return true;
        }

        //插入签到记录
        public int saveSignRecord(string signno, out string outParam)
        {
            JObject joParam = newParam();
            joParam.Add("UserID", Global.user.ID);
            joParam.Add("UserName", Global.user.name);
            joParam.Add("Mac", Global.curEvt.mac);
            joParam.Add("SignNO", signno);
            joParam.Add("SignDate", DateTime.Now.ToString("yyyy-MM-dd"));
            // OccurTime and SignDate both come from the moment of the call.
            joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            return invoke("09010002", joParam, "插入签到记录", true, out outParam);
        }
        #endregion

        #region 登记
        //查询患者有效的医保登记信息（type：1 住院，3 门诊，6 处方流转），outParam 为 {data:{...}}
        public int queryRegisterInfo(int type, out string outParam)
        {
            // Type selects which kind of registration to look up; whole = false, so outParam is
            // the result part only.
            JObject joParam = newParam();
            joParam.Add("Type", type);
            return invoke("09010003", joParam, "查询患者医保登记信息", false, out outParam);
        }

        //保存住院登记信息：joReg 为 2401 入参报文，joRtn 为中心返回（含 validflag、regstate、type）
        public int saveInpatRegisterInfo(JObject joReg, JObject joRtn, out string outParam)
        {
            // No visit message is passed, so getRegisterInfo takes medical type and disease from
            // the registration request itself.
            return invoke("09010013", getRegisterInfo(joReg, joRtn, null), "保存住院登记信息", true, out outParam);
        }

        //保存门诊挂号信息：joReg 为 2201 入参报文，joVisit 为 2203 就诊信息
        public int saveOutpatRegisterInfo(JObject joReg, JObject joRtn, JObject joVisit, out string outParam)
        {
            return invoke("09010015", getRegisterInfo(joReg, joRtn, joVisit), "保存门诊挂号信息", true, out outParam);
        }

        //保存处方流转的门诊挂号信息
        public int saveOutpatRegisterInfoPresCiru(JObject joReg, JObject joRtn, JObject joVisit, out string outParam)
        {
            return invoke("09010016", getRegisterInfo(joReg, joRtn, joVisit), "保存处方流转门诊挂号信息", true, out outParam);
        }

        private JObject getRegisterInfo(JObject joReg, JObject joRtn, JObject joVisit)
        {
            // The registration request may hold its data under input.mdtrtinfo or under
            // input.data; the second path is tried only when the first gives an empty object.
            JObject info = objectAt(joReg, "input.mdtrtinfo");
            if (!info.HasValues) info = objectAt(joReg, "input.data");
            JObject visit = objectAt(joVisit, "input.mdtrtinfo");
            // Diagnoses come from the visit message when one is given, otherwise from the
            // registration request; a missing list becomes an empty array.
            string strDise = JsonHelper.getDestValue(joVisit ?? joReg, "input.diseinfo");
            JArray diseinfo = strDise.StartsWith("[") ? JArray.Parse(strDise) : new JArray();
            //主诊断：诊断信息中的主诊断，没有时取出院主诊断
            string mainCode = JsonHelper.getDestValue(info, "dscg_maindiag_code");
            string mainName = JsonHelper.getDestValue(info, "dscg_maindiag_name");
            // The last diagnosis flagged maindiag_flag "1" wins. When none is flagged, the
            // discharge main diagnosis read from info is kept, which may itself be empty.
            foreach (JObject diag in diseinfo)
            {
                if (JsonHelper.getDestValue(diag, "maindiag_flag") == "1")
                {
                    mainCode = JsonHelper.getDestValue(diag, "diag_code");
                    mainName = JsonHelper.getDestValue(diag, "diag_name");
                }
            }
            // The center's registration reply can carry mdtrt_id under output.result or under
            // output.data; result is preferred.
            string mdtrtID = JsonHelper.getDestValue(joRtn, "output.result.mdtrt_id");
            if (mdtrtID == "") mdtrtID = JsonHelper.getDestValue(joRtn, "output.data.mdtrt_id");
            string area = JsonHelper.getDestValue(info, "insuplc_admdvs");

            JObject joParam = newParam();
            // Type, regstate and validflag are read from the top level of joRtn, so the caller has
            // to add them there before saving.
            joParam.Add("Type", JsonHelper.getDestValue(joRtn, "type"));
            joParam.Add("RegState", JsonHelper.getDestValue(joRtn, "regstate"));
            joParam.Add("ValidFlag", JsonHelper.getDestValue(joRtn, "validflag"));
            joParam.Add("InsuRegID", mdtrtID);
            joParam.Add("PersonalNO", JsonHelper.getDestValue(info, "psn_no"));
            joParam.Add("PatientName", Global.pat.name);
            joParam.Add("InsuType", JsonHelper.getDestValue(info, "insutype"));
            // With a visit message, medical type and disease come from the visit's mdtrtinfo;
            // without one, from the registration data.
            joParam.Add("MedicalType", JsonHelper.getDestValue(joVisit == null ? info : visit, "med_type"));
            joParam.Add("CertificateType", JsonHelper.getDestValue(info, "mdtrt_cert_type"));
            joParam.Add("CertificateNO", JsonHelper.getDestValue(info, "mdtrt_cert_no"));
            // Falls back to the patient's insured area in Global.pat when the request has none.
            joParam.Add("InsuranceAreaCode", area != "" ? area : Global.pat.insuplc_admdvs);
            joParam.Add("DiseasecCode", JsonHelper.getDestValue(joVisit == null ? info : visit, "dise_codg"));
            joParam.Add("DiseasecName", JsonHelper.getDestValue(joVisit == null ? info : visit, "dise_name"));
            joParam.Add("MainDiagCode", mainCode);
            joParam.Add("MainDiagName", mainName);
            joParam.Add("ExpContent", JsonHelper.getDestValue(info, "exp_content"));
            // Both raw messages are stored compactly alongside the extracted fields.
            joParam.Add("RegMessage", joReg.ToString(Formatting.None));
            joParam.Add("RtnMessage", joRtn.ToString(Formatting.None));
            joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            joParam.Add("UpdateUserID", Global.user.ID);
            return joParam;
        }

        //取消登记（type 同 queryRegisterInfo）
        public int cancleRegister(int type, out string outParam)
        {
            JObject joParam = newParam();
            joParam.Add("Type", type);
            joParam.Add("UpdateUserID", Global.user.ID);
            // Uses the same Type values as queryRegisterInfo, plus the updating user.
            return invoke("09010011", joParam, "取消医保平台登记信息", true, out outParam);
        }

        //插入患者本次就诊的参保信息
        public int insertPatCurInsuInfo(JObject joBaseInfo, JObject joInsuInfo, JObject joIdInfo, out string outParam)
        {
            JObject joParam = newParam();
            // MdtrtID comes from Global.pat, not from the passed objects, so it must already be
            // set from registration.
            joParam.Add("MdtrtID", Global.pat.mdtrtID);
            joParam.Add("PersonalNO", JsonHelper.getDestValue(joBaseInfo, "psn_no"));
            joParam.Add("PsnName", JsonHelper.getDestValue(joBaseInfo, "psn_name"));
            joParam.Add("PsnCertType", JsonHelper.getDestValue(joBaseInfo, "psn_cert_type"));
            joParam.Add("PsnCertNO", JsonHelper.getDestValue(joBaseInfo, "certno"));
            joParam.Add("Gend", JsonHelper.getDestValue(joBaseInfo, "gend"));
            joParam.Add("Brdy", JsonHelper.getDestValue(joBaseInfo, "brdy"));
            joParam.Add("Age", JsonHelper.getDestValue(joBaseInfo, "age"));
            joParam.Add("InsuType", JsonHelper.getDestValue(joInsuInfo, "insutype"));
            joParam.Add("PsnType", JsonHelper.getDestValue(joInsuInfo, "psn_type"));
            joParam.Add("InsuplcAdmdvs", JsonHelper.getDestValue(joInsuInfo, "insuplc_admdvs"));
            joParam.Add("Balc", JsonHelper.getDestValue(joInsuInfo, "balc"));
            joParam.Add("EmpName", JsonHelper.getDestValue(joInsuInfo, "emp_name"));
            // The three source objects are also stored in full as compact JSON strings.
            joParam.Add("BaseInfo", joBaseInfo.ToString(Formatting.None));
            joParam.Add("InsuInfo", joInsuInfo.ToString(Formatting.None));
            joParam.Add("IdInfo", joIdInfo.ToString(Formatting.None));
            return invoke("09010010", joParam, "插入患者本次就诊参保信息", true, out outParam);
        }
        #endregion

        #region 费用
        //HIS 费用按目录对照转换为医保编码，outParam 为 {data:[费用明细]}
        public int convertHisFeeWithInsuCode(JObject joHisFee, out string outParam)
        {
            JObject joParam = newParam();
            // Uses the common catalogue when one is configured, so fee codes map through that
            // catalogue's comparisons.
            joParam.Add("CataLogue_Dr", cataLogueDr);
            joParam.Add("mdtrt_id", Global.pat.mdtrtID);
            joParam.Add("psn_no", Global.pat.psn_no);
            joParam.Add("med_type", Global.pat.medType);
            // The HIS fee rows are passed as they are; outParam holds only the result, with the
            // converted rows under data.
            joParam.Add("data", joHisFee["data"]);
            return invoke("09010005", joParam, "HIS费用转换医保编码", false, out outParam);
        }

        //保存已上传的费用明细
        public int insertFee(JArray jaFee, out string outParam)
        {
            JObject joParam = newParam();
            joParam.Add("data", jaFee);
            // jaFee is the array of fee rows already accepted by the center.
            return invoke("09010007", joParam, "保存上传费用明细", true, out outParam);
        }

        //按中心返回更新费用明细（自付比例、超限金额等）
        public int updateFee(JArray jaResult, out string outParam)
        {
            JObject joParam = newParam();
            joParam.Add("data", jaResult);
            // jaResult is expected to be the center's per-row upload result.
            return invoke("09010008", joParam, "更新上传费用明细", true, out outParam);
        }

        //删除患者已上传的费用明细
        public int deleteFee(out string outParam)
        {
            // Deletes by the admission in newParam; no fee identifiers are sent.
            return invoke("09010009", newParam(), "删除上传费用明细", true, out outParam);
        }

        //费用汇总，outParam 为 {data:{Sumamt, FullOwnPayAmount, OverLimitAmount, PreSelfPayAmount}}
        public int getSumFee(out string outParam)
        {
            // whole = false, so outParam is the result holding the summed amounts.
            return invoke("09010004", newParam(), "获取医保费用各项汇总金额", false, out outParam);
        }
        #endregion

        #region 结算
        //结算信息转换（编码转名称），outParam 为 {setlinfo, setldetail}
        public int convertSettlementWithInsuCode(JObject joCenterRtn, out string outParam)
        {
            JObject joParam = newParam();
            // Only the center reply's output node is sent for conversion.
            joParam.Add("output", joCenterRtn["output"]);
            return invoke("09010006", joParam, "结算信息转换", false, out outParam);
        }

        //保存结算信息（joCenterRtn 为中心结算返回）
        public int saveSettlement(JObject joCenterRtn, out string outParam)
        {
            // A missing setlinfo becomes an empty object, so every mapped field is read from an
            // empty object rather than failing.
            JObject setlinfo = objectAt(joCenterRtn, "output.setlinfo");
            JObject joParam = newParam();
            // settlementFields holds pairs: even index is the platform name, odd index is the
            // center name. Example: i = 0 maps setl_id to SettlementID, i = 2 maps mdtrt_id to
            // MdtrtID. The 56 entries give 28 pairs, so i runs 0 to 54, and the array must stay
            // even in length.
            for (int i = 0; i < settlementFields.Length; i += 2)
                joParam.Add(settlementFields[i], JsonHelper.getDestValue(setlinfo, settlementFields[i + 1]));
            // The patient's insured area from Global.pat takes priority; setlinfo's insuplc_admdvs
            // is used only when that is empty.
            string area = Global.pat.insuplc_admdvs != "" ? Global.pat.insuplc_admdvs : JsonHelper.getDestValue(setlinfo, "insuplc_admdvs");
            joParam.Add("InsuranceAreaCode", area);
            joParam.Add("AdmType", Global.pat.admType);
            // A newly saved settlement is written as valid, confirmed and not a reversal.
            joParam.Add("BillType", 1);
            joParam.Add("ValidFlag", 1);
            joParam.Add("ConfirmFlag", 1);
            joParam.Add("ReversalFlag", 0);
            // BillID and RecordID come from Global.pat, so they must be filled before saving.
            joParam.Add("BillID", Global.pat.billID);
            joParam.Add("RecordID", Global.pat.recordID);
            joParam.Add("SettlementInfo", setlinfo.ToString(Formatting.None));
            joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            joParam.Add("UpdateUserID", Global.user.ID);
            return invoke("09010017", joParam, "保存结算信息", true, out outParam);
        }

        //保存结算基金分项明细
        public int saveSettlementDetail(JObject joCenterRtn, out string outParam)
        {
            // Fund detail rows that are missing or not an array become an empty array.
            string detail = JsonHelper.getDestValue(joCenterRtn, "output.setldetail");
            JObject joParam = newParam();
            // The settlement ID is read straight from the center reply, not from the saved record.
            joParam.Add("SettlementID", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.setl_id"));
            joParam.Add("data", detail.StartsWith("[") ? JArray.Parse(detail) : new JArray());
            return invoke("09010018", joParam, "保存结算明细", true, out outParam);
        }

        //取消结算：原结算置无效并插入冲销记录
        public int cancleSettlement(string setlId, out string outParam)
        {
            // setlId identifies which saved settlement to reverse; the time and user are stamped
            // on the change.
            JObject joParam = newParam();
            joParam.Add("SettlementID", setlId);
            joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            joParam.Add("UpdateUserID", Global.user.ID);
            return invoke("09010012", joParam, "取消医保平台结算信息", true, out outParam);
        }

        //查询结算信息（joSql 为 {sqlStr}）
        public JObject QuerySettlementInfo(JObject joSql)
        {
            return query("09010020", joSql, "查询结算信息");
        }
        #endregion

        #region 出院审核
        //查询出院审核信息：result.AuditInfo、AdmReg/DisReg/OutpatReg 及其数量
        public int queryDischargeAuditInfo(out string outParam)
        {
            // Built by hand rather than with newParam, because this service takes HospitalDr,
            // InterfaceDr and AdmID as key names.
            JObject joParam = new JObject();
            joParam.Add("HospitalDr", Global.inf.hospitalDr);
            joParam.Add("InterfaceDr", Global.inf.interfaceDr);
            joParam.Add("AdmID", Global.pat.adm_Dr);
            return invoke("09010137", joParam, "查询出院审核信息", true, out outParam);
        }
        #endregion

        #region 查询与字典
        //动态SQL查询
        public JObject DynamicQuery(string sql, string desc)
        {
            // The SQL text is passed through unchanged under sqlStr, as QuerySettlementInfo
            // expects from its caller.
            JObject joSql = new JObject();
            joSql.Add("sqlStr", sql);
            return query("09010019", joSql, desc);
        }

        //医保接口列表：result.data
        public JObject getInterface()
        {
            return query("09010021", new JObject(), "获取医保接口列表");
        }

        //目录最大版本号：result.MaxVersionNO（directoryType 同目录下载的类型，从0开始）
        public JObject getDirectoryMaxVersionNO(int directoryType)
        {
            JObject joParam = new JObject();
            // Asks for the version under the catalogue ID actually used for comparisons.
            joParam.Add("Interface_Dr", cataLogueDr);
            // Shifts the zero-based directoryType to the platform's numbering: directoryType 0 is
            // sent as HisType 1.
            joParam.Add("HisType", directoryType + 1);
            return query("09010022", joParam, "获取目录最大版本号");
        }

        //通用目录接口ID，没有时返回空串
        public string GetCommonInterface_Dr(string interfaceDr, string type)
        {
            JObject joParam = new JObject();
            joParam.Add("Interface_Dr", interfaceDr);
            joParam.Add("Type", type);
            string outParam;
            // A failed call and a missing CommonInterface_Dr both return an empty string.
            if (invoke("09010024", joParam, "获取通用目录接口", false, out outParam) != 0)
                return "";
            return JsonHelper.getDestValue(JObject.Parse(outParam), "CommonInterface_Dr");
        }

        //电子处方明细按目录对照转换为医保编码：result 为转换后的预核验入参
        public JObject ConvertPrescriptionDetail(JObject joPresc)
        {
            JObject joParam = newParam();
            joParam.Add("CataLogue_Dr", cataLogueDr);
            // The whole prescription object is sent under data, using the same catalogue as fee
            // conversion.
            joParam.Add("data", joPresc);
            return query("09010023", joParam, "电子处方明细转换医保编码");
        }
        #endregion
    }
}
