/*
 * Builds one tab for each visible export type listed in the basic-settings XML, each holding a
 * DateFilterControl fed from that type's DateFilter node. The filters are kept in a map keyed by
 * the XML name. ReadAllExportSettings finds a filter by the ExportAs value's ToString() and copies
 * its check state and two dates into GeneralSettings; GetAllExportSettings and ExportBtnClicked
 * both go through it. Any exception while loading is logged, and the tabs built before it remain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ExportModule.UserControls;
using GalneVan.Tools;
using GalneVan.Tools.SysButton;
using static ExportModule.Settings;

namespace ExportModule
{
    /// <summary>
    /// The "Adv. Settings..." dialog: one tab per export type of the XML, each with the date filter of its
    /// ExportTabSettings node (or of the General one). Its values reach GeneralSettings.
    /// </summary>
    public class ExportSettings : Form
    {
        private const string CLASS_NAME = "ExportSettings";
        private XmlDocument m_xmlDoc = new XmlDocument();
        /// <summary>
        /// Keys are compared ignoring case, so an enum name such as EXCHANGE finds a tab whose XML
        /// name differs only in case. A repeated name overwrites the entry, so the later tab's
        /// filter is the one that gets read.
        /// </summary>
        private Dictionary<string, DateFilterControl> m_dictDateFilters = new Dictionary<string, DateFilterControl>(StringComparer.OrdinalIgnoreCase);
        public TabControl sysTabExportTypes;
        public SysButton sysBtnOk;

        public ExportSettings(bool p_bSilent, string p_strExportType)
        {
            InitializeComponent();
            try
            {
                // A missing or malformed file throws here and ends up in the catch, leaving the
                // dialog with no tabs.
                m_xmlDoc.Load(XMLDoc.m_strBasicExportSettings);
                foreach (XmlNode l_objTypes in m_xmlDoc.GetElementsByTagName(XMLDoc.m_strExportType))
                {
                    foreach (XmlNode l_objType in l_objTypes.ChildNodes)
                    {
                        // A child lacking the name or visibility attribute throws here. The catch
                        // then stops the loop, so no later type gets a tab.
                        string l_strName = l_objType.Attributes[XMLDoc.m_strAttribName].Value;
                        // Skips types whose visibility is not "true" in any letter case, and skips
                        // nsf when the process is 64-bit (pointer size 8).
                        if (l_objType.Attributes[XMLDoc.m_strVisibility].Value.ToLower() != "true" || (l_strName.ToLower() == "nsf" && IntPtr.Size == 8))
                            continue;
                        // Only the tab text is renamed. Name keeps the XML value so that
                        // GetSelectedTab and the map can match it.
                        TabPage l_objPage = new TabPage(l_strName == "EXCHANGE" ? "LIVE EXCHANGE" : l_strName == "Office365" ? "Office 365" : l_strName);
                        l_objPage.Name = l_strName;
                        // If neither the type's node nor the General node exists, GetSettingsNode
                        // returns null and this call throws into the catch.
                        DateFilterControl l_objDateFilter = new DateFilterControl(GetSettingsNode(l_strName).SelectSingleNode("DateFilter"));
                        l_objDateFilter.Dock = DockStyle.Top;
                        l_objPage.Controls.Add(l_objDateFilter);
                        sysTabExportTypes.TabPages.Add(l_objPage);
                        m_dictDateFilters[l_strName] = l_objDateFilter;
                    }
                }
                // A silent dialog, or one with no type given, keeps the first tab selected.
                if (!p_bSilent && p_strExportType != null)
                    GetSelectedTab(p_strExportType);
            }
            catch (Exception ex)
            {
                ExportOptionView.m_objLogFile.LogError(CLASS_NAME, "ExportSettings", ex);
            }
        }

        /// <summary>
        /// Settings node of the export type in ExportTabSettings, else the General one
        /// </summary>
        private XmlNode GetSettingsNode(string p_strExportType)
        {
            // Remembers the General node as a fallback while scanning. A match on the type name
            // returns at once, whether General came before it or not. For example, with [General,
            // PST] and "pst", General is remembered and then PST is returned. With no match,
            // General is returned, or null if it is absent. The General name is compared
            // case-sensitively, while the type name is not.
            XmlNode l_objGeneral = null;
            foreach (XmlNode l_objTabs in m_xmlDoc.GetElementsByTagName(XMLDoc.m_strTagBasicExportSettings_CommonTabs))
            {
                foreach (XmlNode l_objSettings in l_objTabs.SelectNodes(XMLDoc.m_strAttribSetting))
                {
                    string l_strName = l_objSettings.Attributes[XMLDoc.m_strAttribName].Value;
                    if (string.Equals(l_strName, p_strExportType, StringComparison.OrdinalIgnoreCase))
                        return l_objSettings;
                    if (l_strName == XMLDoc.m_strGeneralSettings)
                        l_objGeneral = l_objSettings;
                }
            }
            return l_objGeneral;
        }

        /// <summary>
        /// Shows the tab of the export type (its name or the text the type list shows)
        /// </summary>
        public void GetSelectedTab(string p_strExportType)
        {
            // There is no break, so if several tabs match, the last one stays selected. With no
            // match, the selection is unchanged.
            foreach (TabPage l_objPage in sysTabExportTypes.TabPages)
            {
                if (string.Equals(l_objPage.Name, p_strExportType, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(l_objPage.Text, p_strExportType, StringComparison.OrdinalIgnoreCase))
                    sysTabExportTypes.SelectedTab = l_objPage;
            }
        }

        /// <summary>
        /// Loads the settings of the export type into GeneralSettings
        /// </summary>
        public void GetAllExportSettings(ExportAs p_enumExportAs)
        {
            ReadAllExportSettings(p_enumExportAs);
        }

        /// <summary>
        /// Puts the date filter of the export type's tab into GeneralSettings
        /// </summary>
        public void ReadAllExportSettings(ExportAs p_enumExportAs)
        {
            DateFilterControl l_objDateFilter;
            // A type with no tab, because it is hidden or was not built, leaves the date settings
            // in GeneralSettings as they were.
            if (!m_dictDateFilters.TryGetValue(p_enumExportAs.ToString(), out l_objDateFilter))
                return;
            GeneralSettings.m_bApplyDateFilter = l_objDateFilter.sysCheckBoxDateFilter.Checked;
            GeneralSettings.m_FromDate = l_objDateFilter.dateTimePickerFromDate.Value;
            GeneralSettings.m_ToDate = l_objDateFilter.dateTimePickerToDate.Value;
        }

        /// <summary>
        /// Applies the dialog's settings of the selected export type when Export is pressed
        /// </summary>
        public void ExportBtnClicked()
        {
            ReadAllExportSettings(ExportOptionView.ExpAs);
        }

        private void sysBtnOk_Click(object sender, EventArgs e)
        {
            DateFilterControl l_objDateFilter;
            // OK is refused only when the current type's filter is checked and its control reports
            // m_bInvalidSettings. A type without a tab always closes. Closing does not copy the
            // values itself; they reach GeneralSettings only through ReadAllExportSettings.
            if (m_dictDateFilters.TryGetValue(ExportOptionView.ExpAs.ToString(), out l_objDateFilter)
                && l_objDateFilter.sysCheckBoxDateFilter.Checked && l_objDateFilter.m_bInvalidSettings)
            {
                SysUtil.ShowAlert("", Constant.m_Product, "Please select a valid date range.", Choice.OK, IconType.Information);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.sysTabExportTypes = new TabControl();
            this.sysBtnOk = new SysButton();
            this.SuspendLayout();
            this.sysTabExportTypes.Dock = DockStyle.Top;
            this.sysTabExportTypes.Name = "sysTabExportTypes";
            this.sysTabExportTypes.Size = new Size(660, 130);
            this.sysBtnOk.FlatStyle = FlatStyle.Flat;
            this.sysBtnOk.Location = new Point(575, 138);
            this.sysBtnOk.Name = "sysBtnOk";
            this.sysBtnOk.Size = new Size(75, 26);
            this.sysBtnOk.Text = "&OK";
            this.sysBtnOk.Click += new EventHandler(this.sysBtnOk_Click);
            this.AcceptButton = this.sysBtnOk;
            this.BackColor = Color.FromArgb(228, 237, 254);
            this.ClientSize = new Size(660, 172);
            this.Controls.Add(this.sysTabExportTypes);
            this.Controls.Add(this.sysBtnOk);
            this.Font = new Font("Segoe UI", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Advanced Settings";
            this.ResumeLayout(false);
        }
    }
}
