/*
 * Builds a query form in code, with a toolbar and one tab per center query. Each button packs the
 * toolbar fields into a data object, calls the center through InvokeHelper and checks the reply
 * with parseCenterRtnValue. On success it binds the output to read-only grids; on failure it shows
 * the error and leaves the previous rows in place. The grid columns are set once in the
 * constructor.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Forms.Setters.CenterQuery;

namespace DordaVik.Forms
{
    /// <summary>
    /// 中心查询：人员慢特病用药记录（5205）、结算信息（5203）
    /// </summary>
    public class CenterQuery : Form
    {
        private TextBox tbPsnNo = new TextBox { Name = "tbPsnNo" };
        private TextBox tbSetlID = new TextBox { Name = "tbSetlID" };
        private TextBox tbMdtrtID = new TextBox { Name = "tbMdtrtID" };
        private DateTimePicker dtST = new DateTimePicker();
        private DateTimePicker dtED = new DateTimePicker();
        public DataGridView dgvResult1 = new DataGridView();
        public DataGridView dgvSettlResult3 = new DataGridView();
        public DataGridView dgvSettlResultDetail3 = new DataGridView();
        private GridViewSetter grdSetter = new GridViewSetter();
        private InvokeHelper invoker = new InvokeHelper();

        public CenterQuery()
        {
            Text = "中心查询";
            Size = new Size(1100, 650);
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel pnlTop = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70, Padding = new Padding(5) };
            // Both pickers display the same text format that is sent as begntime and endtime, so
            // the request times match what the user sees.
            dtST.Format = dtED.Format = DateTimePickerFormat.Custom;
            dtST.CustomFormat = dtED.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            dtST.Width = dtED.Width = 160;
            // Starts at midnight on the first day of this month: on day 15, AddDays(1 - 15) moves
            // back 14 days.
            dtST.Value = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            // Ends one second before tomorrow, at 23:59:59 today, so the whole current day is
            // included.
            dtED.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
            Button btnQueryDrug = new Button { Name = "btnQueryDrug", Text = "用药记录查询", AutoSize = true };
            Button btnQuerySettl = new Button { Name = "btnQuerySettl", Text = "结算信息查询", AutoSize = true };
            Button btnClose = new Button { Text = "关闭" };
            btnQueryDrug.Click += btnQueryDrug_Click;
            btnQuerySettl.Click += btnQuerySettl_Click;
            btnClose.Click += (s, e) => Close();
            // The FlowLayoutPanel lays these out left to right in this order, so each label comes
            // just before its input.
            pnlTop.Controls.AddRange(new Control[] { label("人员编号"), tbPsnNo, label("开始"), dtST, label("结束"), dtED, btnQueryDrug,
                label("结算ID"), tbSetlID, label("就诊ID"), tbMdtrtID, btnQuerySettl, btnClose });

            TabControl tc = new TabControl { Dock = DockStyle.Fill };
            TabPage tp1 = new TabPage("人员慢特病用药记录");
            TabPage tp3 = new TabPage("结算信息");
            SplitContainer sc = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            foreach (DataGridView dgv in new[] { dgvResult1, dgvSettlResult3, dgvSettlResultDetail3 })
            {
                dgv.Dock = DockStyle.Fill;
                dgv.ReadOnly = true;
                dgv.AllowUserToAddRows = false;
            }
            tp1.Controls.Add(dgvResult1);
            sc.Panel1.Controls.Add(dgvSettlResult3);
            sc.Panel2.Controls.Add(dgvSettlResultDetail3);
            tp3.Controls.Add(sc);
            tc.TabPages.Add(tp1);
            tc.TabPages.Add(tp3);
            // The Fill control is added before the Top panel; docking processes controls in
            // reverse order of addition, so the panel takes the top strip first and the tabs fill
            // the rest.
            Controls.Add(tc);
            Controls.Add(pnlTop);
            // Columns are defined before any DataSource is set, so the header rows appear before
            // the first query.
            grdSetter.SetHeaderTextOfResult1(dgvResult1);
            grdSetter.SetHeaderTextOfSettlResult3(dgvSettlResult3);
            grdSetter.SetHeaderTextOfSettlResultDetail3(dgvSettlResultDetail3);
        }

        private static Label label(string text)
        {
            return new Label { Text = text, AutoSize = true, Margin = new Padding(3, 8, 3, 0) };
        }

        /// <summary>
        /// 5205 人员慢特病用药记录查询
        /// </summary>
        private void btnQueryDrug_Click(object sender, EventArgs e)
        {
            JObject joData = new JObject();
            joData.Add("psn_no", tbPsnNo.Text.Trim());
            // dtST.Text uses the custom format, for example a time of 00:00:00 on the start day.
            joData.Add("begntime", dtST.Text);
            joData.Add("endtime", dtED.Text);
            JObject joRtn = invoker.invokeCenterService(TradeEnum.PsnChronicDrugQuery, new JObject { { "data", joData } });
            if (JsonHelper.parseCenterRtnValue(joRtn, out string err) != 0)
            {
                MessageBox.Show("用药记录查询失败：" + err);
                return;
            }
            // feedetail must be an array of flat objects for ToObject<DataTable>; a missing output
            // or feedetail throws here.
            dgvResult1.DataSource = joRtn["output"]["feedetail"].ToObject<DataTable>();
        }

        /// <summary>
        /// 5203 结算信息查询
        /// </summary>
        private void btnQuerySettl_Click(object sender, EventArgs e)
        {
            JObject joData = new JObject();
            joData.Add("psn_no", tbPsnNo.Text.Trim());
            joData.Add("setl_id", tbSetlID.Text.Trim());
            // Empty text boxes are sent as empty strings rather than omitted.
            joData.Add("mdtrt_id", tbMdtrtID.Text.Trim());
            JObject joRtn = invoker.invokeCenterService(TradeEnum.SettlementInfoQuery, new JObject { { "data", joData } });
            if (JsonHelper.parseCenterRtnValue(joRtn, out string err) != 0)
            {
                MessageBox.Show("结算信息查询失败：" + err);
                return;
            }
            // setlinfo is a single object, so it is wrapped in a JArray to become a one-row table;
            // setldetail is already a list.
            dgvSettlResult3.DataSource = new JArray(joRtn["output"]["setlinfo"]).ToObject<DataTable>();
            dgvSettlResultDetail3.DataSource = joRtn["output"]["setldetail"].ToObject<DataTable>();
        }
    }
}
