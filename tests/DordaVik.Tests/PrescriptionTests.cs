/*
 * Drives the e-prescription screen, PrescriptionCirculation, through its upload, cancel and query
 * jobs against the shared fixture. Open initialises the environment the way the
 * PrescribeCirculation call does and shows the form. Buttons are pressed by invoking their private
 * handlers through reflection. Click catches and closes the message box a handler raises and
 * returns its text, or null when none appeared. Screens opened during an upload (card choice,
 * insurance choice, registration) are answered by handlers queued with Screens beforehand. Shared
 * and Both upload their prescriptions once per run and keep the result in static fields, so the
 * query tests reuse them in whatever order they run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DordaVik.Business;
using DordaVik.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// The jobs of the e-prescription screen against the stand-in: the screen is shown, its buttons' handlers run and
    /// each message box is read and closed.
    /// </summary>
    [Collection("HostServer")]
    public class PrescriptionTests
    {
        private readonly HostServerFixture fx;

        public PrescriptionTests(HostServerFixture fx)
        {
            this.fx = fx;
            // Runs before each test, since xUnit builds a new instance for every one.
            fx.Use();
        }

        /// <summary>The environment as AgentFun "PrescribeCirculation" sets it up.</summary>
        private void Init()
        {
            // The same shape as the kiosk request, but with a cashier session that carries a
            // location and an empty params entry.
            JObject req = new JObject {
                { "businessType", "PrescribeCirculation" },
                { "session", new JArray(new JObject { { "userCode", "U001" }, { "userName", "收款员" }, { "hospID", "1" }, { "locID", "MZ01" }, { "locDesc", "门诊" } }) },
                { "interfaceinfo", new JObject { { "ID", 1 }, { "HospitalDr", 1 }, { "HospitalName", "示例医院" }, { "HospitalNO", "H44030300001" },
                    { "AreaCode", "440300" }, { "CenterURL", fx.Url + "/center" } } },
                { "params", new JArray(new JObject()) } };
            Assert.Equal(0, new HisMainBusiness().initEnvironment(req.ToString(), out string err));
            // The fixture is applied again after initialisation, so its settings hold over what
            // init set.
            fx.Use();
            // Global.pat is reset so that no patient from an earlier test carries into the screen.
            Global.pat = new Patients();
        }

        private PrescriptionCirculation Open()
        {
            Init();
            PrescriptionCirculation f = new PrescriptionCirculation();
            f.Show();
            // Pending messages are processed so the form has finished showing before its controls
            // are read.
            Application.DoEvents();
            return f;
        }

        private static T Get<T>(Form f, string name)
        {
            // Reads a private field of the form by name; a wrong name throws
            // NullReferenceException and a wrong type throws InvalidCastException.
            return (T)typeof(PrescriptionCirculation).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        /// <summary>Runs a button's handler and returns the text of the message box it shows (closed here).</summary>
        private static string Click(Form f, string handler)
        {
            string msg = null;
            // The handler runs on this thread and blocks inside the modal box, so a WinForms timer
            // ticking every 200 ms in that box's message loop is what finds and closes it.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The box is found by type name among the open forms, and its text is read from
                // its private msgbox_text field.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(m => m.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                // The timer stops at the first box, so each click captures a single message.
                timer.Dispose();
                msg = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            timer.Start();
            // The form is passed as the sender. If no box appears, msg stays null, which tests
            // assert for handlers that should stay silent. The finally block disposes the timer
            // even when the handler throws.
            try { typeof(PrescriptionCirculation).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty }); }
            finally { timer.Dispose(); }
            return msg;
        }

        private static void Select(DataGridView dgv, string column, string value)
        {
            // Makes current the first cell of the row whose column holds value; First throws when
            // no row matches.
            dgv.CurrentCell = dgv.Rows.Cast<DataGridViewRow>().First(r => r.Cells[column].Value.ToString() == value).Cells[0];
        }

        /// <summary>Finds the patient's visits, picks the one of the prescription, then 7101 (registering the visit through the card screens), 7102 and 7103.</summary>
        private PrescriptionCirculation Upload(string certNo, string insutype, string presNo, bool mistake = false)
        {
            PrescriptionCirculation f = Open();
            Get<Sunny.UI.UITextBox>(f, "tb_CertNo").Text = certNo;
            Assert.Null(Click(f, "btnGetInfo_Click"));
            // When the lookup has already picked the wanted prescription, the row click is
            // skipped; otherwise the row is selected and the cell-click handler is invoked with
            // null event args.
            if (f.presNo != presNo)
            {
                Select(Get<DataGridView>(f, "dgv_HISRegInfo"), "prescNo", presNo);
                typeof(PrescriptionCirculation).GetMethod("dgv_HISRegInfo_CellClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, null });
            }
            Assert.Equal(presNo, f.presNo);
            Assert.Equal("阿莫西林胶囊", Get<DataGridView>(f, "dgv_PrescriptionInfo").Rows[0].Cells["itemName"].Value);
            // With mistake set, an upload before the pre-check and signature must be refused with
            // the e-signature message.
            if (mistake) Assert.Contains("电子签名信息", Click(f, "btnPresUpload_Click"));

            // Queued for the pre-check: the card choice gets type 02 and the certificate number,
            // the insurance choice gets the row with insutype, and registration closes with OK.
            Screens.When<ChooseCard>(c => { c.cardType = "02"; c.tbID.Text = certNo; c.DialogResult = DialogResult.OK; });
            Screens.When<PatientInsuInfo>(c => { Select(c.dgvInsuInfo, "insutype", insutype); c.DialogResult = DialogResult.OK; });
            Screens.Close<OutpatientRegistration>(DialogResult.OK);
            Assert.Equal("电子处方上传预核验成功！", Click(f, "btnUpload_Pre_Click"));
            // The pre-check registers the visit, so Global.pat now holds a visit id.
            Assert.NotEqual("", Global.pat.mdtrtID);
            Assert.Equal("电子处方医保电子签名成功！", Click(f, "btnElcSign_Click"));
            Assert.Equal("【7103】电子处方上传成功！", Click(f, "btnPresUpload_Click"));
            return f;
        }

        private const string WangWu = "110101197003033456";
        /// <summary>
        /// Holds the hiRxno of the single RX2101001 upload; it is static, so it lives across test
        /// instances.
        /// </summary>
        private static string shared;

        /// <summary>Prescription RX2101001 of 王五, uploaded once for the query jobs.</summary>
        private string Shared()
        {
            // The form is disposed once its hiRxno has been taken.
            if (shared == null) using (PrescriptionCirculation f = Upload(WangWu, "310", "RX2101001")) shared = f.hiRxno;
            return shared;
        }

        private static bool both;

        /// <summary>RX2102001 of 王五 uploaded once as well, after RX2101001, so that his lists hold two rows.</summary>
        private string Both()
        {
            // Shared is called first, so the uploads always go RX2101001 then RX2102001, whichever
            // test comes first.
            string hiRxno = Shared();
            if (!both) { Upload(WangWu, "310", "RX2102001").Dispose(); both = true; }
            return hiRxno;
        }

        [Fact]
        public void LooksUpPreChecksSignsAndUploads()
        {
            Init();
            Global.pat.certNO = "440301198505052345";
            string opened = null;
            // The handler records the prescription and certificate number the form opened with,
            // then closes it.
            Screens.When<PrescriptionCirculation>(s => { opened = s.presNo + " " + Get<Sunny.UI.UITextBox>(s, "tb_CertNo").Text; s.Close(); });
            new STA().PrescribeCirculation();
            Assert.Equal("RX2001001 440301198505052345", opened);

            // This run passes mistake, so an early upload is refused before the proper sequence is
            // followed.
            using (PrescriptionCirculation f = Upload("440301198505052345", "390", "RX2001001", true))
            {
                Global.pat.adm_Dr = 2001;
                Assert.Equal(0, new HisIrisServices().GetHisPatBaseInfo(out string his));
                // After the upload, the HIS holds the same visit id, the prescription status has
                // moved to B, and the upload record carries the form's hiRxno.
                Assert.Equal(Global.pat.mdtrtID, JObject.Parse(his)["result"]["mdtrtID"].ToString());
                JObject visit = new HisIrisServices().GetHISRegInfo(new JObject { { "patInfo", "440301198505052345" } });
                Assert.Equal("B", visit["result"]["rows"][0]["prescStatus"].ToString());
                Assert.Equal(0, new MIIrisServices().GetPresCirUploadRecordInfo("RX2001001", out string rec));
                Assert.Equal(f.hiRxno, JArray.Parse(rec)[0]["HiRxno"].ToString());
            }
        }

        [Fact]
        public void UndoesAnUploadWithReasonAndDoctor()
        {
            // RX2102001 is the one cancelled, so the RX2101001 upload the other tests use stays in
            // place.
            Both();
            using (PrescriptionCirculation f = Open())
            {
                Get<Sunny.UI.UITextBox>(f, "tb_CertnoQuery").Text = WangWu;
                // rg_type index 1 is used for the list the cancellation is picked from, and index
                // 2 for the list that shows its undo fields.
                Get<Sunny.UI.UIRadioButtonGroup>(f, "rg_type").SelectedIndex = 1;
                Assert.Null(Click(f, "btnQuery_Click"));
                DataGridView master = Get<DataGridView>(f, "dgv_Master");
                // Sorted descending so that selection has to follow the chosen row rather than its
                // bound position.
                master.Sort(master.Columns["HospRxno"], ListSortDirection.Descending);
                Select(master, "HospRxno", "RX2102001");
                // With no reason typed yet, the cancellation is refused with a prompt.
                Assert.Equal("请输入撤销原因！", Click(f, "btnCancel_Click"));

                Get<Sunny.UI.UIRichTextBox>(f, "rtb_CancelReason").Text = "患者要求撤销";
                PTControl.DBLookupCombox doc = f.cbx_DocInfo;
                // The doctor in the lookup's second row is picked through its private Choose
                // method, which sets f.DrName.
                typeof(PTControl.DBLookupCombox).GetMethod("Choose", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(doc, new object[] { doc.DataGridView.Rows[1] });
                Assert.Equal("林医生", f.DrName);
                Assert.Equal("【7104】医保电子处方撤销成功！", Click(f, "btnCancel_Click"));

                Get<Sunny.UI.UIRadioButtonGroup>(f, "rg_type").SelectedIndex = 2;
                Click(f, "btnQuery_Click");
                DataGridViewRow row = Get<DataGridView>(f, "dgv_Master").Rows.Cast<DataGridViewRow>().Single(r => r.Cells["HospRxno"].Value.ToString() == "RX2102001");
                // The cancelled row must carry the typed reason and the chosen doctor; the
                // upload-info list then holds only RX2102001, and its HIS status has become C.
                Assert.Equal("患者要求撤销", row.Cells["UndoRea"].Value);
                Assert.Equal("林医生", row.Cells["UndoDrName"].Value);
                Assert.Null(Click(f, "btn_QueryUploadInfo_Click"));
                Assert.Equal("RX2102001", Get<DataGridView>(f, "dgv_PresUploadInfo").Rows.Cast<DataGridViewRow>().Single().Cells["HospRxno"].Value);
                JObject visit = new HisIrisServices().GetHISRegInfo(new JObject { { "patInfo", WangWu } });
                Assert.Equal("C", visit["result"]["rows"].Single(r => r["prescNo"].ToString() == "RX2102001")["prescStatus"].ToString());
            }
        }

        [Fact]
        public void ListsPreChecksAndShowsThePrescriptionDetail()
        {
            string hiRxno = Shared();
            using (PrescriptionCirculation f = Open())
            {
                Get<Sunny.UI.UITextBox>(f, "tb_PresCertNo").Text = WangWu;
                // The pre-check list is filtered by certificate number. Selecting hiRxno and
                // running the insurer query fills the main, detail, visit and diagnosis grids.
                Assert.Null(Click(f, "tb_QueryPresPreCheck_Click"));
                Select(Get<DataGridView>(f, "dgv_PresPreChekInfo"), "HiRxno", hiRxno);
                Assert.Null(Click(f, "btn_InsuQuery_Click"));
                Assert.Equal(hiRxno, Get<DataGridView>(f, "dgv_Main_tb").Rows[0].Cells["hiRxno"].Value);
                Assert.Equal("XJ01CAA040A001010100001", Get<DataGridView>(f, "dgv_DetlList_tb").Rows[0].Cells["medListCodg"].Value);
                Assert.Equal("王五", Get<DataGridView>(f, "dgv_Otpinfo_tb").Rows[0].Cells["patnName"].Value);
                Assert.Equal("J02.900", Get<DataGridView>(f, "dgv_DiseList_tb").Rows[0].Cells["diagCode"].Value);
            }
        }

        [Fact]
        public void ShowsAuditAndTakeDrugResults()
        {
            string hiRxno = Shared();
            using (PrescriptionCirculation f = Open())
            {
                Assert.Null(Click(f, "btn_QueryUploadInfo_Click"));
                Select(Get<DataGridView>(f, "dgv_PresUploadInfo"), "HiRxno", hiRxno);
                // Querying the audit result also stamps RxChkTime on the upload record, which
                // shows once the list is reloaded and the row selected again.
                Assert.Equal("【7106】电子处方审核结果查询成功！", Click(f, "uiButton5_Click"));
                Assert.Equal("审核通过", Get<DataGridView>(f, "dgv_PresAuditResults").Rows[0].Cells["rxChkStasName"].Value);
                Click(f, "btn_QueryUploadInfo_Click");
                Select(Get<DataGridView>(f, "dgv_PresUploadInfo"), "HiRxno", hiRxno);
                Assert.NotEqual("", Get<DataGridView>(f, "dgv_PresUploadInfo").CurrentRow.Cells["RxChkTime"].Value.ToString());
                // The take-drug query fills the third tab's boxes with the prescription's number
                // and states.
                Assert.Null(Click(f, "btnTakeDrug_Click"));
                Assert.Equal(hiRxno, Get<Sunny.UI.UITextBox>(f, "tbHiRxNO_3").Text);
                Assert.Equal("有效", Get<Sunny.UI.UITextBox>(f, "tbRxStateName_3").Text);
                Assert.Equal("未取药", Get<Sunny.UI.UITextBox>(f, "tbRxUseStateName_3").Text);
            }
        }

        [Fact]
        public void QueriesByInsurerNumberAndFindsDrugStores()
        {
            string hiRxno = Shared();
            using (PrescriptionCirculation f = Open())
            {
                Get<Sunny.UI.UITextBox>(f, "tbHiRxno").Text = hiRxno;
                // The query by insurer number fills dgvRxDetail, and the store search then reads
                // its rows.
                Assert.Null(Click(f, "btnQueryRxInfo_Click"));
                Assert.Equal("2", Get<DataGridView>(f, "dgvRxDetail").Rows[0].Cells["drugTotlcnt"].Value.ToString());
                Assert.Null(Click(f, "btnQueryDrugStoreInfo_Click"));
                Assert.Equal("P44030500002", Get<DataGridView>(f, "dgvStore").Rows.Cast<DataGridViewRow>().Single().Cells["fixmedinsCode"].Value);
                Assert.Equal("阿莫西林胶囊", Get<DataGridView>(f, "dgvInventory").Rows[0].Cells["medinsListName"].Value);

                // a prescription of two drugs, as 7105 lists it: the store that has both shows both
                DataTable two = new DataTable();
                two.Columns.Add("medListCodg");
                two.Columns.Add("drugTotlcnt");
                two.Rows.Add("XJ01CAA040A001010100001", "2");
                two.Rows.Add("XA01ABD075A002010100445", "1");
                // The store search takes its drugs from dgvRxDetail's rows, so replacing the data
                // source changes what is searched.
                Get<DataGridView>(f, "dgvRxDetail").DataSource = two;
                Assert.Null(Click(f, "btnQueryDrugStoreInfo_Click"));
                Assert.Equal(new object[] { "阿莫西林胶囊", "地喀铵片" }, Get<DataGridView>(f, "dgvInventory").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["medinsListName"].Value));
            }
        }

        [Fact]
        public void QueriesTheRowSelectedInASortedList()
        {
            // Both gives two rows in each list, so the descending sort moves the selected
            // RX2101001 row away from its bound index; each query must still return that row's
            // hiRxno.
            string hiRxno = Both();
            using (PrescriptionCirculation f = Open())
            {
                Get<Sunny.UI.UITextBox>(f, "tb_PresCertNo").Text = WangWu;
                Assert.Null(Click(f, "tb_QueryPresPreCheck_Click"));
                DataGridView pre = Get<DataGridView>(f, "dgv_PresPreChekInfo");
                pre.Sort(pre.Columns["HospRxno"], ListSortDirection.Descending);
                Select(pre, "HiRxno", hiRxno);
                Assert.Null(Click(f, "btn_InsuQuery_Click"));
                Assert.Equal(hiRxno, Get<DataGridView>(f, "dgv_Main_tb").Rows[0].Cells["hiRxno"].Value);

                Get<Sunny.UI.UITextBox>(f, "tb_CertnoQuery").Text = WangWu;
                Assert.Null(Click(f, "btn_QueryUploadInfo_Click"));
                DataGridView uploads = Get<DataGridView>(f, "dgv_PresUploadInfo");
                uploads.Sort(uploads.Columns["HospRxno"], ListSortDirection.Descending);
                Select(uploads, "HiRxno", hiRxno);
                Assert.Null(Click(f, "btnTakeDrug_Click"));
                Assert.Equal(hiRxno, Get<Sunny.UI.UITextBox>(f, "tbHiRxNO_3").Text);
            }
        }
    }
}
