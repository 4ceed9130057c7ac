/*
 * Builds the reconciliation and clearing grids from header/key lists. SetColumns is the shared
 * path for both parts of this partial class. It turns off automatic columns, clears any existing
 * ones and adds one column per pair, so calling a setter again replaces the layout instead of
 * appending to it.
 */
using System.Windows.Forms;

namespace DordaVik.FormSetter
{
    /// <summary>
    /// 对账清算界面的表格表头：列名即数据字段名（SQL别名、中心返回字段），界面按列名读取单元格
    /// </summary>
    public partial class GridViewSetter : GridViewSetterBase
    {
        private void SetColumns(DataGridView dgv, params string[] headerAndKey)
        {
            // Without this, binding a data source would add its own columns alongside the defined
            // ones.
            dgv.AutoGenerateColumns = false;
            dgv.Columns.Clear();
            // Pairs are read two at a time; with an odd count, the last header has no key and is
            // skipped, so 5 strings give 2 columns.
            for (int i = 0; i + 1 < headerAndKey.Length; i += 2)
                AddDGVColumn(dgv, headerAndKey[i], headerAndKey[i + 1]);
        }

        /// <summary>对总账：汇总结算信息</summary>
        public void SetHeaderTextOfCheck(DataGridView dgv)
        {
            // Sixteen pairs that mix snake_case fields with PascalCase ones such as
            // PreSelfPayAmount; each key is kept exactly as the source names it.
            SetColumns(dgv, "接口", "Interface_Dr", "险种类型", "insutype", "清算类别", "clr_type", "经办机构", "setl_optins",
                "单据类型", "BillType", "结算笔数", "fixmedins_setl_cnt", "医疗费总额", "medfee_sumamt", "基金支付总额", "fund_pay_sumamt",
                "个人账户支付", "acct_pay", "现金支付", "cash_payamt", "先行自付", "PreSelfPayAmount", "医疗救助", "MedicalAssistPay",
                "公务员补助", "CivilserviceAllowancePay", "个账共济", "AccountMutualAidAmount", "大额补充", "LargeExpensesSupplementPay",
                "企业补充", "EnterpriseSupplementPay");
        }

        /// <summary>清算汇总</summary>
        public void SetHeaderTextOfClearing(DataGridView dgv)
        {
            // Both medfee_sumamt and med_sumfee appear, as separate columns with distinct headers.
            SetColumns(dgv, "接口", "Interface_Dr", "清算类别", "clr_type", "清算方式", "clr_way", "清算经办机构", "clr_optins",
                "人次", "psntime", "医疗费总额", "medfee_sumamt", "医疗总费用", "med_sumfee", "基金申请金额", "fund_appy_sum",
                "现金支付", "cash_payamt", "个人账户支付", "acct_pay");
        }

        /// <summary>清算记录（09010067 写入的字段）</summary>
        public void SetHeaderTextOfClearingData(DataGridView dgv)
        {
            // The PascalCase keys of the stored clearing record; ClearYearMonth, Begndate and
            // Enddate hold the period.
            SetColumns(dgv, "清算申请号", "ApplyID", "清算类别", "ClrType", "清算方式", "ClrWay", "清算年月", "ClearYearMonth",
                "人次", "PersonTime", "医疗费总额", "Sumamt", "医疗总费用", "MedAcceptSumamt", "基金支付", "FundPay", "现金支付", "CashPay",
                "个人账户支付", "AccountPay", "开始日期", "Begndate", "结束日期", "Enddate", "异地标志", "OthPlcFlag", "有效标志", "ValidFlag",
                "清算时间", "OccurTime", "操作员", "Operator");
        }

