// Stand-in for the vendor control library PTControl: DBLookupCombox, a text box with a drop-down grid
// that lists the rows of a DataTable filtered by what is typed.
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PTControl
{
    public class AfterSelectorEventArgs : EventArgs
    {
        /// <summary>选中的 DataGridViewRow</summary>
        public object Value { get; set; }
    }

    public delegate void AfterSelectorEventHandler(object sender, AfterSelectorEventArgs e);

    public class DBLookupCombox : UserControl
    {
        private DataTable table;
        private DataView view;
        private bool quiet;

        /// <summary>选中一行之后触发，e.Value 为该行</summary>
        public event AfterSelectorEventHandler AfterSelector;

        public DBLookupCombox()
        {
            TextBox = new TextBox { Location = Point.Empty, Width = Width, Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right };
            DataGridView = new DataGridView
            {
                Visible = false,
                Height = 200,
                ReadOnly = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoGenerateColumns = false,
                BindingContext = new BindingContext()
            };
            Controls.Add(TextBox);
            TextBox.TextChanged += (s, e) => { if (!quiet) ShowList(); };
            TextBox.KeyDown += TextBox_KeyDown;
            TextBox.Leave += (s, e) =>
            {
                if (!DataGridView.RectangleToScreen(DataGridView.ClientRectangle).Contains(Cursor.Position))
                    DataGridView.Visible = false;
            };
            DataGridView.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) Choose(DataGridView.Rows[e.RowIndex]); };
            DataGridView.Leave += (s, e) => DataGridView.Visible = false;
        }

        public TextBox TextBox { get; }
        public DataGridView DataGridView { get; }

        /// <summary>下拉表格显示的字段，逗号分隔</summary>
        public string sDisplayField { get; set; } = "";
        /// <summary>选中后显示到文本框的列（下拉表格的列名）</summary>
        public string sDisplayMember { get; set; } = "";
        /// <summary>参与查询的字段，逗号分隔</summary>
        public string sKeyWords { get; set; } = "";
        /// <summary>为 true 时按输入内容筛选行，否则始终列出全部</summary>
        public bool RowFilterVisible { get; set; }

        public DataTable DataSource
        {
            get { return table; }
            set
            {
                table = value;
                view = value == null ? null : new DataView(value);
                DataGridView.DataSource = null;
                DataGridView.Columns.Clear();
                foreach (string field in sDisplayField.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    DataGridView.Columns.Add(new DataGridViewTextBoxColumn { Name = field.Trim(), DataPropertyName = field.Trim() });
                DataGridView.DataSource = view;
            }
        }

        public override string Text
        {
            get { return TextBox.Text; }
            set
            {
                quiet = true;
                TextBox.Text = value;
                quiet = false;
            }
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            int row = DataGridView.CurrentRow == null ? -1 : DataGridView.CurrentRow.Index;
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)
            {
                if (!DataGridView.Visible)
                    ShowList();
                row += e.KeyCode == Keys.Down ? 1 : -1;
                if (row >= 0 && row < DataGridView.Rows.Count)
                    DataGridView.CurrentCell = DataGridView.Rows[row].Cells[0];
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                DataGridView.Visible = false;
            }
        }

        /// <summary>下拉表格显示时回车选中当前行（无当前行时为第一行），不交给窗体的确定按钮</summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && DataGridView.Visible && DataGridView.Rows.Count > 0)
            {
                Choose(DataGridView.CurrentRow ?? DataGridView.Rows[0]);
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>按输入内容对 sKeyWords 各字段做 LIKE 筛选，并把下拉表格显示在文本框下方</summary>
        private void ShowList()
        {
            if (view == null)
                return;
            string typed = TextBox.Text.Trim();
            string filter = "";
            if (RowFilterVisible && typed != "")
            {
                string pattern = "";
                foreach (char c in typed)
                    pattern += c == '\'' ? "''" : "*%[]".IndexOf(c) >= 0 ? "[" + c + "]" : c.ToString();
                foreach (string key in sKeyWords.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    filter += (filter == "" ? "" : " OR ") + "Convert([" + key.Trim() + "], 'System.String') LIKE '%" + pattern + "%'";
            }
            view.RowFilter = filter;
            Form form = FindForm();
            if (form == null)
                return;
            if (DataGridView.Parent != form)
                form.Controls.Add(DataGridView);
            DataGridView.Location = form.PointToClient(TextBox.PointToScreen(new Point(0, TextBox.Height)));
            DataGridView.BringToFront();
            DataGridView.Visible = true;
        }

        private void Choose(DataGridViewRow row)
        {
            int col = DataGridView.Columns.Contains(sDisplayMember) ? DataGridView.Columns[sDisplayMember].Index : 0;
            DataGridView.Visible = false;
            Text = Convert.ToString(row.Cells[col].Value);
            AfterSelector?.Invoke(this, new AfterSelectorEventArgs { Value = row });
            TextBox.Focus();
        }
    }
}
