/*
 * Drives the Clearing form through its own handlers by reflection. The constructor fills
 * Global.inf and shows a new form. Get reads fields by name, Click invokes a handler while a timer
 * closes each modal box it opens and records its text, and Rows and Select read the grids and move
 * their selection. Each test picks a tab, checks the refusal shown when nothing is selected,
 * queries a date range, selects a row, then checks the success message and the grids. The order of
 * clicks inside a test matters, because later handlers work on the rows that earlier queries
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik.Forms;
using DordaVik.Variables;
using Sunny.UI;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// The reconciliation and clearing screen against the stand-in: each test opens the screen, sets the dates,
    /// clicks as a person would and reads the grids and the messages it shows.
    /// </summary>
    [Collection("HostServer")]
    public class ClearingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so every test gets its own form, which
        /// Dispose releases.
        /// </summary>
        private readonly Clearing form;

        public ClearingTests(HostServerFixture fx)
        {
            fx.Use();
            // These are set before new Clearing() so they are already in place for anything the
            // form reads while it is built and shown.
            Global.inf.hospitalDr = 1;
            Global.inf.interfaceDr = 1;
            Global.inf.hospitalNO = "H44030300001";
            Global.inf.areaCode = "440300";
            form = new Clearing();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private T Get<T>(string name)
        {
            // The flags cover private designer fields. A misspelt name makes GetField return null,
            // and GetValue then throws NullReferenceException.
            return (T)typeof(Clearing).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        private void Tab(string page)
        {
            // The page is selected through its parent TabControl, so it must already sit in one.
            TabPage p = Get<TabPage>(page);
            ((TabControl)p.Parent).SelectedTab = p;
        }

        /// <summary>
        /// st and ed name the picker fields. from and to are any text DateTime.Parse accepts, for
        /// example "2024-11-30 23:59:59".
        /// </summary>
        private void Dates(string from, string to, string st, string ed)
        {
            Get<UIDatetimePicker>(st).Value = DateTime.Parse(from);
            Get<UIDatetimePicker>(ed).Value = DateTime.Parse(to);
        }

        /// <summary>Clicks (calls the handler of) a button or menu item and returns the messages shown, each answered with OK.</summary>
        private List<string> Click(string handler)
        {
            // The handler runs on this thread, and a modal box blocks it inside the box's own
            // message loop. That loop still dispatches WinForms Timer ticks, so every 100 ms the
            // tick below closes each visible modal form and records its text.
            List<string> shown = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.OfType<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    // The box's msgbox_text field is read when its type has one; otherwise the
                    // window caption is recorded.
                    shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(f) ?? f.Text);
                    f.Close();
                }
            };
            timer.Start();
            // Handlers get a null sender and EventArgs.Empty. Anything a handler throws arrives
            // wrapped in TargetInvocationException, and the finally block stops the timer so it
            // cannot close forms after Click returns.
            try { typeof(Clearing).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, new object[] { null, EventArgs.Empty }); }
            finally { timer.Stop(); timer.Dispose(); }
            return shown;
        }

        private DataTable Rows(string grid)
        {
            // The grids are bound to DataTables. The cast throws if a grid is bound to anything
            // else, and gives null if it is not bound yet.
            return (DataTable)Get<UIDataGridView>(grid).DataSource;
        }

        private void Select(string grid, int row)
        {
            UIDataGridView dgv = Get<UIDataGridView>(grid);
            // Making a cell of the row current selects that row, the way a click on its first cell
            // would.
            dgv.CurrentCell = dgv.Rows[row].Cells[0];
        }

        [Fact]
        public void LocalReconciliation()
        {
            Tab("tabPage1");
            // Before any query, each of these three actions shows exactly one refusal box, which
            // asks for a record to be selected or for an export first.
            Assert.Equal(new[] { "对总账失败：请先查询并选择一条汇总记录！" }, Click("tsmCheck_Single_Click"));
            Assert.Equal(new[] { "请先查询并选择一条汇总记录！" }, Click("tsm3202_Click"));
            Assert.Equal(new[] { "【9101】文件上传失败：请先导出TXT并压缩为ZIP！" }, Click("tsmUploadZIP_Click"));
            Dates("2024-11-01", "2024-11-30", "dpST", "dpED");
            // A query that succeeds shows no box, so an empty list is the success check.
            Assert.Empty(Click("Btn_Query_Click"));
            Assert.True(Rows("dgvSettlSummary").Rows.Count > 0);
            Select("dgvSettlSummary", 0);
            Assert.Equal(new[] { "对总账成功" }, Click("tsmCheck_Single_Click"));
            Assert.Equal(new[] { "批量对账全部成功！" }, Click("tsmCheck_Batch_Click"));
            Select("dgvSettlSummary", 0);
            // OnCellDoubleClick is protected on DataGridView, so it is invoked by reflection to
            // raise a double-click on cell (0,0). That fills dgvHisSettlRec, which is checked
            // next.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Get<UIDataGridView>("dgvSettlSummary"), new object[] { new DataGridViewCellEventArgs(0, 0) });
            Assert.True(Rows("dgvHisSettlRec").Rows.Count > 0);
            Assert.Empty(Click("tsmCheckDetail_Single_Click"));
            Assert.True(Rows("dgvCenterSettlRec").Rows.Count > 0);
            // After the detail check, the center grid must hold as many rows as the HIS grid.
            Assert.Equal(Rows("dgvHisSettlRec").Rows.Count, Rows("dgvCenterSettlRec").Rows.Count);
            Assert.Empty(Click("tsmAICheck_Click"));
            // The AI check must finish with no box and an empty detail log.
            Assert.Equal("", Get<UIRichTextBox>("rtbCheckDetailLog").Text);
            // The form is hidden first because ShowDialog throws on a form that is already
            // visible. The handler given to Screens.When clicks Close, and the dialog must end
            // with OK.
            form.Hide();
            Screens.When<Clearing>(f => Click("btnClose_Click"));
            Assert.Equal(DialogResult.OK, form.ShowDialog());
        }

        [Fact]
        public void OutOfAreaReconciliation()
        {
            // The out-of-area tab has its own pickers (dpST_O, dpED_O) and its own query button,
            // uiButton3.
            Tab("tabPage10");
            Assert.Equal(new[] { "异地对账失败：请先查询并选择一条结算记录！" }, Click("tsmOthPlcCheck_Click"));
            Dates("2024-11-01", "2024-11-30", "dpST_O", "dpED_O");
            Assert.Empty(Click("uiButton3_Click"));
            Assert.True(Rows("dgvOthCheck").Rows.Count > 0);
            Select("dgvOthCheck", 0);
            Assert.Equal(new[] { "异地对账成功" }, Click("tsmOthPlcCheck_Click"));
            // The check-all button writes its outcome into rtbOthCheckResultRecord instead of
            // showing a box.
            Assert.Empty(Click("uiButton2_Click"));
            Assert.Contains("当前所有人员对账成功！", Get<UIRichTextBox>("rtbOthCheckResultRecord").Text);
        }

        [Fact]
        public void ClearingApplyAndCancel()
        {
            Tab("tabPage3");
            Assert.Equal(new[] { "撤销清算失败：请先查询并选择一条清算记录！" }, Click("btnCancleClearing_Click"));
            Tab("tabPage2");
            Assert.Equal(new[] { "清算失败：请先查询并选择一条汇总记录！" }, Click("tmsClearing_2_Click"));
            Get<UIDatetimePicker>("dpST_2").Value = new DateTime(2024, 12, 1, 9, 30, 0);
            // Start 2024-12-01 09:30: going one month back must set the end to 2024-11-30
            // 23:59:59, the last second before the start's month.
            Assert.Empty(Click("btnReduceMonth_Click"));
            Assert.Equal(new DateTime(2024, 11, 30, 23, 59, 59), Get<UIDatetimePicker>("dpED_2").Value);
            Dates("2024-11-01", "2024-11-30 23:59:59", "dpST_2", "dpED_2");
            Assert.Empty(Click("btnQueryClrSum_Click"));
            Assert.True(Rows("dgvClearingSum").Rows.Count > 0);
            Select("dgvClearingSum", 0);
            Assert.Equal(new[] { "清算成功" }, Click("tmsClearing_2_Click"));
            // The clearing just applied is found by querying today's date. It is expected as the
            // last row of dgvClearingData.
            Dates(DateTime.Today.ToString("yyyy-MM-dd"), DateTime.Today.ToString("yyyy-MM-dd"), "dpST_3", "dpED_3");
            Tab("tabPage3");
            Assert.Empty(Click("btnQueryClearing_Click"));
            DataRow applied = Rows("dgvClearingData").Rows.Cast<DataRow>().Last();
            // ValidFlag "1" marks the applied clearing. After the cancel the row reads "-1", and a
            // second cancel of the same row must fail with exactly one box.
            Assert.Equal("1", applied["ValidFlag"].ToString());
            Select("dgvClearingData", Rows("dgvClearingData").Rows.Count - 1);
            Assert.Equal(new[] { "撤销清算成功" }, Click("btnCancleClearing_Click"));
            Assert.Empty(Click("btnQueryClearing_Click"));
            Assert.Equal("-1", Rows("dgvClearingData").Rows.Cast<DataRow>().Last()["ValidFlag"].ToString());
            Select("dgvClearingData", Rows("dgvClearingData").Rows.Count - 1);
            Assert.StartsWith("撤销清算失败：", Assert.Single(Click("btnCancleClearing_Click")));

            // 王五's settlement of another province, with an account payment, cleared as out-of-area
            Tab("tabPage2");
            // Index 1 of cbOtherPlaceFlag selects out-of-area clearing.
            Get<UIComboBox>("cbOtherPlaceFlag").SelectedIndex = 1;
            // DataTable.Select returns the rows whose clr_optins is 110100, and IndexOf turns the
            // first one into its grid index. [0] throws if there is no such row.
            Select("dgvClearingSum", Rows("dgvClearingSum").Rows.IndexOf(Rows("dgvClearingSum").Select("clr_optins='110100'")[0]));
            Assert.Equal(new[] { "异地清算成功" }, Click("tmsClearing_2_Click"));
        }

        [Fact]
        public void CrossProvinceConfirmation()
        {
            Tab("tabPage11");
            // Cross-province records are queried for the single day chosen in dpt_Date.
            Get<UIDatetimePicker>("dpt_Date").Value = new DateTime(2024, 11, 1);
            Assert.Empty(Click("btnQuery_Click"));
            DataTable his = Rows("dgvSettlRecord");
            Assert.True(his.Rows.Count > 0);
            // Every record's SettlementID must equal its setl_sn.
            Assert.All(his.Rows.Cast<DataRow>(), r => Assert.Equal(r["SettlementID"].ToString(), r["setl_sn"].ToString()));
            Select("dgvSettlRecord", 0);
            // An empty msgid marks an unconfirmed record, so rolling back one is refused. After
            // the batch confirm, every row must have a msgid.
            Assert.Equal(new[] { "该结算记录未确认，无需回退！" }, Click("ToolStripMenuItemSingleCancel_Click"));
            Assert.Equal(new[] { "全部异地清分结果确认成功！" }, Click("btnResultCheck_Click"));
            Assert.All(Rows("dgvSettlRecord").Rows.Cast<DataRow>(), r => Assert.NotEqual("", r["msgid"].ToString()));
            Select("dgvSettlRecord", 0);
            // The single rollback of a confirmed row shows no box, and the re-query shows its
            // msgid emptied. A single upload fills it again, and the batch cancel empties every
            // msgid.
            Assert.Empty(Click("ToolStripMenuItemSingleCancel_Click"));
            Assert.Empty(Click("btnQuery_Click"));
            Assert.Equal("", Rows("dgvSettlRecord").Rows[0]["msgid"].ToString());
            Select("dgvSettlRecord", 0);
            Assert.Equal(new[] { "上传成功" }, Click("ToolStripMenuItem_Click"));
            Assert.Empty(Click("btnQuery_Click"));
            Assert.NotEqual("", Rows("dgvSettlRecord").Rows[0]["msgid"].ToString());
            Assert.Equal(new[] { "全部异地清分结果确认撤销成功！" }, Click("btnCancelResultCheck_Click"));
            Assert.All(Rows("dgvSettlRecord").Rows.Cast<DataRow>(), r => Assert.Equal("", r["msgid"].ToString()));
        }
    }
}