        /// <summary>异地对账：结算记录</summary>
        public void SetHeaderTextOfOthPlcCheck(DataGridView dgv)
        {
            // Remote-place reconciliation rows; AdmType and BillType are shown as stored, with no
            // code translation here.
            SetColumns(dgv, "姓名", "PatientName", "人员编号", "PersonnelNO", "结算ID", "SettlementID", "就诊ID", "MdtrtID",
                "参保地", "InsuranceAreaCode", "清算类别", "ClearingType", "就诊类别", "AdmType", "单据类型", "BillType",
                "医疗费总额", "Sumamt", "基金支付", "FundPaySumamt", "个人账户支付", "AccountPaySumamt", "现金支付", "PersonCashPay",
                "结算时间", "SettlementDateTime", "有效标志", "ValidFlag");
        }

        /// <summary>HIS结算明细</summary>
        public void SetHeaderTextOfHisSettlRec(DataGridView dgv)
        {
            // Uses the same amount keys as the remote grid (Sumamt, FundPaySumamt,
            // AccountPaySumamt, PersonCashPay), so code that reads amounts by key works on either
            // grid.
            SetColumns(dgv, "结算ID", "SettlementID", "就诊ID", "MdtrtID", "人员编号", "PersonnelNO", "姓名", "PatientName",
                "险种类型", "InsuranceType", "清算类别", "ClearingType", "经办机构", "ClearingOrgan", "单据类型", "BillType",
                "医疗费总额", "Sumamt", "基金支付", "FundPaySumamt", "个人账户支付", "AccountPaySumamt", "现金支付", "PersonCashPay",
                "有效标志", "ValidFlag", "结算时间", "OccurTime");
        }

        /// <summary>中心对明细结果（result.txt）</summary>
        public void SetHeaderTextOfDgvCenterSetlRec(DataGridView dgv)
        {
            // Keys follow the fields of the center detail result; stmt_rslt and refd_setl_flag are
            // shown raw.
            SetColumns(dgv, "序号", "sn", "人员编号", "psn_no", "就诊ID", "mdtrt_id", "结算ID", "setl_id", "报文ID", "msgid",
                "对账结果", "stmt_rslt", "退费结算标志", "refd_setl_flag", "备注", "memo", "医疗费总额", "medfee_sumamt",
                "基金支付", "fund_pay_sumamt", "个人账户支付", "acct_pay");
        }

        /// <summary>跨省异地清分：HIS结算记录与中心明细匹配结果</summary>
        public void SetHeaderTextOfQueryDetail(DataGridView dgv)
        {
            // Places PascalCase HIS record keys and snake_case center keys in one row, so each HIS
            // value sits near its center counterpart, for example MdtrtID and mdtrt_id.
            SetColumns(dgv, "顺序号", "seqno", "姓名", "PatientName", "参保地", "InsuranceAreaCode", "证件号码", "CertificateNO",
                "就诊ID", "MdtrtID", "结算时间", "SettlementDateTime", "结算ID", "SettlementID", "医疗费总额", "Sumamt", "基金支付", "FundPaySumamt",
                "中心就诊ID", "mdtrt_id", "结算流水号", "setl_sn", "中心结算时间", "mdtrt_setl_time", "中心证件号码", "certno",
                "中心总费用", "medfee_sumamt", "经办机构支付", "optins_pay_sumamt", "全额垫付", "fulamt_advpay_flag",
                "医疗机构", "medins_no", "就医地", "mdtrtarea", "确认报文ID", "msgid");
        }

        /// <summary>跨省异地清分明细（3260）</summary>
        public void SetHeaderTextOfMedInsuSettlList(DataGridView dgv)
        {
            // Uses only the center-side keys of the matching grid above, so both grids read the
            // same field names for these columns.
            SetColumns(dgv, "顺序号", "seqno", "就医地", "mdtrtarea", "医疗机构", "medins_no", "证件号码", "certno", "就诊ID", "mdtrt_id",
                "结算时间", "mdtrt_setl_time", "结算流水号", "setl_sn", "全额垫付", "fulamt_advpay_flag", "总费用", "medfee_sumamt",
                "经办机构支付", "optins_pay_sumamt");
        }
    }
}
