/*
 * Form for viewing, downloading, adding and editing insurance catalogue entries of the type chosen
 * in the combo box. Changing the selection runs queryDirectory, which sends service code 09010142
 * and binds the returned table to the grid. Setting index 0 on Load therefore shows the first type
 * when the form opens. The grid is re-queried after every download, and after each add or edit
 * whose save succeeds. Query and save both take the interface id from cataLogueDr, so reads and
 * writes target the same catalogue interface.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using DordaVik.Business;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 基础数据维护：医保目录下载、查询、新增与修改
    /// </summary>
    public partial class BasicData : Form
    {
        /// <summary>
        /// The 0-based selected index is passed as-is to the download and the entry dialog, but the
        /// query sends it plus one.
        /// </summary>
        private ComboBox cbxDirecType = new ComboBox { Name = "cbxDirecType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        private Label lblVersion = new Label { Name = "lblVersion", Text = "当前版本：", AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
        private UIProcessBar pbDownload = new UIProcessBar { Name = "pbDownload", Width = 200, Step = 1 };
        private DataGridView dgvDirectory = new DataGridView { Name = "dgvDirectory", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private InvokeHelper invoker = new InvokeHelper();

        public BasicData()
        {
            Text = "基础数据维护";
            Size = new Size(1100, 650);
            StartPosition = FormStartPosition.CenterScreen;
            // 序号即 MedDirDownloadProcess.SingleDownload 的目录类型
            cbxDirecType.Items.AddRange(new object[] { "西药中成药目录", "医疗服务项目目录", "医用耗材目录", "疾病与诊断目录", "手术操作目录",
                "门诊慢特病种目录", "按病种付费病种目录", "日间手术治疗病种目录", "字典表", "中药饮片目录", "医疗机构制剂目录",
                "肿瘤形态学目录", "中医疾病目录", "中医证候目录" });
            FlowLayoutPanel pnlTop = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40, Padding = new Padding(5) };
            pnlTop.Controls.Add(cbxDirecType);
            pnlTop.Controls.Add(button("btnDownload", "下载", btnDownload_Click));
            pnlTop.Controls.Add(pbDownload);
            pnlTop.Controls.Add(lblVersion);
            pnlTop.Controls.Add(button("btnAdd", "新增", btnAdd_Click));
            pnlTop.Controls.Add(button("btnEdit", "修改", btnEdit_Click));
            pnlTop.Controls.Add(button("btnOK", "确定", (s, e) => DialogResult = DialogResult.OK));
            Controls.Add(dgvDirectory);
            Controls.Add(pnlTop);
            cbxDirecType.SelectedIndexChanged += (s, e) => queryDirectory();
            // Assigning SelectedIndex raises SelectedIndexChanged, which is what triggers the
            // first query.
            Load += (s, e) => cbxDirecType.SelectedIndex = 0;
        }

        // 目录所属接口：通用目录，未设置时为本接口
        private int cataLogueDr
        {
            // For example, with InsuCurrencyCataLogue 5 and interfaceDr 3, catalogue calls use 5;
            // with InsuCurrencyCataLogue 0 they use 3.
            get { return Global.inf.InsuCurrencyCataLogue != 0 ? Global.inf.InsuCurrencyCataLogue : Global.inf.interfaceDr; }
        }

        /// <summary>
        /// Creates a named button with the given caption and attaches the click handler, so the
        /// constructor can add each button in one line.
        /// </summary>
        private static Button button(string name, string text, EventHandler click)
        {
            Button btn = new Button { Name = name, Text = text };
            btn.Click += click;
            return btn;
        }

        /// <summary>
        /// 查询医保平台中所选类型的目录
        /// </summary>
        private void queryDirectory()
        {
            JObject joParam = new JObject();
            joParam.Add("Interface_Dr", cataLogueDr);
            // HisType is 1-based, so index 0 (西药中成药目录) is sent as 1.
            joParam.Add("HisType", cbxDirecType.SelectedIndex + 1);
            JObject joRtn = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010142", joParam).ToString(), "查询医保目录");
            // A nonzero result means failure, and the grid keeps whatever it showed before.
            if (JsonHelper.parseIrisRtnValue(joRtn, out string err) != 0)
            {
                MessageBox.Show("查询医保目录失败：" + err);
                return;
            }
            // Columns come from the response; btnEdit_Click later reads its ID column.
            dgvDirectory.DataSource = joRtn["result"]["data"].ToObject<DataTable>();
        }

        /// <summary>
        /// 下载所选类型的最新目录并导入
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            MedDirDownloadProcess process = new MedDirDownloadProcess();
            // Refresh repaints the label at once instead of waiting for the message loop, so the
            // version shows while the download call is still running.
            process.VerChangeEvent += (s, ver) => { lblVersion.Text = "当前版本：" + ver; lblVersion.Refresh(); };
            if (process.AutoDownload(cbxDirecType.SelectedIndex, pbDownload, out string err) != 0)
            {
                MessageBox.Show("下载失败：" + err);
            }
            else
            {
                MessageBox.Show("下载完成");
            }
            // Runs whether the download succeeded or failed.
            queryDirectory();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // AddSingleDirectory 只有前9种目录类型
            if (cbxDirecType.SelectedIndex > 8)
            {
                MessageBox.Show("该目录不能手工新增！");
                return;
            }
            AddSingleDirectory frm = new AddSingleDirectory(cbxDirecType.SelectedIndex);
            // An empty ID tells saveDirectory to create a new entry.
            if (frm.ShowDialog() == DialogResult.OK) saveDirectory(frm.joPamam, "");
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Types above index 8 are rejected here, as in btnAdd_Click, as is an empty current
            // row.
            if (cbxDirecType.SelectedIndex > 8 || dgvDirectory.CurrentRow == null)
            {
                MessageBox.Show("请选择要修改的目录！");
                return;
            }
            // Relies on the grid being bound to a DataTable, so each bound item is a DataRowView.
            DataRow dr = ((DataRowView)dgvDirectory.CurrentRow.DataBoundItem).Row;
            AddSingleDirectory frm = new AddSingleDirectory(cbxDirecType.SelectedIndex, dr);
            if (frm.ShowDialog() == DialogResult.OK) saveDirectory(frm.joPamam, dr["ID"].ToString());
        }

        /// <summary>
        /// 保存一条目录到医保平台（ID 为空时新增，否则修改该条）
        /// </summary>
        private void saveDirectory(JObject joPamam, string id)
        {
            // JObject.Add throws if the dialog's object already holds ID or Interface_Dr.
            joPamam.Add("ID", id);
            joPamam.Add("Interface_Dr", cataLogueDr);
            JObject joRtn = invoker.invokeInsuService(JsonHelper.setIrisInpar("09010143", joPamam).ToString(), "保存医保目录");
            if (JsonHelper.parseIrisRtnValue(joRtn, out string err) != 0)
            {
                MessageBox.Show("保存医保目录失败：" + err);
                return;
            }
            // The refresh runs only after a successful save.
            queryDirectory();
        }
    }
}
