/*
 * Drives the main tracker form and its dialogs from tests without real input. FormTests extends
 * the per-test store, opens the form, reaches its private controls by reflection, clicks them and
 * pumps the message loop so timers and queued messages run between steps. Dialogs answers modal
 * dialogs from a UI-thread timer, taking captions from a queue in order and falling back to a
 * dialog's first visible button, while recording each dialog's text. Open must come before Get,
 * Click or Type, since they read from Form, and a Dialogs must exist before the step that shows a
 * dialog, because a modal dialog blocks that step until it is answered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BeltaRa.MyTracker.Tests
{
    /// <summary>
    /// Runs the main form as Program does, over a new local store.
    /// </summary>
    public abstract class FormTests : Store
    {
        /// <summary>
        /// Get and Raise look members up with these flags; a misspelt name makes the lookup return
        /// null, so the following call throws NullReferenceException.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Null until Open runs; Dispose checks for that case.
        /// </summary>
        protected myTracker Form;

        protected myTracker Open()
        {
            Form = new myTracker();
            Form.Show();
            // Pumping after Show lets the form's load handlers and first timer ticks run before a
            // test reads any control.
            Pump();
            return Form;
        }

        protected T Get<T>(string field)
        {
            // The field is read from Form, so Open must already have run; the cast throws when the
            // field is not a T.
            return (T)typeof(myTracker).GetField(field, Private).GetValue(Form);
        }

        protected void Click(string control)
        {
            object target = Get<object>(control);
            // Anything that is not a Button is cast to ToolStripItem, so a field of another
            // control type throws InvalidCastException.
            if (target is Button)
            {
                ((Button)target).PerformClick();
            }
            else
            {
                ((ToolStripItem)target).PerformClick();
            }
            // Lets the handlers and timers the click set off run before the test checks their
            // effects.
            Pump();
        }

        protected static void Raise(object target, string method, params object[] args)
        {
            // Calls a non-public instance method such as OnMouseDoubleClick directly, standing in
            // for input the test cannot send.
            target.GetType().GetMethod(method, Private).Invoke(target, args);
        }

        /// <summary>
        /// Lets the form's timers and messages run until the condition holds, or a while.
        /// </summary>
        protected static void Pump(Func<bool> until = null, int timeout = 5000)
        {
            // A do-while, so the loop always pumps at least once; with no condition it runs about
            // 300 ms, otherwise until the condition holds or the timeout passes, whichever is
            // first.
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while ((until == null ? watch.ElapsedMilliseconds < 300 : !until()) && watch.ElapsedMilliseconds < timeout);
        }

        /// <summary>
        /// Types a task into the form and lets its timer enable Start.
        /// </summary>
        protected void Type(string project, string category, string description, string assignedBy)
        {
            // Each field is cast to the type given here, so it must be of that type.
            Get<ComboBox>("cmbProject").Text = project;
            Get<ComboBox>("cmbCategory").Text = category;
            Get<TextBox>("txtDescription").Text = description;
            Get<ComboBox>("txtAssignedBy").Text = assignedBy;
            Pump();
        }

        public override void Dispose()
        {
            // Form stays null when a test never called Open.
            if (Form != null)
            {
                Form.Dispose();
            }
            // The form is disposed before the store's folder is deleted.
            base.Dispose();
        }
    }

    /// <summary>
    /// Answers every dialog the program shows, from a timer: with the buttons given, in
    /// turn, then with a dialog's first button. Keeps the text each dialog showed.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it still fires while a modal dialog's
        /// message loop is running there.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Captions to press, taken one per matching dialog, in the order given.
        /// </summary>
        private readonly Queue<string> buttons;

        /// <summary>
        /// One entry for each dialog that was answered, in order.
        /// </summary>
        public readonly List<string> Texts = new List<string>();

        public Dialogs(params string[] buttons)
        {
            this.buttons = new Queue<string>(buttons);
            timer.Interval = 50;
            timer.Tick += Answer;
            timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            // Null when no modal form is currently visible.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
            List<Button> choices = dialog == null ? new List<Button>() : dialog.Controls.OfType<Button>().Where(b => b.Visible).ToList();
            // With no dialog or no visible button, waits for the next tick.
            if (choices.Count == 0)
            {
                return;
            }
            // Ampersands are removed, so a caption written as "&Yes" matches "Yes"; when the queue
            // is empty or nothing matches, choice is null, the queue is not advanced and the first
            // button is pressed.
            Button choice = choices.FirstOrDefault(b => buttons.Count > 0 && b.Text.Replace("&", string.Empty) == buttons.Peek());
            if (choice != null)
            {
                buttons.Dequeue();
            }
            // Reads the dialog's private msgbox_text when its type has one; otherwise joins the
            // text of every control, buttons included.
            FieldInfo message = dialog.GetType().GetField("msgbox_text", Private);
            Texts.Add(message != null ? (string)message.GetValue(dialog) : string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text)));
            (choice ?? choices[0]).PerformClick();
        }

        public void Dispose()
        {
            // Stops the ticks, so dialogs shown after disposal are left unanswered.
            timer.Dispose();
        }
    }
}
