/*
 * Handlers for an electronic prescription form. Two of them fetch a prescription's detail from the
 * central service with trade RxDetlQuery: btn_InsuQuery_Click starts from the selected pre-check
 * grid row, and btnQueryRxInfo_Click starts from a prescription number typed by the user and
 * looked up in the upload record table. btnQueryDrugStoreInfo_Click reads the drug codes and
 * counts shown by btnQueryRxInfo_Click in dgvRxDetail and asks the central service which
 * pharmacies hold them, so it must run after that query. insertPresCirUploadRecord writes an
 * upload record through the insurance service, sets the form's hiRxno field and reads its presNo
 * field.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;
using static DordaVik.Common.tools;
using static Sunny.UI.UILocalize;
using static System.Net.Mime.MediaTypeNames;
using static System.Windows.Forms.LinkLabel;

namespace DordaVik.Forms
{
    public partial class PrescriptionCirculation : Form
    {
        /// <summary>
        /// Fetches the full detail of the selected pre-check prescription and splits the response
        /// into four tables: header, drug lines, visit info and diagnoses. Each table is bound to
        /// its own grid.
        /// </summary>
        private void btn_InsuQuery_Click(object sender, EventArgs e)
        {
            // The four result grids are cleared before any check. A missing selection or a failed
            // query therefore leaves them empty instead of showing the previous prescription.
            dgv_Main_tb.DataSource = null;
            dgv_DetlList_tb.DataSource = null;
            dgv_Otpinfo_tb.DataSource = null;
            dgv_DiseList_tb.DataSource = null;
            // A pre-check row must be selected. Its index in the bound DataTable is that of the
            // record behind CurrentRow, so a sorted grid still queries the row it shows.
            if (dgv_PresPreChekInfo.DataSource == null || dgv_PresPreChekInfo.CurrentRow == null) { MessageBox.Show("请先查询电子处方预核验信息！"); return; }
            int chooseInde = ((DataTable)dgv_PresPreChekInfo.DataSource).Rows.IndexOf(((DataRowView)dgv_PresPreChekInfo.CurrentRow.DataBoundItem).Row);
            DataTable dt_MedInsuPresCiruUploadPreCheck = (DataTable)dgv_PresPreChekInfo.DataSource;
            // The chosen row's InsuPlcNo is stored in shared patient state before the central
            // call. It stays there for any later code that reads Global.pat.
            Global.pat.insuplc_admdvs = dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["InsuPlcNo"].ToString();

            //组织入参报文
            JObject JoChildInput = new JObject();
            // The institution code comes from global settings, not from the row. The certificate
            // type is fixed at "01" and ecToken is empty on every query.
            JoChildInput.Add("fixmedinsCode", Global.inf.hospitalNO);//定点医药机构编号
            JoChildInput.Add("hiRxno", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["HiRxno"].ToString());//医保处方编号
            JoChildInput.Add("mdtrtId", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["MdtrtId"].ToString());//就诊ID--必填
            JoChildInput.Add("ecToken", "");//当前线上电子处方查询参数
            JoChildInput.Add("psnName", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["PatnName"].ToString());//人员姓名
            JoChildInput.Add("psnCertType", "01");//人员证件类型
            JoChildInput.Add("certno", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["Certno"].ToString());//人员证件号码

            //详细处方查询有JoChildInput，JoRtn
            JObject visitJo = new JObject();
            // The camelCase payload goes through tools.ToSnakeCase and is wrapped under
            // rx_detl_query. The response output goes through tools.ToCamelCase at the next step,
            // which is why every later lookup uses camelCase keys such as rxOtpinfo and
            // rxDetlList.
            visitJo.Add("rx_detl_query", tools.ToSnakeCase(JoChildInput));
            JObject JoRtn = invoker.invokeCenterService(TradeEnum.RxDetlQuery, visitJo);
            string rtnValue;
            // A non-zero result from parseCenterRtnValue means the query failed. Its text is
            // appended to the message, and the grids stay cleared.
            if (JsonHelper.parseCenterRtnValue(JoRtn, out rtnValue) != 0)
            {
                MessageBox.Show("【7105】电子处方信息查询失败" + rtnValue);
                return;
            }
            JObject outputJo = tools.ToCamelCase(JObject.FromObject(JoRtn["output"]));
            JArray otpinfoList = new JArray();
            // rxOtpinfo is a single object. getDestValue returns it as text, and it is re-parsed
            // into a one-element array because the DataTable conversion at the end needs an array
            // of objects. The visit grid gets exactly one row.
            otpinfoList.Add(JObject.Parse(JsonHelper.getDestValue(outputJo, @"rxOtpinfo")));

            JObject otpinfoJo = new JObject();
            otpinfoJo.Add("rxOtpinfoList", otpinfoList);
            // Thirteen header fields are copied one by one from the response. getDestValue returns
            // strings, so every column of the header table is text.
            JObject rxDataJo = new JObject();
            rxDataJo.Add("fixmedinsCode", JsonHelper.getDestValue(outputJo, @"fixmedinsCode"));
            rxDataJo.Add("fixmedinsName", JsonHelper.getDestValue(outputJo, @"fixmedinsName"));
            rxDataJo.Add("hiRxno", JsonHelper.getDestValue(outputJo, @"hiRxno"));
            rxDataJo.Add("longRxFlag", JsonHelper.getDestValue(outputJo, @"longRxFlag"));
            rxDataJo.Add("prscTime", JsonHelper.getDestValue(outputJo, @"prscTime"));
            rxDataJo.Add("rxStasCodg", JsonHelper.getDestValue(outputJo, @"rxStasCodg"));
            rxDataJo.Add("rxStasName", JsonHelper.getDestValue(outputJo, @"rxStasName"));
            rxDataJo.Add("rxTypeCode", JsonHelper.getDestValue(outputJo, @"rxTypeCode"));
            rxDataJo.Add("rxTypeName", JsonHelper.getDestValue(outputJo, @"rxTypeName"));
            rxDataJo.Add("rxUsedStasCodg", JsonHelper.getDestValue(outputJo, @"rxUsedStasCodg"));
            rxDataJo.Add("rxUsedStasName", JsonHelper.getDestValue(outputJo, @"rxUsedStasName"));
            rxDataJo.Add("valiDays", JsonHelper.getDestValue(outputJo, @"valiDays"));
            rxDataJo.Add("valiEndTime", JsonHelper.getDestValue(outputJo, @"valiEndTime"));

            JArray rxDataList = new JArray();
            rxDataList.Add(rxDataJo);
            // The single header object is wrapped in an array and added to the response as
            // rxDataList so it converts like the other lists. JObject.Add throws if the response
            // already has a property of that name.
            outputJo.Add("rxDataList", rxDataList);

            // Newtonsoft turns each array element into a row and each property name into a column.
            // rxDetlList and rxDiseList are used as returned and must be present in the output, or
            // the indexer yields null and ToObject fails.
            DataTable dt_rxDataList = (DataTable)outputJo["rxDataList"].ToObject(typeof(DataTable));
            DataTable dt_rxDetlList = (DataTable)outputJo["rxDetlList"].ToObject(typeof(DataTable));
            DataTable dt_rxOtpinfoList = (DataTable)otpinfoJo["rxOtpinfoList"].ToObject(typeof(DataTable));
            DataTable dt_rxDiseList = (DataTable)outputJo["rxDiseList"].ToObject(typeof(DataTable));
            dgv_Main_tb.DataSource = dt_rxDataList;
            dgv_DetlList_tb.DataSource = dt_rxDetlList;
            dgv_Otpinfo_tb.DataSource = dt_rxOtpinfoList;
            dgv_DiseList_tb.DataSource = dt_rxDiseList;
        }


        /// <summary>
        /// 插入电子处方上传记录表
        /// </summary>
        /// <param name="JoInput"></param>
        /// <param name="JoRtn"></param>
        /// <param name="OutMsg"></param>
        /// <returns></returns>
        public int insertPresCirUploadRecord(JObject JoInput, JObject JoRtn, out string OutMsg)
        {
            // Builds one record from global hospital, interface, patient and user state, the
            // request JoInput (camelCase keys) and the response JoRtn (snake_case keys under
            // output). It wraps the record with setIrisInpar under code 09010098 and sends it
            // through invokeInsuService. It returns 0 and puts the full response text in OutMsg.
            // On a non-zero service result or any thrown exception it returns -1 with the error
            // text.
            string rtnMsg = "";
            try
            {
                JObject JoInpar = new JObject();
                JoInpar.Add("Hospital_Dr", Global.inf.hospitalDr);
                JoInpar.Add("Interface_Dr", Global.inf.interfaceDr);
                JoInpar.Add("MdtrtID", Global.pat.mdtrtID);
                JoInpar.Add("Adm_Dr", Global.pat.adm_Dr);
                JoInpar.Add("HiRxno", JsonHelper.getDestValue(JoRtn, "output.hi_rxno"));
                // The form's hiRxno field is set here, before the call, so it keeps the new number
                // even when the insert fails.
                hiRxno = JsonHelper.getDestValue(JoRtn, "output.hi_rxno");//医保处方编号
                JoInpar.Add("PatnName", JsonHelper.getDestValue(JoInput, "patnName"));
                JoInpar.Add("RxTraceCode", JsonHelper.getDestValue(JoInput, "rxTraceCode"));
                JoInpar.Add("PsnCertType", JsonHelper.getDestValue(JoInput, "psnCertType"));
                JoInpar.Add("Certno", JsonHelper.getDestValue(JoInput, "certno"));
                JoInpar.Add("FixmedinsName", JsonHelper.getDestValue(JoInput, "fixmedinsName"));
                JoInpar.Add("FixmedinsCode", JsonHelper.getDestValue(JoInput, "fixmedinsCode"));
                JoInpar.Add("DrCode", JsonHelper.getDestValue(JoInput, "drCode"));
                JoInpar.Add("PrscDrName", JsonHelper.getDestValue(JoInput, "prscDrName"));
                JoInpar.Add("PharDeptName", JsonHelper.getDestValue(JoInput, "pharDeptName"));
                JoInpar.Add("PharDeptCode", JsonHelper.getDestValue(JoInput, "pharDeptCode"));
                JoInpar.Add("PharCode", JsonHelper.getDestValue(JoInput, "pharCode"));
                JoInpar.Add("PharName", JsonHelper.getDestValue(JoInput, "pharName"));
                JoInpar.Add("PharChkTime", JsonHelper.getDestValue(JoInput, "pharChkTime"));
                JoInpar.Add("RxFile", JsonHelper.getDestValue(JoInput, "rxFile"));
                JoInpar.Add("SignDigest", JsonHelper.getDestValue(JoInput, "signDigest"));
                JoInpar.Add("Extras", JsonHelper.getDestValue(JoInput, "extras"));
                JoInpar.Add("RxStasCodg", JsonHelper.getDestValue(JoRtn, "output.rx_stas_codg"));
                JoInpar.Add("RxStasName", JsonHelper.getDestValue(JoRtn, "output.rx_stas_name"));
                // Upload is always "Y", which matches the A.Upload='Y' filter used by
                // btnQueryRxInfo_Click.
                JoInpar.Add("Upload", "Y");
                // OccurTime is the local clock as text in 24-hour form, not a DateTime value.
                JoInpar.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                JoInpar.Add("UpdateUserID", Global.user.ID);
                // HospRxno comes from the form's presNo field, not from JoInput.
                JoInpar.Add("HospRxno", presNo);
                JObject JoInput1 = JsonHelper.setIrisInpar("09010098", JoInpar);
                JObject ret = invoker.invokeInsuService(JoInput1.ToString(), "插入电子处方上传信息");
                // Any non-zero result from parseIrisRtnValue is passed back as -1, with the
                // service's message as OutMsg.
                int iRet = JsonHelper.parseIrisRtnValue(ret, out rtnMsg);
                if (iRet != 0)
                {
                    OutMsg = rtnMsg;
                    return -1;
                }
                OutMsg = ret.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions from building the record or from the service call end here. The
                // caller always gets -1 and never an exception.
                OutMsg = "插入电子处方上传信息：" + ex.Message;
                return -1;
            }
        }

        private void btnClose_5_Click(object sender, EventArgs e)
        {
            // Closes the whole form, not just the current tab.
            Close();
        }

        /// <summary>
        /// Finds the upload record for the typed prescription number through service 09010081 and
        /// requires exactly one match. It then makes the same RxDetlQuery call as
        /// btn_InsuQuery_Click but binds only the drug-line list, to dgvRxDetail.
        /// </summary>
        private void btnQueryRxInfo_Click(object sender, EventArgs e)
        {
            DataTable dt_rxDetlList = null;
            // The LEFT JOIN keeps upload records that have no pre-check row; in that case
            // InsuPlcNo is DBNull, whose ToString is an empty string. If several pre-check rows
            // share the number, the join duplicates the record and the more-than-one check below
            // stops the query.
            string sql = " SELECT A.*,B.HiRxno,b.InsuPlcNo FROM BS_MedInsuPresCiruUploadRecord A LEFT JOIN BS_MedInsuPresCiruUploadPreCheck B ON A.HiRxno = B.HiRxno  ";
            sql = sql + "WHERE A.Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            sql = sql + " and A.Interface_Dr= " + Global.inf.interfaceDr.ToString();
            // The typed text is quoted with each single quote doubled, so ab'c becomes 'ab''c'.
            // The two numeric ids are concatenated without quotes.
            sql = sql + " and A.HiRxno= '" + (tbHiRxno.Text ?? "").Replace("'", "''") + "'";
            sql += " and A.Upload='Y'";
            JObject conInput = new JObject();
            conInput.Add("sqlStr", sql);
            JArray arry = new JArray();
            arry.Add(conInput);
            JObject dbObj = new JObject();
            dbObj.Add("params", arry);
            dbObj.Add("code", "09010081");
            // The request has the shape {"params":[{"sqlStr":...}],"code":"09010081"}. The result
            // rows are read from result.data of the reply.
            JObject retJo = invoker.invokeInsuService(dbObj.ToString(), "查询电子处方上传信息");
            DataTable dt_MedInsuPresCiruUploadPreCheck = (DataTable)retJo["result"]["data"].ToObject(typeof(DataTable));
            // Zero rows and more than one row both stop with a message. Only a single match goes
            // on, which is why the row index is fixed at 0.
            if (!(dt_MedInsuPresCiruUploadPreCheck.Rows.Count > 0))
            {
                MessageBox.Show("未查询到医保处方号" + tbHiRxno.Text + "相关信息！请检查！");
                return;
            }
            else if (dt_MedInsuPresCiruUploadPreCheck.Rows.Count > 1)
            {
                MessageBox.Show("查询到医保处方号" + tbHiRxno.Text + "存在多条信息！请检查！");
                return;
            }
            int chooseInde = 0;
            Global.pat.insuplc_admdvs = dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["InsuPlcNo"].ToString();

            //组织入参报文
            JObject JoChildInput = new JObject();
            JoChildInput.Add("fixmedinsCode", Global.inf.hospitalNO);//定点医药机构编号
            JoChildInput.Add("hiRxno", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["HiRxno"].ToString());//医保处方编号
            JoChildInput.Add("mdtrtId", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["MdtrtId"].ToString());//就诊ID--必填
            JoChildInput.Add("ecToken", "");//当前线上电子处方查询参数
            JoChildInput.Add("psnName", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["PatnName"].ToString());//人员姓名
            JoChildInput.Add("psnCertType", "01");//人员证件类型
            JoChildInput.Add("certno", dt_MedInsuPresCiruUploadPreCheck.Rows[chooseInde]["Certno"].ToString());//人员证件号码

            //详细处方查询有JoChildInput，JoRtn
            JObject visitJo = new JObject();
            visitJo.Add("rx_detl_query", tools.ToSnakeCase(JoChildInput));
            JObject JoRtn = invoker.invokeCenterService(TradeEnum.RxDetlQuery, visitJo);
            string rtnValue;
            // Unlike btn_InsuQuery_Click, dgvRxDetail is not cleared beforehand. After a failed
            // query it still holds the previous result, and btnQueryDrugStoreInfo_Click would use
            // that result.
            if (JsonHelper.parseCenterRtnValue(JoRtn, out rtnValue) != 0)
            {
                MessageBox.Show("电子处方信息查询失败" + rtnValue);
                return;
            }
            JObject outputJo = tools.ToCamelCase(JObject.FromObject(JoRtn["output"]));
            // Only the drug lines are used. Their medListCodg and drugTotlcnt columns feed the
            // pharmacy query.
            dt_rxDetlList = (DataTable)outputJo["rxDetlList"].ToObject(typeof(DataTable));
            dgvRxDetail.DataSource = dt_rxDetlList;
        }

        /// <summary>
        /// Sends the code and count of every drug line in dgvRxDetail to trade RxDrugStoreQuery.
        /// The returned pharmacies go into dgvStore, and all their inventory change entries go
        /// together into dgvInventory.
        /// </summary>
        private void btnQueryDrugStoreInfo_Click(object sender, EventArgs e)
        {
            if (dgvRxDetail.DataSource == null) { MessageBox.Show("请先查询处方信息！"); return; }

            JArray JaMedListCodgDataArr = new JArray();
            // Each grid row becomes one {medListCodg, cnt} object, with both values as text. Two
            // drug lines give a two-element list.
            foreach (DataGridViewRow dgvr in dgvRxDetail.Rows)
            {
                JObject JoMedListCodgData = new JObject();
                JoMedListCodgData.Add("medListCodg", dgvr.Cells["medListCodg"].Value.ToString());
                JoMedListCodgData.Add("cnt", dgvr.Cells["drugTotlcnt"].Value.ToString());
                JaMedListCodgDataArr.Add(JoMedListCodgData);
            }

            JObject visitJo = new JObject();
            visitJo.Add("medinsProdInvChgDDTOList", JaMedListCodgDataArr);
            // orderType and isProvince are sent as the fixed string "0". Only poolareaNo varies,
            // taken from global settings.
            visitJo.Add("orderType", "0");
            visitJo.Add("isProvince", "0");
            visitJo.Add("poolareaNo", Global.inf.areaCode);//就诊所属统筹区编号
            JObject retJo = invoker.invokeCenterService(TradeEnum.RxDrugStoreQuery, visitJo);
            // Success is only an infcode whose text is "0". Anything else shows err_msg and leaves
            // both result grids unchanged.
            if (((JValue)retJo["infcode"]).ToString() != "0")
            {
                MessageBox.Show(((JValue)retJo["err_msg"]).ToString());
                return;
            }
            else
            {
                // The pharmacy list sits under data.data. It is read as text and re-parsed into an
                // array.
                JArray JaMedStoreArr = JArray.Parse(JsonHelper.getDestValue(retJo, "data.data"));

                JArray JaFixMedinsInfoArr = new JArray();//定点药店信息
                JArray JaMedinsChgInventoryArr = new JArray();//药品购销存变更信息

                // Both tables start as null. If data.data is an empty array, the loop never runs
                // and both grids are bound to null, which clears them.
                System.Data.DataTable dt_fixmedinsInfo = null;
                System.Data.DataTable dt_medinsChgInventory = null;

                // One pharmacy row is added per store object in "data.data", and one inventory row
                // per entry of that store's inventory change list.
                foreach (JObject medStore in JaMedStoreArr)
                {

                    // The locals are declared inside the loop, so every store starts from empty
                    // strings. The inventory locals are overwritten for each entry.
                    string pageNum = "";
                    string pagesize = "";
                    string isPage = "";
                    string menuId = "";
                    string fixmedinsCode = "";
                    string fixmedinsName = "";
                    string lng = "";
                    string lat = "";
                    string addr = "";
                    string tel = "";
                    string drugSumAmt = "";
                    string medListCodgList = "";
                    string manuDate = "";
                    string expyEnd = "";


                    string medinsProdInvChgNo = "";
                    string medListCodg = "";
                    string invChgType = "";
                    string medinsListCodg = "";
                    string medinsListName = "";
                    string fixmedinsBchno = "";
                    string pric = "";
                    string cnt = "";
                    string rxFlag = "";
                    string listSpItemFlag = "";
                    string trdnFlag = "";
                    string invChgTime = "";
                    string invChgOpterName = "";
                    string memo = "";
                    string valiFlag = "";
                    string rid = "";
                    string updtTime = "";
                    string crterId = "";
                    string crterName = "";
                    string crteTime = "";
                    string crteOptinsNo = "";
                    string opterId = "";
                    string opterName = "";
                    string optTime = "";
                    string optinsNo = "";
                    string poolareaNo = "";

                    // Each value is cast to JValue. A missing property gives null and fails at
                    // ToString, and an object or array value fails the cast.
                    pageNum = ((JValue)medStore["pageNum"]).ToString();
                    pagesize = ((JValue)medStore["pageSize"]).ToString();
                    isPage = ((JValue)medStore["isPage"]).ToString();
                    menuId = ((JValue)medStore["menuId"]).ToString();
                    fixmedinsCode = ((JValue)medStore["fixmedinsCode"]).ToString();
                    fixmedinsName = ((JValue)medStore["fixmedinsName"]).ToString();
                    lng = ((JValue)medStore["lng"]).ToString();
                    lat = ((JValue)medStore["lat"]).ToString();
                    addr = ((JValue)medStore["addr"]).ToString();
                    tel = ((JValue)medStore["tel"]).ToString();
                    drugSumAmt = ((JValue)medStore["drugSumAmt"]).ToString();
                    // medListCodgList is the only store field not cast to JValue. It can be an
                    // array or object, and its JSON text is stored as a plain string column.
                    medListCodgList = medStore["medListCodgList"].ToString();
                    manuDate = ((JValue)medStore["manuDate"]).ToString();
                    expyEnd = ((JValue)medStore["expyEnd"]).ToString();

                    // Every value is added as a string, so numeric fields such as lng, lat and
                    // drugSumAmt become text columns in the store grid.
                    JObject JoFixMedinsInfo = new JObject();
                    JoFixMedinsInfo.Add("pageNum", pageNum);
                    JoFixMedinsInfo.Add("pageSize", pagesize);
                    JoFixMedinsInfo.Add("isPage", isPage);
                    JoFixMedinsInfo.Add("menuId", menuId);
                    JoFixMedinsInfo.Add("fixmedinsCode", fixmedinsCode);
                    JoFixMedinsInfo.Add("fixmedinsName", fixmedinsName);
                    JoFixMedinsInfo.Add("lng", lng);
                    JoFixMedinsInfo.Add("lat", lat);
                    JoFixMedinsInfo.Add("addr", addr);
                    JoFixMedinsInfo.Add("tel", tel);
                    JoFixMedinsInfo.Add("drugSumAmt", drugSumAmt);
                    JoFixMedinsInfo.Add("medListCodgList", medListCodgList);
                    JoFixMedinsInfo.Add("manuDate", manuDate);
                    JoFixMedinsInfo.Add("expyEnd", expyEnd);
                    JaFixMedinsInfoArr.Add(JoFixMedinsInfo);

                    // The list is re-parsed from its JSON text, so JaMedInvChgArr is a copy detached from
                    // medStore. The loop variable must be a JObject: a non-object element throws
                    // an invalid cast.
                    JArray JaMedInvChgArr = JArray.Parse(medStore["medinsProdInvChgDDTOList"].ToString());
                    foreach (JObject medInvStore in JaMedInvChgArr)
                    {

                        medinsProdInvChgNo = ((JValue)medInvStore["medinsProdInvChgNo"]).ToString();
                        medListCodg = ((JValue)medInvStore["medListCodg"]).ToString();
                        invChgType = ((JValue)medInvStore["invChgType"]).ToString();
                        medinsListCodg = ((JValue)medInvStore["medinsListCodg"]).ToString();
                        medinsListName = ((JValue)medInvStore["medinsListName"]).ToString();
                        fixmedinsBchno = ((JValue)medInvStore["fixmedinsBchno"]).ToString();
                        pric = ((JValue)medInvStore["pric"]).ToString();
                        cnt = ((JValue)medInvStore["cnt"]).ToString();
                        rxFlag = ((JValue)medInvStore["rxFlag"]).ToString();
                        listSpItemFlag = ((JValue)medInvStore["listSpItemFlag"]).ToString();
                        trdnFlag = ((JValue)medInvStore["trdnFlag"]).ToString();
                        invChgTime = ((JValue)medInvStore["invChgTime"]).ToString();
                        invChgOpterName = ((JValue)medInvStore["invChgOpterName"]).ToString();
                        memo = ((JValue)medInvStore["memo"]).ToString();
                        valiFlag = ((JValue)medInvStore["valiFlag"]).ToString();
                        rid = ((JValue)medInvStore["rid"]).ToString();
                        updtTime = ((JValue)medInvStore["updtTime"]).ToString();
                        crterId = ((JValue)medInvStore["crterId"]).ToString();
                        crterName = ((JValue)medInvStore["crterName"]).ToString();
                        crteTime = ((JValue)medInvStore["crteTime"]).ToString();
                        crteOptinsNo = ((JValue)medInvStore["crteOptinsNo"]).ToString();
                        opterId = ((JValue)medInvStore["opterId"]).ToString();
                        opterName = ((JValue)medInvStore["opterName"]).ToString();
                        optTime = ((JValue)medInvStore["optTime"]).ToString();
                        optinsNo = ((JValue)medInvStore["optinsNo"]).ToString();
                        poolareaNo = ((JValue)medInvStore["poolareaNo"]).ToString();

                        JObject JarMedChgRAW = new JObject();
                        JarMedChgRAW.Add("medinsProdInvChgNo", medinsProdInvChgNo);
                        JarMedChgRAW.Add("medListCodg", medListCodg);
                        JarMedChgRAW.Add("invChgType", invChgType);
                        JarMedChgRAW.Add("medinsListCodg", medinsListCodg);
                        JarMedChgRAW.Add("medinsListName", medinsListName);
                        JarMedChgRAW.Add("fixmedinsBchno", fixmedinsBchno);
                        JarMedChgRAW.Add("pric", pric);
                        JarMedChgRAW.Add("cnt", cnt);
                        JarMedChgRAW.Add("rxFlag", rxFlag);
                        JarMedChgRAW.Add("listSpItemFlag", listSpItemFlag);
                        JarMedChgRAW.Add("trdnFlag", trdnFlag);
                        JarMedChgRAW.Add("invChgTime", invChgTime);
                        JarMedChgRAW.Add("invChgOpterName", invChgOpterName);
                        JarMedChgRAW.Add("memo", memo);
                        JarMedChgRAW.Add("valiFlag", valiFlag);
                        JarMedChgRAW.Add("rid", rid);
                        JarMedChgRAW.Add("updtTime", updtTime);
                        JarMedChgRAW.Add("crterId", crterId);
                        JarMedChgRAW.Add("crterName", crterName);
                        JarMedChgRAW.Add("crteTime", crteTime);
                        JarMedChgRAW.Add("crteOptinsNo", crteOptinsNo);
                        JarMedChgRAW.Add("opterId", opterId);
                        JarMedChgRAW.Add("opterName", opterName);
                        JarMedChgRAW.Add("optTime", optTime);
                        JarMedChgRAW.Add("optinsNo", optinsNo);
                        JarMedChgRAW.Add("poolareaNo", poolareaNo);
                        JaMedinsChgInventoryArr.Add(JarMedChgRAW);
                    }
                    // The conversion is redone after each store from the growing arrays, and only
                    // the result after the last store is kept. With three stores it runs three
                    // times, and the final tables hold three store rows plus every inventory
                    // entry.
                    dt_fixmedinsInfo = (DataTable)JaFixMedinsInfoArr.ToObject(typeof(DataTable));
                    dt_medinsChgInventory = (DataTable)JaMedinsChgInventoryArr.ToObject(typeof(DataTable));

                }
                // Both grids are bound only after all stores are processed. Any cast failure
                // inside the loop therefore leaves both grids untouched.
                dgvStore.DataSource = dt_fixmedinsInfo;
                dgvInventory.DataSource = dt_medinsChgInventory;

            }
        }
    }
}
