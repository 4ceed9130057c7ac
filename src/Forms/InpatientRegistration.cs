/*
 * Inpatient registration built on RegistrationForm, with an added discharge-way lookup;
 * hideBaseInfo hides the inherited base-info label and retitles the form for discharge handling.
 */
using System.Windows.Forms;
using PTControl;

namespace DordaVik.Forms
{
    /// <summary>
    /// 住院登记（入院办理；hideBaseInfo 后用作出院办理）
    /// </summary>
    public class InpatientRegistration : RegistrationForm
    {
        public DBLookupCombox dblkcbxExitway;
        public string iptTypeCode = "", claTrtFlag = "", unifPayStdType = "", mdtrtGrpType = "", dangerFlag = "", local_dise_code = "",
            oprn_oprt_code = "", oprn_oprt_name = "";

        public InpatientRegistration()
        {
            Text = "住院登记";
            // Picking an entry stores its Code column in iptTypeCode.
            dblkcbxExitway = Lookup("出院方式", Dictionary("dscg_way"), r => iptTypeCode = r["Code"].ToString());
        }

        public void hideBaseInfo()
        {
            lblBaseInfo.Visible = false;
            Text = "出院办理";
        }
    }
}
