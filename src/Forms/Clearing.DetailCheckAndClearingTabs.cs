/*
 * Drives detail reconciliation with the center and the clearing tabs of the Clearing form.
 * CheckDetail_Single runs a fixed chain, passing each step's result through outParam:
 * exportAndCompress, uploadFileToCenter, checkDetail, downloadZIP, then importToDgvCenterSetlRec,
 * which fills dgvCenterSettlRec from the downloaded archive. checkDetail reads amounts from the
 * selected dgvSettlSummary row and the dpST/dpED period, so a summary row must be selected first.
 * tsmAICheck_Click then cross-checks settlement IDs between dgvHisSettlRec and dgvCenterSettlRec.
 * The query buttons build SQL text from the filter controls and send it through invokeInsuService;
 * the remaining handlers shift date pickers or run the clearing and cancel operations.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using DordaVik.Helper;
using DordaVik.Business;
using DordaVik.Variables;
using DordaVik.FormSetter;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sunny.UI;

namespace DordaVik.Forms
{
    partial class Clearing
    {
        #region 函数

        /// <summary>
        /// 对账申请
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        private int checkDetail(string file_qury_no, out string outParam, out string fileName)
        {
            // fileName is set before anything can fail, so both out parameters hold a value on
            // every return path.
            fileName = "";
            try
            {
                // The selected summary row supplies the clearing type, option and totals; with no
                // current row this throws and the catch returns -1 with a "checkDetail:" message.
                DataTable dt = (DataTable)dgvSettlSummary.DataSource;
                int i = dgvSettlSummary.CurrentRow.Index;

                dynamic data = new JObject();
                // Each pair of backslash characters becomes one, so a query number containing two
                // backslashes is sent with a single backslash.
                data.file_qury_no = file_qury_no.Replace("\\\\", @"\");
                data.clr_type = dt.Rows[i]["clr_type"].ToString();
                data.setl_optins = dt.Rows[i]["setl_optins"].ToString();
                // The statement period comes from the dpST and dpED pickers with their time of
                // day, not from the summary row.
                data.stmt_begndate = dpST.Value.ToString("yyyy-MM-dd HH:mm:ss");
                data.stmt_enddate = dpED.Value.ToString("yyyy-MM-dd HH:mm:ss");
                data.medfee_sumamt = dt.Rows[i]["medfee_sumamt"].ToString();
                data.fund_pay_sumamt = dt.Rows[i]["fund_pay_sumamt"].ToString();
                data.cash_payamt = dt.Rows[i]["cash_payamt"].ToString();
                data.fixmedins_setl_cnt = dt.Rows[i]["fixmedins_setl_cnt"].ToString();
                
                InvokeHelper invokeHelpe = new InvokeHelper();

                JObject JOInpar = new JObject();
                JOInpar.Add("data", data);
                JObject JOOutpar = invokeHelpe.invokeCenterService(
                    TradeEnum.FeeDetailCheck,
                    JOInpar
                    );
                // A nonzero result means the center reported a failure; outParam then holds the
                // message set by parseCenterReturnJson, and fileName stays empty.
                if (JsonHelper.parseCenterReturnJson(JOOutpar, out outParam) != 0)
                {
                    return -1;
                }
                // On success outParam is reused to carry the query number found at
                // output.fileinfo.file_qury_no, which CheckDetail_Single hands to downloadZIP
                // together with fileName.
                outParam = JsonHelper.getDestValue(JOOutpar, "output.fileinfo.file_qury_no");
                fileName = JsonHelper.getDestValue(JOOutpar, "output.fileinfo.filename");

                return 0;
            }
            catch (Exception ex)
            {
                outParam = "checkDetail:" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Requests a center file by query number and name through the 9102 transaction over REST;
        /// on success outParam is the local path read from the reply's filePath field, and on
        /// failure it holds the error text.
        /// </summary>
        private int downloadZIP(string file_qury_no, string fileName, out string outParam)
        {
            outParam = "";
            try
            {
                dynamic fsDownloadIn = new JObject();
                fsDownloadIn.file_qury_no = file_qury_no.Replace("\\\\", @"\");
                fsDownloadIn.filename = fileName;
                // The institution code comes from the global interface settings, not from any
                // argument.
                fsDownloadIn.fixmedins_code = Global.inf.hospitalNO;
                JObject JOInpar = new JObject();
                JOInpar.Add("fsDownloadIn", fsDownloadIn);

                InvokeHelper invokeHelper = new InvokeHelper();

                JObject JOOutpar = invokeHelper.DownloadCenterFile(JsonHelper.setCenterInpar("9102", JOInpar).ToString(),
                    ModeEnum.REST);

                string errMsg = "";
                // This reply is checked with parseIrisRtnValue, not parseCenterReturnJson as in
                // checkDetail, because it comes from DownloadCenterFile.
                if (JsonHelper.parseIrisRtnValue(JOOutpar, out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }
                outParam = JsonHelper.getDestValue(JOOutpar, "filePath");
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "downloadZIP:" + ex.Message;
                return -1;
            }
        }

        private int importToDgvCenterSetlRec(string fileName, string zipFilePath, out string outParam)
        {
            // fileName and zipFilePath are both cut by their last four characters, so they are
            // expected to end in an extension such as .zip; a shorter string makes Substring
            // throw, and the catch returns -1.
            outParam = "";
            try
            {
                // The file name without ".zip" names the folder under Download in the working
                // directory.
                string unzipFileNamePrefix = fileName.Substring(0, fileName.Length - 4);
                // This folder is reused across runs. ExtractToDirectory throws IOException when a
                // file it would write already exists, so what an earlier import of the same file
                // name extracted there is deleted first.
                string unzipFullDirectory = Environment.CurrentDirectory + "\\Download\\" + unzipFileNamePrefix;
                //先删除同名zip包
                string zipFileName = zipFilePath.Substring(0, zipFilePath.Length - 4);
                // Besides the folder, a file at the archive path minus its extension is removed;
                // for a zipFilePath ending in "abc.zip" that is the path ending in "abc".
                if (File.Exists(zipFileName))
                {
                    File.Delete(zipFileName);
                }
                if (Directory.Exists(unzipFullDirectory))
                {
                    Directory.Delete(unzipFullDirectory, true);
                }
                //定义解压的文件夹的目录
                if (!Directory.Exists(unzipFullDirectory)) //用来判断该文件是否存在，如果不存在就创建文件夹
                {
                    // The folder was just deleted if present, so in practice it is always created
                    // here.
                    Directory.CreateDirectory(unzipFullDirectory); //创建文件夹
                }
                //开始进行解压缩         
                ZipFile.ExtractToDirectory(zipFilePath, unzipFullDirectory);

                //创建表结构
                GridViewSetter gridViewSetter = new GridViewSetter();
                // Headers are set up before DataSource is replaced at the end of the method.
                gridViewSetter.SetHeaderTextOfDgvCenterSetlRec(dgvCenterSettlRec);

                //预定义DataTable
                string[] lines = File.ReadAllLines(unzipFullDirectory + "\\result.txt");
                // Each line of result.txt is one center record whose tab-separated fields map by
                // position onto the columns below.
                DataTable resultTable = new DataTable();
                resultTable.Columns.Add("sn", typeof(int));
                resultTable.Columns.Add("psn_no", typeof(string));
                resultTable.Columns.Add("mdtrt_id", typeof(string));
                resultTable.Columns.Add("setl_id", typeof(string));
                resultTable.Columns.Add("msgid", typeof(string));
                resultTable.Columns.Add("stmt_rslt", typeof(string));
                resultTable.Columns.Add("refd_setl_flag", typeof(string));
                resultTable.Columns.Add("memo", typeof(string));
                resultTable.Columns.Add("medfee_sumamt", typeof(string));
                resultTable.Columns.Add("fund_pay_sumamt", typeof(string));
                resultTable.Columns.Add("acct_pay", typeof(string));

                for (int i = 0; i < lines.Length; i++)
                {
                    // The appended tab adds one empty trailing element, so a line carrying only
                    // nine fields still splits into ten and gets an empty acct_pay. A line with
                    // fewer fields, including a blank line, makes an index throw and the whole
                    // import returns -1.
                    string[] lineArr = (lines[i] + "\t").Split('\t');
                    DataRow dr = resultTable.NewRow();
                    // sn is a one-based counter over the file's lines, not a value read from the
                    // file.
                    dr["sn"] = i + 1;
                    dr["psn_no"] = lineArr[0];
                    dr["mdtrt_id"] = lineArr[1];
                    dr["setl_id"] = lineArr[2];
                    dr["msgid"] = lineArr[3];
                    dr["stmt_rslt"] = lineArr[4];
                    dr["refd_setl_flag"] = lineArr[5];
                    dr["memo"] = lineArr[6];
                    dr["medfee_sumamt"] = lineArr[7];
                    dr["fund_pay_sumamt"] = lineArr[8];
                    dr["acct_pay"] = lineArr[9];
                    resultTable.Rows.Add(dr);
                }
                // The grid is replaced only after every line has parsed, so a failed import leaves
                // the previous rows shown.
                dgvCenterSettlRec.DataSource = resultTable;
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "importToDgvCenterSetlRec:" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Runs the whole reconciliation chain; a nonzero step stops it at once and leaves that
        /// step's error in outParam. signIn runs outside the try block, so an exception from it
        /// reaches the caller rather than becoming a -1 result.
        /// </summary>
        private int CheckDetail_Single(out string outParam)
        {
            outParam = "";

            //登记
            CenterBusiness ctBussiness = new CenterBusiness();
            JObject output = new JObject();
            ctBussiness.signIn(out output);
            try
            {
                //对账
                if (exportAndCompress(out outParam) != 0)
                {
                    return -1;
                }

                // From here each step's outParam feeds the next step: archive name, then upload
                // query number, then result query number and file name, then local archive path.
                string zipFileName = outParam;
                Global.writeLog("exportAndCompress:" + zipFileName);

                if (uploadFileToCenter(zipFileName, out outParam) != 0)
                {
                    return -1;
                }
                Global.writeLog("uploadFileToCenter:" + outParam);

                string file_qury_no = outParam;
                string fileName = "";
                if (checkDetail(file_qury_no, out outParam, out fileName) != 0)
                {
                    return -1;
                }
                // The query number returned by checkDetail replaces the upload's; it identifies
                // the result file that downloadZIP fetches.
                file_qury_no = outParam;
                Global.writeLog("checkDetail:" + outParam + "///" + fileName);

                //导入至result.txt
                if (downloadZIP(file_qury_no, fileName, out outParam) != 0)
                {
                    return -1;
                }
                zipFileName = outParam;
                Global.writeLog("downloadZIP:" + outParam);

                // fileName from checkDetail names the extraction folder, while zipFileName is now
                // the downloaded path.
                if (importToDgvCenterSetlRec(fileName, zipFileName,
                    out outParam) != 0)
                {
                    return -1;
                }
                Global.writeLog("importToDgvCenterSetlRec:" + outParam);

                return 0;
            }
            catch (Exception ex)
            {
                outParam = "CheckDetail_Single:" + ex.Message;
                return -1;
            }
        }

        #endregion

        #region dgv

        /// <summary>
        /// Shared row-state handler: it resets the row header width to 60 on every call and numbers
        /// the row from its index plus one, but only while the grid holds more than one row.
        /// </summary>
        private void dgvRowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            dgv.RowHeadersWidth = 60; //调整行头宽度

            if (dgv.Rows.Count > 1) //添加行号
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);

        }

        /// <summary>
        /// Numbers rows the same way as dgvRowStateChanged without touching the header width.
        /// </summary>
        private void dgvSettlSummary_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (dgvSettlSummary.Rows.Count > 1) //添加行号
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        private void dgvHisSettlRec_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (dgvHisSettlRec.Rows.Count > 1) //添加行号
                e.Row.HeaderCell.Value = string.Format("{0}", e.Row.Index + 1);
        }

        /// <summary>
        /// 对比表格
        /// </summary>
        /// <param name="value"></param>
        /// <param name="dgv"></param>
        /// <returns></returns>
        private int compareDataGridView(string value, string colName, UIDataGridView dgv)
        {
            // Linear scan that returns 0 at the first row whose colName cell text equals value
            // exactly (ordinal comparison, so "001" does not match "1"). It returns -1 both when
            // nothing matches and after showing a message when a lookup throws, such as for an
            // unknown column or a null cell, so callers treat both as not found.
            try
            {
                for (int i = 0; i < dgv.RowCount; i++)
                {
                    if (dgv.Rows[i].Cells[colName].Value.ToString() == value)
                    {
                        return 0;
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show("compareDataGridView" + ex.Message);
                return -1;
            }
        }

        #endregion

        #region tsmAICheck
        /// <summary>
        /// Two passes, each looking up every row of one grid in the other with compareDataGridView,
        /// so the cost grows with the product of the row counts. Unmatched rows turn red and get a
        /// log line; backgrounds are only set, never reset, so rows marked in an earlier run stay
        /// red.
        /// </summary>
        private void tsmAICheck_Click(object sender, EventArgs e)
        {
            //his结算ID,是否存在于中心的表格中
            for (int i = 0; i < dgvHisSettlRec.RowCount; i++)
            {
                string settlID = dgvHisSettlRec.Rows[i].Cells["SettlementID"].Value.ToString();
                string settlcolID = "setl_id";
                if (compareDataGridView(settlID, settlcolID, dgvCenterSettlRec) != 0)
                {
                    dgvHisSettlRec.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.Red;
                    this.rtbCheckDetailLog.AppendText("HIS结算ID:" + settlID + "在中心明细中未找到数据！\r\n");

                }
            }

            //中心ID
            for (int i = 0; i < dgvCenterSettlRec.RowCount; i++)
            {
                // Mirror pass: center setl_id values looked up in the HIS SettlementID column.
                string settlID = dgvCenterSettlRec.Rows[i].Cells["setl_id"].Value.ToString();
                string settlcolID = "SettlementID";
                if (compareDataGridView(settlID, settlcolID, dgvHisSettlRec) != 0)
                {
                    dgvCenterSettlRec.Rows[i].DefaultCellStyle.BackColor = System.Drawing.Color.Red;
                    this.rtbCheckDetailLog.AppendText("中心结算ID:" + settlID + "在HIS明细中未找到数据！\r\n");
                }
            }
        }
        #endregion

        #region btnAddOneDay
        private void btnAddOneDay_Click(object sender, EventArgs e)
        {
            // Both ends move by the same day, so the period keeps its length and time of day.
            dpST.Value = dpST.Value.AddDays(1);
            dpED.Value = dpED.Value.AddDays(1);
        }
        #endregion

        #region btnReduceOndDay
        private void btnReduceOndDay_Click(object sender, EventArgs e)
        {
            dpST.Value = dpST.Value.AddDays(-1);
            dpED.Value = dpED.Value.AddDays(-1);
        }
        #endregion

        #region Clearing1
        /// <summary>
        /// Reads the selected summary row's setl_ids text into a new JObject as mdtrt_setl_list;
        /// the object stays local to the method.
        /// </summary>
        private void Clearing1()
        {
            int i = dgvSettlSummary.CurrentRow.Index;
            DataTable dt = (DataTable)dgvSettlSummary.DataSource;

            dynamic input = new JObject();
            input.mdtrt_setl_list = dgvSettlSummary.CurrentRow.Cells["setl_ids"].Value.ToString();
        }

        #endregion

        #region btnQueryClrSum

        private void btnQueryClrSum_Click(object sender, EventArgs e)
        {

            DataTable dt = (DataTable)cbInterface_2.DataSource;
            // SelectedIndex is -1 with nothing selected, and dt.Rows[-1] then throws.
            int index = cbInterface_2.SelectedIndex;

            //获取数据          
            string sql = " SELECT SUM(Billtype*Sumamt) AS medfee_sumamt,SUM(Billtype*(0.00+FundPaySumamt+AccountPaySumamt+PersonCashPay)) AS med_sumfee,  "
                   + "SUM(billtype*PersonCashPay) AS cash_payamt," + "count(*) AS psntime, "
                   + " SUM(billtype*AccountPaySumamt) AS acct_pay,"
                   + "SUM(Billtype*(0.00+FundPaySumamt+AccountPaySumamt)) AS fund_appy_sum, "
                   + " ClearingType as clr_type,ClearingWay as clr_way,Interface_Dr,ClearingOrgan as clr_optins "
                   + " FROM  BS_MedInsuSettlement "
                   + "WHERE Hospital_Dr=" + dt.Rows[index]["HospitalDr"].ToString();
            //结算时间
            sql = sql + " and OccurTime>'" + dpST_2.Value.ToString("yyyy-MM-dd HH:mm:ss") +"'";
            // Both bounds are strict, so a settlement stamped exactly at the start or end picker
            // value is left out.
            sql = sql + " and OccurTime<'" + dpED_2.Value.ToString("yyyy-MM-dd HH:mm:ss") + "'";

            //接口
            if (cbInterface_2.Text != "")
            {
                // The interface filter is added only when the combo shows text, while the hospital
                // filter above always uses the same combo row.
                sql = sql + " and Interface_dr =" + dt.Rows[index]["ID"].ToString();
            }

            //险种类型
            if (cbInsutype_2.Text != "")
            {
                // Single quotes in the value are doubled so it stays one SQL literal; a null
                // SelectedValue yields an empty literal.
                sql = sql + " and InsuranceType ='" + cbInsutype_2.SelectedValue?.ToString()?.Replace("'", "''") + "'";
            }
            //清算医疗类别
            if (cbClrType_2.Text != "")
            {
                sql = sql + " and ClearingType ='" + cbClrType_2.SelectedValue?.ToString()?.Replace("'", "''") + "'";
            }
            //结算经办机构
            if (tbSettlOption_2.Text != "")
            {
                sql = sql + " and ClearingOrgan ='" + tbSettlOption_2.Text.Replace("'", "''") + "'";
            }
            //清算方式
            if (cbClrWay_2.Text != "")
            {
                sql = sql + " and ClearingWay ='" + cbClrWay_2.SelectedValue?.ToString()?.Replace("'", "''") + "'";
            }
            //是否有效标志
            if (cbValid_2.SelectedIndex != 0)
            {
                // Index 0 means no validity filter, 1 selects ValidFlag 1, and any other index
                // selects -1.
                if (cbValid_2.SelectedIndex == 1)
                    sql = sql + " and ValidFlag =1";
                else
                    sql = sql + " and ValidFlag =-1";
            }


            // One result row per combination of interface, clearing type, clearing way and organ.
            sql = sql + " Group By Interface_Dr,ClearingType,ClearingWay,ClearingOrgan";

            dynamic input = new JObject();
            input.sqlStr = sql;

            JArray paraArr = new JArray();
            // The SQL travels as params[0].sqlStr together with the service code.
            paraArr.Add(input);

            JObject sqlInput = new JObject();
            sqlInput.Add("params", paraArr);
            sqlInput.Add("code", "09010068");

            InvokeHelper insuInvoke = new InvokeHelper();

            JObject result = insuInvoke.invokeInsuService(sqlInput.ToString(), "查询汇总结算信息(清算)");

            // Json.NET turns the rows under result.data into a DataTable, inferring column types
            // from the first row.
            DataTable resultTab = (DataTable)result["result"]["data"].ToObject(typeof(DataTable));
            dgvClearingSum.DataSource = resultTab;
        }
        #endregion

        #region tmsClearing_2
        private void tmsClearing_2_Click(object sender, EventArgs e)
        {
            string outParam = "";

            // 01 is the integer 1: the remote-place path runs only for interface 1 with the second
            // flag entry selected; every other case uses Clearing_Single.
            if (Global.inf.interfaceDr == 01 && cbOtherPlaceFlag.SelectedIndex == 1)
            {
                if (OthPlcClearing_Single(out outParam) != 0)
                {
                    MessageBox.Show("异地清算失败：" + outParam);
                }
                else
                {
                    MessageBox.Show("异地清算成功");
                }
            }
            else
            {
                if (Clearing_Single(out outParam) != 0)
                {
                    MessageBox.Show("清算失败：" + outParam);
                }
                else
                {
                    MessageBox.Show("清算成功");
                }
            }

        }

        #endregion

        #region btnQueryClearing
        private void btnQueryClearing_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)cbInterface_3.DataSource;
            int index = cbInterface_3.SelectedIndex;
            // Hospital and interface both come from the selected cbInterface_3 row, so that combo
            // needs a selection.
            string sql = "SELECT * from  BS_MedInsuClearingRecord where Hosp_Dr=" + dt.Rows[index]["HospitalDr"].ToString();
            sql = sql + " and interface_Dr =" + dt.Rows[index]["ID"].ToString();
            // Index 0 filters on OccurTime within whole days with strict bounds; otherwise the
            // stored Begndate..Enddate period must lie inside the chosen days, bounds included.
            // The 00:00:00 and 23:59:59 parts are literal format text, so the pickers' time of day
            // is ignored.
            if (rbgTimeWay.SelectedIndex == 0)
            {
                sql = sql + " and OccurTime>'" + dpST_3.Value.ToString("yyyy-MM-dd 00:00:00") + "'";
                sql = sql + " and OccurTime<'" + dpED_3.Value.ToString("yyyy-MM-dd 23:59:59") + "'";
            }
            else
            {
                sql = sql + " and Begndate>='" + dpST_3.Value.ToString("yyyy-MM-dd 00:00:00") + "'";
                sql = sql + " and Enddate<='" + dpED_3.Value.ToString("yyyy-MM-dd 23:59:59") + "'";
            }

            // Same validity mapping as btnQueryClrSum_Click: 0 no filter, 1 valid, other -1.
            if (cbValid_3.SelectedIndex != 0)
            {
                if (cbValid_3.SelectedIndex == 1)
                    sql = sql + " and ValidFlag =1";
                else
                    sql = sql + " and ValidFlag =-1";
            }

            dynamic input = new JObject();
            input.sqlStr = sql;

            JArray paraArr = new JArray();
            paraArr.Add(input);

            JObject sqlInput = new JObject();
            sqlInput.Add("params", paraArr);
            sqlInput.Add("code", "09010069");

            InvokeHelper insuInvoke = new InvokeHelper();
            JObject result = insuInvoke.invokeInsuService(sqlInput.ToString(), "查询清算信息");


            DataTable resultTab = (DataTable)result["result"]["data"].ToObject(typeof(DataTable));
            dgvClearingData.DataSource = resultTab;
        }
        #endregion

        #region btnCancleClearing
        private void btnCancleClearing_Click(object sender, EventArgs e)
        {
            string outParam = "";

            // The result of CancleClearing_Single is only reported in a message box; outParam
            // carries the failure text.
            if (CancleClearing_Single(out outParam) != 0)
            {
                MessageBox.Show("撤销清算失败：" + outParam);
            }
            else
            {
                MessageBox.Show("撤销清算成功");
            }
        }
        #endregion

        private void btnAddMonth_Click(object sender, EventArgs e)
        {
            // AddMonths keeps the day and time of the start where the target month has that day.
            dpST_2.Value = dpST_2.Value.AddMonths(1);
            // The end becomes the last second of the start's month, whatever the start's time of
            // day. A start on the 15th at 10:00 moves to day 1 at 00:00, then to day 1 of the next
            // month, then back one second to the last day of the month at 23:59:59. AddMonths
            // clamps, so a start on the 31st lands on the last day of a shorter month.
            dpED_2.Value = dpST_2.Value.Date.AddDays(1 - dpST_2.Value.Day).AddMonths(1).AddSeconds(-1);
        }

        private void btnReduceMonth_Click(object sender, EventArgs e)
        {          
            // Moving back can clamp the day: a start on day 31 moved into a 30-day month lands on
            // day 30, and later moves keep day 30.
            dpST_2.Value = dpST_2.Value.AddMonths(-1);
            dpED_2.Value = dpST_2.Value.Date.AddDays(1 - dpST_2.Value.Day).AddMonths(1).AddSeconds(-1);
        }
    }
}
