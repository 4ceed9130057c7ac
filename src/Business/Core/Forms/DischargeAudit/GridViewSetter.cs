namespace DordaVik.Business.Core.Forms.DischargeAudit
{
    /// <summary>
    /// 出院审核下拉框数据（GetDBLKComboxTable、SetDBLKCombox 由基类提供）
    /// </summary>
    public class GridViewSetter : FormSetter.GridViewSetterBase
    {
    }
}
