using System;
using System.Windows.Forms;

namespace Common.Tests
{
    /// <summary>Answers the modal windows that a job opens, as a person would.</summary>
    public static class Ui
    {
        /// <summary>Once a visible open form matches, runs act on it (polled by a timer on the calling thread's message loop).</summary>
        public static void When(Func<Form, bool> match, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && match(f))
                    {
                        timer.Stop();
                        timer.Dispose();
                        act(f);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static void When<T>(Action<T> act) where T : Form
        {
            When(f => f is T, f => act((T)f));
        }

        /// <summary>The control of that name anywhere inside root.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        /// <summary>Clicks the named button of the form.</summary>
        public static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }
    }
}
