/*
 * Builds the discharge audit window in code. A tab control holds five pages that host other forms
 * embedded by AddForm. A bottom panel holds the audit result, the memo and the confirm button. The
 * controls are public so callers can fill and read them, and the confirm click is raised as
 * ConfirmClicked.
 */
using System;
using System.Windows.Forms;

namespace DordaVik.Business.Core.Forms
{
    /// <summary>
    /// 出院审核：患者信息、入院登记、出院登记、门诊登记、费用明细各一页，底部为审核结论、审核意见与确认
    /// </summary>
    public class AuditForm : Form
    {
        public TabControl tcAudit = new TabControl { Dock = DockStyle.Fill };
        public TabPage tpPatientInfo = new TabPage("患者信息"), tpAdmissionRegistration = new TabPage("入院登记"),
            tpDischargeRegistration = new TabPage("出院登记"), tpOutpatRegistration = new TabPage("门诊登记"), tpFeeDetail = new TabPage("费用明细");
        public RadioButton rbPass = new RadioButton { Text = "审核通过", Left = 10, Top = 8, AutoSize = true },
            rbNotAudited = new RadioButton { Text = "暂未审核", Left = 120, Top = 8, AutoSize = true },
            rbReject = new RadioButton { Text = "审核被拒", Left = 230, Top = 8, AutoSize = true };
        public RichTextBox rtbMemo = new RichTextBox { Left = 10, Top = 36, Width = 600, Height = 50 };
        public Button btnConfirm = new Button { Text = "确认", Left = 630, Top = 50 };

        public event EventHandler ConfirmClicked;

        /// <summary>1 通过，0 暂未审核，-1 被拒</summary>
        public int auditStatus
        {
            // Reads 0 when neither pass nor reject is checked.
            get { return rbPass.Checked ? 1 : rbReject.Checked ? -1 : 0; }
            // Any value other than 1 or -1 selects "not audited", so setting 5 reads back as 0.
            set { rbPass.Checked = value == 1; rbReject.Checked = value == -1; rbNotAudited.Checked = value != 1 && value != -1; }
        }

        public string memo
        {
            get { return rtbMemo.Text; }
            set { rtbMemo.Text = value; }
        }

        public AuditForm()
        {
            Text = "出院审核";
            Width = 1000;
            Height = 700;
            StartPosition = FormStartPosition.CenterScreen;
            tcAudit.TabPages.AddRange(new[] { tpPatientInfo, tpAdmissionRegistration, tpDischargeRegistration, tpOutpatRegistration, tpFeeDetail });
            Panel pnlBottom = new Panel { Dock = DockStyle.Bottom, Height = 95 };
            pnlBottom.Controls.AddRange(new Control[] { rbPass, rbNotAudited, rbReject, rtbMemo, btnConfirm });
            // The fill-docked tab control is added before the bottom panel. WinForms docks
            // controls in reverse order of adding, so the panel claims the bottom edge first and
            // the tabs fill the rest.
            Controls.Add(tcAudit);
            Controls.Add(pnlBottom);
            btnConfirm.Click += (s, e) => ConfirmClicked?.Invoke(this, e);
            // Mono 模态显示时会禁用所有其他窗体，包括嵌在页签中的窗体：显示后重新启用它们
            Shown += (s, e) => { foreach (TabPage tp in tcAudit.TabPages) foreach (Control c in tp.Controls) c.Enabled = true; };
        }

        /// <summary>
        /// 把窗体嵌入到页签中
        /// </summary>
        public void AddForm(TabPage tp, Form frm)
        {
            // TopLevel must be false before a form can be placed inside another control.
            frm.TopLevel = false;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.Dock = DockStyle.Fill;
            // Replaces whatever the page held before.
            tp.Controls.Clear();
            tp.Controls.Add(frm);
            frm.Show();
        }
    }
}
