/*
 * Runs each test body on a fresh STA thread with a Windows Forms timer that, every 50 ms, looks
 * for open message boxes and file dialogs and closes them with answers from Answers and Files,
 * recording each box's text in Messages. A modal dialog runs its own message loop on that thread,
 * so the timer keeps ticking while the body waits inside one. Dialogs are recognised by type name
 * and read through their private fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Runs window code as a user would meet it: on one STA thread, with the message boxes and file
    /// dialogs it opens answered from queues that the test fills, and their texts recorded.
    /// </summary>
    public static class Ui
    {
        /// <summary>Texts of the message boxes shown, in order.</summary>
        public static readonly List<string> Messages = new List<string>();
        /// <summary>Answers to the next message boxes; OK/Yes when empty.</summary>
        public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>File names for the next file dialogs; Cancel when empty.</summary>
        public static readonly Queue<string> Files = new Queue<string>();

        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 50 };
                answerer.Tick += (s, e) => AnswerDialogs();
                answerer.Start();
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally { answerer.Dispose(); }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            // Cleared before the thread starts, so after Run returns Messages holds only this
            // run's boxes; Answers and Files keep whatever is left in them.
            Messages.Clear();
            thread.Start();
            // A body that hangs fails the test after three minutes; as a background thread it does
            // not keep the process alive.
            if (!thread.Join(TimeSpan.FromMinutes(3)))
                throw new TimeoutException("The window code did not finish.");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static void AnswerDialogs()
        {
            // The forms are copied into a list first because answering a dialog can close forms
            // while the loop runs.
            foreach (Form form in new List<Form>(OpenForms()))
            {
                string type = form.GetType().FullName;
                if (type.EndsWith("MessageBoxForm"))
                {
                    Messages.Add((string)Field(form, "msgbox_text"));
                    DialogResult answer = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                    MessageBoxButtons buttons = (MessageBoxButtons)Field(form, "msgbox_buttons");
                    // A default OK on a Yes/No box becomes Yes, the answer such a box accepts.
                    if (answer == DialogResult.OK && buttons == MessageBoxButtons.YesNo)
                        answer = DialogResult.Yes;
                    form.DialogResult = answer;
                }
                else if (type.EndsWith("DialogForm") && Field(form, "owner") is FileDialog)
                {
                    FileDialog dialog = (FileDialog)Field(form, "owner");
                    if (Files.Count > 0)
                    {
                        ((ComboBox)Field(dialog, "fileNameComboBox")).Text = Files.Dequeue();
                        ((Button)Field(dialog, "openSaveButton")).PerformClick();
                    }
                    else
                        form.DialogResult = DialogResult.Cancel;
                }
            }
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        private static object Field(object target, string name)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared in a base class; yields null when no type has the field.
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null)
                    return f.GetValue(target);
            }
            return null;
        }
    }
}
