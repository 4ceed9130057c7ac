// Stand-in for the SunnyUI control library (Sunny.UI): check-box and radio-button groups, group boxes
// that show their Items as WinForms CheckBox / RadioButton controls, one per row of ItemSize.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sunny.UI
{
    /// <summary>分组控件的选项列表，变动后由所属控件重建选项按钮</summary>
    public class UIItemCollection : Collection<object>
    {
        private readonly Action changed;

        internal UIItemCollection(Action changed)
        {
            this.changed = changed;
        }

        public void AddRange(object[] items)
        {
            foreach (object item in items)
                Items.Add(item);
            changed();
        }

        protected override void InsertItem(int index, object item) { base.InsertItem(index, item); changed(); }
        protected override void SetItem(int index, object item) { base.SetItem(index, item); changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); changed(); }
        protected override void ClearItems() { base.ClearItems(); changed(); }
    }

    internal static class GroupItems
    {
        /// <summary>按 Items 重建选项按钮，自 Padding.Top 起逐行排列</summary>
        public static void Rebuild<T>(UIGroupBox owner, List<T> buttons, UIItemCollection items, Size itemSize) where T : ButtonBase, new()
        {
            foreach (T b in buttons)
            {
                owner.Controls.Remove(b);
                b.Dispose();
            }
            buttons.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                T b = new T();
                b.Text = Convert.ToString(items[i]);
                b.Bounds = new Rectangle(owner.Padding.Left + 12, owner.Padding.Top + i * itemSize.Height, itemSize.Width, itemSize.Height);
                buttons.Add(b);
                owner.Controls.Add(b);
            }
        }
    }

    public class UICheckBoxGroup : UIGroupBox
    {
        private readonly List<CheckBox> boxes = new List<CheckBox>();
        private Size itemSize = new Size(150, 35);

        public UICheckBoxGroup()
        {
            Items = new UIItemCollection(Rebuild);
        }

        public UIItemCollection Items { get; }

        public Size ItemSize
        {
            get { return itemSize; }
            set { itemSize = value; Rebuild(); }
        }

        public List<int> SelectedIndexes
        {
            get
            {
                List<int> list = new List<int>();
                for (int i = 0; i < boxes.Count; i++)
                    if (boxes[i].Checked) list.Add(i);
                return list;
            }
            set
            {
                for (int i = 0; i < boxes.Count; i++)
                    boxes[i].Checked = value != null && value.Contains(i);
            }
        }

        public void SelectAll()
        {
            foreach (CheckBox b in boxes)
                b.Checked = true;
        }

        public void SetItemCheckState(int index, bool isChecked)
        {
            boxes[index].Checked = isChecked;
        }

        public bool GetItemCheckState(int index)
        {
            return boxes[index].Checked;
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            Rebuild();
        }

        private void Rebuild()
        {
            List<int> selected = SelectedIndexes;
            GroupItems.Rebuild(this, boxes, Items, itemSize);
            SelectedIndexes = selected;
        }
    }

    public class UIRadioButtonGroup : UIGroupBox
    {
        private readonly List<RadioButton> buttons = new List<RadioButton>();

        public UIRadioButtonGroup()
        {
            Items = new UIItemCollection(Rebuild);
        }

        public UIItemCollection Items { get; }

        /// <summary>选中项序号，未选时为 -1</summary>
        public int SelectedIndex
        {
            get { return buttons.FindIndex(b => b.Checked); }
            set
            {
                for (int i = 0; i < buttons.Count; i++)
                    buttons[i].Checked = i == value;
            }
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            Rebuild();
        }

        private void Rebuild()
        {
            int selected = SelectedIndex;
            GroupItems.Rebuild(this, buttons, Items, new Size(150, 35));
            SelectedIndex = selected;
        }
    }
}
