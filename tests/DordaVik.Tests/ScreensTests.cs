/*
 * Tests that drive the WinForms screens and the catalogue download against the shared host server,
 * then check what the screens show or what the insurance service stored afterwards. Each screen
 * test first registers with Screens.When the actions for one form type: fill fields, click
 * buttons, copy grid counts into locals, then close or confirm. Only after that does it open the
 * form, so the registration must come first. Assertions run once the form has returned.
 * CenterSettlement and Catalogue are helpers that set up center data and read back the stored
 * catalogue rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Helper;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Tests in the "HostServer" collection run one after another and share the fixture, which
    /// matters because they change static Global.inf values and shared tables.
    /// </summary>
    [Collection("HostServer")]
    public class ScreensTests
    {
        public ScreensTests(HostServerFixture fx)
        {
            // Called for every test instance, since xUnit builds a new class instance per test.
            fx.Use();
        }

        private static T Find<T>(Control f, string name) where T : Control
        {
            // Searches nested controls too and takes the first match; it throws if no control has
            // that name or if the control is not of type T.
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>A stored settlement in the center: visit, one drug fee, settlement; returns setl_id.</summary>
        private static string CenterSettlement(string psnNo)
        {
            InvokeHelper inv = new InvokeHelper();
            // The ticks make the visit number unique per run; the mdtrt_id returned here is passed
            // on to the fee upload and the settlement.
            JObject reg = inv.invokeCenterService(TradeEnum.OutpatientRegistration, new JObject { { "data", new JObject { { "psn_no", psnNo },
                { "insutype", "310" }, { "med_type", "11" }, { "ipt_otp_no", "MZ" + DateTime.Now.Ticks } } } });
            string mdtrtId = JsonHelper.getDestValue(reg, "output.data.mdtrt_id");
            inv.invokeCenterService(TradeEnum.OutpatientFeeUpload, new JObject { { "feedetail", new JArray(new JObject { { "feedetl_sn", "1" },
                { "mdtrt_id", mdtrtId }, { "psn_no", psnNo }, { "med_list_codg", "XJ01CRA184E001010101924" }, { "cnt", 2 }, { "pric", 25.8 } }) } });
            JObject setl = inv.invokeCenterService(TradeEnum.OutpatientSettlement, new JObject { { "data", new JObject { { "psn_no", psnNo },
                { "mdtrt_id", mdtrtId }, { "insutype", "310" } } } });
            // This can be empty if the reply lacks the path, which is why the test asserts setlId
            // is not "".
            return JsonHelper.getDestValue(setl, "output.setlinfo.setl_id");
        }

        [Fact]
        public void CenterQueryFillsItsGrids()
        {
            string setlId = CenterSettlement("44030000000001");
            int drugRows = 0, settlRows = 0, detailRows = 0;
            // The callback only records counts into the outer locals; the asserts that use them
            // run after the form has closed.
            Screens.When<CenterQuery>(f =>
            {
                Find<TextBox>(f, "tbPsnNo").Text = "44030000000001";
                Find<Button>(f, "btnQueryDrug").PerformClick();
                drugRows = f.dgvResult1.Rows.Count;
                Find<TextBox>(f, "tbSetlID").Text = setlId;
                Find<Button>(f, "btnQuerySettl").PerformClick();
                settlRows = f.dgvSettlResult3.Rows.Count;
                detailRows = f.dgvSettlResultDetail3.Rows.Count;
                // The form must close here, or the screen call below never returns.
                f.Close();
            });
            new STA().CenterQuery();
            Assert.NotEqual("", setlId);
            Assert.True(drugRows >= 1);
            // Exactly one settlement and one detail row are expected, because CenterSettlement
            // uploaded a single fee line.
            Assert.Equal(1, settlRows);
            Assert.Equal(1, detailRows);
        }

        private static JArray Catalogue(int hisType)
        {
            // The catalogue interface is InsuCurrencyCataLogue when it is nonzero, otherwise
            // interfaceDr; the cast throws if result.data is missing or not an array.
            return (JArray)new InvokeHelper().invokeInsuService(JsonHelper.setIrisInpar("09010142", new JObject { { "Interface_Dr", Global.inf.InsuCurrencyCataLogue != 0 ? Global.inf.InsuCurrencyCataLogue : Global.inf.interfaceDr },
                { "HisType", hisType } }).ToString(), "")["result"]["data"];
        }

        [Fact]
        public void BasicDataDownloadsOneCatalogueType()
        {
            // Removing the local download folders makes AutoDownload start from nothing rather
            // than reuse earlier files.
            foreach (string dir in new[] { "YBDLOAD", "Download" })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            MedDirDownloadProcess process = new MedDirDownloadProcess();
            string version = "";
            // Keeps the last version reported through the event, so it can be compared after the
            // download.
            process.VerChangeEvent += (s, v) => version = v;
            // A return of 0 means success; err is used as the assertion message if it fails.
            Assert.True(0 == process.AutoDownload(2, new Sunny.UI.UIProcessBar(), out string err), err);
            Assert.Single(Catalogue(3), r => (string)r["Code"] == "C01020100101000000001" && (string)r["VersionNO"] == "20230101000001");
            Assert.Equal("20230101000001", version);
            // the center has no newer version: reported, nothing changes
            Assert.NotEqual(0, new MedDirDownloadProcess().AutoDownload(2, new Sunny.UI.UIProcessBar(), out err));
            Assert.Contains("20230101000001", err);
            // Still a single row, so the failed run inserted no duplicate.
            Assert.Single(Catalogue(3), r => (string)r["Code"] == "C01020100101000000001");
        }

        /// <summary>The box a label of the dialog names: the next control in tab order, which the label's mnemonic reaches.</summary>
        private static TextBox ByLabel(Form a, string label)
        {
            Control pnl = Find<Panel>(a, "pnlClient");
            // GetNextControl moves forward in tab order from the label inside pnlClient. First
            // throws if no label has this text, and the cast throws if the next control is not a
            // TextBox.
            return (TextBox)pnl.GetNextControl(pnl.Controls.OfType<Label>().First(l => l.Text == label), true);
        }

        [Fact]
        public void BasicDataAddsAndEditsAnEntry()
        {
            // A tick-based code keeps each run's entry unique, so Assert.Single below does not
            // match rows left by earlier runs.
            string code = "T" + DateTime.Now.Ticks;
            Screens.When<BasicData>(f =>
            {
                Find<ComboBox>(f, "cbxDirecType").SelectedIndex = 1;
                // Registered before btnAdd is clicked, because that click opens the add dialog.
                Screens.When<AddSingleDirectory>(a =>
                {
                    Find<TextBox>(a, "tbCode").Text = code;
                    Find<TextBox>(a, "tbName").Text = "新增项目";
                    Find<TextBox>(a, "tbLocateName").Text = "省码名称";
                    Find<TextBox>(a, "tbCategory").Text = "检查类";
                    Find<TextBox>(a, "tbCompany").Text = "销售公司甲";
                    Find<ComboBox>(a, "cbxChargeItemType").SelectedValue = "03";
                    ByLabel(a, "国家项目编码").Text = "N0001";
                    ByLabel(a, "国家项目名称").Text = "国家项目甲";
                    Find<Button>(a, "btnYes").PerformClick();
                });
                Find<Button>(f, "btnAdd").PerformClick();
                DataGridView dgv = Find<DataGridView>(f, "dgvDirectory");
                // Takes the last row with the new code and makes it current, so btnEdit acts on
                // that entry.
                dgv.CurrentCell = dgv.Rows.Cast<DataGridViewRow>().Last(r => r.Cells["Code"].Value.ToString() == code).Cells["Name"];
                // A second registration for the edit dialog, which changes only the name.
                Screens.When<AddSingleDirectory>(a => { Find<TextBox>(a, "tbName").Text = "修改项目"; Find<Button>(a, "btnYes").PerformClick(); });
                Find<Button>(f, "btnEdit").PerformClick();
                Find<Button>(f, "btnOK").PerformClick();
            });
            // btnOK must end the dialog with OK for this assertion to pass.
            Assert.Equal(DialogResult.OK, new BasicData().ShowDialog());
            JArray rows = Catalogue(2);
            Assert.Single(rows, r => (string)r["Code"] == code);
            JToken row = rows.First(r => (string)r["Code"] == code);
            Assert.Equal("修改项目", (string)row["Name"]);
            // the edit only renamed it: what was typed and picked on adding is kept, each under its own key
            Assert.Equal(new[] { "省码名称", "检查类", "销售公司甲", "03", "N0001", "国家项目甲" },
                new[] { "LocateName", "CategoryName", "Company", "ChargeItemType", "NationalCode", "NationalName" }.Select(k => (string)row[k]));
        }

        [Fact]
        public void ClearingEmptiesTheDictionariesOfAnInterfaceWithoutThem()
        {
            // a second insurance interface on the platform, with no dictionaries of its own
            InvokeHelper inv = new InvokeHelper();
            // Sends raw SQL text through the service call and returns its reply.
            Func<string, JObject> sql = s => inv.invokeInsuService(JsonHelper.setIrisInpar("09010019", new JObject { { "sqlStr", s } }).ToString(), "");
            // The inserted interface has InsuCurrencyCataLogue 0 and no dictionary rows of its
            // own.
            sql("INSERT INTO BS_MedInsuInterface (InterfaceName, InterfaceID, HospitalDr, HospitalNO, HospitalName, AreaCode, InsuCurrencyCataLogue, ValidFlag)"
                + " VALUES ('第二医保接口', '440301', 1, 'H44030300001', '示例医院', '440300', 0, 1)");
            Global.inf.interfaceDr = 1;
            Clearing form = new Clearing();
            try
            {
                form.Show();
                UIComboBox insuType = Find<UIComboBox>(form, "cbxInsuType");
                // The default interface lists two insurance types, and picking the second
                // interface (index 1) must empty the list.
                Assert.Equal(2, insuType.Items.Count);
                Find<UIComboBox>(form, "cbxInterface").SelectedIndex = 1;
                Assert.Equal(0, insuType.Items.Count);
            }
            finally
            {
                // The finally block restores interfaceDr and deletes the inserted row even when an
                // assertion fails, so later tests see the table unchanged.
                form.Dispose();
                Global.inf.interfaceDr = 1;
                sql("DELETE FROM BS_MedInsuInterface WHERE InterfaceName='第二医保接口'");
            }
        }
    }
}
