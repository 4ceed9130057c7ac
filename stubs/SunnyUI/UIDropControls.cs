// Stand-in for the SunnyUI control library (Sunny.UI): the drop-down controls, each hosting the
// matching WinForms control (ComboBox, DateTimePicker) and forwarding to it.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UIDropControl : UIPanel
    {
        public UIDropControl()
        {
            ShowText = false;
        }

        public int MaxLength { get; set; }
        public int SymbolDropDown { get; set; }
        public int SymbolNormal { get; set; }
    }

    public class UIComboBox : UIDropControl
    {
        // 自带 BindingContext：未放到窗体上时绑定也能生效，且各下拉框互不联动
        private readonly ComboBox box = new ComboBox { Dock = DockStyle.Fill, BindingContext = new BindingContext() };

        public event EventHandler SelectedValueChanged;

        public UIComboBox()
        {
            Controls.Add(box);
            box.SelectedValueChanged += (s, e) => SelectedValueChanged?.Invoke(this, e);
            box.TextChanged += (s, e) => OnTextChanged(e);
        }

        public int FilterMaxCount { get; set; }

        public object DataSource
        {
            get { return box.DataSource; }
            set { box.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return box.DisplayMember; }
            set { box.DisplayMember = value; }
        }

        public string ValueMember
        {
            get { return box.ValueMember; }
            set { box.ValueMember = value; }
        }

        public int ItemHeight
        {
            get { return box.ItemHeight; }
            set { box.ItemHeight = value; }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return box.Items; }
        }

        public int SelectedIndex
        {
            get { return box.SelectedIndex; }
            set { box.SelectedIndex = value; }
        }

        /// <summary>绑定数据源时取 ValueMember 的值；用 Items 填充时取选中项本身</summary>
        public object SelectedValue
        {
            get { return box.DataSource == null ? box.SelectedItem : box.SelectedValue; }
        }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }
    }

    public class UIDatetimePicker : UIDropControl
    {
        private readonly DateTimePicker picker = new DateTimePicker
        {
            Dock = DockStyle.Fill,
            Format = DateTimePickerFormat.Custom,
            CustomFormat = "yyyy-MM-dd"
        };

        public UIDatetimePicker()
        {
            Controls.Add(picker);
            picker.ValueChanged += (s, e) => OnTextChanged(e);
        }

        public string DateFormat
        {
            get { return picker.CustomFormat; }
            set { picker.CustomFormat = value; }
        }

        public DateTime Value
        {
            get { return picker.Value; }
            set { picker.Value = value; }
        }

        /// <summary>按 DateFormat 显示 Value；赋值时按 DateFormat（或常规日期格式）解析，解析不了则不变</summary>
        public override string Text
        {
            get { return Value.ToString(DateFormat, CultureInfo.InvariantCulture); }
            set
            {
                DateTime d;
                if (DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                    || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                    Value = d;
            }
        }
    }
}
