/*
 * Connects the hospital front end to the medical insurance center. It loads INI settings and
 * session data into the shared Global state, verifies patient identity and converts the patient's
 * insurance records. It also shows the registration, discharge and settlement dialogs that build
 * the center's JSON payloads, uploads fees in batches and runs the analysis services. Most methods
 * read or write Global.pat, Global.inf, Global.Set or Global.user, so initEnvironment has to run
 * first. convertPatientInfo has to produce selectedInsuInfo and selectedIdInfo before other
 * methods read them.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace DordaVik.Business
{
    /// <summary>
    /// Holds no state of its own beyond the helper objects below. Everything a business flow needs
    /// between calls lives in the static Global members, so one instance can be reused or recreated
    /// freely.
    /// </summary>
    class HisMainBusiness
    {
        /// <summary>
        /// Each instance creates its own helper and service objects once. The methods below call
        /// through these fields instead of building new ones per call.
        /// </summary>
        InvokeHelper invoker = new InvokeHelper();
        HisIrisServices hIS = new HisIrisServices();
        MIIrisServices mIS = new MIIrisServices();
        CenterBusiness cBus = new CenterBusiness();

        #region 初始化环境
        /// <summary>
        /// Reads the HIS section of INSUConfigure.ini in the folder given by Global.curEvt.path.
        /// Because con is an out parameter filled field by field, IrisConfigue must be a struct,
        /// and every call rereads the file.
        /// </summary>
        public void getHisConfingue(out IrisConfigue con)
        {
            var f = new Common.IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            con.ip = f.ReadValue("HIS", "ip");
            con.url = f.ReadValue("HIS", "url");
            con.authorization = f.ReadValue("HIS", "authorization");
        }

        /// <summary>
        /// Same reading as getHisConfingue, but from the INSU section, filling the out struct field
        /// by field.
        /// </summary>
        public void getInsuConfingue(out IrisConfigue con)
        {
            var f = new Common.IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            con.ip = f.ReadValue("INSU", "ip");
            con.url = f.ReadValue("INSU", "url");
            con.authorization = f.ReadValue("INSU", "authorization");
        }

        /// <summary>
        /// Turns INI strings into the global switches. Only the exact text "1" turns a flag on. For
        /// example, debug=1 sets enabledDebug to true, while debug=true or an empty value leaves it
        /// false. The mode value is kept as a raw string.
        /// </summary>
        public void getLocalConfingue()
        {
            var f = new Common.IniFile(Global.curEvt.path + "\\INSUConfigure.ini");

            Global.curEvt.ext.isOpenAnalysis = f.ReadValue("PreAndInProcessAnalysis", "isOpenAnalysis") == "1";
            // centerMode keeps whatever text the YB section holds; no default is applied here.
            Global.curEvt.ext.centerMode = f.ReadValue("YB", "mode");
            Global.curEvt.ext.BaseLineMode = "1".Equals(f.ReadValue("YB", "base"));
            Global.curEvt.enabledDebug = "1".Equals(f.ReadValue("YB", "debug"));
            Global.curEvt.showJson = "1".Equals(f.ReadValue("YB", "mock"));
            Global.curEvt.testMode = "1".Equals(f.ReadValue("YB", "test"));
        }

        /// <summary>
        /// Copies the logged-in operator's session into Global.user. An ID that is already set is
        /// kept, and only an empty ID is taken from userCode. Name, office and hospital code are
        /// overwritten on every call, and the user type is always "1".
        /// </summary>
        public void getSessionInfo(JObject joSession)
        {
            if (string.IsNullOrEmpty(Global.user.ID))
            {
                Global.user.ID = JsonHelper.getDestValue(joSession, "userCode");
            }

            Global.user.name = JsonHelper.getDestValue(joSession, "userName");
            Global.user.type = "1";
            Global.user.officeID = JsonHelper.getDestValue(joSession, "locID");
            Global.user.officeName = JsonHelper.getDestValue(joSession, "locDesc");
            Global.user.hosCode = JsonHelper.getDestValue(joSession, "hospCode");
        }

        /// <summary>
        /// Builds the interface description from the interfaceinfo object parsed in
        /// initEnvironment. The int.Parse calls throw on an empty or non-numeric HospitalDr,
        /// hisHospitalDr or ID, and initEnvironment's catch turns that into a -1 result.
        /// </summary>
        public void setGlobalInterface(JObject joInpar, out InterfaceInfo inf)
        {
            inf = new InterfaceInfo();
            inf.hospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "HospitalDr"));
            inf.hisHospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hisHospitalDr"));
            inf.hospitalName = JsonHelper.getDestValue(joInpar, "HospitalName");
            inf.interfaceDr = int.Parse(JsonHelper.getDestValue(joInpar, "ID"));
            // A missing or zero catalogue falls back to the interface id. For example, ID "12"
            // with InsuCurrencyCataLogue "0" gives 12, while "35" gives 35.
            if (JsonHelper.getDestValue(joInpar, "InsuCurrencyCataLogue") == "" || JsonHelper.getDestValue(joInpar, "InsuCurrencyCataLogue") == "0")
            {
                inf.InsuCurrencyCataLogue = inf.interfaceDr;
            }
            else
            {
                inf.InsuCurrencyCataLogue = int.Parse(JsonHelper.getDestValue(joInpar, "InsuCurrencyCataLogue"));
            }
            inf.interfaceID = JsonHelper.getDestValue(joInpar, "InterfaceID");
            inf.centerURL = JsonHelper.getDestValue(joInpar, "CenterURL");
            inf.areaCode = JsonHelper.getDestValue(joInpar, "AreaCode");
            inf.dllName = JsonHelper.getDestValue(joInpar, "DLLName");
            inf.hospitalNO = JsonHelper.getDestValue(joInpar, "HospitalNO");
            inf.version = "v1.0";
            inf.signatureType = "SM2";
            inf.recivedSystem = "YBXT";
            inf.dev_safe_info = "";
            inf.dev_no = Global.curEvt.mac;
            inf.centerURL2 = JsonHelper.getDestValue(joInpar, "CenterURL2");

            // CenterURL2 packs four values separated by "^". The pass id, API secret key,
            // electronic-certificate address and card address are taken from positions 1 to 4, as
            // the helper counts them.
            inf.passid = Common.tools.getDestPosStrBySpliter(inf.centerURL2, 1, "^");
            inf.apiSecretKey = Common.tools.getDestPosStrBySpliter(inf.centerURL2, 2, "^");
            inf.ecURL = Common.tools.getDestPosStrBySpliter(inf.centerURL2, 3, "^");
            inf.cardURL = Common.tools.getDestPosStrBySpliter(inf.centerURL2, 4, "^");
            var f = new Common.IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            // This writes through Global.inf, not inf. When initEnvironment passes Global.inf as
            // the out argument, inf refers to that same field, so the value lands on the object
            // created at the top of this method.
            Global.inf.fixedPointType = f.ReadValue("FixedPointInfo", "TYPE");
            inf.cainfo = "";
        }

        /// <summary>
        /// Platform variant used when Global.businessType is "P1". It reads the same information
        /// under different key names (hospitalID, medInsuInterfaceID, interfaceNO and
        /// lower-case-first keys). It fills the access keys, pass id and service addresses from
        /// fixed values in code instead of splitting CenterURL2.
        /// </summary>
        public void setGlobalInterface_Plat(JObject joInpar, out InterfaceInfo inf)
        {
            inf = new InterfaceInfo();
            // As in setGlobalInterface, any empty or non-numeric id makes int.Parse throw, and the
            // caller reports it as an initialization failure.
            inf.hospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hospitalID"));
            inf.hisHospitalDr = int.Parse(JsonHelper.getDestValue(joInpar, "hisHospitalDr"));
            inf.hospitalName = JsonHelper.getDestValue(joInpar, "hospitalName");
            inf.interfaceDr = int.Parse(JsonHelper.getDestValue(joInpar, "medInsuInterfaceID"));
            // Same fallback rule as in setGlobalInterface: "" or "0" reuses the interface id as
            // the catalogue id.
            if (JsonHelper.getDestValue(joInpar, "InsuCurrencyCataLogue") == "" || JsonHelper.getDestValue(joInpar, "InsuCurrencyCataLogue") == "0")
            {
                inf.InsuCurrencyCataLogue = inf.interfaceDr;
            }
            else
            {
                inf.InsuCurrencyCataLogue = int.Parse(JsonHelper.getDestValue(joInpar, "InsuCurrencyCataLogue"));
            }
            inf.interfaceID = JsonHelper.getDestValue(joInpar, "interfaceNO");
            inf.centerURL = JsonHelper.getDestValue(joInpar, "centerURL");
            inf.areaCode = JsonHelper.getDestValue(joInpar, "areaCode");
            inf.dllName = JsonHelper.getDestValue(joInpar, "dLLName");
            inf.hospitalNO = JsonHelper.getDestValue(joInpar, "hospitalNO");
            inf.version = "v1.0";
            inf.signatureType = "SM2";
            inf.recivedSystem = "YBXT";
            // AK and SK are set only in this platform variant; setGlobalInterface leaves them
            // untouched.
            inf.AK = "YOUR_ACCESS_KEY";
            inf.SK = "YOUR_SECRET_KEY";
            inf.dev_safe_info = "";
            inf.dev_no = Global.curEvt.mac;

            // 平台须提供
            inf.passid = "YOUR_PASS_ID";
            inf.apiSecretKey = "YOUR_API_SECRET_KEY";
            // The certificate and card addresses are literal values here, where setGlobalInterface
            // takes them from the third and fourth parts of CenterURL2.
            inf.ecURL = "http://hosp.gd.hsip.gov.cn/prd_nation_eccode/prd_eccode/localcfc/api/hsecfc/localQrCodeQuery";
            inf.cardURL = "http://igb.hsa.gdgov.cn/gdyb_api/prd/api/card/initDll";

            var f = new Common.IniFile(Global.curEvt.path + "\\INSUConfigure.ini");
            // Like the non-platform variant, this writes through Global.inf, which is the same
            // object as inf when Global.inf is the out argument.
            Global.inf.fixedPointType = f.ReadValue("FixedPointInfo", "TYPE");
            inf.cainfo = "";
        }
        #endregion

        #region 入口初始化环境
        /// <summary>
        /// 入院、门诊登记
        /// </summary>
        /// <param name="inParam"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public int initEnvironment(string inParam, out string error)
        {
            // Entry initialization. Configuration is loaded before the input is parsed, so
            // Global.hisConfig, Global.insuConfig and the local switches are set even when the
            // JSON turns out to be invalid.
            error = string.Empty;
            try
            {
                getHisConfingue(out Global.hisConfig);
                getInsuConfingue(out Global.insuConfig);
                getLocalConfingue();
                JObject joinParam = JObject.Parse(inParam);
                // session[0] is a JSON text inside the input, so it needs a second parse. The
                // hospital id in it is used at the next step as the HIS hospital id.
                JObject joSession = JObject.Parse(JsonHelper.getDestValue(joinParam, "session[0]"));
                string hisHospitalDr = JsonHelper.getDestValue(joSession, "hospID");
                string strInterfaceInfo = JsonHelper.getDestValue(joinParam, "interfaceinfo");
                JObject joInterfaceInfo = null;
                if (!String.IsNullOrEmpty(strInterfaceInfo))
                {
                    joInterfaceInfo = JObject.Parse(strInterfaceInfo);
                    // hisHospitalDr is injected into interfaceinfo because both setGlobalInterface
                    // variants read it with int.Parse. JObject.Add throws if interfaceinfo already
                    // carries that key, and the catch below reports it.
                    joInterfaceInfo.Add("hisHospitalDr", hisHospitalDr);
                }
                if (joInterfaceInfo != null)
                {
                    // The interface layout is chosen from whatever Global.businessType holds at
                    // call time. Only "P1" selects the platform variant.
                    if (Global.businessType == "P1")
                    {
                        setGlobalInterface_Plat(joInterfaceInfo, out Global.inf);
                    }
                    else
                    {
                        setGlobalInterface(joInterfaceInfo, out Global.inf);
                    }
                    // The session is parsed again from the same path, and getSessionInfo then
                    // fills Global.user. Returning 0 here is the only success path of this method.
                    JObject joSession2 = JObject.Parse(JsonHelper.getDestValue(joinParam, "session[0]"));
                    if (joSession2 != null)
                    {
                        getSessionInfo(joSession2);
                        return 0;
                    }
                    else
                    {
                        error = "初始化环境失败：session获取失败！";
                        return -1;
                    }
                }
                else
                {
                    error = "初始化环境失败：interfaceinfo获取失败！";
                    return -1;
                }
            }
            catch (Exception e)
            {
                // Any parse or conversion failure above, including a bad numeric id, ends here
                // with the exception text prefixed by the failure message.
                error = "初始化环境失败：" + e.Message;
                return -1;
            }
        }
        #endregion

        #region 身份认证+1192身份核验
        /// <summary>
        /// 身份认证与1192服务
        /// 1、如到手机端填写个人编号访问诊间服务时，执行1192服务通过即可，无需调用身份认证服务(先不管)
        /// 2、如出示电子凭证二维码，则不需要执行1192服务和身份认证服务，直接执行1994个人结算服务
        /// 3、无论是门诊还是住院登记时，只执行1192服务即可，无需执行身份认证服务
        /// </summary>
        /// <param name="funNo"></param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int IdentityVerify(string funNo, out string outParam)
        {
            // Builds or verifies the patient identity and returns the center's JSON reply in
            // outParam on success. For trade 2304 an operator first picks a card type in
            // ChooseCard. Type "02" goes straight to the patient-info trade and returns. Other
            // types are authenticated, then every non-returning path ends in the 1192 identity
            // check below.
            outParam = "";
            string err = "";
            ChooseCard chooseCardForm = new ChooseCard();
            try
            {
                // For trade 2207 with certificate type "02" nothing is verified. The method
                // returns 0 with an empty outParam and leaves Global.pat as it is.
                if (funNo == "2207" && Global.pat.mdtrtcertType == "02")
                {
                    return 0;
                }
                #region 医保2304
                if (funNo == "2304")
                {
                    // The dialog's business type is copied to Global.businessType, which
                    // initEnvironment later uses to pick the interface layout.
                    if (chooseCardForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Global.businessType = chooseCardForm.businessType;
                        if (chooseCardForm.cardType == "02")
                        {
                            // With no ID entered, only the certificate types are set and the
                            // number fields keep their previous values. The patient-info request
                            // then sends those values.
                            if (chooseCardForm.ID == "")
                            {
                                Global.pat.certType = "01";
                                Global.pat.mdtrtcertType = "02";
                            }
                            else
                            {
                                Global.pat.mdtrtcertType = "02";
                                Global.pat.mdtrtcertNO = chooseCardForm.ID;
                                Global.pat.certType = "01";
                                Global.pat.certNO = chooseCardForm.ID;
                                Global.pat.name = chooseCardForm.Name;
                            }
                            Global.pat.name = "";
                            Global.pat.card.SN = "";
                        }
                        if (chooseCardForm.cardType == "03")
                        {
                            Global.pat.mdtrtcertType = "03";
                            // The level code is the one-based dropdown index padded with a leading
                            // "0". Index 0 gives "01" and index 2 gives "03", while index 9 would
                            // give the three-character "010".
                            Global.pat.card.level = "0" + (chooseCardForm.cbCardLevel.SelectedIndex + 1).ToString();
                            Global.pat.certType = "01";
                        }
                    }
                    else
                    {
                        // A cancelled dialog is a failure with outParam set to the cancellation
                        // message; no center call is made.
                        outParam = "收款员取消读卡！";
                        return -1;
                    }
                    // Every card type except "02" is authenticated first. On success err does not
                    // hold an error but the JSON response text, which the following lines parse
                    // repeatedly.
                    if (chooseCardForm.cardType != "02")
                    {
                        //身份认证
                        if (cBus.Authenticate(out err) != 0)
                        {
                            outParam = "身份认证失败：" + err;
                            return -1;
                        }
                        // Card type "01" reads the ecinfo block. Its ectoken becomes the treatment
                        // certificate number, while the id number doubles as the certificate
                        // number.
                        if (chooseCardForm.cardType == "01")
                        {
                            Global.pat.IDNO = JsonHelper.getDestValue(JObject.Parse(err), "output.ecinfo.idno");
                            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(err), "output.ecinfo.insuorg");
                            Global.pat.name = JsonHelper.getDestValue(JObject.Parse(err), "output.ecinfo.username");
                            Global.pat.certNO = Global.pat.IDNO;
                            Global.pat.certType = JsonHelper.getDestValue(JObject.Parse(err), "output.ecinfo.psn_cert_type");
                            Global.pat.ecToken = JsonHelper.getDestValue(JObject.Parse(err), "output.ecinfo.ectoken");
                            Global.pat.mdtrtcertNO = Global.pat.ecToken;
                        }
                        else
                        {
                            // An area code that is already set, for example from an earlier read,
                            // wins over the one in cardinfo.
                            if (Global.pat.insuplc_admdvs == "")
                                Global.pat.insuplc_admdvs = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.insuplc_admdvs");
                            Global.pat.name = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.psn_name");
                            Global.pat.card.SN = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.card_sn");
                            Global.pat.card.Cardtoken = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.cardtoken");
                            Global.pat.certNO = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.certno");
                            Global.pat.certType = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.psn_cert_type");
                            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.ssn_code");
                            Global.pat.card.NO = JsonHelper.getDestValue(JObject.Parse(err), "output.cardinfo.cardno");
                            // For card type "03" the treatment certificate number is the card
                            // number instead of the ssn_code read just above.
                            if (chooseCardForm.cardType == "03")
                                Global.pat.mdtrtcertNO = Global.pat.card.NO;
                        }
                    }
                    else
                    {
                        // For card type "02" the patient-info trade is called directly with the
                        // values set from the dialog. The full reply is returned, and the 1192
                        // check is not run for this path.
                        JObject joInput = new JObject();
                        joInput.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);//凭证类型
                        joInput.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);//电子健康卡卡号
                        joInput.Add("card_sn", Global.pat.card.SN);//卡识别码
                        joInput.Add("psn_cert_type", Global.pat.certType);//人员证件类型
                        joInput.Add("certno", Global.pat.certNO);//证件号码
                        joInput.Add("psn_name", Global.pat.name);//人员姓名
                        JObject jo = new JObject();
                        jo.Add("data", joInput);//参数集合

                        JObject rtn = invoker.invokeCenterService(TradeEnum.PatientInfo, jo);
                        if (JsonHelper.parseCenterRtnValue(rtn, out err) != 0)
                        {
                            outParam = "读卡失败：" + err;
                            return -1;
                        }
                        // The patient's insurance area is taken from the first insuinfo entry of
                        // the reply, overwriting any earlier value.
                        Global.pat.insuplc_admdvs = JsonHelper.getDestValue(rtn, "output.insuinfo[0].insuplc_admdvs");
                        outParam = rtn.ToString();
                        return 0;
                    }
                }
                #endregion
                // Certificate type "01" maps to card type "1"; every other type, including an
                // empty one, maps to "0".
                if (Global.pat.mdtrtcertType == "01")
                    Global.pat.card.type = "1";
                else
                    Global.pat.card.type = "0";
                // The 1192 request carries funNo as infno, so the same identity fields serve every
                // calling trade.
                JObject joParam = new JObject();
                joParam.Add("infno", funNo);
                joParam.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                joParam.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                joParam.Add("cardtype", Global.pat.card.type);
                joParam.Add("psn_cert_type", Global.pat.certType);
                joParam.Add("psn_name", Global.pat.name);
                joParam.Add("certno", Global.pat.certNO);
                joParam.Add("cardtoken", Global.pat.card.Cardtoken);

                JObject joData = new JObject();
                joData.Add("data", joParam);

                JObject rtnData = invoker.invokeCenterService(TradeEnum.IdentityVerify, joData);
                // A non-zero parse result means the center rejected the check. The center's
                // message is prefixed so the caller can tell it from authentication failures.
                if (JsonHelper.parseCenterRtnValue(rtnData, out err) != 0)
                {
                    outParam = "1192身份核验失败：" + err;
                    return -1;
                }
                outParam = rtnData.ToString();
                return 0;
            }
            catch (Exception e)
            {
                outParam = "异常：" + e.Message;
                return -1;
            }
            finally
            {
                // The dialog is disposed on every exit, including the early 2207 return where it
                // was never shown.
                chooseCardForm.Dispose();
            }
        }
        #endregion
        #region 获取患者信息 - 住院登记 & 门诊登记

        /// <summary>
        /// Makes sure the insurance table has a paus_insu_date column so the sort in
        /// convertPatientInfo does not throw when no record carries that field. The same table is
        /// changed and returned.
        /// </summary>
        DataTable CheckDtInsuInfo(DataTable dt)
        {
            if (!dt.Columns.Contains("paus_insu_date"))
            {
                dt.Columns.Add("paus_insu_date", typeof(string));
            }

            return dt;
        }
        /// <summary>
        /// 各功能进行患者信息进行编码转换（病种目录、诊断目录）
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="outparam"></param>
        public void convertPatientInfo(string patInfo, out string outparam)
        {
            // Reorders the insurance records by paus_insu_date and sends the output block to the
            // insurance service for code conversion. It then shows the converted data in
            // PatientInsuInfo. When the dialog is confirmed, the chosen records are stored in the
            // returned JSON. A cancelled dialog still returns the input with sorted insuinfo and
            // converted baseinfo, but without selected records.
            outparam = "";
            JObject joInput = JObject.Parse(patInfo);
            JObject joOut = JObject.Parse(JsonHelper.getDestValue(joInput, "output"));
            JObject joBaseInfo = JObject.Parse(JsonHelper.getDestValue(joOut, "baseinfo"));
            JArray jaInsuInfp = JArray.Parse(JsonHelper.getDestValue(joOut, "insuinfo"));
            // insuinfo goes through a DataTable only so that DataView can sort it. The sorted rows
            // are turned back into a JArray and put back into the output block.
            DataTable dtInsu = (DataTable)jaInsuInfp.ToObject(typeof(DataTable));
            dtInsu = CheckDtInsuInfo(dtInsu);
            DataView dv = dtInsu.DefaultView;
            // Rows whose column was just added hold no value and sort before dated rows. Dated
            // rows compare as the column's values, for example a record with a later stop date
            // follows one with an earlier date.
            dv.Sort = "paus_insu_date ASC";
            dtInsu = dv.ToTable();
            jaInsuInfp = JArray.FromObject(dtInsu);
            joOut["baseinfo"] = joBaseInfo;
            joOut["insuinfo"] = jaInsuInfp;
            joInput["output"] = joOut;
            // An empty idetinfo array is added when the center sent none, so the conversion
            // request always contains that key.
            if (null == joOut["idetinfo"])
            {
                joOut["idetinfo"] = new JArray();
            }
            JArray jaInpar = new JArray();
            JObject joPar = new JObject();
            joPar.Add("hospitalDr", Global.inf.hospitalDr);
            joPar.Add("interfaceDr", Global.inf.interfaceDr);
            joPar.Add("output", joOut);
            jaInpar.Add(joPar);
            JObject jsonFyrtn = new JObject();
            // The request code and the single params entry (hospital id, interface id and output
            // block) form the payload that the insurance service expects for this conversion.
            jsonFyrtn.Add("code", "09010054");
            jsonFyrtn.Add("params", jaInpar);

            JObject rtnFy = invoker.invokeInsuService(jsonFyrtn.ToString(), "患者信息编码转换");
            // The records to pick from come from the locally sorted output, not from the
            // conversion reply. The dialog's insuInfoIndex must therefore refer to the same order
            // as the sorted list.
            JArray jaInsuInfo = JArray.Parse(JsonHelper.getDestValue(joOut, "insuinfo"));

            JArray jaidetInfo = JArray.Parse(JsonHelper.getDestValue(rtnFy, "idetinfo"));//诊断信息

            // The converted baseinfo replaces the original one in the output that is returned.
            var baseinfo = JObject.Parse(JsonHelper.getDestValue(rtnFy, "baseinfo"));
            joOut["baseinfo"] = baseinfo;

            var f = new PatientInsuInfo(rtnFy);
            if (tools.ShowAppDiaglog(f) == DialogResult.OK)
            {
                // The chosen insurance and identity records are written back to the top level under
                // selectedInsuInfo and selectedIdInfo. Later steps read their identity fields from there.
                JObject joIp = (JObject)jaInsuInfo[f.insuInfoIndex];
                // When the conversion returned no identity records, an empty object is stored so
                // that selectedIdInfo always exists after a confirmed choice.
                JObject joId = jaidetInfo.Count > 0 ? (JObject)jaidetInfo[f.idInfoIndex] : new JObject();
                if (joIp != null)
                {
                    // The current certificate type and number are attached to the chosen record.
                    // JObject.Add throws if the record already carries these keys.
                    joIp.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joIp.Add("mdtrt_cert_no", Global.pat.mdtrtcertNO);
                    if (joInput["selectedInsuInfo"] != null)
                    {
                        joInput["selectedInsuInfo"] = joIp;//需要把选择好的信息用作之后所有的接口中所需的身份信息
                    }
                    else
                    {
                        // New selections are inserted before output, so they appear above it in
                        // the serialized text. Existing ones are replaced in place.
                        joInput.Property("output").AddBeforeSelf(new JProperty("selectedInsuInfo", joIp));
                    }
                    if (joInput["selectedIdInfo"] != null)
                    {
                        joInput["selectedIdInfo"] = joId;//需要把选择好的信息用作之后所有的接口中所需的身份信息
                    }
                    else
                    {
                        joInput.Property("output").AddBeforeSelf(new JProperty("selectedIdInfo", joId));
                    }

                }
            }
            outparam = joInput.ToString();
        }

        /// <summary>
        /// 设置缓存患者信息 - 医保登记前的操作
        /// </summary>
        /// <param name="patInfo"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int setGlobalPatAfaterShowPatInfo(string patInfo, out string errMsg)
        {
            // Copies the confirmed patient data into Global.pat: personal fields come from
            // output.baseinfo and insurance fields from selectedInsuInfo. It needs the JSON
            // produced by convertPatientInfo; only a JSON parse failure ends in -1.
            errMsg = "";
            try
            {
                JObject joInput = JObject.Parse(patInfo);
                Global.pat.certNO = JsonHelper.getDestValue(joInput, "output.baseinfo.certno");
                Global.pat.psn_no = JsonHelper.getDestValue(joInput, "output.baseinfo.psn_no");
                Global.pat.gend = JsonHelper.getDestValue(joInput, "output.baseinfo.gend");
                Global.pat.brdy = JsonHelper.getDestValue(joInput, "output.baseinfo.brdy");
                Global.pat.naty = JsonHelper.getDestValue(joInput, "output.baseinfo.naty");
                Global.pat.age = JsonHelper.getDestValue(joInput, "output.baseinfo.age");
                Global.pat.certType = JsonHelper.getDestValue(joInput, "output.baseinfo.psn_cert_type");
                Global.pat.name = JsonHelper.getDestValue(joInput, "output.baseinfo.psn_name");

                string admdvs = JsonHelper.getDestValue(joInput, "selectedInsuInfo.insuplc_admdvs");
                // Records without insuplc_admdvs fall back to insu_orgCode, so either field can
                // supply the insurance area.
                if (string.IsNullOrEmpty(admdvs))
                {
                    admdvs = JsonHelper.getDestValue(joInput, "selectedInsuInfo.insu_orgCode");
                }
                Global.pat.insuplc_admdvs = admdvs;

                Global.pat.psn_insu_date = JsonHelper.getDestValue(joInput, "selectedInsuInfo.psn_insu_date");
                Global.pat.cvlserv_flag = JsonHelper.getDestValue(joInput, "selectedInsuInfo.cvlserv_flag");
                Global.pat.balc = JsonHelper.getDestValue(joInput, "selectedInsuInfo.balc");
                Global.pat.emp_name = JsonHelper.getDestValue(joInput, "selectedInsuInfo.emp_name");
                Global.pat.psn_type = JsonHelper.getDestValue(joInput, "selectedInsuInfo.psn_type");
                Global.pat.psn_insu_stas = JsonHelper.getDestValue(joInput, "selectedInsuInfo.psn_insu_stas");
                Global.pat.insuType = JsonHelper.getDestValue(joInput, "selectedInsuInfo.insutype");
                Global.pat.medType = JsonHelper.getDestValue(joInput, "selectedInsuInfo.med_type");
                Global.pat.paus_insu_date = JsonHelper.getDestValue(joInput, "selectedInsuInfo.paus_insu_date");

                return 0;
            }
            catch (Exception e)
            {
                errMsg = "获取患者信息发生异常：" + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// 核对HIS患者基本信息与医保平台基础信息一致性
        /// </summary>
        /// <param name="insuName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int checkName(string insuName, out string errMsg)
        {
            // Compares the HIS patient name with the name from the insurance center. The
            // comparison is exact and case-sensitive, so a trailing space or a different character
            // form is reported as a mismatch.
            try
            {
                errMsg = "";
                string hisRtn = "";
                // A failing HIS call returns its own reply text as the error message.
                if (hIS.GetHisPatBaseInfo(out hisRtn) != 0)
                {
                    errMsg = hisRtn;
                    return -1;
                }
                string hisName = JsonHelper.getDestValue(JObject.Parse(hisRtn), "result.patName");
                if (!hisName.Equals(insuName))
                {
                    errMsg = "患者姓名(" + hisName + ")与参保人姓名(" + insuName + ")不一致，请检查！";
                    return -1;
                }

                return 0;
            }
            catch (Exception e)
            {
                errMsg = "核对HIS与医保平台姓名一致性发生异常：" + e.Message;
                return -1;
            }
        }
        #endregion

        #region 住院登记弹框
        /// <summary>
        /// 住院登记窗口处理
        /// </summary>
        /// <returns></returns>
        public int showInPatRegisterForm(string patInfo, out JObject regInfo)
        {
            // Loads the HIS diagnoses, lets the operator complete the inpatient registration
            // dialog and assembles the registration payload. regInfo receives mdtrtinfo and the
            // chosen diagnosis list on success, or an exception JSON on failure or cancel.
            JObject joHisRtnInfo = null;
            string hisRtn = "";
            // This call runs before the try block. Only a non-zero result is handled here; the HIS
            // reply itself is parsed just after it.
            if (hIS.getPatDiagnoses(Global.pat, out hisRtn) != 0)
            {
                regInfo = JsonHelper.setExceptionJson(-1, "getPatDiagnoses", hisRtn);
                return -1;
            }
            joHisRtnInfo = JObject.Parse(hisRtn);
            //医院目录
            Utils.GetInsuCode();

            JObject joRegInfo = new JObject();
            try
            {
                JArray jaDiag = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));
                //把主诊断的赋值出来
                string diag_code = "";
                string diag_name = "";
                //20230221 #需求改进 
                JArray jaDiagSoure = new JArray();//所有诊断
                JArray jaDiagDISFlag = new JArray();//是否上报标志为出院的诊断
                JArray jaDiagOPDPRE = new JArray();//上报OPD或者PRE的诊断
                // Diagnoses are sorted by diaTypeCode: ADD goes to one list, OPD and PRE go to
                // another, and all other codes are dropped. A missing diaTypeCode makes ToString
                // throw, and the outer catch reports it.
                for (int i = 0; i < jaDiag.Count; i++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiag[i], "diag_type");
                    // The type name shown in the dialog is derived from diag_type: 1 and 2 are
                    // Western main and other, 3 and 4 are Chinese medicine disease and syndrome.
                    switch (diagType)
                    {
                        case "1":
                            // Unknown diag_type values get no diag_type_name.
                            jaDiag[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiag[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiag[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiag[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                    if (jaDiag[i]["diaTypeCode"].ToString() == "ADD")//补充诊断
                    {
                        jaDiagDISFlag.Add(jaDiag[i]);
                        continue;
                    }
                    if (jaDiag[i]["diaTypeCode"].ToString() == "OPD")
                    {
                        jaDiagOPDPRE.Add(jaDiag[i]);
                        continue;
                    }
                    if (jaDiag[i]["diaTypeCode"].ToString() == "PRE")
                    {
                        jaDiagOPDPRE.Add(jaDiag[i]);
                        continue;
                    }

                }
                // ADD diagnoses win over OPD/PRE ones. For example, two ADD entries and three OPD
                // entries give a list of just the two ADD entries; with no ADD entries, all OPD
                // and PRE entries are used.
                if (jaDiagDISFlag.Count > 0)
                {
                    jaDiagSoure = (JArray)jaDiagDISFlag.DeepClone();
                }
                else
                {
                    jaDiagSoure = (JArray)jaDiagOPDPRE.DeepClone();
                }
                for (int i = 0; i < jaDiagSoure.Count; i++)
                {
                    // diag_srt_no restarts at 1 in the order of the chosen list, so the first
                    // entry shown is number 1.
                    jaDiagSoure[i]["diag_srt_no"] = i + 1;
                    string diagType = jaDiagSoure[i]["diag_type"].ToString();
                    string mainDiagFlag = jaDiagSoure[i]["maindiag_flag"].ToString();
                    string diaTypeCode = jaDiagSoure[i]["diaTypeCode"].ToString();
                    if (diagType == "1" && mainDiagFlag == "1" && diaTypeCode == "OPD")
                    {
                        diag_code = jaDiagSoure[i]["diag_code"].ToString();
                        diag_name = jaDiagSoure[i]["diag_name"].ToString();
                    }
                }
                if (string.IsNullOrEmpty(diag_code))
                {
                    diag_code = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code");
                    diag_name = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name");
                }

                InpatientRegistration f = new InpatientRegistration();
                // Base information is shown only when patient JSON was passed; an empty string
                // leaves those fields blank.
                if (!string.IsNullOrEmpty(patInfo))
                {
                    f.initBaseInfo(JObject.Parse(patInfo));
                }

                //处理医保类型
                DataTable insuCode = (DataTable)f.dblkcbxInsuranceType.DataSource;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == Global.pat.insuType)
                    {
                        f.dblkcbxInsuranceType.Text = insuCode.Rows[i]["Name"].ToString();
                        f.insuType = insuCode.Rows[i]["Code"].ToString();
                        break;
                    }
                }

                //默认：统筹结账
                insuCode = (DataTable)f.dblkcbxSettelmentWay.DataSource;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == "01")
                    {
                        f.dblkcbxSettelmentWay.Text = insuCode.Rows[i]["Name"].ToString();
                        f.psn_setlway = insuCode.Rows[i]["Code"].ToString();
                        break;
                    }
                }

                //默认：正常出院
                insuCode = (DataTable)f.dblkcbxExitway.DataSource;
                // The exit-way dropdown defaults to code "1", and the same code is kept in
                // iptTypeCode for the extension content.
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == "1")//正常出院属 0 其他 1
                    {
                        f.dblkcbxExitway.Text = insuCode.Rows[i]["Name"].ToString();
                        f.iptTypeCode = insuCode.Rows[i]["Code"].ToString();
                        break;
                    }
                }
                //处理医疗类别
                insuCode = (DataTable)f.dblkcbxMedicalType.DataSource;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == Global.pat.medType)
                    {
                        f.dblkcbxMedicalType.Text = insuCode.Rows[i]["Name"].ToString();
                        f.med_type = insuCode.Rows[i]["Code"].ToString();
                        break;
                    }
                }

                
                // The dialog's diagnosis grid is built from the chosen list, so the diag_srt_no
                // values set above are what the operator sees.
                f.DtDiagnose = (DataTable)jaDiagSoure.ToObject(typeof(DataTable));
                if (tools.ShowAppDiaglog(f) == DialogResult.OK)
                {
                    string diseCodg = "";
                    string diseName = "";
                    // Null dialog values become empty strings so the payload always has string
                    // values for the disease fields.
                    diseCodg = f.diseCodg ?? "";
                    diseName = f.diseName ?? "";



                    // The extension content collects the dialog's flags; fields the dialog does
                    // not set are sent as empty strings.
                    JObject jsonExcontent = new JObject();
                    jsonExcontent.Add("local_dise", f.local_dise_code);
                    jsonExcontent.Add("sin_dise_codg", "");
                    jsonExcontent.Add("cla_trt_flag", f.claTrtFlag);
                    jsonExcontent.Add("unif_pay_std_typ", f.unifPayStdType);
                    jsonExcontent.Add("bydise_setl_disediag_codg", "");
                    jsonExcontent.Add("bydise_setl_oprn_oprt_code", "");
                    jsonExcontent.Add("trum_flag", f.traumaFlag);
                    jsonExcontent.Add("medcasno", "");
                    jsonExcontent.Add("ipt_type", f.iptTypeCode);
                    jsonExcontent.Add("rel_ttp_flag", f.relTtpFlag);
                    jsonExcontent.Add("mdtrt_grp_type", f.mdtrtGrpType);
                    jsonExcontent.Add("iden_crit_falg",f.dangerFlag);
                    jsonExcontent.Add("setl_way", f.psn_setlway);
                    if (!string.IsNullOrEmpty(Global.pat.ExpContent))
                    {
                        try
                        {
                            JObject joAddNew = JObject.Parse(Global.pat.ExpContent);
                            // Values already saved in Global.pat.ExpContent are merged over the
                            // dialog's values. For example, a dialog trum_flag of "0" and a saved
                            // {"trum_flag":"1"} give "1". Arrays are combined as a union.
                            jsonExcontent.Merge(joAddNew, new JsonMergeSettings
                            {
                                MergeArrayHandling = MergeArrayHandling.Union
                            });
                        }
                        catch
                        {
                            // Invalid saved content is only logged, and registration continues
                            // with the dialog's values alone.
                            Global.writeLog("转换失败:ExpContent内容不是JSON格式:" + Global.pat.ExpContent);
                        }

                    }
                    // The merged content is saved back, so the next registration merges onto it
                    // again.
                    Global.pat.ExpContent = jsonExcontent.ToString();
                    JObject joMdtrtinfo = new JObject();
                    joMdtrtinfo.Add("psn_no", Global.pat.psn_no);
                    joMdtrtinfo.Add("insutype", Global.pat.insuType);
                    joMdtrtinfo.Add("coner_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.coner_name"));
                    joMdtrtinfo.Add("tel", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.tel"));
                    joMdtrtinfo.Add("begntime", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    joMdtrtinfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joMdtrtinfo.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(true));
                    joMdtrtinfo.Add("med_type", f.med_type);
                    string ss_no = Utils.convertAdmDr(JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.ipt_no"));
                    // ipt_no is sent as the HIS admission id from Global.pat.adm_Dr.
                    joMdtrtinfo.Add("ipt_no", Global.pat.adm_Dr.ToString());
                    joMdtrtinfo.Add("medrcdno", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.medrcdno"));
                    joMdtrtinfo.Add("atddr_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.atddr_no"));
                    joMdtrtinfo.Add("chfpdr_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.chfpdr_name"));
                    var ss_dscg = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_name");
                    var ss_adm_diag_dscr = JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_diag_dscr");
                    // When HIS gives no admission diagnosis text, the discharge main diagnosis
                    // name is used instead.
                    if (string.IsNullOrEmpty(ss_adm_diag_dscr))
                    {
                        ss_adm_diag_dscr = ss_dscg;
                    }
                    joMdtrtinfo.Add("adm_diag_dscr", ss_adm_diag_dscr);
                    joMdtrtinfo.Add("adm_dept_codg", "A10");
                    joMdtrtinfo.Add("adm_dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    joMdtrtinfo.Add("adm_bed", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
                    joMdtrtinfo.Add("dscg_maindiag_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dscg_maindiag_code"));
                    joMdtrtinfo.Add("dscg_maindiag_name", ss_dscg);
                    joMdtrtinfo.Add("main_cond_dscr", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.main_cond_dscr"));//主要病情描述
                    joMdtrtinfo.Add("dise_codg", diseCodg);
                    joMdtrtinfo.Add("dise_name", diseName);
                    joMdtrtinfo.Add("oprn_oprt_code", f.oprn_oprt_code ?? "");
                    joMdtrtinfo.Add("oprn_oprt_name", f.oprn_oprt_name ?? "");
                    joMdtrtinfo.Add("fpsc_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));
                    joMdtrtinfo.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    joMdtrtinfo.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    joMdtrtinfo.Add("latechb_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
                    joMdtrtinfo.Add("geso_val", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.geso_val"));
                    joMdtrtinfo.Add("fetts", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetts"));
                    joMdtrtinfo.Add("fetus_cnt", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fetus_cnt"));
                    joMdtrtinfo.Add("pret_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
                    joMdtrtinfo.Add("birctrl_matn_date", "");
                    joMdtrtinfo.Add("dise_type_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
                    // exp_content is sent as a nested object, not as the string kept in
                    // Global.pat.ExpContent.
                    joMdtrtinfo.Add("exp_content", jsonExcontent);
                    joMdtrtinfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                    joMdtrtinfo.Add("mdtrtarea_admvs", Global.inf.areaCode);
                    joMdtrtinfo.Add("card_sn", Global.pat.card.SN);
                    joMdtrtinfo.Add("psn_cert_type", Global.pat.certType);
                    joMdtrtinfo.Add("certno", Global.pat.certNO);
                    joMdtrtinfo.Add("psn_type", Global.pat.psn_type);
                    joMdtrtinfo.Add("psn_name", Global.pat.name);

                    joRegInfo.Add("mdtrtinfo", joMdtrtinfo);
                    joRegInfo.Add("diseinfo", jaDiagSoure);
                    // The chosen disease and medical type are cached in Global.pat for later steps
                    // of the same visit.
                    Global.pat.disCode = diseCodg;
                    Global.pat.disName = diseName;
                    Global.pat.medType = f.med_type;
                    // A deep copy is returned, so later changes by the caller do not reach the
                    // objects built here.
                    regInfo = (JObject)joRegInfo.DeepClone();
                    return 0;
                }
                else
                {
                    regInfo = JsonHelper.setExceptionJson(-1, "showInPatRegisterForm", "收费员取消操作！");
                    return -1;
                }
            }
            catch (Exception e)
            {
                regInfo = JsonHelper.setExceptionJson(-1, "showInPatRegisterForm", "登记界面显示异常！" + e.Message);
                return -1;
            }
        }
        #endregion

        #region 住院结算弹框
        /// <summary>
        /// 住院结算窗口处理
        /// </summary>
        /// <returns></returns>
        public int showDischargeRegisterForm(TradeEnum trade, JObject joSumFee, JObject joHisRtnInfo, out string outParam)
        {
            // Prepares the discharge and settlement request. It restores earlier dialog choices,
            // selects the discharge diagnoses, shows the dialog without base information and
            // returns JSON with DischargeRegister, Settlement and errorCode 0. Fee amounts come
            // from joSumFee and patient fields from Global.pat. Cancel or any exception gives -1
            // with a text message.
            outParam = "";
            try
            {
                //医院目录
                Utils.GetInsuCode();
                JArray jaDiag = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));
                InpatientRegistration f = new InpatientRegistration();
                ((Control)f.dblkcbxInsuranceType).Enabled = true;
                string settlementWay = "01";
                string local_dise_code = "";
                //20230509 解析出院登记
                if (Global.pat.ExpContent != "" && Global.pat.RYorCY == "2")
                {
                    JObject jsonEx = JObject.Parse(Global.pat.ExpContent);
                    f.claTrtFlag = JsonHelper.getDestValue(jsonEx, "cla_trt_flag");
                    f.traumaFlag = JsonHelper.getDestValue(jsonEx, "trum_flag");
                    f.iptTypeCode = JsonHelper.getDestValue(jsonEx, "ipt_type");
                    f.relTtpFlag = JsonHelper.getDestValue(jsonEx, "rel_ttp_flag");
                    f.mdtrtGrpType = JsonHelper.getDestValue(jsonEx, "mdtrt_grp_type");
                    settlementWay = JsonHelper.getDestValue(jsonEx, "setl_way");
                    // A missing saved settlement way falls back to "01".
                    settlementWay = string.IsNullOrEmpty(settlementWay) ? "01" : settlementWay;
                    local_dise_code = JsonHelper.getDestValue(jsonEx, "local_dise");
                    if (f.traumaFlag == "1")
                        f.Chk_TraumaFlag.Checked = true;
                    if (f.relTtpFlag == "1")
                        f.Chk_RelTtpFlag.Checked = true;
                }

                //处理医保类型
                DataTable insuCode = (DataTable)f.dblkcbxInsuranceType.DataSource;
                // Unlike the registration dialog these loops do not break, so when several rows
                // share a code the last one wins.
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == Global.pat.insuType)
                    {
                        f.dblkcbxInsuranceType.Text = insuCode.Rows[i]["Name"].ToString();
                        f.insuType = insuCode.Rows[i]["Code"].ToString();
                    }
                }
                //默认：医疗类型
                insuCode = (DataTable)f.dblkcbxMedicalType.DataSource;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == Global.pat.medType)
                    {
                        f.dblkcbxMedicalType.Text = insuCode.Rows[i]["Name"].ToString();
                        f.med_type = insuCode.Rows[i]["Code"].ToString();
                    }

                }
                //默认：统筹结算
                insuCode = (DataTable)f.dblkcbxSettelmentWay.DataSource;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == settlementWay)
                    {
                        f.dblkcbxSettelmentWay.Text = insuCode.Rows[i]["Name"].ToString();
                        f.psn_setlway = insuCode.Rows[i]["Code"].ToString();
                    }
                }

                //默认：出院诊断
                insuCode = (DataTable)f.dblkcbxDisease.DataSource;
                // The disease dropdown is preselected from Global.pat.DiseasecCode, and the code
                // is also stored in the form's diseCodg.
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == Global.pat.DiseasecCode)
                    {
                        f.dblkcbxDisease.Text = insuCode.Rows[i]["Name"].ToString();
                        f.diseCodg = insuCode.Rows[i]["Code"].ToString();
                    }
                }

                // Preselected insurance and medical types are locked so the operator cannot change
                // them at discharge.
                if (((Control)f.dblkcbxInsuranceType).Text != "")
                    ((Control)f.dblkcbxInsuranceType).Enabled = false;
                if (((Control)f.dblkcbxMedicalType).Text != "")
                    ((Control)f.dblkcbxMedicalType).Enabled = false;
                //处理诊断
                JArray jaDiagSoure = new JArray();//所有诊断
                JArray jaDiagADD = new JArray();//主任、中医诊断
                string diag_code = "";
                string diag_name = "";
                for (int i = 0; i < jaDiag.Count; i++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiag[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiag[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiag[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiag[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiag[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                    //院内没有区分出诊断是在院还是出院【主诊断，只能有一个DIS】
                    if (jaDiag[i]["diaTypeCode"].ToString() == "DIS")
                    {
                        jaDiagSoure.Add(jaDiag[i]);
                        continue;
                    }

                    //住院的补充诊断
                    if (jaDiag[i]["diaTypeCode"].ToString() == "ADD")
                    {
                        jaDiagADD.Add(jaDiag[i]);
                        continue;
                    }

                }
                // The fallback order is DIS, then ADD, then every diagnosis. For example, a list
                // holding only OPD entries sends all of them.
                if (jaDiagSoure.Count < 1)
                {
                    jaDiagSoure = (JArray)jaDiagADD.DeepClone();
                }
                if (jaDiagSoure.Count < 1)
                {
                    jaDiagSoure = (JArray)jaDiag.DeepClone();
                }
                if (jaDiagSoure.Count < 1)
                {
                    // An empty list only shows a message; the dialog still opens with an empty
                    // grid.
                    MessageBox.Show("诊断数组为0！");
                }
                for (int i = 0; i < jaDiagSoure.Count; i++)
                {
                    jaDiagSoure[i]["diag_srt_no"] = i + 1;
                    string diaTypeCode = jaDiagSoure[i]["diaTypeCode"].ToString();
                    string mainDiagFlag = jaDiagSoure[i]["maindiag_flag"].ToString();
                    string diagType = jaDiagSoure[i]["diag_type"].ToString();
                    // Any entry that is DIS, flagged main, or of diag_type "1" sets the discharge
                    // diagnosis, so the last such entry wins. For example, a DIS entry followed by
                    // a type-1 entry leaves the second one.
                    if (diaTypeCode == "DIS" || mainDiagFlag == "1" || diagType == "1")
                    {
                        diag_code = Global.pat.discDiagCode = jaDiagSoure[i]["diag_code"].ToString();
                        diag_name = Global.pat.discDiagName = jaDiagSoure[i]["diag_name"].ToString();
                    }
                    // Each diagnosis is tagged with the current visit id.
                    jaDiagSoure[i]["mdtrt_id"] = Global.pat.mdtrtID;
                }
                f.DtDiagnose = (DataTable)jaDiagSoure.ToObject(typeof(DataTable));
                f.hideBaseInfo();
                if (tools.ShowAppDiaglog(f) == DialogResult.OK)
                {
                    string diseCodg = "";
                    string diseName = "";
                    diseCodg = f.diseCodg;
                    diseName = f.diseName;
                    // The insurance type is reset to the value in Global.pat, whatever the
                    // dropdown shows.
                    f.insuType = Global.pat.insuType;//只是为了传入值;
                    // The chosen settlement way is kept in Global.Set.settlementWay for later
                    // settlement steps.
                    Global.Set.settlementWay = f.psn_setlway;
                    local_dise_code = f.local_dise_code;

                    JObject jsonExcontent = new JObject();
                    jsonExcontent.Add("local_dise", local_dise_code);
                    jsonExcontent.Add("old_mdtrt_id", "");
                    JObject joDscgInfo = new JObject();
                    joDscgInfo.Add("mdtrt_id", Global.pat.mdtrtID);
                    joDscgInfo.Add("psn_no", Global.pat.psn_no);
                    joDscgInfo.Add("insutype", f.insuType);
                    joDscgInfo.Add("endtime", Global.pat.hisDischargeTime);
                    joDscgInfo.Add("dise_codg", diseCodg);
                    joDscgInfo.Add("dise_name", diseName);
                    joDscgInfo.Add("oprn_oprt_code", f.oprn_oprt_code);
                    joDscgInfo.Add("oprn_oprt_name", f.oprn_oprt_name);
                    joDscgInfo.Add("fpsc_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.fpsc_no"));
                    joDscgInfo.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));
                    joDscgInfo.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    joDscgInfo.Add("latechb_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.latechb_flag"));
                    joDscgInfo.Add("pret_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.pret_flag"));
                    // cop_flag is filled from the HIS dise_type_code field.
                    joDscgInfo.Add("cop_flag", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.dise_type_code"));
                    joDscgInfo.Add("dscg_dept_codg", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    joDscgInfo.Add("dscg_dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    joDscgInfo.Add("dscg_bed", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_bed"));
                    joDscgInfo.Add("dscg_way", "1");//出院方式默认正常出院

                    joDscgInfo.Add("exp_content", jsonExcontent);
                    joDscgInfo.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);
                    joDscgInfo.Add("mdtrtarea_admvs", Global.inf.areaCode);
                    JObject joReg = new JObject();
                    joReg.Add("dscginfo", joDscgInfo);
                    joReg.Add("diseinfo", jaDiagSoure);
                    JObject joFee = new JObject();
                    joFee.Add("psn_no", Global.pat.psn_no);
                    joFee.Add("chrg_bchno", Global.pat.adm_Dr.ToString());
                    joFee.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joFee.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(false));
                    joFee.Add("med_type", Global.pat.medType);
                    // The fee totals are read from data.Sumamt and the related amount fields of
                    // joSumFee; a missing field is sent as whatever the lookup returns.
                    joFee.Add("medfee_sumamt", JsonHelper.getDestValue(joSumFee,"data.Sumamt"));
                    joFee.Add("psn_setlway", f.psn_setlway);
                    joFee.Add("mdtrt_id", Global.pat.mdtrtID);
                    joFee.Add("acct_used_flag", f.personAccountUsedFlag);
                    joFee.Add("insutype", f.insuType);
                    joFee.Add("insuplc_admdvs", Global.pat.insuplc_admdvs);//参保地
                    joFee.Add("mdtrtarea_admvs", Global.inf.areaCode);
                    joFee.Add("invono", "");
                    // mid_setl_flag "0" marks this settlement as not a mid-stay settlement.
                    joFee.Add("mid_setl_flag", "0");
                    joFee.Add("fulamt_ownpay_amt", JsonHelper.getDestValue(joSumFee, "data.FullOwnPayAmount"));
                    joFee.Add("overlmt_selfpay", JsonHelper.getDestValue(joSumFee, "data.OverLimitAmount"));
                    joFee.Add("preselfpay_amt", JsonHelper.getDestValue(joSumFee, "data.PreSelfPayAmount"));
                    // dscgTime is the local time when the operator confirms, not the HIS discharge
                    // time sent in dscginfo.
                    joFee.Add("dscgTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    joFee.Add("minpacunt_drug_trac_cnt", Global.Set.minpacunt_drug_trac_cnt);
                    joFee.Add("mcs_trac_cnt",Global.Set.mcs_trac_cnt );
                    JObject expContent = new JObject();
                    joFee.Add("exp_content", expContent);


                    joFee.Add("card_sn", Global.pat.card.SN);
                    joFee.Add("psn_cert_type", Global.pat.certType);
                    joFee.Add("certno", Global.pat.certNO);
                    joFee.Add("psn_type", Global.pat.psn_type);
                    joFee.Add("psn_name", Global.pat.name);

                    JObject joOut = new JObject();
                    joOut.Add("DischargeRegister", joReg);
                    joOut.Add("Settlement", joFee);
                    joOut.Add("errorCode", 0);
                    outParam = joOut.ToString();
                    return 0;
                }
                else
                {
                    outParam = "收款员取消结算";
                    return -1;
                }
            }
            catch (Exception e)
            {
                outParam = "showDischargeRegisterForm 异常：" + e.Message;
                return -1;
            }
        }
        #endregion

        #region 门急诊登记弹框
        /// <summary>
        /// 门急诊登记窗口处理
        /// </summary>
        /// <returns></returns>
        public int showOutPatRegisterForm(string patInfo, out string regInfo)
        {
            // Shows the outpatient registration dialog with the HIS diagnoses. On confirm it
            // returns JSON with four parts: data (visit header), mdtrtinfo (visit details),
            // diseinfo (all diagnoses) and settlement (pre-settlement fields). On failure regInfo
            // holds plain text or the HIS error JSON.
            string hisRtn = "";
            if (hIS.getPatDiagnoses(Global.pat, out hisRtn) != 0)
            {
                regInfo = (JsonHelper.setExceptionJson(-1, "getPatDiagnoses", hisRtn)).ToString();
                return -1;
            }
            JObject joHisRtnInfo = JObject.Parse(hisRtn);

            //医院目录
            Utils.GetInsuCode();

            JObject joRegInfo = new JObject();
            try
            {
                JArray jaDiag = JArray.Parse(JsonHelper.getDestValue(joHisRtnInfo, "diseinfo"));

                OutpatientRegistration f = new OutpatientRegistration();
                // Unlike the inpatient dialog, base information is always loaded, so patInfo must
                // be valid JSON.
                f.initBaseInfo(JObject.Parse(patInfo));

                //处理医保类型
                DataTable insuCode = (DataTable)f.dblkcbxInsuranceType.DataSource;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == Global.pat.insuType)
                    {
                        f.dblkcbxInsuranceType.Text = insuCode.Rows[i]["Name"].ToString();
                        f.insuType = insuCode.Rows[i]["Code"].ToString();
                    }
                }
                //处理医疗类别
                insuCode = (DataTable)f.dblkcbxMedicalType.DataSource;
                // An empty medical type defaults to code "11".
                string medType = string.IsNullOrEmpty(Global.pat.medType) ? "11" : Global.pat.medType;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == medType)
                    {
                        f.dblkcbxMedicalType.Text = insuCode.Rows[i]["Name"].ToString();
                        f.med_type = insuCode.Rows[i]["Code"].ToString();
                    }
                }
                //默认统筹结算
                insuCode = (DataTable)f.dblkcbxSettelmentWay.DataSource;
                for (int i = 0; i < insuCode.Rows.Count; i++)
                {
                    if (insuCode.Rows[i]["Code"].ToString() == "01")
                    {
                        f.dblkcbxSettelmentWay.Text = insuCode.Rows[i]["Name"].ToString();
                        f.psn_setlway = insuCode.Rows[i]["Code"].ToString();
                    }
                }
                //处理诊断
                for (int i = 0; i < jaDiag.Count; i++)
                {
                    string diagType = JsonHelper.getDestValue((JObject)jaDiag[i], "diag_type");
                    switch (diagType)
                    {
                        case "1":
                            jaDiag[i]["diag_type_name"] = "西医主要诊断";
                            break;
                        case "2":
                            jaDiag[i]["diag_type_name"] = "西医其他诊断";
                            break;
                        case "3":
                            jaDiag[i]["diag_type_name"] = "中医主病诊断";
                            break;
                        case "4":
                            jaDiag[i]["diag_type_name"] = "中医主证诊断";
                            break;
                    }
                }
                // Every HIS diagnosis is shown; the outpatient path does not filter by
                // diaTypeCode.
                f.DtDiagnose = (DataTable)jaDiag.ToObject(typeof(DataTable));
                if (tools.ShowAppDiaglog(f) == DialogResult.OK)
                {

                    string diseCodg = f.diseCodg;
                    string diseName = f.diseName;

                    JObject joMdtrtinfo = new JObject();
                    joMdtrtinfo.Add("psn_no", Global.pat.psn_no);
                    joMdtrtinfo.Add("insutype", f.insuType);
                    // The insurance type chosen in the dialog becomes the patient's type for later
                    // calls.
                    Global.pat.insuType = f.insuType;
                    joMdtrtinfo.Add("begntime", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    joMdtrtinfo.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joMdtrtinfo.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(true));
                    // ipt_otp_no is derived from the HIS admission id by Utils.convertAdmDr.
                    string ss_no = Utils.convertAdmDr(Global.pat.adm_Dr.ToString());
                    joMdtrtinfo.Add("ipt_otp_no", ss_no);
                    joMdtrtinfo.Add("atddr_no", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.atddr_no"));
                    joMdtrtinfo.Add("dr_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.chfpdr_name"));
                    joMdtrtinfo.Add("dept_code", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_codg"));
                    joMdtrtinfo.Add("dept_name", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.adm_dept_name"));
                    joMdtrtinfo.Add("exp_content", "");
                    joMdtrtinfo.Add("caty", "A10");

                    JObject joParam = new JObject();
                    for (int i = 0; i < jaDiag.Count; i++)
                    {
                        // Every diagnosis is marked valid before being sent in diseinfo. The grid
                        // was already built earlier and does not show this flag.
                        jaDiag[i]["vali_flag"] = "1";
                    }
                    joParam.Add("mdtrt_id", Global.pat.mdtrtID);
                    joParam.Add("psn_no", Global.pat.psn_no);
                    // Global.pat.medType is updated before joFee is built, so the settlement part
                    // carries the dialog's medical type.
                    Global.pat.medType = f.med_type;
                    joParam.Add("med_type", f.med_type);
                    joParam.Add("begntime", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.begntime"));
                    joParam.Add("main_cond_dscr", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.main_cond_dscr"));
                    joParam.Add("dise_codg", diseCodg);
                    joParam.Add("dise_name", diseName);
                    joParam.Add("birctrl_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.birctrl_type"));
                    joParam.Add("matn_type", JsonHelper.getDestValue(joHisRtnInfo, "mdtrtinfo.matn_type"));

                    JObject expContent = new JObject();
                    expContent.Add("dise_reim_mon", "");
                    expContent.Add("deve_flag", "");
                    expContent.Add("otp_reim_flag", "");
                    expContent.Add("local_dise", "");
                    expContent.Add("ifen_flag", "");
                    expContent.Add("trum_flag", f.traumaFlag);
                    expContent.Add("rel_ttp_flag", f.relTtpFlag);
                    expContent.Add("mdtrt_grp_type", "");
                    expContent.Add("elec_bill_code", "");
                    expContent.Add("elec billno_code", "");
                    expContent.Add("otp_er_refl_flag", "");
                    joParam.Add("exp_content", expContent);


                    JObject joFee = new JObject();
                    joFee.Add("psn_no", Global.pat.psn_no);
                    joFee.Add("mdtrt_cert_type", Global.pat.mdtrtcertType);
                    joFee.Add("mdtrt_cert_no", Utils.ConvertMdtrtcertNo(true));
                    joFee.Add("med_type", Global.pat.medType);
                    // The total is left empty here; the outpatient settlement part carries no
                    // amounts.
                    joFee.Add("medfee_sumamt", "");
                    joFee.Add("psn_setlway", f.psn_setlway);
                    joFee.Add("mdtrt_id", Global.pat.mdtrtID);
                    joFee.Add("chrg_bchno", Global.pat.adm_Dr.ToString());
                    joFee.Add("acct_used_flag", f.personAccountUsedFlag);
                    joFee.Add("insutype", f.insuType);
                    joFee.Add("pub_hosp_rfom_flag", "");
                    joFee.Add("exp_content", "");
                    joFee.Add("mdtrt_mode", "0");//0：门诊；1：一门式；默认为门诊
                    joFee.Add("minpacunt_drug_trac_cnt", Global.Set.minpacunt_drug_trac_cnt);
                    joFee.Add("mcs_trac_cnt", Global.Set.mcs_trac_cnt);
                    joRegInfo.Add("data", joMdtrtinfo);
                    joRegInfo.Add("mdtrtinfo", joParam);
                    joRegInfo.Add("diseinfo", jaDiag);
                    joRegInfo.Add("settlement", joFee);

                    regInfo = joRegInfo.ToString();
                    return 0;
                }
                else
                {
                    regInfo = "收费员取消操作！";
                    return -1;
                }
            }
            catch (Exception e)
            {
                regInfo = "登记界面显示异常：" + e.Message;
                return -1;
            }
        }
        #endregion

        #region 推送费用数据
        /// <summary>
        /// 获取Fee接口报文
        /// </summary>
        /// <returns></returns>
        public CallResult getFeeDetail()
        {
            // Fetches the patient's HIS fees and converts them with insurance codes. Code -1 means
            // the HIS fetch failed and -2 means the conversion failed; success carries the
            // converted data field as text.
            string hisFee = "";
            if (hIS.getHisFee(Global.pat, out hisFee) != 0)
            {
                return new CallResult(-1, "获取His费用失败！", hisFee);
            }

            JObject joFeeDetail = JObject.Parse(hisFee);
            if (mIS.convertHisFeeWithInsuCode(joFeeDetail, out hisFee) != 0)
            {
                return new CallResult( -2, "转换社保费用失败", hisFee);
            }
            return new CallResult(0, "成功", JsonHelper.getDestValue(JObject.Parse(hisFee), "data"));
        }

        /// <summary>
        /// 上传Fee接口报文
        /// </summary>
        /// <param name="singleCount">单次上传的数量</param>
        /// <param name="jaFeeDetail"></param>
        /// <returns></returns>
        public int uploadFeeToCenter(TradeEnum trade, int singleCount, JArray jaFeeDetail, out string outParam)
        {
            // Sends fee lines to the center in batches of singleCount, stores each sent batch
            // locally and updates it with the center's result. On success Global.pat.feeCount is
            // set. The first failing batch stops the upload, and earlier batches stay sent and
            // stored.
            outParam = "";
            try
            {


                string err;
                JArray jaFee = new JArray();
                for (int i = 0; i < jaFeeDetail.Count; i++)
                {
                    // Every line, sent or not, gets the admission id as batch number and the
                    // current medical type; the caller's array is changed.
                    jaFeeDetail[i]["chrg_bchno"] = Global.pat.adm_Dr.ToString();
                    jaFeeDetail[i]["med_type"] = Global.pat.medType;
                    // Lines with validFlag "N" are skipped. A missing validFlag throws, and the
                    // catch returns -1.
                    if (jaFeeDetail[i]["validFlag"].ToString() != "N")
                    {
                        jaFee.Add(jaFeeDetail[i]);
                    }

                    if (jaFee.Count > 0 && ((i + 1) % singleCount == 0 || i + 1 == jaFeeDetail.Count))
                    {

                        JObject joInput = new JObject();
                        joInput.Add("feedetail", jaFee);
                        JObject rtnFee = invoker.invokeCenterService(trade, joInput);
                        if (JsonHelper.parseCenterRtnValue(rtnFee, out err) != 0)
                        {
                            outParam = err;
                            return -1;
                        }



                        // The batch is stored locally only after the center accepted it; a storage
                        // failure still stops the upload.
                        if (mIS.insertFee(jaFee, out err) != 0)
                        {
                            outParam += err;
                            return -1;
                        }

                        string copyOut = JsonHelper.getDestValue(rtnFee, "output.result");
                        //2023-05-09 推送费用服务调用失败，不会返回result，实际上只有成功才有返回
                        if (!string.IsNullOrEmpty(copyOut))
                        {
                            // The center's result array is used to update the rows just stored.
                            if (mIS.updateFee(JArray.Parse(copyOut), out err) != 0)
                            {
                                outParam += err;
                                return -1;
                            }
                        }
                        jaFee = new JArray();
                    }
                }
                // The count includes lines skipped for validFlag "N".
                Global.pat.feeCount = jaFeeDetail.Count;
                return 0;
            }
            catch (Exception e)
            {
                outParam = "uploadFee 异常：" + e.Message;
                return -1;
            }
        }
        /// <summary>
        /// 上传Fee接口报文 - 门诊特殊门诊自费
        /// </summary>
        /// <param name="singleCount">单次上传的数量</param>
        /// <param name="jaFeeDetail"></param>
        /// <returns></returns>
        public int uploadFeeToCenterSelfPay(TradeEnum trade, int singleCount, JArray jaFeeDetail, out string outParam)
        {
            // Variant for self-paid outpatient fees: every line is sent as-is, without filtering,
            // stamping or local storage, wrapped in a data key. For example, 7 lines with
            // singleCount 3 are sent as 3, 3 and 1. Because there is no empty-batch check,
            // singleCount 0 fails on the first line and is caught.
            outParam = "";
            try
            {
                string err;
                JArray jaFee = new JArray();
                for (int i = 0; i < jaFeeDetail.Count; i++)
                {
                    jaFee.Add(jaFeeDetail[i]);
                    //2023-05-12 一次就推送完整
                    if ((i + 1) % singleCount == 0 || i + 1 == jaFeeDetail.Count)
                    {
                        //20230415 写入集合
                        JObject jo = new JObject();
                        jo.Add("data", jaFee);
                        JObject rtnFee = invoker.invokeCenterService(trade, jo);
                        if (JsonHelper.parseCenterRtnValue(rtnFee, out err) != 0)
                        {
                            outParam = err;
                            return -1;
                        }
                        jaFee = new JArray();
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                outParam = "uploadFeeToCenterSelfPay 异常：" + e.Message;
                return -1;
            }
        }
        #endregion

        #region 设置全局结构体
        /// <summary>
        /// 获取医保业务接口入参
        /// 1、补充医保登记自身所需参数+his入参
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetRegPatInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Maps the entry JSON of the registration business types to a new Patients value. M2,
            // M2C and Z0 return it empty. On an exception the message is logged, and pat keeps the
            // fields set before the failure. For example, an empty admID in Z2 throws at the first
            // line and leaves pat empty.
            pat = new Patients();
            try
            {
                switch (businessType)
                {
                    case "M2"://参保登记
                        break;
                    case "M2C"://参保登记
                        break;
                    case "Z0"://医保登记
                        break;
                    case "Z2":
                        // Z2 reads identity and insurance data from the patientInfo that
                        // convertPatientInfo produced, in particular selectedInsuInfo.
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_no");
                        pat.insuType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insutype");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insuplc_admdvs");
                        pat.insuplc_name = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insuplc_name");
                        if (string.IsNullOrEmpty(pat.insuplc_admdvs))
                        {
                            pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.insu_orgCode");
                        }
                        pat.mdtrtcertType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_type");
                        pat.mdtrtcertNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.mdtrt_cert_no");
                        pat.name = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_name");
                        string gender = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.gend");
                        // Only the exact text "男" maps to "1"; any other value, including an empty
                        // one, maps to "2".
                        pat.gend = "男".Equals(gender) ? "1" : "2";
                        pat.medType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.med_type");
                        pat.psn_type = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.selectedInsuInfo.psn_type");
                        pat.certType = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.psn_cert_type");
                        pat.certNO = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.baseinfo.certno");
                        pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                        pat.card.SN = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.cardecinfo.card_sn");//实人实名-云证通卡下发的，绑定佛山就诊卡使用
                        pat.ecCardNo = JsonHelper.getDestValue(joInparam, "params[0].patientInfo.output.cardecinfo.ecCardNo");
                        pat.presetIDNO = JsonHelper.getDestValue(joInparam, "params[0].idNo");
                        break;
                    case "Z2C":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "params[0].psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "params[0].mdtrt_id");
                        // A missing area code in params falls back to insuAdmObj.
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "params[0].insuplc_admdvs");
                        if (string.IsNullOrEmpty(pat.insuplc_admdvs))
                        {
                            pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        }
                        break;
                    case "Z6":
                        // Z6 only fills the discharge time, normalized to "yyyy-MM-dd HH:mm:ss"; a
                        // value Convert.ToDateTime cannot read ends in the logging catch.
                        pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case "Z6C":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                }

            }
            catch (Exception e)
            {
                Global.writeLog("GetRegPatInfo(" + businessType + ")", JsonHelper.Compress(joInparam), "PAT结构体设置异常：" + e.Message);
            }
        }

        /// <summary>
        /// 获取医保业务接口入参 - HIS调用
        /// 1、HIS是传入患者基础信息（建立与HIS关联）
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetFeeHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Same pattern as GetRegPatInfo for the fee-upload business types: M3 and M3C return
            // an empty Patients, Z3 and Z3C read insuAdmObj, and exceptions are only logged.
            pat = new Patients();
            try
            {

                switch (businessType)
                {
                    case "M3"://上传医保
                        break;
                    case "M3C":
                        break;
                    case "Z3":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                        pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                        pat.recordID = "";
                        break;
                    case "Z3C":
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                        pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                        pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                        pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                        break;
                }

            }
            catch (Exception e)
            {
                Global.writeLog("GetFeeHisInfo(" + businessType + ")", JsonHelper.Compress(joInparam), "PAT结构体设置异常：" + e.Message);
            }

        }
        /// <summary>
        ///  结算时传给his接口的入参
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetSettlementHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Maps settlement business types to a new Patients value. Unlike the two methods above
            // there is no try block, so a bad admID or date throws to the caller. Some cases also
            // write Global.Set and Global.pat directly.
            pat = new Patients();
            switch (businessType)
            {
                case "M4"://门诊专用病种结算
                    break;

                case "M4C":
                    break;
                case "M5":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    // M5 writes the trace counts and admission id to global state, and clears the
                    // global insurance area so a later step fills it fresh.
                    Global.Set.minpacunt_drug_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.minpacunt_drug_trac_cnt");
                    Global.Set.mcs_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.mcs_trac_cnt");
                    pat.presetIDNO = JsonHelper.getDestValue(joInparam, "params[0].idNo");
                    Global.pat.admID = JsonHelper.getDestValue(joInparam, "params[0].admID");//fun2507

                    Global.pat.insuplc_admdvs = "";

                    break;
                case "M5C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    // The admission id is taken from params when present, otherwise from
                    // insuAdmObj.
                    if (JsonHelper.getDestValue(joInparam, "params[0].admID") != "")
                    {
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    }
                    else
                    {
                        pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    }
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z4":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                case "Z4C":
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    break;
                case "Z5":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    Global.Set.minpacunt_drug_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.minpacunt_drug_trac_cnt");
                    Global.Set.mcs_trac_cnt = JsonHelper.getDestValue(joInparam, "insuAdmObj.mcs_trac_cnt");
                    // Missing stay days or stay counts become 0, and non-numeric text throws.
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays")))
                    {
                        Global.Set.hospitalizationsDays = 0;
                    }
                    else
                    {
                        Global.Set.hospitalizationsDays = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays"));
                    }

                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes")))
                    {
                        Global.Set.hospitalizationsTimes = 0;
                    }
                    else
                    {
                        Global.Set.hospitalizationsTimes = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes"));
                    }
                    // Admission and discharge times go to Global.Set in "yyyy-MM-dd HH:mm:ss"
                    // form, or as empty strings when HIS sent none.
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")))
                    {
                        Global.Set.hisAdmTime = "";
                    }
                    else
                    {
                        Global.Set.hisAdmTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    if (string.IsNullOrEmpty(pat.hisDischargeTime))
                    {
                        Global.Set.hisDischargeTime = "";
                    }
                    else
                    {
                        Global.Set.hisDischargeTime = pat.hisDischargeTime;
                    }

                    break;
                case "Z5C":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.settlID = JsonHelper.getDestValue(joInparam, "insuAdmObj.setl_id");
                    // The settlement id is also kept in SettID_HISJSB.
                    pat.SettID_HISJSB = pat.settlID;
                    break;

            }

        }
        /// <summary>
        /// 获取入口设置的结构体
        ///                  业务逻辑：包括用户信息,全局判断。
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetSelfServiceMachineInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Maps the self-service machine business types to a new Patients value and sets the
            // card type and operation type in global state. There is no try block, so parse
            // failures reach the caller.
            pat = new Patients();
            switch (businessType)
            {
                case "GetPatientInfo":
                    Global.ssmp.cardType = JsonHelper.getDestValue(joInparam, "params[0].cardType");
                    // Here the business type is appended to the operation type, for example "X"
                    // with GetPatientInfo gives "X-GetPatientInfo". OPReg and OPSettl keep the
                    // plain operation type.
                    Global.operationType = JsonHelper.getDestValue(joInparam, "operationType") + "-" + businessType;
                    break;
                case "OPReg":

                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    Global.ssmp.cardType = JsonHelper.getDestValue(joInparam, "params[0].cardType");
                    Global.pat.insuplc_admdvs = "";
                    Global.operationType = JsonHelper.getDestValue(joInparam, "operationType");
                    break;
                case "OPSettl":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    Global.ssmp.cardType = JsonHelper.getDestValue(joInparam, "params[0].cardType");
                    Global.pat.insuplc_admdvs = "";
                    Global.operationType = JsonHelper.getDestValue(joInparam, "operationType");
                    break;

                case "IPInReg":
                    Global.ssmp.cardType = JsonHelper.getDestValue(joInparam, "params[0].cardType");
                    Global.operationType = JsonHelper.getDestValue(joInparam, "operationType") + "-" + businessType;
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    break;
                case "IPInRegCancel":
                // Cancelling an inpatient registration and inpatient settlement share one mapping,
                // including the stay figures in Global.Set.
                case "IPSettl":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    Global.ssmp.cardType = JsonHelper.getDestValue(joInparam, "params[0].cardType");
                    // As in GetSettlementHisInfo, missing days or counts become 0 and missing
                    // times become empty strings.
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays")))
                    {
                        Global.Set.hospitalizationsDays = 0;
                    }
                    else
                    {
                        Global.Set.hospitalizationsDays = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inDays"));
                    }

                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes")))
                    {
                        Global.Set.hospitalizationsTimes = 0;
                    }
                    else
                    {
                        Global.Set.hospitalizationsTimes = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.inTimes"));
                    }

                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")))
                    {
                        Global.Set.hisAdmTime = "";
                    }
                    else
                    {
                        Global.Set.hisAdmTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.admDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    if (string.IsNullOrEmpty(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")))
                    {
                        Global.Set.hisDischargeTime = "";
                    }
                    else
                    {
                        Global.Set.hisDischargeTime = Convert.ToDateTime(JsonHelper.getDestValue(joInparam, "insuAdmObj.disDateTime")).ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    break;
                case "DischargeAudit":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "params[0].admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    pat.recordID = JsonHelper.getDestValue(joInparam, "params[0].recordID");
                    break;
            }



        }
        #endregion

        #region 下载文件
        /// <summary>
        /// Downloads a catalogue file from the center, saves it and extracts it into the YBDLOAD
        /// folder under the current directory. The result is the save reply with filePath pointing
        /// at the extracted file, or an exception JSON with code -100. Every outcome is logged in
        /// the finally block.
        /// </summary>
        public JObject DownloadDirectory(TradeEnum trade, string inParam)
        {
            string err = "";
            JObject joOut = new JObject();
            try
            {
                JObject rtnVaule = cBus.DownDirecotry(trade, inParam);
                if (JsonHelper.parseCenterRtnValue(rtnVaule, out err) != 0)
                {
                    joOut = JsonHelper.setExceptionJson(-100, "下载异常", err);
                    return joOut;
                }
                string fileName = JsonHelper.getDestValue(rtnVaule, "output.filename");
                JObject joSave = cBus.SaveFile(rtnVaule, inParam);

                if (JsonHelper.parseIrisRtnValue(joSave, out err) != 0)
                {
                    joOut = JsonHelper.setExceptionJson(-100, "保存文件异常", err);
                    return joOut;
                }

                string filePath = joSave["filePath"].ToString();

                string basePath = System.Environment.CurrentDirectory + "\\YBDLOAD";
                // The extracted name is the downloaded name without its last four characters. For
                // example, "abc.zip" gives "abc"; a name shorter than four characters throws and
                // ends in the catch.
                string unFileName = basePath + "\\" + fileName.Substring(0, fileName.Length - 4);
                // An existing file is overwritten only after the operator agrees. Otherwise the
                // existing path is returned without extracting again.
                if (File.Exists(unFileName))
                {
                    if (DialogResult.Yes == MessageBox.Show("下载的文件已存在，是否覆盖？ ", "提示", MessageBoxButtons.YesNo))
                    {
                        File.Delete(unFileName);
                    }
                    else
                    {
                        joOut = (JObject)joSave.DeepClone();
                        joOut["filePath"] = unFileName;
                        return joOut;
                    }
                }

                if (Common.tools.ExtractFile(filePath, basePath, out err) != 0)
                {
                    joOut = JsonHelper.setExceptionJson(-100, "提取文件", err);
                    return joOut;
                }

                joOut = (JObject)joSave.DeepClone();
                joOut["filePath"] = unFileName;
                return joOut;



            }
            catch (Exception)
            {
                joOut = JsonHelper.setExceptionJson(-100, "下载中心目录", err);
                return joOut;
            }
            finally
            {
                Global.writeLog("HisMainBusiness.DownloadDirectory", inParam, joOut.ToString());
            }
        }

        #endregion

        #region 结算弹框
        /// <summary>
        /// Shows the settlement result to the operator. An empty setldetail array is added first so
        /// the form always receives that key. Confirm returns 0, and cancel returns -1 with a
        /// message.
        /// </summary>
        public int showSettlementForm(JObject joSettlement, out string outParam)
        {
            outParam = "";
            try
            {
                if (null == joSettlement["setldetail"])
                {
                    joSettlement["setldetail"] = new JArray();
                }
                SettlementForm f = new SettlementForm(joSettlement);
                if (tools.ShowAppDiaglog(f) == DialogResult.OK)
                {
                    return 0;
                }
                outParam = "收款员取消";
                return -1;
            }
            catch (Exception e)
            {
                outParam = "showSettlementForm 异常：" + e.Message;
                return -1;
            }
        }
        /// <summary>
        /// Builds the final reply for the front end: a deep copy of the center's reply plus
        /// hisInsuInfo. hisInsuInfo is the HIS result object with the center's setl_id added. If
        /// the HIS result already has setl_id, Add throws and -1 is returned.
        /// </summary>
        public int returnToFrontEndAfterSettlement(JObject joCenterRtn, JObject joHisServieRtn, out string outParam)
        {
            outParam = "";
            try
            {
                JObject joHisResult = JObject.Parse(JsonHelper.getDestValue(joHisServieRtn, "result"));
                //2023-05-23 手机端设置最终结算返回的HIS的结算ID,暂时只有手机端使用
                joHisResult.Add("setl_id", JsonHelper.getDestValue(joCenterRtn, "output.setlinfo.setl_id"));
                JObject joOut = (JObject)(joCenterRtn.DeepClone());
                joOut.Add("hisInsuInfo", joHisResult);
                outParam = joOut.ToString();
                return 0;
            }
            catch (Exception e)
            {
                outParam = "returnToFrontEndAfterSettlement：" + e.Message;
                return -1;
            }
        }
        #endregion

        #region 插入传CURNT_INSU_SELTINFO表信息
        /// <summary>
        /// Stores the visit's insurance information. It needs output.baseinfo together with
        /// selectedInsuInfo and selectedIdInfo, as written by convertPatientInfo. If any part is
        /// missing or invalid, parsing fails and -1 is returned. The input is logged before
        /// anything else.
        /// </summary>
        public int insertPatCurInsuInfo(string patInfo, out string outparam)
        {

            Global.writeLog(" " + patInfo);
            outparam = "";
            try
            {
                JObject joInput = JObject.Parse(patInfo);
                JObject joBaseInfo = JObject.Parse(JsonHelper.getDestValue(joInput, "output.baseinfo"));
                JObject joSelectedInsuInfo = JObject.Parse(JsonHelper.getDestValue(joInput, "selectedInsuInfo"));
                JObject joSelectedIdInfo = JObject.Parse(JsonHelper.getDestValue(joInput, "selectedIdInfo"));

                if (mIS.insertPatCurInsuInfo(joBaseInfo, joSelectedInsuInfo, joSelectedIdInfo, out outparam) != 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception e)
            {
                outparam = "插入患者该次就诊参保信息失败：" + e.Message;
                return -1;
            }
        }
        #endregion

        #region 1101事前事中服务
        /// <summary>
        /// Runs the pre-event analysis. For trigger scene "5" the given inparam is used as the
        /// patient data; otherwise it is fetched from HIS. The center result decides the outcome: a
        /// non-empty result list needs operator approval, an empty list passes, and a missing
        /// result fails with the center's err_msg.
        /// </summary>
        public int PreAnalysis(string trig_scen,string inparam, out string outparam)
        {
            outparam = "";

            try
            {
                //2、检查并获取HIS患者基本信息
                if (trig_scen=="5")
                {
                    outparam = inparam;
                }
                else
                {
                    if (hIS.PreAnalysis(out outparam) != 0)
                    {
                        return -1;
                    }
                }
                PreAndInProcessAnalysis pa = new PreAndInProcessAnalysis(outparam);
                // setPatientByHisBaseInfo fills the patient data that Get3101Inpar reads from
                // Global.pat in the next step.
                if (pa.setPatientByHisBaseInfo(out outparam) != 0)
                {
                    return -1;
                }

                //3、组织1101服务入参
                JObject joInpar = pa.Get3101Inpar(trig_scen,Global.pat );

                //4、调用1101服务
                JObject rtnAnalysis = invoker.invokeCenterService(TradeEnum.PreAnalysis, joInpar);
                if (JsonHelper.parseCenterRtnValue(rtnAnalysis, out outparam) != 0)
                {
                    return -1;
                }

                //5、弹框提示并调用1102服务
                if (!string.IsNullOrEmpty(JsonHelper.getDestValue(rtnAnalysis, "output.result")))
                {
                    JArray jaRecord = JArray.Parse(JsonHelper.getDestValue(rtnAnalysis, "output.result"));
                    if (jaRecord.HasValues)
                    {
                        PreAndInProcessAnalysisForm paForm = new PreAndInProcessAnalysisForm(rtnAnalysis);
                        if (paForm.ShowDialog() == DialogResult.OK)
                        {
                            //如果审核通过了，1102服务也有返回txID
                            DataTable dt = (DataTable)rtnAnalysis["output"]["result"].ToObject(typeof(DataTable));
                            // Feedback with warn type "1" is sent only when exactly one warning
                            // row came back. With several rows the approval returns 0 without
                            // feedback.
                            if (dt.Rows.Count == 1)
                            {
                                if (PreAnalysisFeedBack("3101", paForm.JrID, out outparam) != 0)
                                {
                                    outparam = "【3103】事前事中服务反馈服务" + outparam;
                                    return -1;
                                }
                                return 0;
                            }
                            return 0;
                            
                        }
                        else
                        {
                            outparam = "事前事中审核不通过，操作员取消!";
                            return -1;
                        }
                    }
                    // A result that parses to an empty array passes without showing the form.
                    return 0;
                }
                outparam = "事前事中审核不通过："+JsonHelper.getDestValue(rtnAnalysis, "err_msg");
                return -1;
            }
            catch (Exception e)
            {
                outparam = e.Message;
                return -1;
            }
        }
        #endregion

        #region 3101接口:事中服务，主要用于医师值医嘱时调用（门诊医技类）、住院计价保存处调用
        /// <summary>
        /// Runs the in-process check with trigger scene "5" and returns the center's parse result
        /// directly, so any non-zero value means failure. The final outparam is logged in every
        /// case.
        /// </summary>
        public int InProcessAnalysis(out string outparam)
        {
            outparam = "";

            try
            {
                //1、检查并获取HIS患者基本信息
                if (hIS.PreAnalysis(out outparam) != 0)
                {
                    return -1;
                }

                PreAndInProcessAnalysis InP = new PreAndInProcessAnalysis(outparam);
                if (InP.setPatientByHisBaseInfo(out outparam) != 0)
                {
                    return -1;
                }

                //2、组织3101服务入参
                JObject joInpar = InP.Get3101Inpar("5", Global.pat);//校验的时候使用

                //3、调用3101服务
                JObject rtnAnalysis = invoker.invokeCenterService(TradeEnum.InProcessAnalysis, joInpar);
                return JsonHelper.parseCenterRtnValue(rtnAnalysis, out outparam);
            }
            catch (Exception e)
            {
                outparam = e.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("InProcessAnalysis", "", outparam);
            }
        }


        #endregion

        #region 1103事前事中服务反馈服务
        /// <summary>
        /// 1103事前事中服务反馈服务
        /// </summary>
        /// <param name="funNo">="3101"或"3102"</param>
        /// <param name="jrId">返回的txID</param>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int PreAnalysisFeedBack(string funNo, string jrId, out string outparam)
        {
            // Sends the operator's decision on a warning back to the center. Trade "3101" gives
            // warn type "1", "3102" gives "2", and any other value sends an empty type. On a
            // center failure outparam holds an exception JSON string.
            outparam = "";
            try
            {
                outparam = "";
                string warn_type = "";
                if (funNo == "3101")
                    warn_type = "1";
                else if(funNo== "3102")
                    warn_type = "2";
                JObject warns = new JObject();
                warns.Add("warn_rslt_id", jrId);
                // The disposal way and reason are set by the analysis screen when the operator continues.
                warns.Add("dspo_way", Global.Set.dspoWay);
                warns.Add("dspo_way_rea", Global.Set.dspoWayRea);
                JArray joArayWarns = new JArray();
                joArayWarns.Add(warns);
                JObject joData = new JObject();
                joData.Add("warn_type", warn_type);
                joData.Add("warns", joArayWarns);
                JObject joInput = new JObject();
                joInput.Add("data", joData);


                //调用接口
                JObject rtn = invoker.invokeCenterService(TradeEnum.FeedbackAnalysis, joInput);
                string err;
                if (JsonHelper.parseCenterRtnValue(rtn, out err) != 0)
                {
                    outparam = JsonHelper.setExceptionJson(-1, "【3103】事前事中服务反馈服务调用失败：", err).ToString();
                    return -1;
                }

                return 0;
            }
            catch (Exception e)
            {
                outparam = e.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("PreAnalysisFeedBack", "", outparam);
            }
        }
        #endregion
        #region 获取医保业务接口入参
        /// <summary>
        /// 获取医保业务接口入参
        /// 1、补充医保登记自身所需参数+his入参
        /// </summary>
        /// <param name="businessType"></param>
        /// <param name="joInparam"></param>
        /// <param name="pat"></param>
        public void GetAgentFunHisInfo(string businessType, JObject joInparam, out Patients pat)
        {
            // Maps the agent functions to a new Patients value. PreAndInProcessAnalysis also
            // writes the insurance type straight to Global.pat. HistoryPrescriptionQuery fills
            // only the certificate number and name. With no try block, a bad admID throws to the
            // caller.
            pat = new Patients();
            switch (businessType)
            {
                case "PreAndInProcessAnalysis":
                    pat.adm_Dr = int.Parse(JsonHelper.getDestValue(joInparam, "insuAdmObj.admID"));
                    pat.psn_no = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_no");
                    pat.mdtrtID = JsonHelper.getDestValue(joInparam, "insuAdmObj.mdtrt_id");
                    pat.insuplc_admdvs = JsonHelper.getDestValue(joInparam, "insuAdmObj.insuplc_admdvs");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    pat.billID = JsonHelper.getDestValue(joInparam, "params[0].billID");
                    Global.pat.insuType = JsonHelper.getDestValue(joInparam, "insuAdmObj.insutype");
                    break;
                case "HistoryPrescriptionQuery":
                    pat.certNO = JsonHelper.getDestValue(joInparam, "insuAdmObj.certno");
                    pat.name = JsonHelper.getDestValue(joInparam, "insuAdmObj.psn_name");
                    break;
            }
        }
        #endregion
    }
}
