using DordaVik.Forms;
using DordaVik.Variables;

namespace DordaVik.Business
{
    /// <summary>
    /// 需在 STA 线程上打开的界面（AgentFun 起线程调用）
    /// </summary>
    public class STA
    {
        /// <summary>电子处方流转：有患者证件号时按它查询就诊与处方</summary>
        public void PrescribeCirculation()
        {
            new PrescriptionCirculation(Global.pat.certNO ?? "").ShowDialog();
        }

        /// <summary>
        /// 备案
        /// </summary>
        public void ToPutOnRecord()
        {
            new ToPutOnRecordForm().ShowDialog();
        }

        /// <summary>
        /// 中心查询
        /// </summary>
        public void CenterQuery()
        {
            new Forms.CenterQuery().ShowDialog();
        }
    }
}
