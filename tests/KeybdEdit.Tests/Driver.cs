using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CalmeRel.Samples.Keyboard;
using KeybdEdit;
using Xunit;

// The device stand-in keeps one state for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KeybdEdit.Tests {
    /// <summary>
    /// Drives the program's forms as a user would: modal dialogs are answered from timer ticks,
    /// since ShowDialog and MessageBox.Show only return once they are closed.
    /// </summary>
    internal sealed class Driver : IDisposable {
        public static readonly string ConfigFile = new KeySettings().ConfigFilePath;
        public static readonly string LogFile = Path.Combine(Path.GetDirectoryName(ConfigFile), "KeySettings.log");

        private readonly Action[] steps;
        private int next;
        private Timer timer;

        private Driver(Action[] steps) {
            this.steps = steps;
            Schedule();
        }

        /// <summary>
        /// Runs each step on a timer of its own, so a step still runs while an earlier one waits
        /// in a modal dialog. After the last step every dialog still open is cancelled, so a test
        /// that goes wrong fails instead of hanging.
        /// </summary>
        public static Driver Then(params Action[] steps) {
            return new Driver(steps);
        }

        private void Schedule() {
            timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate {
                timer.Dispose();
                Action step = next < steps.Length ? steps[next] : CancelDialogs;
                next++;
                Schedule();
                step();
            };
            timer.Start();
        }

        public void Dispose() {
            timer.Dispose();
        }

        private static void CancelDialogs() {
            Form top = null;
            foreach (Form form in Application.OpenForms)
                if (form.Modal && form.Visible)
                    top = form;
            if (top != null)
                top.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Answers the open message box and returns its caption, or null when none is open.
        /// </summary>
        public static string Answer(DialogResult answer) {
            Form box = Open("MessageBoxForm");
            if (box == null)
                return null;
            string caption = box.Text;
            box.DialogResult = answer;
            return caption;
        }

        public static Form Open(string typeName) {
            Form found = null;
            foreach (Form form in Application.OpenForms)
                if (form.GetType().Name == typeName && form.Visible)
                    found = form;
            return found;
        }

        public static T Field<T>(object owner, string name) {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Calls a control's protected On... method, which raises the event as user input does.
        /// </summary>
        public static void Raise(Control control, string method, EventArgs e) {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        public static void Click(object owner, string name) {
            Raise(Field<Control>(owner, name), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Brings the device back to its defaults the way Menu > Reset does.
        /// </summary>
        public static void ResetDevice() {
            KeySettings device = new KeySettings();
            device.Fill();
            device.Write(true);
            KeySettings.EnableUserKeys(false);
        }
    }
}
