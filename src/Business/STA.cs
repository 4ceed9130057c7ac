using System.Windows.Forms;

namespace DordaVik.Business
{
    /// <summary>
    /// 在单线程单元（STA）线程上打开的界面
    /// </summary>
    public class STA
    {
        /// <summary>
        /// 备案
        /// </summary>
        public void ToPutOnRecord()
        {
            new Forms.ToPutOnRecordForm().ShowDialog();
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
