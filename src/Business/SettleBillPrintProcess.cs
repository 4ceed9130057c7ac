/*
 * Opens the settlement bill print form. If the input has no insuAdmObj string, an empty form opens
 * as a dialog. Otherwise the form is built from that object. When its settlement record grid holds
 * exactly one row, that bill is printed directly and no dialog appears. The form is disposed
 * afterwards and an empty IrisReturn is given.
 */
using DordaVik.Forms;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Common;
using System.Data;

namespace DordaVik.Business
{
    class SettleBillPrintProcess : AbstractProcess
    {
        public override CallResult Process(JObject joInParam)
        {
            SettlementBillPrint settlementBillPrint;
            string strInsuAdmObj = JsonHelper.getDestValue(joInParam, "insuAdmObj");
            if (strInsuAdmObj == "")
            {
                settlementBillPrint = new SettlementBillPrint();
                settlementBillPrint.ShowDialog();
            }
            else
            {
                JObject joInsuAdm = JObject.Parse(strInsuAdmObj);
                settlementBillPrint = new SettlementBillPrint(joInsuAdm);
                string iGroupID = JsonHelper.getDestValue((JObject)Variables.Global.curEvt.jaSession[0], "groupID");

                DataTable dt = (DataTable)settlementBillPrint.dgvSettlRecord.DataSource;
                if (!(dt.Rows.Count == 1))
                {
                    settlementBillPrint.ShowDialog();
                }
                else
                {
                    settlementBillPrint.btnPrint_Click(null,null);
                }   
            }
            settlementBillPrint.Dispose();
            return IrisReturn("", null);//不用返回

        }
    }
}
