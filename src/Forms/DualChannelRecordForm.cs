/*
 * Manages dual-channel records for one person. The query button sends the entered person number to
 * MIIrisServices.QueryReferralRecord and binds result.data to the grid. The add button posts the
 * entered fields through SaveReferralRecord, and the revoke button cancels the grid's current row
 * through CancelReferralRecord. Add and revoke both rerun the query after a zero return, so the
 * grid shows the change. Any nonzero return stops the handler with a message box showing the
 * service's out text, and the OK and Cancel buttons only set the dialog result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;

namespace DordaVik.Forms
{
    /// <summary>
    /// 双通道备案（AgentFun "DualChannelRecord"）：按人员编号查询有效备案、新增备案、撤销选中的备案
    /// </summary>
    public class DualChannelRecordForm : Form
    {
        public TextBox tbPsnNo = new TextBox();
        public TextBox tbDclaDetlSn = new TextBox();
        public TextBox tbInsutype = new TextBox { Width = 60 };
        public DateTimePicker dtBegn = new DateTimePicker();
        public DateTimePicker dtEnd = new DateTimePicker();
        public Button btnQuery = new Button { Text = "查询" };
        public Button btnSave = new Button { Text = "新增" };
        public Button btnCancelRecord = new Button { Text = "撤销" };
        public DataGridView dgvRecord = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            MultiSelect = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        /// <summary>
        /// One service instance, shared by the query, add and revoke handlers for the form's
        /// lifetime.
        /// </summary>
        private MIIrisServices mIS = new MIIrisServices();

        public DualChannelRecordForm()
        {
            Text = "双通道备案";
            Size = new Size(900, 500);
            StartPosition = FormStartPosition.CenterScreen;
            dtBegn.Format = dtEnd.Format = DateTimePickerFormat.Custom;
            // With this custom format, each picker's Text is the date alone in yyyy-MM-dd form,
            // and the add handler sends that text as begndate and enddate.
            dtBegn.CustomFormat = dtEnd.CustomFormat = "yyyy-MM-dd";
            dtBegn.Width = dtEnd.Width = 110;
            btnQuery.Click += (s, e) => Query();
            btnSave.Click += btnSave_Click;
            btnCancelRecord.Click += btnCancelRecord_Click;
            FlowLayoutPanel pnlTop = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70, Padding = new Padding(5) };
            pnlTop.Controls.AddRange(new Control[] { label("人员编号"), tbPsnNo, btnQuery, label("备案流水号"), tbDclaDetlSn, label("险种"), tbInsutype,
                label("开始日期"), dtBegn, label("结束日期"), dtEnd, btnSave, btnCancelRecord });
            Button btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel pnlBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            pnlBottom.Controls.AddRange(new Control[] { btnCancel, btnOK });
            CancelButton = btnCancel;
            // The fill grid is added first so that docking places the bottom and top panels before
            // it, leaving the grid the space between them.
            Controls.AddRange(new Control[] { dgvRecord, pnlTop, pnlBottom });
        }

        private static Label label(string text)
        {
            return new Label { Text = text, AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
        }

        /// <summary>
        /// 查询人员的有效备案
        /// </summary>
        private void Query()
        {
            // A nonzero return means failure, and outParam then holds the message rather than
            // JSON; only on zero is it parsed.
            if (mIS.QueryReferralRecord(new JObject { { "psn_no", tbPsnNo.Text.Trim() } }, out string outParam) != 0)
            {
                MessageBox.Show("查询备案信息失败：" + outParam);
                return;
            }
            // Replaces the grid's source with the rows under result.data; a reply without that
            // path throws here.
            dgvRecord.DataSource = JObject.Parse(outParam)["result"]["data"].ToObject<DataTable>();
        }

        /// <summary>
        /// 新增备案，再查询
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Hospital and interface IDs come from Global.inf. Text fields are trimmed but not
            // checked, so empty values are sent as they are.
            JObject joInput = new JObject { { "Hospital_Dr", Global.inf.hospitalDr }, { "Interface_Dr", Global.inf.interfaceDr },
                { "psn_no", tbPsnNo.Text.Trim() }, { "trt_dcla_detl_sn", tbDclaDetlSn.Text.Trim() }, { "insutype", tbInsutype.Text.Trim() },
                { "begndate", dtBegn.Text }, { "enddate", dtEnd.Text } };
            if (mIS.SaveReferralRecord(joInput, out string outParam) != 0)
            {
                MessageBox.Show("插入备案信息失败：" + outParam);
                return;
            }
            Query();
        }

        /// <summary>
        /// 撤销选中的备案，再查询
        /// </summary>
        private void btnCancelRecord_Click(object sender, EventArgs e)
        {
            // With no current row the serial number is an empty string and the cancel call is
            // still made; otherwise it is read from the bound DataRowView's trt_dcla_detl_sn
            // column.
            string sn = dgvRecord.CurrentRow == null ? "" : ((DataRowView)dgvRecord.CurrentRow.DataBoundItem)["trt_dcla_detl_sn"].ToString();
            if (mIS.CancelReferralRecord(new JObject { { "trt_dcla_detl_sn", sn } }, out string outParam) != 0)
            {
                MessageBox.Show("撤销备案信息失败：" + outParam);
                return;
            }
            Query();
        }
    }
}
