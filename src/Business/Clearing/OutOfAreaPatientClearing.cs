/*
 * Confirms and rolls back cross-province clearing results shown in a grid that is bound to a
 * DataTable. getDetail turns each row into a confirm detail. confirm sends a batch to the center
 * and, on success, saves one record per detail with the message ID the center returned, so each
 * row can later be rolled back by that ID. rollBack sends the message ID to the center and then
 * deletes the saved records for it. Year, month and row total come from Global.curEvt, so they
 * must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Entity.Base.Clearing;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Business.Clearing
{
    /// <summary>
    /// 跨省异地清分结果确认（3261）与确认回退（3262）；确认记录存于医保平台（09010130 保存、09010131 删除），按确认报文ID（msgid）回退
    /// </summary>
    public class OutOfAreaPatientClearing
    {
        private InvokeHelper invoker = new InvokeHelper();

        /// <summary>
        /// 由3260明细表格组织待确认的明细
        /// </summary>
        public int GetParamsALL(DataGridView dgv, out JArray details, out string msg)
        {
            details = new JArray();
            msg = "";
            try
            {
                // The grid must be bound to a DataTable. Any other source, or a row amount that
                // does not convert, throws and is reported through msg.
                foreach (DataRow dr in ((DataTable)dgv.DataSource).Rows)
                    details.Add(JObject.FromObject(getDetail(dr)));
                return 0;
            }
            catch (Exception ex)
            {
                msg = "GetParamsALL:" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 按每批 batch 条上传确认，每批成功后在医保平台记录
        /// </summary>
        public int uploadDetailToCenter(int batch, JArray details, out string msg)
        {
            msg = "";
            // Batches are sent in order: with 250 details and a batch of 100, the center gets 100,
            // 100 and then 50. The first failed batch stops the loop, and earlier batches stay
            // confirmed and saved. batch must be above zero for the loop to advance.
            for (int i = 0; i < details.Count; i += batch)
            {
                List<OutOfAreaClearingConfirmDetail> part = details.Skip(i).Take(batch).Select(t => t.ToObject<OutOfAreaClearingConfirmDetail>()).ToList();
                if (confirm(part, out msg) != 0)
                    return -1;
            }
            return 0;
        }

        /// <summary>
        /// 单条确认：行中须有与中心匹配的明细
        /// </summary>
        public int SingleUpload(DataRow dr, out string msg)
        {
            msg = "";
            // A row without setl_sn was not matched to a center detail, and a row with msgid has
            // already been confirmed.
            if (dr["setl_sn"].ToString() == "")
            {
                msg = "该结算记录未匹配到中心清分明细，不能确认！";
                return -1;
            }
            if (dr["msgid"].ToString() != "")
            {
                msg = "该结算记录已确认，如需重新确认请先回退！";
                return -1;
            }
            try
            {
                return confirm(new List<OutOfAreaClearingConfirmDetail> { getDetail(dr) }, out msg);
            }
            catch (Exception ex)
            {
                msg = "SingleUpload:" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 单条回退：回退该记录所在的确认报文（同批确认的记录一并回退）
        /// </summary>
        public int RollBackSingleNew(DataRow dr, out string msg)
        {
            msg = "";
            // Every row sharing this msgid was confirmed in the same request, so all of them are
            // rolled back together.
            string msgid = dr["msgid"].ToString();
            if (msgid == "")
            {
                msg = "该结算记录未确认，无需回退！";
                return -1;
            }
            if (rollBack(msgid, out msg) != 0)
                return -1;
            msg = "回退成功";
            return 0;
        }

        /// <summary>
        /// 回退表格中全部已确认的报文
        /// </summary>
        public int RollBackAll(DataGridView dgv, out string msg)
        {
            msg = "";
            // Taking distinct message IDs means a batch confirmed together is rolled back only
            // once. The first failure stops the remaining rollbacks.
            List<string> msgids = ((DataTable)dgv.DataSource).AsEnumerable().Select(r => r["msgid"].ToString()).Where(s => s != "").Distinct().ToList();
            if (msgids.Count == 0)
            {
                msg = "没有已确认的异地清分结果，无需回退！";
                return -1;
            }
            foreach (string msgid in msgids)
                if (rollBack(msgid, out msg) != 0)
                    return -1;
            return 0;
        }

        private OutOfAreaClearingConfirmDetail getDetail(DataRow dr)
        {
            // Convert.ToDecimal throws on empty or non-numeric amounts, and every detail is sent
            // with cnfm_flag "1".
            return new OutOfAreaClearingConfirmDetail
            {
                certno = dr["certno"].ToString(),
                mdtrt_id = dr["mdtrt_id"].ToString(),
                mdtrt_setl_time = dr["mdtrt_setl_time"].ToString(),
                setl_sn = dr["setl_sn"].ToString(),
                medfee_sumamt = Convert.ToDecimal(dr["medfee_sumamt"].ToString()),
                optins_pay_sumamt = Convert.ToDecimal(dr["optins_pay_sumamt"].ToString()),
                cnfm_flag = "1"
            };
        }

        private int confirm(List<OutOfAreaClearingConfirmDetail> detail, out string msg)
        {
            OutOfAreaClearingConfirmInput input = new OutOfAreaClearingConfirmInput
            {
                data = new OutOfAreaClearingConfirmData { trt_year = Global.curEvt.year, trt_month = Global.curEvt.month, totalrow = Global.curEvt.totalrow },
                detail = detail
            };
            JObject rtn = invoker.invokeCenterService(TradeEnum.OutOfAreaClearingConfirm, input.ToJson());
            // On a center error, nothing is saved to the platform.
            if (JsonHelper.parseCenterReturnJson(rtn, out msg) != 0)
                return -1;
            // Every saved row carries the same msgid from the reply, which is what ties the batch
            // together for a later rollback.
            JArray rows = new JArray();
            foreach (OutOfAreaClearingConfirmDetail d in detail)
                rows.Add(new JObject { { "Hospital_Dr", Global.inf.hospitalDr }, { "Interface_Dr", Global.inf.interfaceDr }, { "SettlementID", d.setl_sn },
                    { "MdtrtID", d.mdtrt_id }, { "msgid", JsonHelper.getDestValue(rtn, "output.msgid") }, { "cnfm_flag", d.cnfm_flag },
                    { "OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } });
            // A failure in this save still returns -1 even though the center has already accepted
            // the batch.
            return save("09010130", rows, "保存跨省异地清分确认记录", out msg);
        }

        private int rollBack(string msgid, out string msg)
        {
            OutOfAreaClearingRollBackInput input = new OutOfAreaClearingRollBackInput { trt_year = Global.curEvt.year, trt_month = Global.curEvt.month, otransid = msgid };
            // Unlike confirm, the rollback input is wrapped under "data" here.
            JObject rtn = invoker.invokeCenterService(TradeEnum.OutOfAreaClearingRollBack, new JObject { { "data", input.ToJson() } });
            if (JsonHelper.parseCenterReturnJson(rtn, out msg) != 0)
                return -1;
            // Deletes the platform records by msgid alone.
            return save("09010131", new JArray(new JObject { { "msgid", msgid } }), "删除跨省异地清分确认记录", out msg);
        }

        private int save(string code, JArray rows, string desc, out string msg)
        {
            JObject rtn = invoker.invokeInsuService(JsonHelper.setIrisInpar(code, rows).ToString(), desc);
            // Returns the platform's result code, with its error text in msg.
            return JsonHelper.parseIrisRtnValue(rtn, out msg);
        }
    }
}
