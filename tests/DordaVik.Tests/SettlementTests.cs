using System;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Settlement services and mobile payment against the stand-in, screens answered as a cashier would.
    /// </summary>
    [Collection("HostServer")]
    public class SettlementTests
    {
        private readonly MIIrisServices mis = new MIIrisServices();

        public SettlementTests(HostServerFixture fx)
        {
            fx.Use();
            Global.inf.hospitalDr = 1;
            Global.inf.interfaceDr = 1;
            Global.inf.InsuCurrencyCataLogue = 1;
            Global.inf.hospitalNO = "H44030300001";
            Global.inf.areaCode = "440300";
        }

        private static JObject Request(string businessType, string param, string insuAdmObj = "{}")
        {
            return JObject.Parse("{'session':[{'userID':'1','hospID':'1'}],'businessType':'" + businessType + "','params':[" + param
                + "],'insuAdmObj':" + insuAdmObj + ",'interfaceinfo':{'ID':'1'}}");
        }

        private static JObject Reply(string s, int code = 0)
        {
            JObject jo = JObject.Parse(s);
            Assert.True(code == (int)jo["errorCode"], s);
            return jo;
        }

        private static void Ok(CallResult r)
        {
            Assert.True(r.Success, r.Data);
        }

        /// <summary>ID card typed in, the insurance of type insutype chosen, the other screens confirmed.</summary>
        private static void Cashier(string certno, string insutype)
        {
            Screens.When<ChooseCard>(f => { f.cardType = "02"; f.tbID.Text = certno; f.DialogResult = DialogResult.OK; });
            Screens.When<PatientInsuInfo>(f =>
            {
                DataGridViewRow row = f.dgvInsuInfo.Rows.Cast<DataGridViewRow>().First(r => r.Cells["insutype"].Value.ToString() == insutype);
                f.dgvInsuInfo.CurrentCell = row.Cells[0];
                f.DialogResult = DialogResult.OK;
            });
            Screens.When<OutpatientRegistration>(f => { f.diseCodg = "J02.900"; f.diseName = "急性咽炎"; f.DialogResult = DialogResult.OK; });
            Screens.Close<SettlementForm>(DialogResult.OK);
        }

        /// <summary>The settlement saved on the platform: total = uploaded fees, fund + account + cash = total.</summary>
        private JObject AssertSplit(string setlId)
        {
            JObject st = (JObject)mis.DynamicQuery("SELECT * FROM BS_MedInsuSettlement WHERE SettlementID='" + setlId + "' AND ValidFlag=1", "结算")["result"]["data"][0];
            JObject fee = (JObject)mis.DynamicQuery("SELECT SUM(det_item_fee_sumamt) AS Sumamt, SUM(inscp_scp_amt) AS Inscp FROM BS_MedInsuFeeUpload WHERE Adm_Dr=" + Global.pat.adm_Dr, "费用")["result"]["data"][0];
            Assert.Equal((decimal)fee["Sumamt"], (decimal)st["Sumamt"]);
            Assert.Equal((decimal)fee["Inscp"], (decimal)st["InScopeAmount"]);
            Assert.Equal((decimal)st["Sumamt"], (decimal)st["FundPaySumamt"] + (decimal)st["AccountPaySumamt"] + (decimal)st["PersonCashPay"]);
            return st;
        }

        [Fact]
        public void OutpatientSettlementM5AndCancelM5C()
        {
            JObject req = Request("M5", "{'admID':'2701','recordID':'R2701','billID':'B2701'}");
            new HisMainBusiness().GetSettlementHisInfo("M5", req, out Global.pat);
            Cashier("440301199001011234", "310");
            JObject rtn = Reply(new OPSettlementService().Charge("SettlementOP", req));
            string setlId = JsonHelper.getDestValue(rtn, "result.output.setlinfo.setl_id");
            Assert.NotEqual("", setlId);
            AssertSplit(setlId);

            JObject cancel = Request("M5C", "{'admID':'2701'}", "{'psn_no':'" + Global.pat.psn_no + "','mdtrt_id':'" + Global.pat.mdtrtID + "','setl_id':'" + setlId + "','insuplc_admdvs':'440300'}");
            new HisMainBusiness().GetSettlementHisInfo("M5C", cancel, out Global.pat);
            Reply(new OPSettlementService().DisCharge((JObject)cancel["params"][0]));
            Global.pat.settlID = "99999";
            Assert.Contains("结算信息[99999]不存在", (string)Reply(new OPSettlementService().DisCharge((JObject)cancel["params"][0]), -1)["errorMessage"]);
        }

        [Fact]
        public void InpatientSettlementZ5AfterZ4AndCancelZ5C()
        {
            HisMainBusiness hBus = new HisMainBusiness();
            Global.pat = new Patients();
            Screens.When<ChooseCard>(f => { f.cardType = "02"; f.tbID.Text = "440301199001011234"; f.DialogResult = DialogResult.OK; });
            Screens.Close<PatientInsuInfo>(DialogResult.OK);
            Assert.Equal(0, new PatientService().readPatientInfo(out string patInfo));
            JObject z2 = Request("Z2", "{'admID':'1701'}");
            z2["params"][0]["patientInfo"] = JObject.Parse(patInfo);
            hBus.GetRegPatInfo("Z2", z2, out Global.pat);
            Screens.When<InpatientRegistration>(f => { f.diseCodg = "J18.900"; f.diseName = "肺炎"; f.DialogResult = DialogResult.OK; });
            Ok(new InpatientRegistionProcess().Process((JObject)z2["params"][0]));

            string adm = "{'admID':'1701','psn_no':'" + Global.pat.psn_no + "','mdtrt_id':'" + Global.pat.mdtrtID + "','insuplc_admdvs':'440300','psn_name':'张三','disDateTime':'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'}";
            JObject z3 = Request("Z3", "{'billID':'B1701'}", adm);
            hBus.GetFeeHisInfo("Z3", z3, out Global.pat);
            Ok(new InpatientFeeUploadProcess().Process((JObject)z3["params"][0]));

            for (int i = 0; i < 2; i++)
            {
                Screens.Close<InpatientRegistration>(DialogResult.OK);
                Screens.Close<SettlementForm>(DialogResult.OK);
            }
            JObject z4 = Request("Z4", "{'billID':'B1701'}", adm);
            hBus.GetSettlementHisInfo("Z4", z4, out Global.pat);
            Global.pat.RYorCY = "2";
            Ok(new IPPreSettlementProcess().Process((JObject)z4["params"][0]));

            JObject z5 = Request("Z5", "{'admID':'1701','billID':'B1701'}", adm);
            hBus.GetSettlementHisInfo("Z5", z5, out Global.pat);
            Global.pat.RYorCY = "2";
            JObject rtn = Reply(new IPSettlementService().Charge("", (JObject)z5["params"][0]));
            string setlId = JsonHelper.getDestValue(rtn, "result.output.setlinfo.setl_id");
            // 1701: bed 3×45 in the center catalogue, fund 70% of it; X-ray 80 self-paid
            Assert.Equal(94.5m, (decimal)AssertSplit(setlId)["FundPaySumamt"]);

            JObject z5c = Request("Z5C", "{'admID':'1701','billID':'B1701'}", adm.Replace("'admID'", "'setl_id':'" + setlId + "','admID'"));
            hBus.GetSettlementHisInfo("Z5C", z5c, out Global.pat);
            Reply(new IPSettlementService().DisCharge((JObject)z5c["params"][0]));
            Global.pat.settlID = "99999";
            Assert.Contains("结算信息[99999]不存在", (string)Reply(new IPSettlementService().DisCharge((JObject)z5c["params"][0]), -1)["errorMessage"]);
            JObject z2c = Request("Z2C", adm);
            hBus.GetRegPatInfo("Z2C", z2c, out Global.pat);
            Ok(new InpatientRegCancelProcess().Process((JObject)z2c["params"][0]));
        }

        private static string Mobile(string businessType, string order)
        {
            return Request(businessType, "{'admID':'2702','billID':'M2702','payAuthNo':'AUTH2702','psn_no':'44030000000001','insutype':'310',"
                + "'mdtrt_cert_type':'02','mdtrt_cert_no':'440301199001011234','insuplc_admdvs':'440300'" + order + "}").ToString();
        }

        [Fact]
        public void MobilePayM6QueryM6QRefundM6C()
        {
            MobilePay mp = new MobilePay(Mobile("M6", ""), out string err);
            Assert.Equal("", err);
            Assert.Equal(0, mp.MobilePaySettlement(out string s));
            JObject ord = (JObject)Reply(s)["result"];
            Assert.Equal("6", (string)ord["ordStas"]);
            JObject fee = (JObject)mis.DynamicQuery("SELECT SUM(det_item_fee_sumamt) AS Sumamt FROM BS_MedInsuFeeUpload WHERE Adm_Dr=2702", "费用")["result"]["data"][0];
            Assert.Equal((decimal)fee["Sumamt"], (decimal)ord["feeSumamt"]);

            string order = ",'payOrdId':'" + ord["payOrdId"] + "','payToken':'" + ord["payToken"] + "'";
            new MobilePay(Mobile("M6Q", order), out err).MobilePayQuery(out s);
            Assert.Equal("6", (string)Reply(s)["result"]["ordStas"]);

            MobilePay mpc = new MobilePay(Mobile("M6C", order), out err);
            mpc.MSettl.onlineYBFalg = "Y";
            Assert.Equal(0, mpc.MobilePayCancelSettlement(out s));
            Assert.Equal((decimal)ord["feeSumamt"], (decimal)Reply(s)["result"]["refdAmt"]);
            Assert.Equal(0, mis.getSumFee(out s));
            Assert.Equal("0", JsonHelper.getDestValue(JObject.Parse(s), "data.Sumamt"));
            Assert.NotEqual(0, mpc.MobilePayCancelSettlement(out s));
            Assert.Contains("已全部退款", s);

            new MobilePay(Mobile("M6Q", ",'payOrdId':'99999'"), out err).MobilePayQuery(out s);
            Assert.Contains("支付订单[99999]不存在", (string)Reply(s, -1)["errorMessage"]);
        }

        [Fact]
        public void MobilePayConfirmM6ConfirmPaysAnOrderLeftUnpaid()
        {
            JObject placed = new InvokeHelper().invokeCenterService(TradeEnum.MobilePayFeeUpload, JObject.Parse("{'medOrgOrd':'M2002','medfeeSumamt':12.5}"));
            string order = ",'payOrdId':'" + JsonHelper.getDestValue(placed, "output.payOrdId") + "'";
            Assert.Equal("1", JsonHelper.getDestValue(placed, "output.ordStas"));
            Assert.Equal(0, new MobilePay(Mobile("M6Confirm", order), out string err).MobilePayConfirmSettlement(out string s));
            Assert.Equal("6", (string)Reply(s)["result"]["ordStas"]);
            Assert.Equal(0, new MobilePay(Mobile("M6Confirm", order), out err).MobilePayConfirmSettlement(out s));
            Assert.NotEqual(0, new MobilePay(Mobile("M6Confirm", ",'payOrdId':'99999'"), out err).MobilePayConfirmSettlement(out s));
            Assert.Contains("支付订单[99999]不存在", s);
        }

        [Fact]
        public void HistoryPrescriptionQuerySendsParamsUnderFunNO()
        {
            InvokeHelper inv = new InvokeHelper();
            JObject reg = inv.invokeCenterService(TradeEnum.OutpatientRegistration, JObject.Parse("{'data':{'psn_no':'44030000000001','insutype':'310'}}"));
            string mdtrtId = JsonHelper.getDestValue(reg, "output.data.mdtrt_id");
            JObject rx = inv.invokeCenterService(TradeEnum.RxUploadChk, JObject.Parse("{'hosp_rxno':'RX9001','mdtrtinfo':{'mdtrt_id':'" + mdtrtId + "'},'rxdrugdetail':[{'med_list_codg':'XJ01'}]}"));
            JObject req = JObject.Parse("{'funNO':'7105','params':[{'hi_rxno':'" + JsonHelper.getDestValue(rx, "output.hi_rxno") + "'}]}");
            CallResult r = new OtherQueryProcess(TradeEnum.DEFAULT.GetByCode((string)req["funNO"])).Process(req);
            Ok(r);
            Assert.Equal("XJ01", JsonHelper.getDestValue(JObject.Parse(r.Data), "result.output.rx_detl_list[0].med_list_codg"));

            r = new OtherQueryProcess(TradeEnum.RxDetlQuery).Process(JObject.Parse("{'params':[{'hi_rxno':'99999'}]}"));
            Assert.Contains("医保处方编号[99999]不存在", r.ErrMsg);
        }
    }
}
