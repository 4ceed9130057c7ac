/*
 * Runs inpatient discharge pre-settlement as one chain. It requires a fee total from mIS, loads
 * the registration record into Global.pat and fetches diagnoses. A discharge form then supplies
 * both the discharge registration and the settlement payload. Discharge registration and
 * pre-settlement go to the center, the result is written to hIS, and the converted settlement is
 * shown. The chain stops at the first nonzero return, so later steps rely on the Global.pat fields
 * set earlier. Declining the settlement form undoes the discharge registration made here.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 出院预结算
    /// </summary>
    class IPPreSettlementProcess:AbstractProcess
    {
        public IPPreSettlementProcess() : base() { }

        /// <summary>
        /// 出院预结算
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public override CallResult Process(JObject input)
        {
            outParam = "";
            string info = "";
            //查询医保各项汇总金额

            if (mIS.getSumFee(out info) != 0)
                return Exception(-1, "获取医保费用各项汇总金额", info);

            JObject sumFee = JObject.Parse(info);

            // The check compares text, not numbers: an empty value or the literal "0" stops here,
            // but any other string, even "0.00", passes through.
            if (JsonHelper.getDestValue(sumFee, "data.Sumamt") == "" || JsonHelper.getDestValue(sumFee, "data.Sumamt") == "0")
            {
                return Exception(-1, "结算提示", "请先右击选择【医保费用上传】！");

            }
            
            if (mIS.queryRegisterInfo(1, out outParam) != 0)
                return Exception(-1, "查询患者云平台登记信息", outParam);
            JObject panel = JObject.Parse(outParam);
            // The record's data fields are copied into Global.pat so that later calls given
            // Global.pat, such as getPatDiagnoses, see this patient.
            Global.pat.medType = JsonHelper.getDestValue(panel, "data.MedicalType");
            Global.pat.insuType = JsonHelper.getDestValue(panel, "data.InsuType");
            Global.pat.mdtrtcertType = JsonHelper.getDestValue(panel, "data.CertificateType");
            Global.pat.mdtrtcertNO = JsonHelper.getDestValue(panel, "data.CertificateNO");
            Global.pat.certNO = Global.pat.mdtrtcertNO;
            // certNO always mirrors the certificate number, but the card number is set from it
            // only when the certificate type is "03".
            if (Global.pat.mdtrtcertType == "03") Global.pat.card.NO = Global.pat.mdtrtcertNO;
            Global.pat.psn_no = JsonHelper.getDestValue(panel, "data.PersonalNO");
            Global.pat.certType = JsonHelper.getDestValue(panel, "data.CertificateType");
            Global.pat.insuplc_admdvs = JsonHelper.getDestValue(panel, "data.InsuranceAreaCode");
            // psn_type takes the insurance type value rather than a separate field from the
            // record.
            Global.pat.psn_type = Global.pat.insuType;
            Global.pat.ExpContent = JsonHelper.getDestValue(panel, "data.ExpContent");

            //云平台提供，出院结算入参显示掉病状病残参数
            if (Global.pat.RYorCY == "2")
            {
                // Disease code and name are copied only when RYorCY is "2"; otherwise Global.pat
                // keeps its previous values.
                Global.pat.DiseasecCode = JsonHelper.getDestValue(panel, "data.DiseasecCode");
                Global.pat.DiseasecName = JsonHelper.getDestValue(panel, "data.DiseasecName");
            }

            if (Global.curEvt.ext.isOpenAnalysis)
            {
                // The analysis result is ignored, so a nonzero return here does not stop
                // pre-settlement.
                if (hBus.InProcessAnalysis(out info) != 0)
                {
                    ;
                }
            }

            if (hIS.getPatDiagnoses(Global.pat, out info) != 0)
                return Exception(-1,"getPatDiagnoses",info);

            JObject diagnoses = JObject.Parse(info);

            // The form gets the fee totals and diagnoses. Its outParam JSON must hold a
            // DischargeRegister string and a Settlement object, both parsed below.
            if(hBus.showDischargeRegisterForm(TradeEnum.InpatientPreSettlement, sumFee,  diagnoses, out outParam)!=0)
                return Exception(-1, "展示出院预结算界面", outParam);
            panel =  JObject.Parse(outParam);


            //出院登记
            JObject discharge = JObject.Parse(JsonHelper.getDestValue(panel,"DischargeRegister"));
            // Discharge registration reaches the center before pre-settlement. Only the
            // declined-form branch below undoes it; earlier returns leave it in place.
            JObject rtnExit = invoker.invokeCenterService(TradeEnum.InpatientExit, discharge);
            if (JsonHelper.parseCenterRtnValue(rtnExit, out info) != 0)
                return Exception(-1, "出院登记失败", info);


            //出院预结算
            JObject setldata = JObject.Parse(JsonHelper.getDestValue(panel, "Settlement"));
            // The center expects the settlement payload wrapped as {"data": ...}.
            JObject data = new JObject();
            data.Add("data", setldata);
            JObject rtnPreSettlement = invoker.invokeCenterService(TradeEnum.InpatientPreSettlement, data);
            if (JsonHelper.parseCenterRtnValue(rtnPreSettlement, out outParam) != 0)
                return Exception(-1, "出院预结算", outParam);
            //写回his
            JObject setlinfo = JObject.Parse(JsonHelper.getDestValue(rtnPreSettlement,"output.setlinfo"));
            // hIS receives the admission, record and bill IDs from Global.pat together with the
            // center's setlinfo.
            JObject hospParam = new JObject();
            hospParam.Add("admID",Global.pat.adm_Dr);
            hospParam.Add("recordID", Global.pat.recordID);
            hospParam.Add("billID", Global.pat.billID);
            if(hIS.preSettlementInfo(hospParam,setlinfo,out outParam)!=0)
                return Exception(-1, "出院预结算", outParam);


            //中心预结算成功，医保平台和HIS也插入预结算信息，填充前端界面
            if (mIS.convertSettlementWithInsuCode(rtnPreSettlement, out outParam) != 0)
                return Exception(-1, "结算信息转换", outParam);

            // The output of convertSettlementWithInsuCode is what the settlement form displays.
            JObject insurSetlInfo = JObject.Parse(outParam);
            if (hBus.showSettlementForm(insurSetlInfo, out outParam) != 0)
            {
                // 收款员放弃预结算：撤销已办理的出院登记，撤销失败时一并提示
                CallResult exitCancel = new InpatientExitCancelProcess().Process(input);
                // The same input is passed to InpatientExitCancelProcess. If that cancel fails,
                // its message is appended so one Exception reports both failures.
                if (!exitCancel.Success)
                    outParam = outParam + "；取消出院登记失败：" + exitCancel.ErrMsg;
                return Exception(-1, "结算信息展示", outParam);
            }


            // On success, outParam returns the discharge form's result, not the center response.
            outParam = panel.ToString();
            return Success();
        }

    }
}
