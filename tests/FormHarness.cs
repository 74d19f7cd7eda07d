/*
 * Gives tests a live formMigrateDatabase with a temporary install folder. It offers access to the
 * form's private controls by field name and a way to call its private click handlers while a
 * WinForms timer answers any MessageBox they open. Tests read the status list box through Log and
 * the texts of answered boxes through Messages. Messages keeps growing across calls and is never
 * cleared. The assembly attribute runs tests one at a time, since they share the console, user
 * ODBC registry keys and open forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Migrate;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Drives formMigrateDatabase as a user does: the form made as Program makes it, the handlers
    // called, each MessageBox closed from a timer with the given answers and its text kept.
    public sealed class FormHarness : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        public readonly formMigrateDatabase Form;
        public readonly string InstallDirectory;
        public readonly List<string> Messages = new List<string>();

        public FormHarness(string userType = "OnlyCurrentUser", bool withAccessFile = false)
        {
            InstallDirectory = NewFolder();
            // The install folder is a copy of Migrate's build output: its scripts and osql.exe.
            string strOthers = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Others");
            Directory.CreateDirectory(Path.Combine(InstallDirectory, "Others"));
            foreach (string strFile in Directory.Exists(strOthers) ? Directory.GetFiles(strOthers) : new string[0])
            {
                File.Copy(strFile, Path.Combine(InstallDirectory, "Others", Path.GetFileName(strFile)));
            }
            if (withAccessFile)
            {
                Directory.CreateDirectory(Path.Combine(InstallDirectory, "DB"));
                // An empty DB\ICS.mdb is written so that the form's Load, run by Show below, has a
                // data file at that path to find.
                File.WriteAllText(Path.Combine(InstallDirectory, "DB", "ICS.mdb"), "");
            }
            Form = new formMigrateDatabase();
            Form._strInstallDirectory = InstallDirectory;
            Form._strUserType = userType;
            // Show runs the form's Load handler, and DoEvents lets queued messages be handled
            // before a test touches any control.
            Form.Show();
            Application.DoEvents();
        }

        public static string NewFolder()
        {
            string strPath = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        public T Control<T>(string name)
        {
            // GetField returns null for an unknown name, so a misspelt control name ends in a
            // NullReferenceException here. A wrong T ends in an InvalidCastException.
            return (T)typeof(formMigrateDatabase).GetField(name, Private).GetValue(Form);
        }

        public string[] Log
        {
            get { return Control<ListBox>("lbxStatus").Items.Cast<object>().Select(o => o.ToString()).ToArray(); }
        }

        // Calls a private handler; each MessageBox met is answered in turn (OK when none is left).
        public void Call(string handler, params DialogResult[] answers)
        {
            Queue<DialogResult> queAnswers = new Queue<DialogResult>(answers);
            // The text comes from a private field of MessageBox's nested MessageBoxForm type. If
            // that type or field is absent, this line throws before the handler is called.
            FieldInfo fiText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic).GetField("msgbox_text", Private);
            // A System.Windows.Forms.Timer ticks on the UI thread. It therefore still fires inside
            // the modal loop that a MessageBox runs while Invoke is blocked.
            using (Timer tmrClose = new Timer { Interval = 50 })
            {
                tmrClose.Tick += delegate
                {
                    // OpenForms is copied first because closing a box changes the collection
                    // during the loop.
                    foreach (Form frmOpen in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (frmOpen.GetType().Name == "MessageBoxForm" && frmOpen.Visible)
                        {
                            Messages.Add((string)fiText.GetValue(frmOpen));
                            // Setting DialogResult on a modal form closes it, and that value
                            // becomes the answer MessageBox.Show returns.
                            frmOpen.DialogResult = queAnswers.Count > 0 ? queAnswers.Dequeue() : DialogResult.OK;
                        }
                    }
                };
                tmrClose.Start();
                // The form is passed as sender. Anything the handler throws comes back wrapped in
                // a TargetInvocationException. The timer is disposed once Invoke returns, which
                // stops further ticks.
                typeof(formMigrateDatabase).GetMethod(handler, Private).Invoke(Form, new object[] { Form, EventArgs.Empty });
            }
        }

        public void Dispose()
        {
            // The form can already be disposed when btnExit_Click has closed it.
            if (!Form.IsDisposed)
            {
                Form.Dispose();
            }
        }
    }
}
