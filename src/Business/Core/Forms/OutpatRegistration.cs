namespace DordaVik.Business.Core.Forms
{
    /// <summary>
    /// 门诊登记审核页（出院审核中不显示）
    /// </summary>
    public class OutpatRegistration : System.Windows.Forms.Form
    {
    }
}
