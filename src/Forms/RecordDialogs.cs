/*
 * Builds a fixed-size, centred dialog holding only a title and OK and Cancel buttons, plus four
 * subclasses that differ only in the title they pass to the base constructor. Each button sets
 * DialogResult, so ShowDialog closes the form and returns OK or Cancel without any click handler.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DordaVik.Forms
{
    /// <summary>
    /// 只有标题与确定、取消的对话框
    /// </summary>
    public class OkCancelDialog : Form
    {
        public OkCancelDialog(string title)
        {
            Text = title;
            Size = new Size(360, 160);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(80, 60) };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(190, 60) };
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            // Enter acts as OK and Escape as Cancel, so the keyboard gives the same results as the
            // buttons.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }

    /// <summary>异常处理（AgentFun "Exception"）</summary>
    public class HandleException : OkCancelDialog { public HandleException() : base("异常处理") { } }

    /// <summary>备案选择（AgentFun "HospitalRegister"）</summary>
    public class ToRecordChoose : OkCancelDialog { public ToRecordChoose() : base("备案选择") { } }

    /// <summary>医保查询（AgentFun "MedInsuQuery"）</summary>
    public class MedInsuQuery : OkCancelDialog { public MedInsuQuery() : base("医保查询") { } }

    /// <summary>备案（AgentFun "ToPutOnRecord"，由 STA.ToPutOnRecord 打开）</summary>
    public class ToPutOnRecordForm : OkCancelDialog { public ToPutOnRecordForm() : base("备案") { } }
}
