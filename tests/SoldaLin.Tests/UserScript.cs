using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SoldaLin.Tests
{
    /// <summary>
    /// What the user does in the windows a job opens, one step at a time, driven by a timer on the
    /// window thread (so it goes on inside modal dialogs): a step acts once the window it needs is
    /// the one on top, and a click that opens another dialog is posted, so the step ends first.
    /// Message boxes are answered with their first button and their text kept in Messages.
    /// </summary>
    public class UserScript : IDisposable
    {
        private readonly Queue<Func<Form, bool>> steps = new Queue<Func<Form, bool>>();
        private readonly Timer timer = new Timer { Interval = 100 };
        private bool busy;

        public List<string> Messages { get; private set; }

        /// <summary>The button message boxes are answered with ("Yes", "OK", ...); the first one when none has the text.</summary>
        public string Answer { get; set; }

        public UserScript(params Func<Form, bool>[] script)
        {
            Messages = new List<string>();
            foreach (Func<Form, bool> step in script) steps.Enqueue(step);
            timer.Tick += Tick;
            timer.Start();
        }

        public bool Done
        {
            get { return steps.Count == 0; }
        }

        /// <summary>The window on top: the last one opened that is still shown.</summary>
        public static Form Top
        {
            get { return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible); }
        }

        /// <summary>A step that acts on the window on top when it is of type T.</summary>
        public static Func<Form, bool> On<T>(Action<T> act) where T : Form
        {
            return top =>
            {
                T form = top as T;
                if (form == null) return false;
                act(form);
                return true;
            };
        }

        /// <summary>Clicks a button after the current step has ended.</summary>
        public static void Post(Button button)
        {
            button.BeginInvoke((MethodInvoker)button.PerformClick);
        }

        private void Tick(object sender, EventArgs e)
        {
            if (busy) return;
            busy = true;
            try
            {
                Form top = Top;
                if (top == null) return;
                if (top.GetType().Name.Contains("MessageBox"))
                {
                    object text = top.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(top);
                    Messages.Add(top.Text + ": " + (text ?? string.Join(" ", AllText(top))));
                    Button button = HostJobs.All<Button>(top).FirstOrDefault(b => b.Text.Replace("&", "") == Answer) ?? HostJobs.Find<Button>(top);
                    if (button != null) Post(button); else top.Close();
                    return;
                }
                if (Environment.GetEnvironmentVariable("SCRIPT_DEBUG") == "1") Console.WriteLine("top: " + top.GetType().Name + " \"" + top.Text + "\", steps left " + steps.Count);
                if (steps.Count > 0 && steps.Peek()(top)) steps.Dequeue();
            }
            finally
            {
                busy = false;
            }
        }

        private static IEnumerable<string> AllText(Control root)
        {
            foreach (Control c in root.Controls)
            {
                if (c is Label && !string.IsNullOrEmpty(c.Text)) yield return c.Text;
                foreach (string inner in AllText(c)) yield return inner;
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
