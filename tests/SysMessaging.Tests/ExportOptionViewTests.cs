/*
 * Checks the export-options window as the launcher opens it. The tests cover the list of export
 * types, how choosing one reshapes the panel and loads its stored settings, the destination
 * checks, the advanced-settings dialog and its date filter, the option check boxes, the help
 * links, cancelling and the Alt shortcuts. SelectType plays a user clicking a type row, and most
 * tests follow it with a click or a key and compare the alerts raised. Results are read from the
 * static Settings.GeneralSettings, which the window writes to, so values can carry from one test
 * into the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ExportModule;
using ExportModule.UserControls;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;
using static SysMessaging.Tests.UiTestHelper;

namespace SysMessaging.Tests
{
    public class ExportOptionViewTests
    {
        /// <summary>
        /// The window as ExportLauncher.Main opens it
        /// </summary>
        internal static ExportOptionView OpenView()
        {
            // The (false, true) constructor gives the type list without a folder tree. It is shown
            // and pumped once so that its load work runs before the test touches any control.
            ExportOptionView l_objView = new ExportOptionView(false, true);
            l_objView.Show();
            Application.DoEvents();
            return l_objView;
        }

        internal static DataGridView TypeGrid(ExportOptionView p_objView)
        {
            // In the type grid, column 0 holds the check mark, column 1 the type name and column 2
            // its description.
            return Find<DataGridView>(p_objView, "sysDataGridViewExportOptionHolder");
        }

        internal static void SelectType(ExportOptionView p_objView, string p_strType)
        {
            DataGridView l_objGrid = TypeGrid(p_objView);
            // Finds the row by its type name and clicks that cell. First throws if the name is
            // absent, for example NSF in a 64-bit process.
            int l_intRow = l_objGrid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[1].Value == p_strType).Index;
            ClickCell(l_objGrid, 1, l_intRow);
        }

        private static string NewFolder()
        {
            // A new temp folder that exists, so the destination check meets a real path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ExportDest_" + Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void WindowOpens_WithHeaderFooterAndTheTypesOfTheXml()
        {
            ExportOptionView l_objView = OpenView();
            DataGridView l_objGrid = TypeGrid(l_objView);

            // NSF is listed only when IntPtr.Size is 4, that is, in a 32-bit process.
            string[] l_arrExpected = { "PST", "MSG", "EML", "PDF", "HTML", "MBOX", "vCard", "CSV", "PRINT", "NSF", "LIVE EXCHANGE", "Office 365" };
            Assert.Equal(l_arrExpected.Where(t => t != "NSF" || IntPtr.Size == 4), l_objGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
            Assert.Equal("Outlook data file (.pst)", l_objGrid.Rows[0].Cells[2].Value);
            // Exactly one type starts checked, and the next line shows that it is PST in the first
            // row.
            Assert.Equal(new object[] { true }, l_objGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).Where(v => true.Equals(v)));
            Assert.True((bool)l_objGrid.Rows[0].Cells[0].Value);
            Assert.Equal("Export Module - Export Options", Find<Label>(l_objView, "sysLblTitle").Text);
            // The ampersand makes C the button's Alt mnemonic.
            Assert.Equal("&Cancel", Find<Button>(l_objView, "sysBtnCancle").Text);
            l_objView.Close();

            // a calling program's constructor fills the window before it is shown; showing it adds nothing twice
            ExportOptionView l_objMapping = new ExportOptionView((DataGridView)null);
            l_objMapping.Show();
            Application.DoEvents();
            Assert.Equal(3, TypeGrid(l_objMapping).Columns.Count);
            Assert.Equal(l_arrExpected.Count(t => t != "NSF" || IntPtr.Size == 4), TypeGrid(l_objMapping).Rows.Count);
            l_objMapping.Close();
        }

        [Fact]
        public void ChoosingAType_AdaptsThePanel_AndLoadsItsSettings()
        {
            ExportOptionView l_objView = OpenView();

            // Choosing PDF sets both the static ExpAs and the selected type name, keeps one
            // checked row, and loads the PDF settings, whose stored from-date reaches
            // GeneralSettings.
            SelectType(l_objView, "PDF");
            Assert.True(l_objView.cb_singlepdf.Visible);
            Assert.Equal(Settings.ExportAs.PDF, ExportOptionView.ExpAs);
            Assert.Equal("PDF", Settings.GeneralSettings.m_strSelectedExportType);
            Assert.Single(TypeGrid(l_objView).Rows.Cast<DataGridViewRow>().Where(r => true.Equals(r.Cells[0].Value)));
            Assert.Equal(new DateTime(2020, 1, 1), Settings.GeneralSettings.m_FromDate.Date);

            // Each type shows only its own options: vCard offers merging, has no advanced settings
            // and hides the single-PDF box.
            SelectType(l_objView, "vCard");
            Assert.True(Find<CheckBox>(l_objView, "sysChkMergeVcard").Visible);
            Assert.False(Find<Button>(l_objView, "sysBtnAdvSettings").Visible);
            Assert.False(l_objView.cb_singlepdf.Visible);

            SelectType(l_objView, "PST");
            Assert.True(Find<CheckBox>(l_objView, "sysChkUseOutlook").Visible);
            Assert.True(Find<CheckBox>(l_objView, "sysChkSkipSystemFolders").Visible);

            // PRINT needs no destination, so that group is hidden.
            SelectType(l_objView, "PRINT");
            Assert.False(Find<GroupBox>(l_objView, "sysGrpDestination").Visible);

            SelectType(l_objView, "LIVE EXCHANGE");
            Assert.Equal(Settings.ExportAs.EXCHANGE, ExportOptionView.ExpAs);
            Assert.True(Find<UserValidationControl>(l_objView, "UserValidationControl").Visible);

            // Office 365 leaves Export disabled until an account is validated.
            SelectType(l_objView, "Office 365");
            Assert.Equal(Settings.ExportAs.Office365, ExportOptionView.ExpAs);
            Assert.False(Find<Button>(l_objView, "sysBtnExport").Enabled);
            l_objView.Close();
        }

        [Fact]
        public void Export_RefusesEmptyMalformedAndMissingDestination()
        {
            ExportOptionView l_objView = OpenView();
            SelectType(l_objView, "EML");
            TextBox l_objPath = Find<TextBox>(l_objView, "txtbxDestinationPath");
            Button l_objExport = Find<Button>(l_objView, "sysBtnExport");

            // An empty path is refused.
            Assert.Equal(new[] { "Please select valid path." }, Alerts(l_objExport.PerformClick));
            // Text that is not a path is refused and cleared from the box.
            l_objPath.Text = "not a path";
            Assert.Equal(new[] { "Please select valid path." }, Alerts(l_objExport.PerformClick));
            Assert.Equal("", l_objPath.Text);
            // A well-formed path that does not exist gets its own alert and leaves the window
            // open.
            l_objPath.Text = "/no/such/folder";
            Assert.Contains("Path does not exist", Alerts(l_objExport.PerformClick).Single());
            Assert.False(l_objView.IsDisposed);

            // PRINT has no destination
            l_objPath.Text = "";
            // The box was emptied first, so PRINT's export passing shows that PRINT ignores the
            // destination.
            SelectType(l_objView, "PRINT");
            Assert.Empty(Alerts(l_objExport.PerformClick));
            Assert.False(l_objView.ExportCanceled);
        }

        [Fact]
        public void Export_TypedDestinationKept_AppliesSettingsAndCloses()
        {
            ExportOptionView l_objView = OpenView();
            SelectType(l_objView, "MSG");
            string l_strFolder = NewFolder();
            TextBox l_objPath = Find<TextBox>(l_objView, "txtbxDestinationPath");
            l_objPath.Text = l_strFolder;
            // The path reaches GeneralSettings on the box's Validated event, raised here as
            // leaving the box would raise it.
            Raise(l_objPath, "OnValidated", EventArgs.Empty);
            Assert.Equal(l_strFolder, Settings.GeneralSettings.m_strDestinationFolderPath);

            // Export to a real folder runs without alerts and disposes the window without marking
            // it cancelled.
            Assert.Empty(Alerts(Find<Button>(l_objView, "sysBtnExport").PerformClick));
            Assert.False(l_objView.ExportCanceled);
            Assert.True(l_objView.IsDisposed);
        }

        [Fact]
        public void AdvSettings_OpensTheTypesTab_AndItsDateFilterReachesGeneralSettingsOnExport()
        {
            ExportOptionView l_objView = OpenView();
            SelectType(l_objView, "PDF");
            // PDF with a real destination, so that only the date filter is under test.
            Find<TextBox>(l_objView, "txtbxDestinationPath").Text = NewFolder();
            DateTime l_dtFrom = new DateTime(2025, 3, 1), l_dtTo = new DateTime(2025, 4, 1);

            string l_strTab = null;
            string[] l_arrAlerts = null;
            // The handler runs while the modal settings dialog is open. It enters a reversed range
            // first, which OK must refuse, then a proper range, and clicks OK again.
            var l_lstForms = RunModal(Find<Button>(l_objView, "sysBtnAdvSettings").PerformClick, f =>
            {
                ExportSettings l_objSettings = (ExportSettings)f;
                l_strTab = l_objSettings.sysTabExportTypes.SelectedTab.Text;
                // The selected tab's first control is the date filter for that type.
                DateFilterControl l_objFilter = (DateFilterControl)l_objSettings.sysTabExportTypes.SelectedTab.Controls[0];
                l_objFilter.sysCheckBoxDateFilter.Checked = true;
                l_objFilter.dateTimePickerFromDate.Value = l_dtTo;
                l_objFilter.dateTimePickerToDate.Value = l_dtFrom;
                l_arrAlerts = Alerts(l_objSettings.sysBtnOk.PerformClick).ToArray();
                l_objFilter.dateTimePickerFromDate.Value = l_dtFrom;
                l_objFilter.dateTimePickerToDate.Value = l_dtTo;
                l_objSettings.sysBtnOk.PerformClick();
            });
            // Only one modal form opens, and it opens on the tab of the chosen type.
            Assert.IsType<ExportSettings>(l_lstForms.Single());
            Assert.Equal("PDF", l_strTab);
            Assert.Equal(new[] { "Please select a valid date range." }, l_arrAlerts);

            // The range chosen in the dialog reaches GeneralSettings only through the export.
            Assert.Empty(Alerts(Find<Button>(l_objView, "sysBtnExport").PerformClick));
            Assert.True(Settings.GeneralSettings.m_bApplyDateFilter);
            Assert.Equal(l_dtFrom, Settings.GeneralSettings.m_FromDate);
            Assert.Equal(l_dtTo, Settings.GeneralSettings.m_ToDate);
        }

        [Fact]
        public void DateFilter_MarksFromAfterToAndFutureDatesInvalid()
        {
            XmlDocument l_xmlDoc = new XmlDocument();
            // A date-filter element as the settings XML holds it. The from-value is read day
            // first, as the expected picker value shows, and a to-value with extra time parts is
            // accepted.
            l_xmlDoc.LoadXml("<DateFilter BackColor=\"White\" displayname=\"Apply Date Filter\" Font=\"Segoe UI\" value=\"true\">" +
                "<FromDate value=\"1-2-2024\" /><ToDate value=\"1-3-2024-0-0-0\" SameDates=\"false\" /></DateFilter>");
            DateFilterControl l_objFilter = new DateFilterControl(l_xmlDoc.DocumentElement);
            Assert.True(l_objFilter.sysCheckBoxDateFilter.Checked);
            Assert.Equal(new DateTime(2024, 2, 1), l_objFilter.dateTimePickerFromDate.Value);
            Assert.False(l_objFilter.m_bInvalidSettings);

            // Moving From past To marks the settings invalid, and moving it back clears the flag.
            l_objFilter.dateTimePickerFromDate.Value = new DateTime(2024, 4, 1);
            Assert.True(l_objFilter.m_bInvalidSettings);
            l_objFilter.dateTimePickerFromDate.Value = new DateTime(2024, 1, 1);
            Assert.False(l_objFilter.m_bInvalidSettings);
            // A To date in the future is invalid too, and the flag is mirrored in
            // Settings.Constant.
            l_objFilter.dateTimePickerToDate.Value = DateTime.Now.AddDays(2);
            Assert.True(l_objFilter.m_bInvalidSettings);
            Assert.True(Settings.Constant.m_IsInvalidSettings);
        }

        [Fact]
        public void OptionCheckBoxes_SetGeneralSettings()
        {
            ExportOptionView l_objView = OpenView();
            SelectType(l_objView, "PST");
            // Each box writes its GeneralSettings flag as soon as it changes. Boxes that belong to
            // other types can still be set while hidden.
            Find<CheckBox>(l_objView, "sysChkSkipSystemFolders").Checked = false;
            Assert.False(Settings.GeneralSettings.m_bSkipSystemFolder);
            Find<CheckBox>(l_objView, "sysChkUseOutlook").Checked = true;
            Assert.True(Settings.GeneralSettings.m_bUseOutlook);
            // The test expects m_bMaintainFolderHirarchy to stay true after this box is cleared.
            Find<CheckBox>(l_objView, "sysChkBxMaintainFolderHirarchy").Checked = false;
            Assert.True(Settings.GeneralSettings.m_bMaintainFolderHirarchy);
            Find<CheckBox>(l_objView, "sysChkMergeVcard").Checked = true;
            Assert.True(Settings.GeneralSettings.m_ExportInToSingleVcard);
            l_objView.Close();
        }

        [Fact]
        public void HelpLinks_OpenSystemFolderAndMaintainFolderImage()
        {
            ExportOptionView l_objView = OpenView();
            LinkLabel l_objSystemFolders = Find<LinkLabel>(l_objView, "lnkLblSystemFolders");
            LinkLabel l_objHierarchy = Find<LinkLabel>(l_objView, "linkLabel1");
            // Each link opens its help form modally. Answering OK closes it, and exactly one form
            // must have opened.
            Assert.IsType<SystemFolder>(RunModal(() => Raise(l_objSystemFolders, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(l_objSystemFolders.Links[0])), Answer(DialogResult.OK)).Single());
            Assert.IsType<MaintainFolderImage>(RunModal(() => Raise(l_objHierarchy, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(l_objHierarchy.Links[0])), Answer(DialogResult.OK)).Single());
            l_objView.Close();
        }

        [Fact]
        public void Cancel_And_AltF4_CancelTheExport()
        {
            ExportOptionView l_objView = OpenView();
            // A leftover Office 365 entry lets the test show that Cancel clears that dictionary.
            Settings.GeneralSettings.m_dictMbName_O365Object["mailbox"] = new ExchangeUserCredentials();
            // Cancel marks the export cancelled and disposes the window.
            Find<Button>(l_objView, "sysBtnCancle").PerformClick();
            Assert.True(l_objView.ExportCanceled);
            Assert.True(l_objView.IsDisposed);
            Assert.Empty(Settings.GeneralSettings.m_dictMbName_O365Object);

            l_objView = OpenView();
            // Alt+F4 arriving as a key-down cancels the export the same way.
            Raise(l_objView, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.F4));
            Assert.True(l_objView.ExportCanceled);
        }

        [Fact]
        public void Keyboard_AltA_AltB_AltE()
        {
            ExportOptionView l_objView = OpenView();
            SelectType(l_objView, "HTML");
            // Alt+A opens advanced settings, and Alt+B opens one modal form, the folder browser,
            // answered with Cancel. Alt+E runs the export, which is refused here because there is
            // no path.
            Assert.IsType<ExportSettings>(RunModal(() => Raise(l_objView, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.A)), Answer(DialogResult.OK)).Single());
            Assert.Single(RunModal(() => Raise(l_objView, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.B)), Answer(DialogResult.Cancel)));
            Assert.Equal(new[] { "Please select valid path." }, Alerts(() => Raise(l_objView, "OnKeyDown", new KeyEventArgs(Keys.Alt | Keys.E))));
            l_objView.Close();
        }

        [Fact]
        public void CallingProgram_PdfDefaultsAndSettingsOfAType()
        {
            ExportOptionView l_objView = OpenView();
            // The PDF defaults are returned before any type is chosen.
            PDFSettings2 l_objPdf = l_objView.GetPdfSettings();
            Assert.Equal("Letter", l_objPdf.Paper_Size);
            Assert.Equal("Landscape", l_objPdf.Paper_Orientation);
            Assert.Equal("2.0", l_objPdf.Top_Margin);
            // No folder tree was given, so nothing counts as selected.
            Assert.False(l_objView.CheckIfMailsSelectedForExport());

            SelectType(l_objView, "CSV");
            // ReadAllExportSettings reloads the CSV settings, which overwrite the date-filter flag
            // set just before.
            Settings.GeneralSettings.m_bApplyDateFilter = true;
            l_objView.ReadAllExportSettings(Settings.ExportAs.CSV);
            Assert.False(Settings.GeneralSettings.m_bApplyDateFilter);
            l_objView.Close();
        }
    }
}
