/*
 * Tests the mail, calendar, task and journal list views by hosting each one in a shown form and
 * loading a table through the view's AssignDataTable. The grid is then driven with raised click
 * events and with key presses sent through ProcessCmdKey. NewTable builds the table shape they
 * share, Host returns the grid it finds by name, and ClickRow and PressKey act as the mouse and
 * keyboard. The assertions read back grid cells, the header check box, the table's Select All
 * column and the lists that the views' events fill. The tests subscribe to those events before
 * calling Host, so that events raised while the table loads are caught too.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Widgets.BriroNex;
using GalneVan.Widgets.BriroNex.ViewUserControls;
using TORTEZA.SysMessagingItems;
using Xunit;
using static SysMessaging.Tests.UiTestHelper;

namespace SysMessaging.Tests
{
    public class ListViewTests
    {
        /// <summary>
        /// Each given object goes into the hidden Tag column, and only the last row is flagged
        /// deleted. For example, NewTable(a, b, c) gives Item 0 to Item 2 with m_IsDeleted set to
        /// false, false, true. With no arguments it returns an empty table, whose Clone serves as
        /// the schema passed to a view's constructor.
        /// </summary>
        private static DataTable NewTable(params object[] p_arrTags)
        {
            DataTable l_dtItems = new DataTable();
            l_dtItems.Columns.Add("Select All", typeof(bool));
            l_dtItems.Columns.Add("Subject", typeof(string));
            l_dtItems.Columns.Add("Tag", typeof(object)).ExtendedProperties["Hidden"] = true;
            l_dtItems.Columns.Add("m_IsDeleted", typeof(bool)).ExtendedProperties["Hidden"] = true;
            for (int i = 0; i < p_arrTags.Length; i++)
                l_dtItems.Rows.Add(false, "Item " + i, p_arrTags[i], i == p_arrTags.Length - 1);
            return l_dtItems;
        }

        /// <summary>
        /// Hosts the view in a form as the calling program does, and gives its table
        /// </summary>
        private static SysDataGridView Host(UserControl p_objView, string p_strGrid, DataTable p_dtItems)
        {
            Form l_objForm = new Form();
            p_objView.Dock = DockStyle.Fill;
            l_objForm.Controls.Add(p_objView);
            l_objForm.Show();
            // Pumps pending messages so that the shown form and its controls are created before
            // the table is assigned. The second pump lets the grid take in the rows before it is
            // looked up.
            Application.DoEvents();
            // The method is found by reflection because p_objView is typed only as UserControl. If
            // the type has no public AssignDataTable, GetMethod returns null and Invoke throws
            // NullReferenceException.
            p_objView.GetType().GetMethod("AssignDataTable").Invoke(p_objView, new object[] { p_dtItems });
            Application.DoEvents();
            return Find<SysDataGridView>(p_objView, p_strGrid);
        }

        /// <summary>
        /// Raises the cell click, then a left mouse click two pixels inside the cell, so handlers
        /// on either event see the same row. The cell must be on screen, or its display rectangle
        /// is empty.
        /// </summary>
        private static void ClickRow(SysDataGridView p_objGrid, int p_intColumn, int p_intRow)
        {
            Raise(p_objGrid, "OnCellClick", new DataGridViewCellEventArgs(p_intColumn, p_intRow));
            Raise(p_objGrid, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, p_objGrid.GetCellDisplayRectangle(p_intColumn, p_intRow, false).X + 2,
                p_objGrid.GetCellDisplayRectangle(p_intColumn, p_intRow, false).Y + 2, 0));
        }

        /// <summary>
        /// Calls the view's non-public ProcessCmdKey with an empty Message, which is how a real key
        /// press reaches the view.
        /// </summary>
        private static bool PressKey(Control p_objView, Keys p_enumKey)
        {
            Message l_objMsg = new Message();
            object[] l_arrArgs = { l_objMsg, p_enumKey };
            return (bool)p_objView.GetType().GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(p_objView, l_arrArgs);
        }

        [Fact]
        public void MailsView_ColumnsRowsClickHeaderCheckBoxRightClickAndClear()
        {
            DataTable l_dtMails = NewTable(new GenericItemID("A"), new GenericItemID("B"), new GenericItemID("C"));
            MailsViewUserControl l_objView = new MailsViewUserControl(l_dtMails.Clone());
            List<object> l_lstSelected = new List<object>(), l_lstRightClicked = new List<object>();
            List<bool> l_lstHeader = new List<bool>();
            l_objView.eGetMailObject += l_lstSelected.Add;
            l_objView.evt_TopCkBoxChecked += l_lstHeader.Add;
            l_objView.evt_RightClick += (p, r, c) => l_lstRightClicked.Add(p);
            SysDataGridView l_objGrid = Host(l_objView, "sysDataGridViewMails", l_dtMails);

            Assert.IsType<DataGridViewCheckBoxColumn>(l_objGrid.Columns["Select All"]);
            Assert.False(l_objGrid.Columns["Tag"].Visible);
            Assert.Equal(3, l_objGrid.RowCount);
            Assert.Equal("Item 1", l_objGrid[1, 1].Value);
            // Row 2, the one flagged deleted, is expected in red.
            Assert.Equal(Color.Red, l_objGrid.Rows[2].Cells[1].Style.ForeColor);

            // Clicking the same row twice must raise eGetMailObject only once, so the list holds
            // just B.
            ClickRow(l_objGrid, 1, 1);
            ClickRow(l_objGrid, 1, 1);
            Assert.Equal(new[] { "B" }, l_lstSelected.Cast<GenericItemID>().Select(i => i.m_strGenericID));

            // Single fails unless the grid hosts exactly one header check box.
            CheckBox l_objHeader = l_objGrid.Controls.OfType<CheckBox>().Single();
            Action l_objClickHeader = () =>
            {
                Raise(l_objHeader, "OnClick", EventArgs.Empty);
                Raise(l_objHeader, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            };
            // The first header click checks every row and reports true, and the second clears them
            // all and reports false.
            l_objClickHeader();
            Assert.True(l_dtMails.Rows.Cast<DataRow>().All(r => (bool)r["Select All"]));
            Assert.True(l_lstHeader.Last());
            l_objClickHeader();
            Assert.True(l_dtMails.Rows.Cast<DataRow>().All(r => !(bool)r["Select All"]));
            Assert.False(l_lstHeader.Last());
            // Checking one row out of three leaves a mix, which the header shows as Indeterminate.
            ClickRow(l_objGrid, 0, 0);
            Assert.Equal(new[] { true, false, false }, l_dtMails.Rows.Cast<DataRow>().Select(r => (bool)r["Select All"]));
            Assert.Equal(CheckState.Indeterminate, l_objHeader.CheckState);

            Rectangle l_rcRow = l_objGrid.GetCellDisplayRectangle(1, 2, false);
            Raise(l_objGrid, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, l_rcRow.X + 2, l_rcRow.Y + 2, 0));
            Assert.Equal("C", ((GenericItemID)l_lstRightClicked.Single()).m_strGenericID);

            l_objView.UpdateCurrentFolderName("Inbox");
            Assert.Equal("Inbox", Find<Label>(l_objView, "label_SectionName").Text);
            // A row added to the bound table shows up after UpdateMailsViewUserCtrl, taking the
            // count from 3 to 4.
            l_dtMails.Rows.Add(false, "Item 3", new GenericItemID("D"), false);
            l_objView.UpdateMailsViewUserCtrl();
            Assert.Equal(4, l_objGrid.RowCount);
            l_objView.ClearCatchedGridValue();
            Assert.Equal(0, l_objGrid.RowCount);
            Assert.Null(l_objGrid.m_dtCacheSource);
        }

        [Fact]
        public void ShortcutKeys_DownUpCheckAndCheckAll()
        {
            DataTable l_dtMails = NewTable(new GenericItemID("A"), new GenericItemID("B"));
            MailsViewUserControl l_objView = new MailsViewUserControl(l_dtMails.Clone());
            List<string> l_lstSelected = new List<string>();
            l_objView.eGetMailObject += p => l_lstSelected.Add(((GenericItemID)p).m_strGenericID);
            SysDataGridView l_objGrid = Host(l_objView, "sysDataGridViewMails", l_dtMails);
            l_objGrid.CurrentCell = l_objGrid[1, 0];

            // CurrentCell is set again before Up, so the Up result does not depend on where Down
            // left the cursor.
            PressKey(l_objView, Keys.Down);
            l_objGrid.CurrentCell = l_objGrid[1, 1];
            PressKey(l_objView, Keys.Up);
            Assert.Equal(new[] { "B", "A" }, l_lstSelected);

            // Ctrl+A toggles: the first press checks every row and the second clears them.
            PressKey(l_objView, Keys.Control | Keys.A);
            Assert.True(l_dtMails.Rows.Cast<DataRow>().All(r => (bool)r["Select All"]));
            PressKey(l_objView, Keys.Control | Keys.A);
            Assert.True(l_dtMails.Rows.Cast<DataRow>().All(r => !(bool)r["Select All"]));
            // Space checks the current row, and the expected false, true means row 1 was current
            // here.
            PressKey(l_objView, Keys.Space);
            Assert.Equal(new[] { false, true }, l_dtMails.Rows.Cast<DataRow>().Select(r => (bool)r["Select All"]));
        }

        [Fact]
        public void CheckShortcut_HeaderFollowsTheRows_KeysOnEmptyGridOrHiddenSelectColumnAreSafe()
        {
            // Each entry pairs a view constructor with its grid's name, so the same checks run on
            // all four views.
            var l_arrViews = new (Func<DataTable, UserControl> New, string Grid)[]
            {
                (t => new MailsViewUserControl(t), "sysDataGridViewMails"), (t => new CalendarsViewUserControl(t), "sysDataGridViewCalendar"),
                (t => new TasksViewUserControl(t), "sysDataGridViewTasks"), (t => new JournalsViewUserControl(t), "sysDataGridViewJournals")
            };
            foreach (var l_objKind in l_arrViews)
            {
                DataTable l_dtItems = NewTable(new GenericItemID("A"), new GenericItemID("B"));
                UserControl l_objView = l_objKind.New(l_dtItems.Clone());
                SysDataGridView l_objGrid = Host(l_objView, l_objKind.Grid, l_dtItems);
                CheckBox l_objHeader = l_objGrid.Controls.OfType<CheckBox>().Single();
                Func<int, CheckState> l_objCheckRow = r => { l_objGrid.CurrentCell = l_objGrid[1, r]; PressKey(l_objView, Keys.Space); return l_objHeader.CheckState; };
                // Trace with two rows: checking row 1 gives Indeterminate, then row 0 gives
                // Checked, unchecking row 0 gives Indeterminate, and unchecking row 1 gives
                // Unchecked.
                Assert.Equal(CheckState.Indeterminate, l_objCheckRow(1));
                Assert.Equal(CheckState.Checked, l_objCheckRow(0));
                Assert.Equal(CheckState.Indeterminate, l_objCheckRow(0));
                Assert.Equal(CheckState.Unchecked, l_objCheckRow(1));
                Assert.True(l_dtItems.Rows.Cast<DataRow>().All(r => !(bool)r["Select All"]), l_objKind.Grid);

                // Once cleared there is no current cell, and arrow and Space presses on the empty
                // grid must not throw.
                l_objView.GetType().GetMethod("ClearCatchedGridValue").Invoke(l_objView, null);
                Assert.Null(l_objGrid.CurrentCell);
                foreach (Keys l_enumKey in new[] { Keys.Down, Keys.Up, Keys.Space })
                    PressKey(l_objView, l_enumKey);

                // The select column is also marked Hidden here, and Ctrl+A and Space must still
                // not throw.
                DataTable l_dtHidden = NewTable(new GenericItemID("A"));
                l_dtHidden.Columns["Select All"].ExtendedProperties["Hidden"] = true;
                l_objView = l_objKind.New(l_dtHidden.Clone());
                l_objGrid = Host(l_objView, l_objKind.Grid, l_dtHidden);
                l_objGrid.CurrentCell = l_objGrid[1, 0];
                PressKey(l_objView, Keys.Control | Keys.A);
                PressKey(l_objView, Keys.Space);
            }

            // A bare grid holding DBNull in its check cell: a click is expected to store true, as
            // if the unset value were false.
            SysDataGridView l_objToolkitGrid = new SysDataGridView { AllowUserToAddRows = false };
            l_objToolkitGrid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Select All" });
            DataTable l_dtUnset = new DataTable();
            l_dtUnset.Columns.Add("Select All", typeof(bool));
            l_dtUnset.Rows.Add(DBNull.Value);
            l_objToolkitGrid.SetVirtualDataSource(l_dtUnset);
            Raise(l_objToolkitGrid, "OnCellClick", new DataGridViewCellEventArgs(0, 0));
            Assert.Equal(true, l_dtUnset.Rows[0]["Select All"]);
        }

        [Fact]
        public void CalendarsView_ClickRaisesTheAppointment()
        {
            AppointmentItem l_objFirst = new AppointmentItem(), l_objSecond = new AppointmentItem();
            CalendarsViewUserControl l_objView = new CalendarsViewUserControl(NewTable().Clone());
            List<object> l_lstSelected = new List<object>();
            l_objView.eGetCalendarObject += l_lstSelected.Add;
            SysDataGridView l_objGrid = Host(l_objView, "sysDataGridViewCalendar", NewTable(l_objFirst, l_objSecond));
            Assert.Equal(2, l_objGrid.RowCount);
            // Anything raised while loading is dropped, so Last can come only from the click.
            l_lstSelected.Clear();
            ClickRow(l_objGrid, 1, 1);
            // Same checks reference equality, so the very AppointmentItem held in the Tag column
            // must come back.
            Assert.Same(l_objSecond, l_lstSelected.Last());
        }

        [Fact]
        public void TasksView_FirstTaskRaisedOnLoad_ClickRaisesTheTask()
        {
            TasksViewUserControl l_objView = new TasksViewUserControl(NewTable().Clone());
            List<object> l_lstSelected = new List<object>();
            l_objView.eGetTaskObject += l_lstSelected.Add;
            SysDataGridView l_objGrid = Host(l_objView, "sysDataGridViewTasks", NewTable("task one", "task two"));
            // The first task is raised while the table loads, before any click.
            Assert.Equal("task one", l_lstSelected.First());
            ClickRow(l_objGrid, 1, 1);
            Assert.Equal("task two", l_lstSelected.Last());
        }

        [Fact]
        public void JournalsView_ClickRaisesTheEntry()
        {
            JournalsViewUserControl l_objView = new JournalsViewUserControl(NewTable().Clone());
            List<object> l_lstSelected = new List<object>();
            l_objView.eGetJournalObject += l_lstSelected.Add;
            SysDataGridView l_objGrid = Host(l_objView, "sysDataGridViewJournals", NewTable("call", "meeting"));
            ClickRow(l_objGrid, 1, 1);
            Assert.Equal("meeting", l_lstSelected.Last());
        }
    }
}
