using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalneVan.Tools;

namespace SysMessaging.Tests
{
    /// <summary>
    /// Drives the windows as a user would: raises the controls' own events and answers the modal dialogs
    /// that an action opens, so that no test waits on one.
    /// </summary>
    internal static class UiTestHelper
    {
        internal static T Find<T>(Control p_objRoot, string p_strName) where T : Control
        {
            return (T)p_objRoot.Controls.Find(p_strName, true).First();
        }

        /// <summary>
        /// Calls a protected On... method of a control, raising its event
        /// </summary>
        internal static void Raise(Control p_objControl, string p_strMethod, EventArgs p_objArgs)
        {
            MethodInfo l_objMethod = null;
            // DeclaredOnly needs each type checked in turn; the first match is the most derived
            // declaration.
            for (Type l_objType = p_objControl.GetType(); l_objMethod == null; l_objType = l_objType.BaseType)
                l_objMethod = l_objType.GetMethod(p_strMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly,
                    null, new[] { p_objArgs.GetType() }, null);
            l_objMethod.Invoke(p_objControl, new object[] { p_objArgs });
        }

        internal static void ClickCell(DataGridView p_objGrid, int p_intColumn, int p_intRow)
        {
            Raise(p_objGrid, "OnCellMouseClick", new DataGridViewCellMouseEventArgs(p_intColumn, p_intRow, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        }

        /// <summary>
        /// Runs the action; each modal form it opens goes to the next handler, in order. Returns the forms handled.
        /// </summary>
        internal static List<Form> RunModal(Action p_objAction, params Action<Form>[] p_arrHandlers)
        {
            List<Form> l_lstHandled = new List<Form>();
            // Forms already open are ignored, so only the dialogs this action opens are answered.
            HashSet<Form> l_setBefore = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // A Windows Forms timer ticks on the UI thread, including inside the message loop of
            // ShowDialog, so it answers dialogs while the action is blocked on them.
            Timer l_objTimer = new Timer();
            l_objTimer.Interval = 30;
            l_objTimer.Tick += (s, e) =>
            {
                Form l_objForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !l_setBefore.Contains(f) && !l_lstHandled.Contains(f));
                if (l_objForm == null)
                    return;
                // The form is recorded before its handler runs, so a dialog that is still closing
                // on the next tick is not handled again.
                l_lstHandled.Add(l_objForm);
                // Forms beyond the given handlers are cancelled; for example, a third dialog with
                // two handlers gets Cancel.
                Action<Form> l_objHandler = l_lstHandled.Count <= p_arrHandlers.Length ? p_arrHandlers[l_lstHandled.Count - 1] : Answer(DialogResult.Cancel);
                l_objHandler(l_objForm);
            };
            l_objTimer.Start();
            try
            {
                p_objAction();
            }
            finally
            {
                // Stopped in finally so the timer never answers dialogs after a failing action.
                l_objTimer.Stop();
                l_objTimer.Dispose();
            }
            return l_lstHandled;
        }

        /// <summary>
        /// Closes the dialog with this answer
        /// </summary>
        internal static Action<Form> Answer(DialogResult p_enumResult)
        {
            return f => f.DialogResult = p_enumResult;
        }

        /// <summary>
        /// Messages of the alerts (SysUtil.ShowAlert) that the action shows, each answered OK
        /// </summary>
        internal static List<string> Alerts(Action p_objAction)
        {
            return RunModal(p_objAction, Enumerable.Repeat(Answer(DialogResult.OK), 10).ToArray())
                .OfType<SysAlertView>().Select(a => a.sysLblMessage.Text).ToList();
        }
    }
}
