/*
 * These handlers drive a clearing and reconciliation form for insurance settlements. Query
 * handlers build SQL text from the filter controls, wrap it in a JSON request with a service code,
 * and bind the returned table to a grid. Batch handlers walk a grid row by row, making each row
 * current before calling the single-row routine. The out-of-area flow runs as a sequence:
 * btnQuery_Click loads the month's HIS records, pages the center's clearing details, and merges
 * them into dgvSettlRecord by settlement ID. The confirm, upload and rollback handlers then act on
 * those merged tables and on Global.curEvt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using DordaVik.Helper;
using DordaVik.Variables;
using DordaVik.Entity.Base.Clearing;
using DordaVik.Business.Clearing;
using DordaVik.Business;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        /// <summary>
        /// Lists settlements for the window dpST_O to dpED_O under the current hospital and
        /// interface, and binds them to dgvOthCheck. The date text goes in unchanged and both
        /// bounds are strict, so rows at exactly either boundary time are left out.
        /// </summary>
        private void uiButton3_Click(object sender, EventArgs e)
        {
            string sqlstr_0 = "SELECT * ";
            sqlstr_0 += " FROM  BS_MedInsuSettlement WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            sqlstr_0 += " and OccurTime>'" + dpST_O.Text + "'";
            sqlstr_0 += " and OccurTime<'" + dpED_O.Text + "'";
            sqlstr_0 += " and Interface_dr =" + Global.inf.interfaceDr.ToString();
            // Keeps area codes that start with '44' but not with '4403'. These two lines are the
            // only place where this area rule is set.
            sqlstr_0 += " and (left(InsuranceAreaCode,2)='44')";
            sqlstr_0 += " and (left(InsuranceAreaCode,4)<>'4403')";
            if (cbxClrType_O.Text != "")
            {
                sqlstr_0 += " and ClearingType ='" + cbxClrType_O.SelectedValue + "'";
            }
            // An empty validity box defaults to ValidFlag = 1. Otherwise index 0 applies no
            // validity filter, index 1 gives ValidFlag = 1, and any other index gives ValidFlag =
            // -1.
            if (String.IsNullOrEmpty(cbxValid_O.Text))
            {
                sqlstr_0 += " and ValidFlag =1";
            }
            else
            {
                if (cbxValid_O.SelectedIndex != 0)
                {
                    if (cbxValid_O.SelectedIndex == 1)
                        sqlstr_0 += " and ValidFlag =1";
                    else
                        sqlstr_0 += " and ValidFlag =-1";
                }
            }
            // The request is {"params":[{"sqlStr":...}],"code":...}, which is the same shape
            // Btn_Query_Click sends with its own code.
            JObject sqlObj_0 = new JObject();
            sqlObj_0.Add("sqlStr", sqlstr_0);
            JArray ja = new JArray();
            ja.Add(sqlObj_0);
            JObject inputJo = new JObject();
            inputJo.Add("params", ja);
            inputJo.Add("code", "09010059");
            InvokeHelper invoker = new InvokeHelper();
            JObject result = invoker.invokeInsuService(inputJo.ToString(), "查询结算信息");
            // Expects the response to carry the rows under result.data. The array is deserialized
            // straight into a DataTable whose columns come from the JSON keys.
            DataTable dt_0 = (DataTable)JsonConvert.DeserializeObject(result["result"]["data"].ToString(), typeof(DataTable));
            dgvOthCheck.DataSource = dt_0;
        }
        /// <summary>
        /// 单个对账
        /// </summary>
        private void tsmOthPlcCheck_Click(object sender, EventArgs e)
        {
            string msg = "";
            if(OthPlcCheck_Single(out msg) != 0)
            {
                MessageBox.Show("异地对账失败：" + msg);
            }
            else
            {
                MessageBox.Show("异地对账成功");
            }
        }

        /// <summary>
        /// Moves both ends of the window forward one day, so the width of the window stays the
        /// same.
        /// </summary>
        private void uiSymbolButton2_Click(object sender, EventArgs e)
        {
            dpST_O.Value = dpST_O.Value.AddDays(1);
            dpED_O.Value = dpED_O.Value.AddDays(1);
        }
        /// <summary>
        /// 查询某个字符串在一个字符串中所有的位置
        /// </summary>
        /// <param name="inputStr">需要查询的字符串</param>
        /// <param name="findStr">需要搜索的字符串</param>
        /// <returns></returns>
        private System.Collections.ArrayList getIndexArray(string inputStr, string findStr)
        {
            System.Collections.ArrayList ss = new System.Collections.ArrayList();
            int startIndex = 0;
            // Collects every non-overlapping start index of findStr in inputStr. For example,
            // inputStr "aXbX" and findStr "X" give [1, 3]. The search returns at the first miss,
            // or when startIndex reaches the end of the text.
            while (startIndex < inputStr.Length)
            {
                int index = inputStr.IndexOf(findStr, startIndex);
                if (index >= 0)
                {
                    ss.Add(index);
                    // Searching resumes after the whole match, so overlapping hits are not
                    // counted. With "aaa" and "aa", only index 0 is returned.
                    startIndex = index + findStr.Length;
                }
                else
                {
                    break;
                }
            }
            return ss;
        }

        /// <summary>
        /// 异地对账
        /// </summary>
        private void uiButton2_Click(object sender, EventArgs e)
        {
            // Runs OthPlcCheck_Single on every row of dgvOthCheck, logs each failure to
            // rtbOthCheckResultRecord, and reports success only when no row failed.
            DataTable dt = (DataTable)dgvOthCheck.DataSource;

            string msg;
            int iFail = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // OthPlcCheck_Single takes no row argument, so each row is made the grid's current
                // cell before the call.
                dgvOthCheck.CurrentCell = dgvOthCheck.Rows[i].Cells[0];
                if (OthPlcCheck_Single(out msg) != 0)
                {
                    string checkErrMsg = "【当前人员】：";
                    string whichone = checkErrMsg + dt.Rows[i]["PatientName"].ToString()+
                        "，结算编号：" + dt.Rows[i]["SettlementID"].ToString()+
                        "，清算类别：" + dt.Rows[i]["ClearingType"].ToString() +
                        "，就诊类别(1门诊2住院)：" + dt.Rows[i]["admType"].ToString();
                    rtbOthCheckResultRecord.AppendText(whichone + ";对账失败：" + msg + "\r\n");
                    iFail += 1;
                    continue;
                }
            }

            if (iFail == 0)
            {
                rtbOthCheckResultRecord.AppendText("当前所有人员对账成功！\r\n");
            }
            else
            {
                string keyWord = "【当前人员】";
                // The search covers the whole log text. Marker prefixes written by earlier runs
                // are therefore restyled as well.
                System.Collections.ArrayList indexArray = getIndexArray(rtbOthCheckResultRecord.Text, keyWord);
                for (int i = 0; i < indexArray.Count; i++)
                {
                    int indexStart = (int)indexArray[i];
                    // Selects only the marker prefix of each failure line and sets that
                    // selection's color and font. The rest of the line keeps its normal style.
                    rtbOthCheckResultRecord.Select(indexStart, keyWord.Length);
                    rtbOthCheckResultRecord.SelectionColor = Color.Red;
                    Font ordinaryFonts = rtbOthCheckResultRecord.SelectionFont;
                    Font highFont = new Font(ordinaryFonts, ordinaryFonts.Style | FontStyle.Bold);
                    rtbOthCheckResultRecord.SelectionFont = highFont;
                }
            }
        }

        /// <summary>
        /// 单条手动对账
        /// </summary>
        private void tsmHandCheck_Click(object sender, EventArgs e)
        {
            // Sends the text of rtbCheckDetailLog as the FeeSummaryCheck input. JObject.Parse
            // throws if that text is not a JSON object.
            JObject inputJo = JObject.Parse(rtbCheckDetailLog.Text);
            InvokeHelper invoker = new InvokeHelper();
            JObject outJo = invoker.invokeCenterService(TradeEnum.FeeSummaryCheck, inputJo);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Leaving by the exit buttons is a normal end; the title bar's close button still
            // reports "已退出对账清算界面".
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// Builds the FROM/WHERE tail shared by the summary query. It starts with the FROM clause,
        /// so callers append it directly after their SELECT list.
        /// </summary>
        private string getWhereCondition()
        {
            string sqlWhere = "";
            sqlWhere += " FROM BS_MedInsuSettlement WHERE Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            // The picker text is padded with day-start and day-end times, so the range covers
            // whole days, with strict comparisons at both ends.
            sqlWhere += " and OccurTime>'" + dpST.Text + " 00:00:00'";
            sqlWhere += " and OccurTime<'" + dpED.Text + " 23:59:59'";
            sqlWhere += " and (left(InsuranceAreaCode,2)='44')";
            DataTable dt = (DataTable)cbxInterface.DataSource;
            int index = cbxInterface.SelectedIndex;
            if (cbxInterface.Text != "")
            {
                // The interface ID is read from the combo's DataSource row at SelectedIndex. This
                // assumes the combo lists the table's rows in table order.
                sqlWhere += " and Interface_Dr =" + dt.Rows[index]["ID"].ToString();
            }
            if (cbxInsuType.Text != "")
            {
                sqlWhere += " and InsuranceType ='" + cbxInsuType.SelectedValue + "'";
            }
            if (cbxClrType.Text != "")
            {
                sqlWhere += " and ClearingType ='" + cbxClrType.SelectedValue + "'";
            }
            if (tbSettlOption.Text != "")
            {
                // Any single quote in the typed text is doubled, so a name such as O'Neil stays
                // inside the SQL literal.
                sqlWhere += " and ClearingOrgan ='" + tbSettlOption.Text.Replace("'", "''") + "'";
            }
            // Index 0 leaves validity unfiltered. Index 1 keeps valid rows with BillType 1, and
            // any other index keeps ValidFlag 0 rows with BillType -1.
            if (cbxValid.SelectedIndex != 0)
            {
                if (cbxValid.SelectedIndex == 1)
                    sqlWhere += " and ValidFlag =1 and BillType=1";
                else
                    sqlWhere += " and ValidFlag =0 and BillType=-1";
            }
            // For index 1, AdmType 1 and 2 rows always pass, and AdmType 3 rows pass only when
            // ConfirmFlag = 1. Any other index keeps rows with ConfirmFlag <> 1.
            if (cbConfirmFlag.SelectedIndex != 0)
            {
                if (cbConfirmFlag.SelectedIndex == 1)
                    sqlWhere += " and ((ConfirmFlag = 1 and AdmType = 3) or (AdmType in ('1','2'))) ";
                else
                    sqlWhere += " and ConfirmFlag <> 1";
            }
            if (cbReservelFlag.SelectedIndex != 0)
            {
                if (cbReservelFlag.SelectedIndex == 1)
                    sqlWhere += " and ReversalFlag =1 ";
                else
                    sqlWhere += " and ReversalFlag <> 1 ";
            }
            return sqlWhere;
        }
        /// <summary>
        /// Builds the summary query, sends it with code 09010061, binds the totals to
        /// dgvSettlSummary, and clears dgvHisSettlRec so it shows no rows from an earlier
        /// selection.
        /// </summary>
        private void Btn_Query_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)cbxInterface.DataSource;
            int index = cbxInterface.SelectedIndex;
            // Every amount is multiplied by BillType before summing, so a BillType -1 row
            // subtracts its amount. A 100 charge plus a -1 row for 100 nets to 0, while count(*)
            // still counts both rows.
            string sqlSelect = "SELECT SUM(BillType*Sumamt) AS medfee_sumamt,count(*) AS fixmedins_setl_cnt,SUM(BillType*PersonCashPay) AS cash_payamt,  ";
            sqlSelect += " SUM(billType*(AccountPaySumamt)) AS acct_pay,SUM(BillType*FundPaySumamt) AS fund_pay_sumamt ";
            sqlSelect += ",Sum(BillType*PreSelfPayAmount) as PreSelfPayAmount,sum(BillType*MedicalAssistPay) as MedicalAssistPay,sum(BillType*CivilserviceAllowancePay) as CivilserviceAllowancePay,sum(BillType*AccountMutualAidAmount) as AccountMutualAidAmount ,sum(BillType*LargeExpensesSupplementPay) as LargeExpensesSupplementPay,sum(BillType*EnterpriseSupplementPay) as EnterpriseSupplementPay ";

            string sqlGroupBy = " Group By";
            if (cbgGroupSet.GetItemCheckState(0))
            {
                sqlSelect += ",Interface_Dr";
                sqlGroupBy += " Interface_Dr,";
            }
            if (cbgGroupSet.GetItemCheckState(1))
            {
                sqlSelect += ",InsuranceType as insutype";
                sqlGroupBy += " InsuranceType,";
            }
            if (cbgGroupSet.GetItemCheckState(2))
            {
                sqlSelect += ",ClearingType as clr_type";
                sqlGroupBy += " ClearingType,";
            }
            if (cbgGroupSet.GetItemCheckState(3))
            {
                sqlSelect += ",ClearingOrgan as setl_optins";
                sqlGroupBy += " ClearingOrgan,";
            }
            if (cbgGroupSet.GetItemCheckState(4))
            {
                sqlSelect += ",BillType";
                sqlGroupBy += " BillType,";
            }
            sqlSelect += getWhereCondition();
            // Each checked grouping adds a column to both the SELECT list and the GROUP BY. If
            // none is checked, the bare " Group By" is dropped. Otherwise the trailing comma is
            // removed, so checks 1 and 2 give " Group By InsuranceType, ClearingType".
            sqlGroupBy = sqlGroupBy == " Group By" ? "" : sqlGroupBy.Remove(sqlGroupBy.Length-1,1);
            sqlSelect += sqlGroupBy;
            JObject inputJo = new JObject();
            inputJo.Add("sqlStr", sqlSelect);
            JArray ja = new JArray();
            ja.Add(inputJo);
            JObject sqlInput = new JObject();
            sqlInput.Add("params", ja);
            sqlInput.Add("code", "09010061");
            InvokeHelper invoker = new InvokeHelper();
            JObject result = invoker.invokeInsuService(sqlInput.ToString(), "查询汇总结算信息");
            // Unlike the per-row list, this response is converted with ToObject, but it reads the
            // same result.data path.
            DataTable dt_0 = (DataTable)result["result"]["data"].ToObject(typeof(DataTable));
            dgvSettlSummary.DataSource = dt_0;
            dgvHisSettlRec.DataSource = null;
        }


        private void btnBatchCheck_Click(object sender, EventArgs e)
        {
        }

        private void cmsClearing_Opening(object sender, CancelEventArgs e)
        {

        }

        /// <summary>
        /// Any nonzero return from queryHisSettlementInfo is treated as a failure, and its output
        /// text is shown as the error.
        /// </summary>
        private void dgvSettlSummary_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            string output;
            if (queryHisSettlementInfo(out output) != 0)
            {
                MessageBox.Show(output);
            }
        }

        private void tsmCheck_Batch_Click(object sender, EventArgs e)
        {
            uiButton5_Click(sender, e);
        }

        /// <summary>
        /// Reconciles every summary row in turn. Failed rows are painted red and logged with a
        /// one-based number, so a failing third row logs "第3条". The loop always continues to the
        /// end.
        /// </summary>
        private void uiButton5_Click(object sender, EventArgs e)
        {
            string retMsg;
            bool isSuccess = true;
            for (int i = 0; i < dgvSettlSummary.RowCount; i++)
            {
                // Check_Single takes no row argument, so the row is made current before each call.
                dgvSettlSummary.CurrentCell = dgvSettlSummary.Rows[i].Cells[0];
                if (Check_Single(out retMsg) != 0)
                {
                    dgvSettlSummary.Rows[i].DefaultCellStyle.BackColor = Color.Red;
                    rtbCheckLog.AppendText("第" + (i + 1).ToString() + "条对账失败！" + retMsg + "\r\n");
                    isSuccess = false;
                    continue;
                }

            }
            if (isSuccess)
            {
                MessageBox.Show("批量对账全部成功！");
            }
            else
            {
                MessageBox.Show("部分对账失败，请查看对账结果！");
            }
        }

        /// <summary>
        /// Loads both sides of the out-of-area reconciliation for the month in dpt_Date. HIS
        /// records come first and are matched against upload records by service 09010129. Then all
        /// of the center's clearing details are paged in, and finally the two are merged into
        /// dgvSettlRecord.
        /// </summary>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            string output = "";
            string yyMM = dpt_Date.Text;
            if (QueryHospitalData(yyMM, out output) != 0)
            {
                dgvSettlRecord.DataSource = null;
                MessageBox.Show("查询HIS结算数据失败！" + output);
                return;
            }
            else
            {
                JArray JA_Optemp;
                // Only the "data" array of the HIS result is forwarded, and whatever the service
                // returns replaces the grid's source.
                JArray JAtemp = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(output), "data"));
                string outputStr = JsonHelper.setIrisInpar("09010129", JAtemp).ToString();
                JObject returnJo = invoker.invokeInsuService(outputStr, "根据传入的深圳异地清分记录匹配上传记录表");
                JArray ja = JArray.FromObject(returnJo["result"]["data"]);
                dgvSettlRecord.DataSource = ja.ToObject(typeof(DataTable)) as DataTable;

                // By this point QueryHospitalData has already written the year and month into
                // Global.curEvt, and Combin3260Data re-reads them from the same picker text.
                if (Combin3260Data(yyMM, out JA_Optemp, out output) != 0)
                {
                    MessageBox.Show("【医保中心返回】调用医保接口3260提取异地清分明细信息失败！返回错误信息：" + output);
                    return;
                }
                else
                {
                    DataTable dt = (DataTable)JA_Optemp.ToObject(typeof(DataTable));
                    dgvMedInsuSettleRecord.DataSource = dt;
                    if (dt.Rows.Count > 0)
                        tpInsuRecord.Text = "医保中心结算记录（共" + dt.Rows.Count.ToString() + "条）";
                    else
                        tpInsuRecord.Text = "医保中心结算记录（共0条）";
                    // The merge adds a seqno column to the table currently bound to
                    // dgvSettlRecord. It relies on that table being freshly bound by the lines
                    // above.
                    MatchCenterDataNew(dgvSettlRecord, JA_Optemp, out output);
                }
            }
        }
        /// <summary>
        /// Reads the year from characters 0 to 3 and the month from characters 5 and 6 of input, so
        /// the text must look like year, separator, two-digit month. It returns 0 or the result
        /// parser's code, and -1 when no rows are found.
        /// </summary>
        public int QueryHospitalData(string input, out string outMsg)
        {
            // Substring throws when input is shorter than seven characters.
            string strYear = input.Substring(0, 4);
            string strMon = input.Substring(5, 2);
            Global.curEvt.year = strYear;
            Global.curEvt.month = strMon;
            string beginTime = strYear + "-" + strMon + "-01 00:00:00";
            // The end is one second before the next month starts. For a 30-day month it is day 30
            // at 23:59:59, and the +1 month step handles the year rollover from month 12.
            string endTime = DateTime.Parse(beginTime).AddMonths(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss");
            string sqlwhere = "";
            sqlwhere += " Select A.PatientName PatientName, A.InsuranceAreaCode InsuranceAreaCode, B.PsnCertNO CertificateNO,A.MdtrtID MdtrtID,SettlementDateTime,SettlementID,Sumamt,FundPaySumamt, ";
            // These empty and constant columns reserve slots for the center's fields, so the
            // matching step can fill them on the same rows.
            sqlwhere += " '' mdtrt_setl_time,'' as mdtrt_id,'' as setl_sn,'' as fulamt_advpay_flag,'' mdtrtarea, ";
            sqlwhere += " '' medins_no,'' certno,'' medfee_sumamt,'' optins_pay_sumamt,'1' cnfm_flag";
            sqlwhere += " FROM BS_MedInsuSettlement A LEFT JOIN BS_MIPatCurrentInsuInfo B ";
            sqlwhere += " ON A.Hospital_Dr=B.Hospital_Dr AND A.Interface_Dr=b.Interface_Dr AND A.PersonnelNO=b.PersonalNO AND A.MdtrtID=b.MdtrtID ";

            sqlwhere += " WHERE ValidFlag = 1 and A.Hospital_Dr=" + Global.inf.hospitalDr.ToString();
            sqlwhere += " and OccurTime>='" + beginTime + "'";
            sqlwhere += " and OccurTime<='" + endTime + "'";
            // This month query keeps area codes that do not start with '44', which is the opposite
            // of the other queries in this form.
            sqlwhere += " and (left(InsuranceAreaCode,2)<>'44')";
            sqlwhere += " order by SettlementDateTime ";
            JObject outResult = mIS.DynamicQuery(sqlwhere, "查询HIS医保结算的异地数据");
            DataTable dt = (DataTable)outResult["result"]["data"].ToObject(typeof(DataTable));
            if (dt.Rows.Count > 0)
            {
                tpHISRecord.Text = "HIS结算记录（共" + dt.Rows.Count.ToString() + "条）";
                // The tab caption is updated before the result is parsed, so the count still shows
                // even if parsing reports an error.
                return JsonHelper.parseIrisRtnResult(outResult, out outMsg);
            }
            else
            {
                tpHISRecord.Text = "HIS结算记录（共0条）";
                outMsg = "查询结果返回为空！";
                return -1;
            }
        }
        /// <summary>
        /// Pages through the center's clearing details, starting at row 1, and appends every page
        /// into ja. It returns -1 on the first failed call, even if earlier pages were already
        /// collected.
        /// </summary>
        public int Combin3260Data(string input, out JArray ja, out string outMsg)
        {
            QueryOutOfAreaClearingDetailsInput param = new QueryOutOfAreaClearingDetailsInput();
            param.trt_year = input.Substring(0, 4);
            param.trt_month = input.Substring(5, 2);
            int startrow = 1;
            ja = null;

            while (true)
            {
                param.startrow = startrow;
                // On success outMsg holds the full response JSON, which the next lines parse.
                int result = QueryCenterData(param.ToJson(), out outMsg);
                if (result != 0)
                {
                    return -1;
                }
                else
                {
                    JObject JO = JObject.Parse(outMsg);
                    JArray JAtemp = JArray.FromObject(JO["output"]["data"]);
                    // Stores the center's totalrow on every page. btnResultCheck_Click later
                    // treats 0 as meaning nothing is left to confirm.
                    Global.curEvt.totalrow = int.Parse(JO["output"]["totalrow"].ToString());
                    if (ja == null)
                    {
                        ja = JAtemp;
                    }
                    else
                    {
                        foreach (JToken JT in JAtemp)
                        {
                            ja.Add(JT);
                        }
                    }
                    startrow = startrow + JAtemp.Count;
                    // A page with fewer than 100 records ends the loop. With 250 records, the
                    // calls start at rows 1, 101 and 201 and stop on the 50-record page. If the
                    // total is an exact multiple of 100, one further call is made and returns an
                    // empty page.
                    if (JAtemp.Count < 100)
                    {
                        outMsg = "遍历完成，已查询到返回条数小于100！";
                        return 0;
                    }
                }
            }
        }
        /// <summary>
        /// 输入：异地就诊结算流水信息 
        /// 输出：自己院内对应的异地清算记录
        /// </summary>
        /// <returns></returns>
        public int QueryCenterData(JObject input, out string outMsg)
        {
            // Wraps input under a "data" key before calling the center. Success returns 0 with the
            // whole response serialized into outMsg. Failure returns -1 with the message produced
            // by parseCenterReturnJson.
            JObject inputJo = new JObject(new JProperty("data", input));
            JObject JOres = invoker.invokeCenterService(TradeEnum.QueryOutOfAreaClearingDetail, inputJo);
            if (JsonHelper.parseCenterReturnJson(JOres, out outMsg) != 0)
            {
                return -1;
            }
            else
            {
                outMsg = JOres.ToString();
                return 0;
            }
        }
        /// <summary>
        /// Merges center records into the table bound to dgv, matching SettlementID against
        /// setl_sn. Every matching row receives the center fields. A record with no match becomes a
        /// new row marked as not found in HIS. The table is then re-sorted by seqno and rebound.
        /// </summary>
        public int MatchCenterData(DataGridView dgv, JArray ja, out string outMsg)
        {
            outMsg = "";
            DataTable dt = (DataTable)dgv.DataSource;
            // Adding seqno a second time to the same table throws, so each table can be merged
            // only once. Rows that never match keep the default 0.
            DataColumn dc = new DataColumn("seqno", typeof(int));
            dc.DefaultValue = 0;
            dt.Columns.Add(dc);
            foreach (JToken JT in ja)
            {
                bool IsFindRow = false;
                JObject JO = (JObject)JT;
                foreach (DataRow dr in dt.Rows)
                {
                    // The inner loop does not stop at the first match, so duplicate settlement IDs
                    // all receive the same center data.
                    if (dr["SettlementID"].ToString() == JO["setl_sn"].ToString())
                    {
                        dr["setl_sn"] = JO["setl_sn"].ToString();
                        dr["seqno"] = int.Parse(JO["seqno"].ToString());
                        dr["medfee_sumamt"] = JO["medfee_sumamt"].ToString();
                        dr["fulamt_advpay_flag"] = JO["fulamt_advpay_flag"].ToString();
                        dr["optins_pay_sumamt"] = JO["optins_pay_sumamt"].ToString();
                        dr["mdtrt_setl_time"] = JO["mdtrt_setl_time"].ToString();
                        dr["certno"] = JO["certno"].ToString();
                        dr["mdtrt_id"] = JO["mdtrt_id"].ToString();
                        dr["medins_no"] = JO["medins_no"].ToString();
                        dr["mdtrtarea"] = JO["mdtrtarea"].ToString();
                        IsFindRow = true;
                    }
                }
                if (!IsFindRow)
                {
                    DataRow nodeRow = dt.NewRow();
                    nodeRow["CertificateNO"] = "HIS未查询到，可扩大月份查询";
                    nodeRow["MdtrtID"] = "";
                    nodeRow["SettlementDateTime"] = "";
                    nodeRow["SettlementID"] = JO["setl_sn"].ToString();
                    nodeRow["Sumamt"] = "";
                    nodeRow["FundPaySumamt"] = "";
                    nodeRow["setl_sn"] = JO["setl_sn"].ToString();
                    nodeRow["seqno"] = int.Parse(JO["seqno"].ToString());
                    nodeRow["medfee_sumamt"] = JO["medfee_sumamt"].ToString();
                    nodeRow["fulamt_advpay_flag"] = JO["fulamt_advpay_flag"].ToString();
                    nodeRow["optins_pay_sumamt"] = JO["optins_pay_sumamt"].ToString();
                    nodeRow["mdtrt_setl_time"] = JO["mdtrt_setl_time"].ToString();
                    nodeRow["certno"] = JO["certno"].ToString();
                    nodeRow["mdtrt_id"] = JO["mdtrt_id"].ToString();
                    nodeRow["medins_no"] = JO["medins_no"].ToString();
                    nodeRow["mdtrtarea"] = JO["mdtrtarea"].ToString();
                    dt.Rows.Add(nodeRow);
                }
            }
            //按序号排序
            var sortData = dt.AsEnumerable().OrderBy(row => row.Field<int>("seqno"));
            // OrderBy is stable, so the unmatched HIS rows with seqno 0 come first and keep their
            // original order. The sorted copy also replaces the form's datatable field.
            DataTable newTable = sortData.CopyToDataTable();
            datatable = newTable;
            dgv.DataSource = newTable;
            return 0;
        }
        /// <summary>
        /// Follows the same merge as MatchCenterData, but matched values are written through the
        /// grid cells by row index. This relies on grid row i showing table row i, so the grid must
        /// not be sorted or filtered before the call.
        /// </summary>
        public int MatchCenterDataNew(DataGridView dgv, JArray ja, out string outMsg)
        {
            outMsg = "";
            DataTable dt = (DataTable)dgv.DataSource;
            DataColumn dc = new DataColumn("seqno", typeof(int));
            dc.DefaultValue = 0;
            dt.Columns.Add(dc);
            for (int ss = 0; ss < ja.Count; ss++)
            {
                bool IsFindRow = false;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Each grid row's SettlementID must be non-null for this comparison to work.
                    if (dgv.Rows[i].Cells["SettlementID"].Value.ToString() == ja[ss]["setl_sn"].ToString())
                    {
                        dgv.Rows[i].Cells["seqno"].Value = ja[ss]["seqno"].ToString();
                        dgv.Rows[i].Cells["setl_sn"].Value = ja[ss]["setl_sn"].ToString();
                        dgv.Rows[i].Cells["medfee_sumamt"].Value = ja[ss]["medfee_sumamt"].ToString();
                        dgv.Rows[i].Cells["fulamt_advpay_flag"].Value = ja[ss]["fulamt_advpay_flag"].ToString();
                        dgv.Rows[i].Cells["optins_pay_sumamt"].Value = ja[ss]["optins_pay_sumamt"].ToString();
                        dgv.Rows[i].Cells["mdtrt_setl_time"].Value = ja[ss]["mdtrt_setl_time"].ToString();
                        dgv.Rows[i].Cells["certno"].Value = ja[ss]["certno"].ToString();
                        dgv.Rows[i].Cells["mdtrt_id"].Value = ja[ss]["mdtrt_id"].ToString();
                        dgv.Rows[i].Cells["medins_no"].Value = ja[ss]["medins_no"].ToString();
                        dgv.Rows[i].Cells["mdtrtarea"].Value = ja[ss]["mdtrtarea"].ToString();
                        IsFindRow = true;
                    }
                }
                if (!IsFindRow)
                {
                    DataRow nodeRow = dt.NewRow();
                    nodeRow["CertificateNO"] = "HIS未查询到，可扩大月份查询";
                    nodeRow["MdtrtID"] = "";
                    nodeRow["SettlementDateTime"] = "";
                    nodeRow["SettlementID"] = ja[ss]["setl_sn"].ToString();
                    nodeRow["Sumamt"] = "";
                    nodeRow["FundPaySumamt"] = "";
                    nodeRow["setl_sn"] = ja[ss]["setl_sn"].ToString();
                    nodeRow["seqno"] = ja[ss]["seqno"].ToString();
                    nodeRow["medfee_sumamt"] = ja[ss]["medfee_sumamt"].ToString();
                    nodeRow["fulamt_advpay_flag"] = ja[ss]["fulamt_advpay_flag"].ToString();
                    nodeRow["optins_pay_sumamt"] = ja[ss]["optins_pay_sumamt"].ToString();
                    nodeRow["mdtrt_setl_time"] = ja[ss]["mdtrt_setl_time"].ToString();
                    nodeRow["certno"] = ja[ss]["certno"].ToString();
                    nodeRow["mdtrt_id"] = ja[ss]["mdtrt_id"].ToString();
                    nodeRow["medins_no"] = ja[ss]["medins_no"].ToString();
                    nodeRow["mdtrtarea"] = ja[ss]["mdtrtarea"].ToString();
                    dt.Rows.Add(nodeRow);
                }
            }
            //按序号排序
            var sortData = dt.AsEnumerable().OrderBy(row => row.Field<int>("seqno"));
            DataTable newTable = sortData.CopyToDataTable();
            datatable = newTable;
            dgv.DataSource = newTable;
            return 0;
        }
        /// <summary>
        /// Uploads confirmation of every center record shown in dgvMedInsuSettleRecord, but only
        /// after a query has run and while the center still reports pending rows. On success it
        /// runs the query again so the grids show the new state.
        /// </summary>
        private void btnResultCheck_Click(object sender, EventArgs e)
        {
            if ((DataTable)dgvSettlRecord.DataSource == null)
            {
                MessageBox.Show("请先查询HIS和医保结算信息！");
            }
            else if (Global.curEvt.totalrow == 0)
            {
                MessageBox.Show("当前时段异地清分数据已全部确认，如需重新确认请先撤销全部异地清分确认结果！");
            }
            else
            {
                JArray JA_Optemp;
                // msg is a field shared by these upload and rollback handlers, which all pass
                // their message through it.
                if (oopc.GetParamsALL(dgvMedInsuSettleRecord, out JA_Optemp, out msg) != 0)
                {
                    MessageBox.Show("组织待上传确认的异地清分明细入参失败！" + msg);
                    return;
                }
                if (oopc.uploadDetailToCenter(30, JA_Optemp, out msg) != 0)
                {
                    MessageBox.Show("批量上传异地清分确认数据失败！" + msg);
                    return;
                }
                else
                {
                    MessageBox.Show("全部异地清分结果确认成功！");
                    // The sender is passed on and the event args are null, which btnQuery_Click
                    // never reads.
                    btnQuery_Click(sender, null);
                }
            }

        }

        /// <summary>
        /// Uploads only the row under the grid's current position.
        /// </summary>
        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //上传记录表
            if ((DataTable)dgvSettlRecord.DataSource == null)
            {
                MessageBox.Show("请先查询HIS和医保结算信息！");
            }
            else
            {
                // CurrentRow.Index is used as a table index. This holds because MatchCenterDataNew
                // binds a fresh sorted table whose order the grid shows.
                int currentRow = dgvSettlRecord.CurrentRow.Index;
                DataTable dt = (DataTable)dgvSettlRecord.DataSource;
                DataRow dr = dt.Rows[currentRow];
                if (oopc.SingleUpload(dr, out msg) != 0)
                {
                    MessageBox.Show(msg);
                    return;
                }
                MessageBox.Show("上传成功");

            }
        }

        private void ToolStripMenuItemSingleCancel_Click(object sender, EventArgs e)
        {
            //取消上传记录表
            if ((DataTable)dgvSettlRecord.DataSource == null)
            {
                MessageBox.Show("请先查询HIS和医保结算信息！");
                return;
            }
            int currentRow = dgvSettlRecord.CurrentRow.Index;
            DataTable dt = (DataTable)dgvSettlRecord.DataSource;
            DataRow dr = dt.Rows[currentRow];
            // On success this shows no message and does not reload, unlike the roll-back-all
            // handler.
            if (oopc.RollBackSingleNew(dr, out msg) != 0)
                MessageBox.Show(msg);
        }

        /// <summary>
        /// Rolls back every confirmation listed in dgvSettlRecord. On success it reloads both sides
        /// before reporting, so the grids already show the reverted state when the message appears.
        /// </summary>
        private void ToolStripMenuItemAllCancel_Click(object sender, EventArgs e)
        {
            //取消上传记录表
            if ((DataTable)dgvSettlRecord.DataSource == null)
            {
                MessageBox.Show("请先查询HIS和医保结算信息！");
            }
            else
            {
                if (oopc.RollBackAll(dgvSettlRecord, out msg) != 0)
                {
                    MessageBox.Show(msg);
                    return;
                }
                btnQuery_Click(sender, null);
                MessageBox.Show("全部异地清分结果确认撤销成功！");
                return;
            }

        }

        private void btnCancelResultCheck_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAllCancel_Click(sender, null);
        }

        /// <summary>
        /// Repaints the color of every row on each row-paint event. A row whose msgid is empty or
        /// DBNull, which also prints as an empty string, is drawn in red.
        /// </summary>
        private void dgvSettlRecord_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            for (int i = 0; i < dgvSettlRecord.Rows.Count; i++)
            {
                if (String.IsNullOrEmpty(dgvSettlRecord.Rows[i].Cells["msgid"].Value.ToString()))
                    dgvSettlRecord.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not during finalization, and the
            // base Form then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
