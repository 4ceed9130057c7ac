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

        /// <summary>Closes the next open T with the given result.</summary>
        public static void Close<T>(DialogResult result) where T : Form
        {
            When<T>(f => f.DialogResult = result);
        }
    }
}
