using System;
using System.Linq;
using System.Windows.Forms;

namespace DordaVik.Tests
{
    /// <summary>
    /// Answers the screens that the code opens with ShowDialog, as a person would: a timer on the
    /// calling thread ticks inside the modal loop, finds the open form of type T and hands it to
    /// the test's action (set fields, click OK). Each call answers the next such form once.
    /// </summary>
    public static class Screens
    {
        public static void When<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>Answers OK to the next modal box that opens over a form of type T (the message of a save).</summary>
        public static void OkOnBoxOver<T>() where T : Form
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().LastOrDefault(b => b.Modal && b.Visible && !(b is T));
                if (box == null) return;
                timer.Dispose();
                box.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        /// <summary>Closes the next open T with the given result.</summary>
        public static void Close<T>(DialogResult result) where T : Form
        {
            When<T>(f => f.DialogResult = result);
        }
    }
}
