/*
 * Stands in for the user at modal dialogs. A WinForms timer ticks every 30 ms whenever a message
 * loop runs, including the loop that a clicked button's dialog starts, and each tick answers every
 * visible message box or open-file dialog. Tests run one at a time, so only one instance is
 * watching the open forms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Check_Barcode.Tests
{
    /// <summary>
    /// Plays the user at the modal dialogs of the thread: answers each message box from a queue
    /// (OK when it is empty) and keeps its text, and picks FileToOpen in an open-file dialog.
    /// </summary>
    internal class Dialogs : IDisposable
    {
        protected const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private readonly Timer timer = new Timer { Interval = 30 };
        public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        public readonly List<string> Messages = new List<string>();
        public string FileToOpen;

        public Dialogs()
        {
            timer.Tick += Answer;
            timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            // ToList takes a copy first, because closing a form changes OpenForms during the loop.
            foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                if (open.GetType().Name == "MessageBoxForm")
                {
                    // The box is found by its type name, and its text is read through reflection
                    // on a non-public field.
                    Messages.Add((string)open.GetType().GetField("msgbox_text", Any).GetValue(open));
                    // Setting DialogResult closes the box, and an empty queue answers OK.
                    open.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                }
                else if (open.GetType().Name == "DialogForm")
                {
                    // The form's owner is the FileDialog: writing FileToOpen into its name box and
                    // calling its open-button handler accepts that file.
                    object dialog = open.GetType().GetField("owner", Any).GetValue(open);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = FileToOpen;
                    typeof(FileDialog).GetMethod("OnClickOpenSaveButton", Any).Invoke(dialog, new object[] { this, EventArgs.Empty });
                }
            }
        }

        public virtual void Dispose()
        {
            // Stopping the ticks keeps a finished test's instance from answering later dialogs.
            timer.Dispose();
        }
    }
}
