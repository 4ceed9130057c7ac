/*
 * Lists settlement records from the insurance platform and prints one as a simple bill. The
 * parameterless constructor opens with an empty grid for a cashier to search by name, admission
 * number and time range; the JObject constructor fills the admission number and queries at once
 * without the time range. Printing takes the current grid row, or the first row when none is
 * current, and draws onto one page only those billFields entries whose column exists in the
 * result.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;

namespace DordaVik.Forms
{
    /// <summary>
    /// 医保结算单打印
    /// </summary>
    public class SettlementBillPrint : Form
    {
        public DataGridView dgvSettlRecord = new DataGridView();
        private TextBox tbPatName = new TextBox { Name = "tbPatName" };
        private TextBox tbAdmID = new TextBox { Name = "tbAdmID" };
        private DateTimePicker dtST = new DateTimePicker();
        private DateTimePicker dtED = new DateTimePicker();

        // 结算单上打印的字段：标题、BS_MedInsuSettlement 列名
        private static readonly string[,] billFields =
        {
            { "姓名", "PatientName" }, { "人员编号", "PersonnelNO" }, { "就诊ID", "MdtrtID" }, { "结算ID", "SettlementID" },
            { "结算时间", "SettlementDateTime" }, { "医疗费总额", "Sumamt" }, { "基金支付", "FundPaySumamt" },
            { "个人账户支付", "AccountPaySumamt" }, { "个人现金支付", "PersonCashPay" }
        };

        /// <summary>
        /// 打开空界面，由收款员查询结算记录
        /// </summary>
        public SettlementBillPrint()
        {
            InitializeComponent();
            // Binding an empty table up front means printing before any query finds zero rows and
            // shows the message.
            dgvSettlRecord.DataSource = new DataTable();
        }

        /// <summary>
        /// 加载该就诊的结算记录
        /// </summary>
        public SettlementBillPrint(JObject insuAdmObj)
        {
            InitializeComponent();
            tbAdmID.Text = JsonHelper.getDestValue(insuAdmObj, "admID");
            // Passing false sends empty start and end times, so the query carries only the
            // admission number and the empty name.
            querySettlement(false);
        }

        /// <summary>
        /// The default range is the current month so far: start is the first day at 00:00 (on the
        /// 17th, Today.AddDays(1 - 17) goes back 16 days) and end is 23:59:59 today. The grid is
        /// added before the top panel so it fills the space left below it.
        /// </summary>
        private void InitializeComponent()
        {
            Text = "医保结算单打印";
            Size = new Size(1000, 600);
            StartPosition = FormStartPosition.CenterScreen;
            FlowLayoutPanel pnlTop = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70, Padding = new Padding(5) };
            dtST.Format = dtED.Format = DateTimePickerFormat.Custom;
            dtST.CustomFormat = dtED.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            dtST.Width = dtED.Width = 160;
            dtST.Value = DateTime.Today.AddDays(1 - DateTime.Today.Day);
            dtED.Value = DateTime.Today.AddDays(1).AddSeconds(-1);
            Button btnQuery = new Button { Text = "查询" };
            Button btnPrint = new Button { Text = "打印" };
            Button btnClose = new Button { Text = "关闭" };
            btnQuery.Click += (s, e) => querySettlement(true);
            btnPrint.Click += btnPrint_Click;
            btnClose.Click += (s, e) => Close();
            pnlTop.Controls.AddRange(new Control[] { new Label { Text = "姓名", AutoSize = true, Margin = new Padding(3, 8, 3, 0) }, tbPatName,
                new Label { Text = "就诊号", AutoSize = true, Margin = new Padding(3, 8, 3, 0) }, tbAdmID,
                new Label { Text = "结算时间", AutoSize = true, Margin = new Padding(3, 8, 3, 0) }, dtST, dtED, btnQuery, btnPrint, btnClose });
            dgvSettlRecord.Dock = DockStyle.Fill;
            dgvSettlRecord.ReadOnly = true;
            dgvSettlRecord.AllowUserToAddRows = false;
            dgvSettlRecord.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvSettlRecord.MultiSelect = false;
            Controls.Add(dgvSettlRecord);
            Controls.Add(pnlTop);
        }

        /// <summary>
        /// 查询医保平台的结算记录（有效的结算），按就诊号、姓名，界面查询时再按结算时间
        /// </summary>
        private void querySettlement(bool byDate)
        {
            JObject joParam = new JObject();
            joParam.Add("Hospital_Dr", Global.inf.hospitalDr);
            joParam.Add("Adm_Dr", tbAdmID.Text.Trim());
            joParam.Add("PatientName", tbPatName.Text.Trim());
            // Only the query button sends the picked range; the constructor path sends empty
            // strings.
            joParam.Add("StartTime", byDate ? dtST.Text : "");
            joParam.Add("EndTime", byDate ? dtED.Text : "");
            JObject joRtn = new InvokeHelper().invokeInsuService(JsonHelper.setIrisInpar("09010144", joParam).ToString(), "查询医保结算记录");
            if (JsonHelper.parseIrisRtnValue(joRtn, out string err) != 0)
            {
                dgvSettlRecord.DataSource = new DataTable();
                MessageBox.Show("查询结算记录失败：" + err);
                return;
            }
            // On success the result.data array becomes the grid table, and the fallback keeps the
            // grid bound to a table if the conversion yields null.
            dgvSettlRecord.DataSource = joRtn["result"]["data"].ToObject<DataTable>() ?? new DataTable();
        }

        /// <summary>
        /// 打印选中的结算单
        /// </summary>
        public void btnPrint_Click(object sender, EventArgs e)
        {
            DataTable dt = (DataTable)dgvSettlRecord.DataSource;
            // 界面未显示时没有当前行，取第一行（只有一条结算时直接打印）
            int index = dgvSettlRecord.CurrentRow == null ? 0 : dgvSettlRecord.CurrentRow.Index;
            // Also covers an empty table: with 0 rows and index 0, the message is shown instead of
            // indexing past the end.
            if (dt.Rows.Count <= index)
            {
                MessageBox.Show("没有可打印的结算记录！");
                return;
            }
            DataRow dr = dt.Rows[index];
            try
            {
                PrintDocument doc = new PrintDocument { DocumentName = "医保结算单" };
                // The row is captured in the page handler, so drawing reads this record even if
                // the grid selection changes later.
                PngPrinter.Print(doc, (s, pe) => drawBill(pe, dr), "结算单_" + dr["SettlementID"]);
            }
            catch (Exception ex)
            {
                MessageBox.Show("打印结算单失败：" + ex.Message);
            }
        }

        private void drawBill(PrintPageEventArgs e, DataRow dr)
        {
            float x = e.MarginBounds.Left, y = e.MarginBounds.Top;
            using (Font title = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            using (Font font = new Font(FontFamily.GenericSansSerif, 11))
            {
                e.Graphics.DrawString(Global.inf.hospitalName + " 医保结算单", title, Brushes.Black, x, y);
                y += 50;
                for (int i = 0; i < billFields.GetLength(0); i++)
                {
                    // A field whose column is missing is skipped with no gap, because y advances
                    // only after a line is drawn.
                    if (!dr.Table.Columns.Contains(billFields[i, 1])) continue;
                    e.Graphics.DrawString(billFields[i, 0] + "：" + dr[billFields[i, 1]], font, Brushes.Black, x, y);
                    y += 28;
                }
                e.Graphics.DrawString("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.Black, x, y + 20);
            }
            // The bill is always drawn as a single page.
            e.HasMorePages = false;
        }
    }
}
