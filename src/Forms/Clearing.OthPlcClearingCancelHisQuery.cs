/*
 * Carries out single-record clearing and clearing cancellation against a central medical-insurance
 * service, and queries local settlement records for this Clearing form. Each clearing method reads
 * the selected grid row from its bound DataTable and builds a JSON payload under a "data" key. It
 * signs in through CenterBusiness and calls the center service. Only when the center reply parses
 * to 0 does it post an insert or update, wrapped in a "params" array, to the insurance service.
 * Methods return 0 on success, or -1 with a message in error. queryHisSettlementInfo builds a SQL
 * string from the filter controls and binds the result rows to dgvHisSettlRec, and both menu
 * handlers call it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.FormSetter;
using DordaVik.Variables;
using System;
using System.Data;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Helper;
using Sunny.UI;

namespace DordaVik.Forms
{
    public partial class Clearing : Form
    {
        #region 单人自费异地
        /// <summary>
        /// 完成一到多次自费异地清算  
        /// 1 调用结算对分管理查询接口查询待清算的金额和人次
        /// 2 插入清算记录表  BS_MedInsuClearing
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private int OthPlcClearing_Single(out string error)
        {
            // An empty box leaves Global.inf.areaCode as it was; a non-empty one overwrites it,
            // and the value stays set after this method returns.
            if(tbInsuPlc.Text != "" ) Global.inf.areaCode = tbInsuPlc.Text;
            error = "";
            //1-----------------中心接口------------------
            DataTable dt = (DataTable)dgvClearingSum.DataSource;
            // With no selected row, the method returns -1 before any remote call is made.
            if (dgvClearingSum.CurrentRow == null) { error = "请先查询并选择一条汇总记录！"; return -1; }
            // The grid row index is used directly as a DataTable row index, so this relies on the
            // grid's row order matching the DataTable's row order.
            int ckIndex = dgvClearingSum.CurrentRow.Index;
            dynamic param = new JObject();
            param.clr_type = dt.Rows[ckIndex]["clr_type"].ToString();
            // mon_setl_cnt is filled from the psntime column and sent as text.
            param.mon_setl_cnt = dt.Rows[ckIndex]["psntime"].ToString();
            // fund_appy_sum already sums the fund and the account payments (btnQueryClrSum).
            param.optins_pay_sumamt = Convert.ToDecimal(dt.Rows[ckIndex]["fund_appy_sum"].ToString());
            param.medfee_sumamt = dt.Rows[ckIndex]["medfee_sumamt"].ToString();
            // The center gets only the date part; the local record below stores full-day bounds
            // for the same pickers.
            param.begndate = dpST_2.Value.ToString("yyyy-MM-dd");
            param.enddate = dpED_2.Value.ToString("yyyy-MM-dd");
            var data = new JObject();
            data.Add("data", param);

            CenterBusiness centerBiz = new CenterBusiness();
            JObject dt_ = new JObject();
            // Sign-in is done before every center call in this file.
            centerBiz.signIn(out dt_);
            InvokeHelper invokeHelper = new InvokeHelper();
            JObject checkRtnJson = invokeHelper.invokeCenterService(TradeEnum.FeeSummaryCheck, data);
            // A non-zero parse result fills error and aborts before anything is written locally.
            if (JsonHelper.parseCenterReturnJson(checkRtnJson, out error) != 0)
            {
                return -1;
            }

            //2----------------插入清算数据
           
            var clearingSumData = new JObject();
            clearingSumData.Add("HospitalDr",Global.inf.hospitalDr);
            clearingSumData.Add("InterfaceDr", Global.inf.interfaceDr);
            // ApplyID and ClearYearMonth come from the center reply (mon_setl_eid, data_ym). The
            // cancellation methods later read these columns back to identify the clearing.
            clearingSumData.Add("ApplyID", JsonHelper.getDestValue(checkRtnJson, "output.result.mon_setl_eid"));
            // The local clock supplies OccurTime, not the center reply.
            clearingSumData.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            clearingSumData.Add("ClrWay", dt.Rows[ckIndex]["clr_way"].ToString());
            clearingSumData.Add("ClrType", dt.Rows[ckIndex]["clr_type"].ToString());
            clearingSumData.Add("ClearYearMonth", JsonHelper.getDestValue(checkRtnJson, "output.result.data_ym"));
            clearingSumData.Add("PersonTime", dt.Rows[ckIndex]["psntime"].ToString());
            clearingSumData.Add("Sumamt", dt.Rows[ckIndex]["medfee_sumamt"].ToString());
            clearingSumData.Add("MedAcceptSumamt", dt.Rows[ckIndex]["med_sumfee"].ToString());
            clearingSumData.Add("FundPay", dt.Rows[ckIndex]["fund_appy_sum"].ToString());
            clearingSumData.Add("CashPay", dt.Rows[ckIndex]["cash_payamt"].ToString());
            clearingSumData.Add("AccountPay", dt.Rows[ckIndex]["acct_pay"].ToString());
            // The begin date is stored at midnight and the end date at 23:59:59 of its day, so the
            // stored range covers both whole days.
            clearingSumData.Add("Begndate", dpST_2.Value.ToString("yyyy-MM-dd 00:00:00"));
            clearingSumData.Add("Enddate", dpED_2.Value.ToString("yyyy-MM-dd 23:59:59"));
            // ValidFlag 1 marks the record active; the cancellation methods set it to -1.
            clearingSumData.Add("OthPlcFlag", 1);
            clearingSumData.Add("ValidFlag", 1);
            clearingSumData.Add("Operator","0");

            // The single record goes in a one-element array. Operation code "09010067" is also
            // sent by both cancellation updates below.
            JArray ja = new JArray();
            ja.Add(clearingSumData);
            var insureData = new JObject();
            insureData.Add("params", ja);
            insureData.Add("updateUserID", "0");
            insureData.Add("HospitalDr", Global.inf.hospitalDr);
            insureData.Add("InterfaceDr", Global.inf.interfaceDr);
            insureData.Add("code", "09010067");

            invokeHelper = new InvokeHelper();
            checkRtnJson = invokeHelper.invokeInsuService(insureData.ToString(), "插入清算记录");
            // Insurance-service replies are checked with parseIrisRtnValue, while center replies
            // use parseCenterReturnJson.
            if (JsonHelper.parseIrisRtnValue(checkRtnJson, out error) != 0)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// 1 前端接口 中心清算撤销
        /// 2 更新清算记录表  valid_flag=-1
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private int CancleClearing_Single(out string error)
        {
            error = "";
            //1-----------------中心接口------------------
            DataTable dt = (DataTable)dgvClearingData.DataSource;
            // The guard returns -1 before the center is contacted.
            if (dgvClearingData.CurrentRow == null) { error = "请先查询并选择一条清算记录！"; return -1; }
            int ckIndex = dgvClearingData.CurrentRow.Index;
            dynamic data = new JObject();
            // The ApplyID stored at clearing time is sent back to the center as clr_appy_evt_id.
            data.clr_appy_evt_id = dt.Rows[ckIndex]["ApplyID"].ToString();
            var centerData = new JObject();
            centerData.Add("data", data);

            CenterBusiness centerBiz = new CenterBusiness();
            JObject dt_ = new JObject();
            centerBiz.signIn(out dt_);
            InvokeHelper invokeHelper = new InvokeHelper();
            // This is the same ClearingCancel trade that CancleOthPlcClearing_Single uses.
            JObject checkRtnJson = invokeHelper.invokeCenterService(TradeEnum.ClearingCancel, centerData);
            // A failed center cancellation leaves the local record untouched.
            if (JsonHelper.parseCenterReturnJson(checkRtnJson, out error) != 0)
            {
                return -1;
            }

            //2----------------更新清算数据
             var clearing = new JObject();
            clearing.Add("HospitalDr", Global.inf.hospitalDr);
            clearing.Add("InterfaceDr", Global.inf.interfaceDr);
            // ApplyID and ClrType select the local record, and ValidFlag -1 marks it cancelled.
            clearing.Add("ApplyID", dt.Rows[ckIndex]["ApplyID"].ToString());
            clearing.Add("ClrType", dt.Rows[ckIndex]["ClrType"].ToString());
            clearing.Add("ValidFlag", -1);
            clearing.Add("updateUserID", "0");
            
            JArray ja = new JArray();
            ja.Add(clearing);
            var insureData = new JObject();
            insureData.Add("params", ja);
            insureData.Add("updateUserID", "0");
            insureData.Add("HospitalDr", Global.inf.hospitalDr);
            insureData.Add("InterfaceDr", Global.inf.interfaceDr);
            insureData.Add("code", "09010067");

            invokeHelper = new InvokeHelper();
            checkRtnJson = invokeHelper.invokeInsuService(insureData.ToString(), "更新清算记录");
            if (JsonHelper.parseIrisRtnValue(checkRtnJson, out error) != 0)
            {
                return -1;
            }
            return 0;

        }

        /// <summary>
        /// 1 前端接口 中心清算撤销
        /// 2 更新清算记录表  valid_flag=-1
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        private int CancleOthPlcClearing_Single(out string error)
        {
            error = "";
            //1-----------------中心接口------------------
            DataTable dt = (DataTable)dgvClearingData.DataSource;
            int ckIndex = dgvClearingData.CurrentRow.Index;
            dynamic data = new JObject();
            data.clr_appy_evt_id = dt.Rows[ckIndex]["ApplyID"].ToString(); 
            // This differs from CancleClearing_Single's payload only by data_ym, taken from the
            // ClearYearMonth the center returned at clearing time.
            data.data_ym = dt.Rows[ckIndex]["ClearYearMonth"].ToString();
            
            var centerData = new JObject();
            centerData.Add("data", data);

            CenterBusiness centerBiz = new CenterBusiness();
            JObject dt_ = new JObject();
            centerBiz.signIn(out dt_);
            InvokeHelper invokeHelper = new InvokeHelper();
            // The reply is checked the same way as in CancleClearing_Single: a non-zero parse
            // aborts before the local update.
            JObject checkRtnJson = invokeHelper.invokeCenterService(TradeEnum.ClearingCancel, centerData);
            if (JsonHelper.parseCenterReturnJson(checkRtnJson, out error) != 0)
            {
                return -1;
            }

            //2----------------更新清算数据
            var clearing = new JObject();
            clearing.Add("HospitalDr", Global.inf.hospitalDr);
            clearing.Add("InterfaceDr", Global.inf.interfaceDr);
            clearing.Add("ApplyID", dt.Rows[ckIndex]["ApplyID"].ToString());
            clearing.Add("ClrType", dt.Rows[ckIndex]["ClrType"].ToString());
            // As in CancleClearing_Single, the local record is kept and marked -1 rather than
            // deleted.
            clearing.Add("ValidFlag", -1);
            clearing.Add("updateUserID", "0");

            JArray ja = new JArray();
            ja.Add(clearing);
            var insureData = new JObject();
            insureData.Add("params", ja);
            insureData.Add("updateUserID", "0");
            insureData.Add("HospitalDr", Global.inf.hospitalDr);
            insureData.Add("InterfaceDr", Global.inf.interfaceDr);
            insureData.Add("code", "09010067");

            invokeHelper = new InvokeHelper();
            checkRtnJson = invokeHelper.invokeInsuService(insureData.ToString(), "更新清算记录");
            if (JsonHelper.parseIrisRtnValue(checkRtnJson, out error) != 0)
            {
                return -1;
            }
            return 0;
        }
        #endregion
        private int queryHisSettlementInfo(out string error)
        {
            //设置表头
            GridViewSetter setter = new GridViewSetter();
            // Headers are applied before the try block, so they are set even when the query fails.
            setter.SetHeaderTextOfHisSettlRec(dgvHisSettlRec);

            error = "";
            try
            {
                // HospitalDr for the WHERE clause comes from the interface combo's bound row at
                // its selected index.
                DataTable dt = (DataTable)this.cbxInterface.DataSource;
                int IntIndex = this.cbxInterface.SelectedIndex;
                string SqlStr = "SELECT SUM(BillType*Sumamt) AS medfee_sumamt,count(*) AS fixmedins_setl_cnt, ";
                SqlStr += " SUM(BillType*AccountPaySumamt) AS acct_pay,SUM(BillType*HealthInsurancePay) AS fund_pay_sumamt ";
                string filterSqlStr = @" ";
                DataTable dtSettlSum = (DataTable)this.dgvSettlSummary.DataSource;
                // A missing selection in dgvSettlSummary throws here; the catch turns it into -1
                // with a message.
                int dtSettlSumIndex = this.dgvSettlSummary.CurrentRow.Index;
                // Each checked item in cbgGroupSet adds an equality filter on the matching column
                // of the selected summary row, so the detail rows match that summary group. Single
                // quotes are doubled, as SQL string literals require.
                if (this.cbgGroupSet.GetItemCheckState(0)) //归属
                {
                    filterSqlStr = filterSqlStr + " and Interface_Dr ='" + dtSettlSum.Rows[dtSettlSumIndex]["Interface_dr"].ToString().Replace("'", "''") + "'";
                }
                if (this.cbgGroupSet.GetItemCheckState(1)) //险种
                {
                    filterSqlStr = filterSqlStr + " and InsuranceType ='" + dtSettlSum.Rows[dtSettlSumIndex]["insutype"].ToString().Replace("'", "''") + "'";
                }
                if (this.cbgGroupSet.GetItemCheckState(2)) //类型
                {
                    filterSqlStr = filterSqlStr + " and ClearingType ='" + dtSettlSum.Rows[dtSettlSumIndex]["clr_type"].ToString().Replace("'", "''") + "'";
                }
                if (this.cbgGroupSet.GetItemCheckState(3)) //清算机构
                {
                    filterSqlStr = filterSqlStr + " and ClearingOrgan ='" + dtSettlSum.Rows[dtSettlSumIndex]["setl_optins"].ToString().Replace("'", "''") + "'";
                }
                if (this.cbgGroupSet.GetItemCheckState(4)) //是否冲销
                {
                    SqlStr += ",BillType";
                    // Item 4 filters on BillType, which holds 1 or -1 as the ValidFlag filters
                    // below show.
                    filterSqlStr = filterSqlStr + " and BillType ='" + dtSettlSum.Rows[dtSettlSumIndex]["BillType"].ToString().Replace("'", "''") + "'";
                }
                // The detail query selects every column of BS_MedInsuSettlement for the chosen
                // hospital. The hospital id is inserted without quotes.
                SqlStr = "select *  FROM  BS_MedInsuSettlement WHERE Hospital_Dr=" + dt.Rows[IntIndex]["HospitalDr"].ToString();
                // Both bounds are strict comparisons built from the pickers' display text. For a
                // single picked day, rows are kept only if their OccurTime falls strictly after
                // 00:00:00 and strictly before 23:59:59.
                SqlStr += " and OccurTime>'" + this.dpST.Text.Replace("'", "''") + " 00:00:00'";
                SqlStr += " and OccurTime<'" + this.dpED.Text.Replace("'", "''") + " 23:59:59'";
                // Index 0 adds no filter. Index 1 keeps normal bills (ValidFlag 1, BillType 1).
                // Any other index keeps rows with ValidFlag 0 and BillType -1.
                if (this.cbxValid.SelectedIndex != 0)
                {
                    if (this.cbxValid.SelectedIndex == 1)
                        SqlStr += " and ValidFlag =1 and BillType=1";
                    else
                        SqlStr += " and ValidFlag =0 and BillType=-1";
                }
                //就诊类型过滤
                if (cbConfirmFlag.SelectedIndex != 0)
                {
                    // Index 0 skips this filter; any index other than 0 and 1 falls into the
                    // ConfirmFlag <> 1 branch.
                    if (this.cbConfirmFlag.SelectedIndex == 1) //住院
                        SqlStr += " and ((ConfirmFlag = 1 and AdmType = 3) or (AdmType in ('1','2'))) "; //住院的confirmflag为1 门诊为空, 或者a&e的admType为2以下
                    else //门诊
                        SqlStr += " and ConfirmFlag <> 1";
                }

                //注销状态过滤
                if(cbReservelFlag.SelectedIndex != 0)
                {
                    // Index 0 adds no filter, index 1 requires ReversalFlag = 1, and any other
                    // index requires ReversalFlag <> 1.
                    if(cbReservelFlag.SelectedIndex == 1) //注销类型状态
                    {
                        SqlStr += " and ReversalFlag =1 ";//注销
                    }
                    else
                    {
                        SqlStr += " and ReversalFlag <> 1 "; //非注销
                    }

                }
                //过滤结算=个人现金
                if(ckbFilterSumEqualCash.Checked)
                {
                    // When checked, only ClearingType '11' rows whose Sumamt differs from
                    // PersonCashPay remain.
                    SqlStr += " and (ClearingType ='11' and Sumamt<>PersonCashPay )";
                }
                // Every group filter starts with " and", so it attaches to the existing WHERE
                // clause.
                SqlStr += filterSqlStr;

                JObject rtnSql = new JObject();
                // The whole SQL text travels as the single "sqlStr" element of params, with
                // operation code "09010059".
                rtnSql.Add("sqlStr", SqlStr);
                JArray ja = new JArray();
                ja.Add(rtnSql);
                var data = new JObject();
                data.Add("params", ja);
                data.Add("code", "09010059");
                InvokeHelper invokeHelper = new InvokeHelper();
                JObject outPut = invokeHelper.invokeInsuService(data.ToString(), "查询结算信息");
                JArray ja2 = JArray.Parse(JsonHelper.getDestValue(outPut, "result.data"));
                // Json.NET builds the DataTable from the result.data array, taking its columns
                // from the property names. A missing or malformed result.data throws, and the
                // catch reports it.
                DataTable SettlementDt = (DataTable)JsonConvert.DeserializeObject(JsonHelper.getDestValue(outPut, "result.data"), typeof(DataTable));
                this.dgvHisSettlRec.DataSource = SettlementDt;
                return 0;
            }
            catch (Exception ex)
            {
                // The message is prefixed with the method name so the caller's MessageBox shows
                // where it failed.
                error = "queryHisSettlementInfo:" + ex.Message;
                return -1;
            }

        }


        /// <summary>
        /// 查看结算明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCheckDetail_Single_Click(object sender, EventArgs e)
        {
            string error = "";
            // The history query runs first. CheckDetail_Single still runs if it fails, and each
            // failure gets its own message box.
            if(queryHisSettlementInfo(out error) != 0)
            {
                MessageBox.Show(error);
            }
            if (CheckDetail_Single(out error) != 0)
            {
                MessageBox.Show(error);
            }
        }

        private void tsmHisRecord_Click(object sender, EventArgs e)
        {
            string error = "";
            // Only the history grid is refreshed here; any error is shown to the user.
            if (queryHisSettlementInfo(out error) != 0)
            {
                MessageBox.Show(error);
            }
        }
    }
}
