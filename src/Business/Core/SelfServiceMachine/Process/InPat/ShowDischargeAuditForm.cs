/*
 * Runs a discharge audit for the current inpatient in a modal dialog and reports the chosen audit
 * status. Process builds tabs for patient insurance info, admission and discharge registration,
 * and fee detail, and it must fetch its data first: patient info, lookup tables, HIS diagnoses,
 * then saved audit info. The registration forms copy those tables and diagnoses and preselect
 * saved values. Save, confirm, fetch-fee and upload-fee buttons call back into this class, which
 * reloads audit info from the platform service and updates the shared fields. After the dialog
 * closes, outParam holds the final status and memo as JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Business.Core.Forms;
using DordaVik.Business.Core.Forms.DischargeAudit;
using DordaVik.Forms;
using DordaVik.Variables;
using System;
using System.Collections.Generic;
using System.Data; 
using System.Windows.Forms;
using static DordaVik.Business.Core.Forms.DischargeAudit.GridViewSetter;
using DordaVik.Helper;

namespace DordaVik.Business.Core.SelfServiceMachine.Process.InPat
{
    /// <summary>
    /// Process drives one modal dialog, and the fields below stay in use by the event handlers
    /// attached to that dialog until it closes.
    /// </summary>
    class ShowDischargeAuditForm : AbstractProcess
    {
        /// <summary>
        /// Host dialog every tab form is added to; its auditStatus and memo are read once
        /// ShowDialog returns.
        /// </summary>
        private AuditForm auditFrm = new AuditForm();
        private PatientInsuInfo frmPatientInfo;
        private Forms.DischargeAudit.AdmissionRegistration admRegForm;
        private Forms.DischargeAudit.DischargeRegistration disRegForm;
        private OutpatRegistration outpatRegForm;

        private GridViewSetter grdSetter = new GridViewSetter();

        /// <summary>
        /// Replaced in InitFeeDetailForm by an instance bound to auditFrm, which is the one shown
        /// and wired to the fee handlers.
        /// </summary>
        private FeeDetail feeDetailForm = new FeeDetail();

        /// <summary>
        /// Lookup tables filled by GetDBLKComBoxDatasource, each with Code and Name columns;
        /// InitRegistrationForm hands every registration form its own copy.
        /// </summary>
        private DataTable dtDisease;
        private DataTable dtDiseaseType;
        private DataTable dtInsuranceType;
        private DataTable dtMedicalType;
        private DataTable dtOperation;
        private DataTable dtSettelmentWay;

        /// <summary>
        /// Latest parsed response of GetDischargeAuditInfo; every reload (startup, save, confirm)
        /// overwrites all of these together.
        /// </summary>
        private JObject joAuditInfo;
        private JArray jaFinalDiagnoses;
        private JArray jaAdmRegAuditDetail;
        private JArray jaDisRegAuditDetail;
        private JArray jaOutpatRegAuditDetail;
        /// <summary>
        /// Stays null until a fee fetch succeeds; the fee handlers test for null to decide whether
        /// to fetch or refuse to upload.
        /// </summary>
        private JArray jaFeeDetail;
        private JObject joHisDiagnoseInfo;

        /// <summary>
        /// Number of saved detail rows per registration type; a zero count makes MatchCombox show
        /// the form's hint.
        /// </summary>
        private int admRegAuditDetailCount = 0;
        private int disRegAuditDetailCount = 0;
        private int outpatRegAuditDetailCount = 0;

        /// <summary>
        /// Sent as AuditMethod by both save calls and never reassigned in this class.
        /// </summary>
        private int auditMethod = 1;

        public override CallResult Process(JObject input)
        {
            // Records the bill being audited before any service call so failures can be traced to
            // it.
            Global.writeLog("billid:" + Global.pat.billID);

            //移除门诊登记Tab
            auditFrm.tcAudit.TabPages.Remove(auditFrm.tpOutpatRegistration);

            // Each init step returns non-zero with errMsg set; the first failure ends the process
            // before the dialog is shown.
            if (InitPatienInfoForm(out errMsg) != 0)
            {
                return Exception(errMsg);
            }

            // Must run before the registration forms are built, because InitRegistrationForm
            // copies these tables into them.
            GetDBLKComBoxDatasource();

            // Fills jaFinalDiagnoses, which each registration form receives as its diagnosis
            // table.
            if (GetDiagnoses(out errMsg) != 0)
            {
                return Exception(errMsg);
            }

            // Needed before the forms so MatchCombox can preselect saved values and set the
            // dialog's status and memo.
            if (GetDischargeAuditInfo(out errMsg) != 0)
            {
                return Exception(errMsg);
            }

            // Admission uses regType 2 and discharge regType 3, as DynamicInit maps them.
            if (InitAdmissionRegistrationForm(out errMsg) != 0)
            {
                return Exception(errMsg);
            }

            if (InitDischargeRegistrationForm(out errMsg) != 0)
            {
                return Exception(errMsg);
            }

            // Its return value is ignored; if the fee fetch fails, jaFeeDetail stays null and the
            // Get Fee button fetches again.
            InitFeeDetailForm();

            // ConfirmClicked validates and saves the main audit record; only its success closes
            // the dialog.
            auditFrm.ConfirmClicked += delegate(object sender, EventArgs e) { ConfirmClicked(sender, e); };

            // Blocks until the dialog closes, so everything after this line sees the final status.
            auditFrm.ShowDialog();

            // Example: status 1 with memo "ok" gives {"auditStatus":1,"memo":"ok"}; this replaces
            // whatever the save calls left in outParam.
            var auditResult = new { auditStatus = auditFrm.auditStatus, memo = auditFrm.memo };
            outParam = JObject.FromObject(auditResult).ToString();

            // Every branch returns Success, so callers read the outcome from outParam: 1 approved,
            // 0 not yet audited, and any other value (such as -1) rejected.
            if (auditFrm.auditStatus == 1)
            {
                return Success("审核通过");
            }
            else if (auditFrm.auditStatus == 0)
            {
                return Success("暂未审核");
            }
            else
            {
                return Success("审核被拒");
            }
        }

        private void GetDBLKComBoxDatasource()
        {
            // An empty result means the interface has no shared mapping, so its own id is used;
            // otherwise the text is parsed, for example "12" gives 12, and non-numeric text throws
            // FormatException.
            string interfaceDrTy = mIS.GetCommonInterface_Dr(Global.inf.interfaceDr.ToString(), "");
            if (interfaceDrTy == "")
                Global.inf.interfaceDr_TY = Global.inf.interfaceDr;
            else
                Global.inf.interfaceDr_TY = int.Parse(interfaceDrTy);

            // Appended to all five queries so every lookup list is limited to the resolved
            // interface.
            string TyCertCondition = " and A.Interface_Dr = '" + Global.inf.interfaceDr_TY.ToString() + "'";
            // Descripts is aliased to Name so every table has the Code and Name columns that the
            // combo matching reads.
            string strQuery = "SELECT B.Code,B.Descripts AS Name " +
                    "FROM HB_Dictionary A " +
                    "JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr  WHERE " +
                    "A.InsuCode = 'insutype'" + TyCertCondition;
            dtInsuranceType = grdSetter.GetDBLKComboxTable(strQuery);

            // The two directory queries differ only in HisType: rows with 7 feed the disease box
            // and rows with 8 the operation box, both restricted to UseFlag '1'.
            strQuery = "select A.Code, A.Name " +
                "FROM HB_MedInsuDirectory A where A.UseFlag='1' And A.HisType=7" + TyCertCondition;
            dtDisease = grdSetter.GetDBLKComboxTable(strQuery);

            strQuery = "select A.Code, A.Name " +
                "FROM HB_MedInsuDirectory A where A.UseFlag='1' And A.HisType=8" + TyCertCondition;
            dtOperation = grdSetter.GetDBLKComboxTable(strQuery);

            strQuery = "SELECT B.Code,B.Descripts AS Name " +
                    "FROM HB_Dictionary A " +
                    "JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr  WHERE " +
                    "A.InsuCode = 'psn_setlway'" + TyCertCondition;
            dtSettelmentWay = grdSetter.GetDBLKComboxTable(strQuery);

            strQuery = "SELECT B.Code,B.Descripts AS Name " +
                    "FROM HB_Dictionary A " +
                    "JOIN HB_DictionaryDataDetail B ON A.ID = B.HBDictionary_Dr  WHERE " +
                    "A.InsuCode = 'med_type'" + TyCertCondition;
            dtMedicalType = grdSetter.GetDBLKComboxTable(strQuery);
        }

        private int GetDischargeAuditInfo(out string err)
        {
            // On success the err out-string carries the JSON response rather than an error
            // message.
            if (mIS.queryDischargeAuditInfo(out err) != 0)
                return -1;

            JObject jsonResult = JObject.Parse(err);
            joAuditInfo = JObject.Parse(JsonHelper.getDestValue(jsonResult, "result.AuditInfo"));
            jaAdmRegAuditDetail = JArray.Parse(JsonHelper.getDestValue(jsonResult, "result.AdmReg"));
            jaDisRegAuditDetail = JArray.Parse(JsonHelper.getDestValue(jsonResult, "result.DisReg"));
            jaOutpatRegAuditDetail = JArray.Parse(JsonHelper.getDestValue(jsonResult, "result.OutpatReg"));
            // The counts go through int.Parse, so a missing or non-numeric count in the response
            // throws instead of returning -1.
            admRegAuditDetailCount = int.Parse(JsonHelper.getDestValue(jsonResult, "result.AdmRegCount"));
            disRegAuditDetailCount = int.Parse(JsonHelper.getDestValue(jsonResult, "result.DisRegCount"));
            outpatRegAuditDetailCount = int.Parse(JsonHelper.getDestValue(jsonResult, "result.OutpatRegCount"));

            return 0;
        }

        private int GetDiagnoses(out string err)
        {
            err = "";

            //获取his出院诊断
            if (hIS.getPatDiagnoses(Global.pat, out err) != 0)
                return -1;

            JObject jsonResult = JObject.Parse(err);

            JArray jaDiagnoses = JArray.Parse(JsonHelper.getDestValue(jsonResult, "diseinfo"));
            JArray jaDest = new JArray();
            JArray jaADD = new JArray();
            JArray jaOPD = new JArray();

            // Adds a readable diag_type_name for types 1 to 4 (Western main/other, TCM main
            // disease/syndrome); any other type gets no name.
            for (int i = 0; i < jaDiagnoses.Count; i++)
            {
                string diagType = JsonHelper.getDestValue((JObject)jaDiagnoses[i], "diag_type");
                switch (diagType)
                {
                    case "1": jaDiagnoses[i]["diag_type_name"] = new JObject();
                              jaDiagnoses[i]["diag_type_name"] = "西医主要诊断";
                        break;
                    case "2": jaDiagnoses[i]["diag_type_name"] = new JObject();
                              jaDiagnoses[i]["diag_type_name"] = "西医其他诊断";
                        break;
                    case "3": jaDiagnoses[i]["diag_type_name"] = new JObject();
                              jaDiagnoses[i]["diag_type_name"] = "中医主病诊断";
                        break;
                    case "4": jaDiagnoses[i]["diag_type_name"] = new JObject();
                              jaDiagnoses[i]["diag_type_name"] = "中医主证诊断";
                        break;
                }

                // A row without diaTypeCode makes ToString throw NullReferenceException; rows that
                // are neither ADD nor OPD are dropped.
                if (jaDiagnoses[i]["diaTypeCode"].ToString() == "ADD")
                {
                    jaADD.Add(jaDiagnoses[i]);
                }

                if (jaDiagnoses[i]["diaTypeCode"].ToString() == "OPD")
                {
                    jaOPD.Add(jaDiagnoses[i]);
                }
            }

            // ADD rows win whenever any exist; for example 2 ADD and 3 OPD rows give only the 2
            // ADD rows, and OPD is used only when ADD is empty.
            if (jaADD.Count > 0)
            {
                jaDest = (JArray)jaADD.DeepClone();
            }
            else
            {
                jaDest = (JArray)jaOPD.DeepClone();
            }

            // Renumbers the chosen rows 1..n in list order, replacing any diag_srt_no from the
            // HIS.
            for (int i = 0; i < jaDest.Count; i++)
            {
                jaDest[i]["diag_srt_no"] = i + 1;
            }

            jaFinalDiagnoses = (JArray)jaDest.DeepClone();
            joHisDiagnoseInfo = (JObject)jsonResult.DeepClone();

            return 0;
        }

        /// <summary>
        /// Reads the form's current selections through dynamic binding, so a form lacking any named
        /// property throws at runtime; rows carry the admission id and regType.
        /// </summary>
        private JArray GetAuditDetail(dynamic frm, int regType)
        {
            var detailList = new List<dynamic>();
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "insutype", detailName = "险种类型", value = frm.insuType, description = "", regType = regType});
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "med_type", detailName = "医疗类别", value = frm.med_type, description = "", regType = regType});
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "dise_codg", detailName = "病种编码", value = frm.diseCodg, description = "", regType = regType});
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "dise_name", detailName = "病种名称", value = frm.diseName, description = "", regType = regType});
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "oprn_oprt_code", detailName = "手术操作代码", value = frm.oprn_oprt_code, description = "", regType = regType});
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "oprn_oprt_name", detailName = "手术操作名称", value = frm.oprn_oprt_name, description = "", regType = regType });
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "dise_type_code", detailName = "病种类型", value = frm.dise_type_code, description = "", regType = regType });
            // exp_content stores the disease type name, while the row above stores its code.
            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "exp_content", detailName = "字段扩展", value = frm.dise_type_name, description = "", regType = regType });

            detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "psn_setlway", detailName = "个人结算方式", value = frm.psn_setlway, description = "", regType = regType });

            // Discharge (regType 3) adds the two flags, giving 11 rows against 9 for other types;
            // a null account flag is sent as an empty string.
            if (regType == 3)
            {
                detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "acct_used_flag", detailName = "个人账户使用标志", value = frm.personAccountUsedFlag ?? "", description = "", regType = regType });
                detailList.Add(new { admID = Global.pat.adm_Dr, detailCode = "mid_setl_flag", detailName = "中途结算标志", value = frm.halfwaySettlementFlag, description = "", regType = regType });
            }

            return JArray.FromObject(detailList);
        }

        private int GetFeeDetail(out string err)
        {
            // HIS fees are first converted to insurance codes by the platform; jaFeeDetail is
            // replaced only when both calls succeed.
            if (hIS.getHisFee(Global.pat, out err) != 0)
                return -1;

            JObject jsonResult = JObject.Parse(err);

            if (mIS.convertHisFeeWithInsuCode(jsonResult, out err) != 0)
                return -1;

            jaFeeDetail = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(err), "data"));

            return 0;
        }

        private int InitPatienInfoForm(out string err)
        {
            // Reads the stored full insurance record for this admission; a total of "0" is
            // reported as an error rather than parsed.
            string querySQL = string.Format(" SELECT * FROM BS_MIPatFullInsuInfo WHERE AdmID = {0}", Global.pat.adm_Dr);
            JObject mQuery = mIS.DynamicQuery(querySQL, "查询全量信息表");
            if (JsonHelper.parseIrisRtnValue(mQuery, out err) != 0)
                return -1;

            if (JsonHelper.getDestValue(mQuery, "result.total") == "0")
            {
                err = "全量信息表为空";
                return -1;
            }

            // Only the first row's FullInfo is used, and only its output object is sent on for
            // code conversion.
            JObject obj = JObject.Parse(JsonHelper.getDestValue(mQuery, "result.data[0].FullInfo"));

            JObject outputJo = JObject.Parse(JsonHelper.getDestValue(obj, "output"));
            JArray paramsJa = new JArray();
            JObject tempJo = new JObject();
            tempJo.Add("hospitalDr", Global.inf.hospitalDr);
            tempJo.Add("interfaceDr", Global.inf.interfaceDr);
            tempJo.Add("output", outputJo);

            paramsJa.Add(tempJo);

            JObject centerParam = new JObject();
            centerParam.Add("code", "09010054");
            centerParam.Add("params", paramsJa);

            InvokeHelper invoke = new InvokeHelper();
            // The converted result is handed to PatientInsuInfo as returned; the bottom panel is
            // hidden so the tab is view-only.
            JObject mResult = invoke.invokeInsuService(centerParam.ToString(), "患者信息编码转换");

            frmPatientInfo = new PatientInsuInfo(mResult, auditFrm);
            frmPatientInfo.pnlBottom.Visible = false;
            auditFrm.AddForm(auditFrm.tpPatientInfo, frmPatientInfo);

            return 0;
        }

        private int InitAdmissionRegistrationForm(out string err)
        {
            admRegForm = new Forms.DischargeAudit.AdmissionRegistration(auditFrm);

            return InitRegistrationForm(2, out err);
        }

        private int InitDischargeRegistrationForm(out string err)
        {
            disRegForm = new Forms.DischargeAudit.DischargeRegistration(auditFrm);

            return InitRegistrationForm(3, out err);
        }

        private int InitFeeDetailForm()
        {
            // Errors only update errMsg; the form is still created, with jaFeeDetail possibly
            // null.
            GetFeeDetail(out errMsg);

            feeDetailForm = new FeeDetail(auditFrm);

            // Both buttons call back here so fetching and uploading use this class's cached
            // jaFeeDetail.
            feeDetailForm.GetFeeClicked += delegate(object sender, EventArgs e) { GetFeeClicked();};
            feeDetailForm.UploadFeeClicked += delegate(object sender, EventArgs e) { UploadFeeClicked(); };
            auditFrm.AddForm(auditFrm.tpFeeDetail, feeDetailForm);

            return 0;
        }

        /// <summary>
        /// Maps regType to its form, saved detail array and count, and for 2 and 3 also wires Save
        /// and adds the tab; any value other than 1 or 3 is handled as admission.
        /// </summary>
        private void DynamicInit(int regType, out int count, out dynamic frm, out dynamic ja)
        {
            switch (regType)
            {
                case 1:
                    frm = outpatRegForm;
                    ja = jaOutpatRegAuditDetail;
                    count = outpatRegAuditDetailCount;
                    break;
                case 3:
                    frm = disRegForm;
                    ja = jaDisRegAuditDetail;
                    // The handler captures copies taken now, but HandleSaveClicked replaces count
                    // and array from the reloaded fields before matching.
                    int disRegAuditDetailCountTmp = disRegAuditDetailCount;
                    count = disRegAuditDetailCountTmp;
                    dynamic jaDisTmp = jaDisRegAuditDetail;
                    // Subscribed once per InitRegistrationForm call, so calling it twice for a
                    // type would run the save twice per click.
                    disRegForm.SaveClicked += delegate(object sender, EventArgs e) 
                        {
                            HandleSaveClicked(disRegAuditDetailCountTmp, jaDisTmp, disRegForm, regType);
                        };
                    auditFrm.AddForm(auditFrm.tpDischargeRegistration, disRegForm);
                    break;
                case 2:
                default:
                    frm = admRegForm;
                    ja = jaAdmRegAuditDetail;

                    int admRegAuditDetailCountTmp = admRegAuditDetailCount;
                    count = admRegAuditDetailCountTmp;
                    dynamic jaTmp = jaAdmRegAuditDetail;
                    admRegForm.SaveClicked += delegate(object sender, EventArgs e) 
                        { 
                            HandleSaveClicked(admRegAuditDetailCountTmp, jaTmp, admRegForm, regType);
                        };
                    admRegForm.UpdateClicked += delegate(object sender, EventArgs e) { UpdateCenterIpRegInfo();};
                    auditFrm.AddForm(auditFrm.tpAdmissionRegistration, admRegForm);
                    break;
            }
        }
        private int InitRegistrationForm(int regType, out string err)
        {
            err = "";

            dynamic frm;
            dynamic ja;
            int count = 0;
            DynamicInit(regType, out count, out frm, out ja);
            // Copy gives each form its own table; a table never loaded passes null through the
            // null-conditional.
            frm.DtDisease = dtDisease?.Copy();
            frm.DtDiseaseType = dtDiseaseType?.Copy();
            frm.DtInsuranceType = dtInsuranceType?.Copy();
            frm.DtMedicalType = dtMedicalType?.Copy();
            frm.DtOperation = dtOperation?.Copy();
            frm.DtSettlementWay = dtSettelmentWay?.Copy();
            // Runs after all tables are set, since it binds them to the combo boxes.
            frm.InitComboxDatasource();

            // Converts the diagnosis array to a DataTable whose columns come from the JSON
            // property names.
            frm.DtDiagnose = (DataTable)jaFinalDiagnoses.ToObject(typeof(DataTable));

            if (MatchCombox(frm, count, ja, out err) == -1)
                return -1;

            return 0;
        }

        private int MatchCombox(dynamic frm, int count, dynamic ja, out string err)
        {
            //初始化业务字典的值
            string insuTypeValue = "";
            string medTypeValue = "";
            string diseCodgValue = "";
            string oprnValue = "";
            string exp_contentValue = "";
            string psnSetlWayValue = "";
            // -1 marks a flag with no saved row, and it is written to the form as is.
            string personAccountUsedFlagValue = "-1";
            string halfwaySettlementFlagValue = "-1";

            err = "";
            // An empty saved-detail set shows the form's hint that nothing has been saved yet.
            frm.IsHintVisible = count == 0;
            // When a code repeats, the later row wins; codes not tested here, such as dise_name,
            // are ignored.
            foreach (JObject jo in ja)
            {
                if (jo["DetailCode"].ToString() == "insutype")
                {
                    insuTypeValue = jo["Value"].ToString();
                    continue;
                }

                if (jo["DetailCode"].ToString() == "med_type")
                {
                    medTypeValue = jo["Value"].ToString();
                    continue;
                }

                if (jo["DetailCode"].ToString() == "dise_codg")
                {
                    diseCodgValue = jo["Value"].ToString();
                    continue;
                }

                if (jo["DetailCode"].ToString() == "oprn_oprt_code")
                {
                    oprnValue = jo["Value"].ToString();
                    continue;
                }

                if (jo["DetailCode"].ToString() == "dise_type_code")
                {
                    exp_contentValue = jo["Value"].ToString();
                    continue;
                }

                if (jo["DetailCode"].ToString() == "mid_setl_flag")
                {
                    halfwaySettlementFlagValue = jo["Value"].ToString();
                    continue;
                }
                if (jo["DetailCode"].ToString() == "acct_used_flag")
                {
                    personAccountUsedFlagValue = jo["Value"].ToString();
                    continue;
                }

                if (jo["DetailCode"].ToString() == "psn_setlway")
                {
                    psnSetlWayValue = jo["Value"].ToString();
                    continue;
                }
            }

            // Each call names a control in panel1 and the form property to set; disease and
            // operation also fill their name property.
            MatchCombox(frm, "dblkcbxInsuranceType", "insuType", insuTypeValue);
            MatchCombox(frm, "dblkcbxMedicalType", "med_type", medTypeValue);
            MatchCombox(frm, "dblkcbxSettelmentWay", "psn_setlway", psnSetlWayValue);
            MatchCombox(frm, "dblkcbxDisease", "diseCodg", diseCodgValue, "diseName");
            MatchCombox(frm, "dblkcbxOperation", "oprn_oprt_code", oprnValue, "oprn_oprt_name");

            frm.personAccountUsedFlag = personAccountUsedFlagValue;
            frm.halfwaySettlementFlag = halfwaySettlementFlagValue;

            // Also refreshes the dialog's status and memo from the audit info, so every save or
            // reload resets them; a missing AuditStatus makes int.Parse throw.
            auditFrm.auditStatus = int.Parse(JsonHelper.getDestValue(joAuditInfo, "AuditStatus"));
            auditFrm.memo = JsonHelper.getDestValue(joAuditInfo, "Memo");

            return 0;
        }

        /// <summary>
        /// Selects the combo box row whose Code equals Value and writes Value to the form's
        /// property, and the row's Name to namePropertyName when given. If the control is missing,
        /// it returns silently. If no row matches, both the control text and the property stay
        /// unchanged.
        /// </summary>
        private void MatchCombox(dynamic frm, string comboxName, string propertyName, string Value, string namePropertyName = null)
        {
            // Only the control is checked; the form must have a panel1 container or the lookup
            // fails at runtime.
            if (!frm.Controls["panel1"].Controls.ContainsKey(comboxName))
            {
                return;
            }
            System.Data.DataTable dt = (System.Data.DataTable)frm.Controls["panel1"].Controls[comboxName].DataSource;

            // The loop does not stop at a match, so if several rows share the Code the last one
            // decides.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["Code"].ToString() == Value)
                {
                    frm.Controls["panel1"].Controls[comboxName].Text = dt.Rows[i]["Name"].ToString();

                    var pInfo = frm.GetType().GetProperty(propertyName);
                    if (pInfo != null && pInfo.CanWrite)
                    {
                        // ChangeType converts the code text to the property's type, so a code of
                        // "310" can fill an int property, while non-numeric text would throw.
                        pInfo.SetValue(frm, Convert.ChangeType(Value, pInfo.PropertyType), null);
                        if (namePropertyName != null)
                            frm.GetType().GetProperty(namePropertyName).SetValue(frm, dt.Rows[i]["Name"].ToString(), null);
                    }
                    else
                    {
                        // Raised only when a row matched, so a misnamed property goes unnoticed
                        // while no value matches.
                        throw new ArgumentException($"无法设置属性 '{propertyName}' 或该属性不可写。");
                    }
                }
            }
        }

        private void UpdateCenterIpRegInfo()
        {
        }

        private void HandleSaveClicked(int count, dynamic ja, dynamic frm, int regType)
        {
            string errText;
            // On any failure the message is shown and the form keeps the user's current
            // selections.
            if (SaveAuditInfo(frm, regType, out errText) != 0)
            {
                MessageBox.Show(errText);
                return;
            }

            // Reloads so the form reflects what the server now holds, including the new detail
            // count.
            if (GetDischargeAuditInfo(out errText) != 0)
            {
                MessageBox.Show(errText);
                return;
            }
            count = regType == 3 ? disRegAuditDetailCount : admRegAuditDetailCount;
            ja = regType == 3 ? jaDisRegAuditDetail : jaAdmRegAuditDetail;

            // Rematching after the reload also hides the hint, because the count is now above
            // zero.
            MatchCombox(frm, count, ja, out errText);

            MessageBox.Show("保存成功");
        }

        private int SaveAuditInfo(dynamic frm, int regType, out string err)
        {
            // Saves the header together with this registration's detail rows in one call.
            err = "";
            JObject saveParam = new JObject();
            saveParam.Add("HospitalDr", Global.inf.hospitalDr);
            saveParam.Add("InterfaceDr", Global.inf.interfaceDr);
            saveParam.Add("AdmID", Global.pat.adm_Dr);
            saveParam.Add("BillID", Global.pat.billID);
            saveParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            saveParam.Add("AuditStatus", auditFrm.auditStatus);
            // Takes the memo from the text box, unlike ConfirmClicked, which uses auditFrm.memo.
            saveParam.Add("Memo", auditFrm.rtbMemo.Text);
            saveParam.Add("ValidFlag", 1);
            saveParam.Add("AuditMethod", auditMethod);
            saveParam.Add("AuditorNO", Global.user.ID);
            saveParam.Add("Auditor", Global.user.name);
            saveParam.Add("RegType", regType);

            JArray ja = GetAuditDetail(frm, regType);
            saveParam.Add("AuditDetail", ja);

            return mIS.saveDischargeAudit(saveParam, out err);
        }
        private void ConfirmClicked(object sender, EventArgs e)
        {
            // A rejection (-1) needs a memo; status 0 skips both checks.
            if (auditFrm.auditStatus == -1 && string.IsNullOrEmpty(auditFrm.memo))
            {
                MessageBox.Show("审核被拒时审核意见不能为空！");
                return;
            }

            if (auditFrm.auditStatus == 1 ) //如果是审核通过，需判断出院登记翻译表是否有记录，没有不允许提交审核
            {
                // Reloads rather than trusting cached data, so the check sees discharge details
                // saved in this session.
                if (GetDischargeAuditInfo(out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                    return;
                }
                if (jaDisRegAuditDetail.Count == 0)
                {
                    MessageBox.Show("检测到出院登记信息未正确保存，请点击保存或联系关联员！");
                    return;
                }
            }

            // Same header as SaveAuditInfo but without RegType or detail rows; it updates only the
            // main audit table.
            JObject saveParam = new JObject();
            saveParam.Add("HospitalDr", Global.inf.hospitalDr);
            saveParam.Add("InterfaceDr", Global.inf.interfaceDr);
            saveParam.Add("AdmID", Global.pat.adm_Dr);
            saveParam.Add("BillID", Global.pat.billID);
            saveParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            saveParam.Add("AuditStatus", auditFrm.auditStatus);
            saveParam.Add("AuditMethod", auditMethod);
            saveParam.Add("AuditorNO", Global.user.ID);
            saveParam.Add("Auditor", Global.user.name);
            saveParam.Add("Memo", auditFrm.memo);
            saveParam.Add("ValidFlag", 1);

            // Failure keeps the dialog open so the user can retry.
            if (mIS.saveDischargeAuditMaintable(saveParam, out outParam) != 0)
            {
                MessageBox.Show("出院审核表更新失败！");
                return;
            }

            // Setting DialogResult closes the modal dialog and returns control to Process.
            auditFrm.DialogResult = DialogResult.OK;
        }

        private void GetFeeClicked()
        {
            
            // Fees are fetched again only when the earlier fetch left nothing; fetched or cached,
            // the fees are given to the form.
            if(jaFeeDetail == null)
            {
                // A failed fetch leaves the form's fee list as it was.
                if (GetFeeDetail(out errMsg) != 0)
                {
                    MessageBox.Show(errMsg);
                }
                else
                {
                    feeDetailForm.jaFeeDetail = jaFeeDetail;
                }
            }
            else
            {
                feeDetailForm.jaFeeDetail = jaFeeDetail;
            }
        }

        private void UploadFeeClicked()
        {
            // Upload needs a fetched fee list; it does not fetch one itself.
            if (jaFeeDetail == null)
            {
                MessageBox.Show("费用明细为空，请重新获取费用明细或联系管理员！");
                return;
            }

            // The rows take the medical type of the platform registration, as in InPat/UploadFee.
            if (mIS.queryRegisterInfo(1, out errMsg) != 0)
            {
                MessageBox.Show(errMsg);
                return;
            }
            // Overwrites the patient's medType for the rest of the session, not only for this
            // upload.
            Global.pat.medType = JsonHelper.getDestValue(JObject.Parse(errMsg), "data.MedicalType");

            // Sends the whole cached fee array, as converted by GetFeeDetail.
            if(hBus.uploadFeeToCenter(TradeEnum.InpatientFeeUpload, 10, jaFeeDetail, out errMsg) != 0)
            {
                MessageBox.Show(errMsg);
                return;
            }

            MessageBox.Show("上传成功");
        }
    }
}
