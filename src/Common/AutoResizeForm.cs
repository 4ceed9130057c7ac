/*
 * Scales a form's controls in proportion to the form's client size. controllInitializeSize must
 * run first: it stores the base size and the bounds of every nested control, and hooks Resize once
 * per form. controlAutoSize then sets each stored control to its recorded bounds multiplied by the
 * width and height ratios.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DordaVik.Common
{
    /// <summary>
    /// 窗体缩放：记下各控件的初始位置和大小，窗体大小改变时按比例缩放
    /// </summary>
    public class AutoResizeForm
    {
        private Size baseSize;
        private readonly Dictionary<Control, Rectangle> bounds = new Dictionary<Control, Rectangle>();
        private Form hooked;

        /// <summary>以窗体当前大小为基准记下各控件位置，并在窗体大小改变时自动缩放</summary>
        public void controllInitializeSize(Form form)
        {
            baseSize = form.ClientSize;
            bounds.Clear();
            record(form);
            // Calling this again for the same form re-records the bounds without adding a second
            // Resize handler.
            if (hooked == form) return;
            hooked = form;
            form.Resize += (s, e) => controlAutoSize(form);
        }

        private void record(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                bounds[c] = c.Bounds;
                record(c);
            }
        }

        /// <summary>按窗体当前大小与基准之比缩放各控件</summary>
        public void controlAutoSize(Form form)
        {
            if (baseSize.Width == 0 || baseSize.Height == 0 || form.ClientSize.Width == 0 || form.ClientSize.Height == 0) return;
            float w = (float)form.ClientSize.Width / baseSize.Width, h = (float)form.ClientSize.Height / baseSize.Height;
            form.SuspendLayout();
            foreach (KeyValuePair<Control, Rectangle> kv in bounds)
                kv.Key.SetBounds((int)(kv.Value.X * w), (int)(kv.Value.Y * h), (int)(kv.Value.Width * w), (int)(kv.Value.Height * h));
            form.ResumeLayout();
        }
    }
}
