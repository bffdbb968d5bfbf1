/*
 * A Windows Forms control for a date-range filter: a checkbox turns the filter on, and two pickers
 * give the start and end. The XML constructor reads the group box colour, the checkbox caption,
 * font and checked state, and the FromDate/ToDate child nodes. The checked state is also copied
 * into GeneralSettings.m_bApplyDateFilter. Both pickers share one ValueChanged handler, which
 * validates the range and reports the result through m_bInvalidSettings,
 * Constant.m_IsInvalidSettings and the red label. Checking the box enables the pickers; unchecking
 * disables them and clears both invalid flags.
 */
using System;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysCheckBox;
using static ExportModule.Settings;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using Logger;
using GalneVan.Tools;
using System.ComponentModel;
using GalneVan.Tools.SysLabel;

namespace ExportModule.UserControls
{
    public class DateFilterControl : UserControl
    {
        /// <summary>
        /// Static, so all instances share it; each run of the XML constructor replaces it, and the
        /// parameterless constructor never assigns it.
        /// </summary>
        public static ExceptionLogger m_objLogFile = null;
        /// <summary>
        /// Set true by the range validation when the range is rejected, and reset to false when the
        /// checkbox is unchecked or the range passes.
        /// </summary>
        public bool m_bInvalidSettings = false;

        Color objColor;

        /// <summary>
        /// Holds the comma-split parts of a BackColor value such as "240,240,240"; only the first
        /// three parts are read.
        /// </summary>
        string[] f_colorCode = null;

        private System.ComponentModel.IContainer components = null;
        private SysGroupBox sysGroupBoxFilterOptions;
        private SysPanel sysPanel1;
        private SysLabel sysLblFrom;
        private SysLabel sysLblTo;
        internal System.Windows.Forms.DateTimePicker dateTimePickerFromDate;
        internal System.Windows.Forms.DateTimePicker dateTimePickerToDate;
        public SysCheckBox sysCheckBoxDateFilter;
        public SysLabel syslblInvalidDate;

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DateFilterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor with parameter
        /// </summary>
        public DateFilterControl(XmlNode xmlNode)
        {
            InitializeComponent();

            // Created before the try block because the catch handler logs through it.
            m_objLogFile = new ExceptionLogger("DateFilterControl");

            // Date Time settings
            dateTimePickerToDate.CustomFormat = "dddd, dd MMMM yyyy   hh:mm:ss tt ";
            dateTimePickerToDate.Format = DateTimePickerFormat.Custom;

            dateTimePickerFromDate.CustomFormat = "dddd, dd MMMM yyyy   hh:mm:ss tt ";
            dateTimePickerFromDate.Format = DateTimePickerFormat.Custom;

            // Assigning these values raises the shared ValueChanged handler, so validation already
            // runs once during construction.
            dateTimePickerFromDate.Value = DateTime.Now;
            dateTimePickerToDate.Value = DateTime.Now;

            try
            {
                // A comma marks an R,G,B triple, so "240,240,240" gives Color.FromArgb(240, 240,
                // 240). Any other text is treated as a colour name. A missing attribute or fewer
                // than three parts throws into the catch.
                if (xmlNode.Attributes["BackColor"].Value.ToString().Contains(","))
                {
                    f_colorCode = xmlNode.Attributes["BackColor"].Value.ToString().Split(',');
                    objColor = Color.FromArgb(int.Parse(f_colorCode[0]), int.Parse(f_colorCode[1]), int.Parse(f_colorCode[2]));
                }
                else
                {
                    objColor = Color.FromName(xmlNode.Attributes["BackColor"].Value.ToString());
                }

                this.sysGroupBoxFilterOptions.BackColor = objColor;
                this.sysCheckBoxDateFilter.Text = xmlNode.Attributes[XMLDoc.m_strAttribDisplayName].Value.ToString();
                // Only the font family comes from XML; the size and bold style are fixed.
                this.sysCheckBoxDateFilter.Font = new Font(xmlNode.Attributes["Font"].Value.ToString(), 8.25f, FontStyle.Bold);

                // Boolean.Parse ignores case ("true" or "False") but throws on any other text.
                // Setting Checked to true raises CheckedChanged, which enables the pickers that
                // InitializeComponent left disabled.
                this.sysCheckBoxDateFilter.Checked = Boolean.Parse(xmlNode.Attributes[XMLDoc.m_strAttribValue].Value.ToString());
                GeneralSettings.m_bApplyDateFilter = this.sysCheckBoxDateFilter.Checked;


                if (xmlNode.HasChildNodes)
                {
                    foreach (XmlNode node in xmlNode.ChildNodes)
                    {
                        string[] parts;
                        // A child without the value attribute throws here, and the children after
                        // it are skipped.
                        if (!string.IsNullOrEmpty(node.Attributes[XMLDoc.m_strAttribValue].Value.ToString()))
                        {
                            if (node.Name == "FromDate")
                            {
                                if (!string.IsNullOrEmpty(node.Attributes[XMLDoc.m_strAttribValue].Value.ToString()))
                                {
                                    parts = node.Attributes[XMLDoc.m_strAttribValue].Value.ToString().Split('-');
                                    // The parts are read as day-month-year[-hour-minute-second]:
                                    // parts[2] is the year, parts[1] the month and parts[0] the
                                    // day. Any length other than six uses only the first three
                                    // parts and sets the time to midnight.
                                    if (parts.Length == 6)
                                    {
                                        this.dateTimePickerFromDate.Value = new DateTime(int.Parse(parts[2]), int.Parse(parts[1]), int.Parse(parts[0]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
                                    }
                                    else
                                    {
                                        this.dateTimePickerFromDate.Value = new DateTime(int.Parse(parts[2]), int.Parse(parts[1]), int.Parse(parts[0]));
                                    }
                                }
                                else
                                    this.dateTimePickerFromDate.Value = DateTime.Now;

                                this.dateTimePickerFromDate.CustomFormat = "dddd, dd MMMM yyyy   hh:mm:ss tt ";
                            }
                            else if (node.Name == "ToDate")
                            {
                                if (!string.IsNullOrEmpty(node.Attributes[XMLDoc.m_strAttribValue].Value.ToString()))
                                {
                                    // When the SameDates attribute is true, the parsed end value
                                    // is moved back to midnight of the previous day. For example,
                                    // day D at 14:30 becomes day D−1 at 00:00.
                                    if (Boolean.Parse(node.Attributes[XMLDoc.m_strSameDates].Value.ToString()))
                                    {
                                        parts = node.Attributes[XMLDoc.m_strAttribValue].Value.ToString().Split('-');
                                        if (parts.Length == 6)
                                        {
                                            this.dateTimePickerToDate.Value = new DateTime(int.Parse(parts[2]), int.Parse(parts[1]), int.Parse(parts[0]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
                                        }
                                        else
                                        {
                                            this.dateTimePickerToDate.Value = new DateTime(int.Parse(parts[2]), int.Parse(parts[1]), int.Parse(parts[0]));
                                        }
                                        TimeSpan offsetFix = new TimeSpan(24, 0, 0);
                                        dateTimePickerToDate.Value = dateTimePickerToDate.Value.Date.Subtract(offsetFix);


                                    }
                                    else
                                    {
                                        dateTimePickerToDate.CustomFormat = "dddd, dd MMMM yyyy   hh:mm:ss tt ";
                                        dateTimePickerToDate.Format = DateTimePickerFormat.Custom;
                                        parts = node.Attributes[XMLDoc.m_strAttribValue].Value.ToString().Split('-');
                                        if (parts.Length == 6)
                                        {
                                            this.dateTimePickerToDate.Value = new DateTime(int.Parse(parts[2]), int.Parse(parts[1]), int.Parse(parts[0]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
                                        }
                                        else
                                        {
                                            // When there are not six parts, hour and minute come
                                            // from parts[3] and parts[4] and seconds are 0. A
                                            // value with fewer than five parts throws into the
                                            // catch.
                                            this.dateTimePickerToDate.Value = new DateTime(int.Parse(parts[2]), int.Parse(parts[1]), int.Parse(parts[0]), int.Parse(parts[3]), int.Parse(parts[4]), 0);
                                        }

                                    }
                                }
                                else
                                    this.dateTimePickerToDate.Value = DateTime.Now;

                                this.dateTimePickerToDate.CustomFormat = "dddd, dd MMMM yyyy   hh:mm:ss tt ";
                            }
                        }
                    }
                }
            }
            catch (Exception objEx)
            {
                // Settings applied before the failure stay in place; the rest keep their defaults,
                // with the pickers showing the current time.
                m_objLogFile.LogDebug("DateFilterControl", "DateFilterControl", objEx);
            }
        }
        #endregion

        /// <summary>
        /// Checking the box only re-enables the pickers; it does not run the range validation
        /// again.
        /// </summary>
        private void sysCheckBoxDateFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (this.sysCheckBoxDateFilter.Checked)
            {
                this.dateTimePickerFromDate.Enabled = true;
                this.dateTimePickerToDate.Enabled = true;
            }
            else
            {
                m_bInvalidSettings = false;
                Constant.m_IsInvalidSettings = false;
                this.dateTimePickerFromDate.Enabled = false;
                this.dateTimePickerToDate.Enabled = false;
            }
        }

        /// <summary>
        /// Handles ValueChanged for both pickers; InitializeComponent wires the From picker to this
        /// same method.
        /// </summary>
        private void dateTimePickerToDate_ValueChanged(object sender, EventArgs e)
        {

            Constant.m_IsInvalidSettings = false;

            int status = DateTime.Compare(this.dateTimePickerFromDate.Value, this.dateTimePickerToDate.Value);
            if (dateTimePickerFromDate != null)
            {
                if (this.dateTimePickerFromDate.Value < this.dateTimePickerToDate.Value)
                {
                    Constant.m_IsInvalidSettings = true;
                }
                else
                    Constant.m_IsInvalidSettings = false;
            }

            // Every branch of this chain sets Constant.m_IsInvalidSettings, so this chain decides
            // the final result. The range is invalid when From is later than To, or when either
            // value is later than the current time. For example, From 10:00 and To 09:00 on the
            // same day gives a positive Compare result, which is invalid. Equal values give 0 and
            // pass unless they are in the future.
            int result = DateTime.Compare(this.dateTimePickerFromDate.Value, this.dateTimePickerToDate.Value);
            if (result > 0)
            {
                Constant.m_IsInvalidSettings = true;
                m_bInvalidSettings = true;
                // The label is shown in each invalid branch and hidden only in the final else
                // branch.
                syslblInvalidDate.Visible = true;
            }
            else if (this.dateTimePickerToDate.Value > DateTime.Now)
            {
                Constant.m_IsInvalidSettings = true;
                syslblInvalidDate.Visible = true;
                m_bInvalidSettings = true;
            }
            else if (this.dateTimePickerFromDate.Value > DateTime.Now)
            {
                Constant.m_IsInvalidSettings = true;
                syslblInvalidDate.Visible = true;
                m_bInvalidSettings = true;
            }
            else
            {
                Constant.m_IsInvalidSettings = false;
                syslblInvalidDate.Visible = false;
                m_bInvalidSettings = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// The pickers start disabled. Their designer formats stay in effect only with the
        /// parameterless constructor, because the XML constructor replaces them with a format that
        /// includes seconds and AM/PM.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysGroupBoxFilterOptions = new GalneVan.Tools.SysGroupBox.SysGroupBox();
            this.syslblInvalidDate = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblFrom = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysLblTo = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysCheckBoxDateFilter = new GalneVan.Tools.SysCheckBox.SysCheckBox();
            this.dateTimePickerToDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFromDate = new System.Windows.Forms.DateTimePicker();
            this.sysPanel1 = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGroupBoxFilterOptions.SuspendLayout();
            this.sysPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysGroupBoxFilterOptions
            // 
            this.sysGroupBoxFilterOptions.Controls.Add(this.syslblInvalidDate);
            this.sysGroupBoxFilterOptions.Controls.Add(this.sysLblFrom);
            this.sysGroupBoxFilterOptions.Controls.Add(this.sysLblTo);
            this.sysGroupBoxFilterOptions.Controls.Add(this.sysCheckBoxDateFilter);
            this.sysGroupBoxFilterOptions.Controls.Add(this.dateTimePickerToDate);
            this.sysGroupBoxFilterOptions.Controls.Add(this.dateTimePickerFromDate);
            this.sysGroupBoxFilterOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGroupBoxFilterOptions.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGroupBoxFilterOptions.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBoxFilterOptions.GroupBoxBorderColor = System.Drawing.Color.Empty;
            this.sysGroupBoxFilterOptions.Location = new System.Drawing.Point(0, 0);
            this.sysGroupBoxFilterOptions.Margin = new System.Windows.Forms.Padding(0);
            this.sysGroupBoxFilterOptions.Name = "sysGroupBoxFilterOptions";
            this.sysGroupBoxFilterOptions.Padding = new System.Windows.Forms.Padding(0);
            this.sysGroupBoxFilterOptions.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sysGroupBoxFilterOptions.Size = new System.Drawing.Size(638, 90);
            this.sysGroupBoxFilterOptions.TabIndex = 14;
            this.sysGroupBoxFilterOptions.TabStop = false;
            this.sysGroupBoxFilterOptions.Text = "                                       ";
            // 
            // syslblInvalidDate
            // 
            this.syslblInvalidDate.AutoSize = true;
            this.syslblInvalidDate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.syslblInvalidDate.ForeColor = System.Drawing.Color.Red;
            this.syslblInvalidDate.Location = new System.Drawing.Point(528, 59);
            this.syslblInvalidDate.Movable = false;
            this.syslblInvalidDate.Name = "syslblInvalidDate";
            this.syslblInvalidDate.Size = new System.Drawing.Size(68, 13);
            this.syslblInvalidDate.TabIndex = 16;
            this.syslblInvalidDate.Text = "Invalid Date";
            this.syslblInvalidDate.Visible = false;
            // 
            // sysLblFrom
            // 
            this.sysLblFrom.AutoSize = true;
            this.sysLblFrom.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.sysLblFrom.Location = new System.Drawing.Point(88, 23);
            this.sysLblFrom.Movable = false;
            this.sysLblFrom.Name = "sysLblFrom";
            this.sysLblFrom.Size = new System.Drawing.Size(75, 13);
            this.sysLblFrom.TabIndex = 14;
            this.sysLblFrom.Text = "From Date    :";
            // 
            // sysLblTo
            // 
            this.sysLblTo.AutoSize = true;
            this.sysLblTo.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.sysLblTo.Location = new System.Drawing.Point(102, 60);
            this.sysLblTo.Movable = false;
            this.sysLblTo.Name = "sysLblTo";
            this.sysLblTo.Size = new System.Drawing.Size(61, 13);
            this.sysLblTo.TabIndex = 15;
            this.sysLblTo.Text = "To Date    :";
            // 
            // sysCheckBoxDateFilter
            // 
            this.sysCheckBoxDateFilter.AutoSize = true;
            this.sysCheckBoxDateFilter.Location = new System.Drawing.Point(13, 1);
            this.sysCheckBoxDateFilter.Name = "sysCheckBoxDateFilter";
            this.sysCheckBoxDateFilter.Size = new System.Drawing.Size(15, 14);
            this.sysCheckBoxDateFilter.TabIndex = 13;
            this.sysCheckBoxDateFilter.UseVisualStyleBackColor = true;
            this.sysCheckBoxDateFilter.CheckedChanged += new System.EventHandler(this.sysCheckBoxDateFilter_CheckedChanged);
            // 
            // dateTimePickerToDate
            // 
            this.dateTimePickerToDate.CustomFormat = "dddd, dd MMMM yyyy hh mm";
            this.dateTimePickerToDate.Enabled = false;
            this.dateTimePickerToDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerToDate.Location = new System.Drawing.Point(233, 53);
            this.dateTimePickerToDate.Name = "dateTimePickerToDate";
            this.dateTimePickerToDate.Size = new System.Drawing.Size(280, 22);
            this.dateTimePickerToDate.TabIndex = 12;
            this.dateTimePickerToDate.ValueChanged += new System.EventHandler(this.dateTimePickerToDate_ValueChanged);
            // 
            // dateTimePickerFromDate
            // 
            this.dateTimePickerFromDate.CustomFormat = "dddd, dd MMMM yyyy hh mm ";
            this.dateTimePickerFromDate.Enabled = false;
            this.dateTimePickerFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFromDate.Location = new System.Drawing.Point(232, 16);
            this.dateTimePickerFromDate.Name = "dateTimePickerFromDate";
            this.dateTimePickerFromDate.Size = new System.Drawing.Size(281, 22);
            this.dateTimePickerFromDate.TabIndex = 9;
            this.dateTimePickerFromDate.ValueChanged += new System.EventHandler(this.dateTimePickerToDate_ValueChanged);
            // 
            // sysPanel1
            // 
            this.sysPanel1.Controls.Add(this.sysGroupBoxFilterOptions);
            this.sysPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel1.DoubleBuffer = false;
            this.sysPanel1.IsCurledEdge = false;
            this.sysPanel1.Location = new System.Drawing.Point(0, 0);
            this.sysPanel1.Movable = false;
            this.sysPanel1.Name = "sysPanel1";
            this.sysPanel1.PanelBorderColor = default(GalneVan.Tools.SysPanel.SysPanel.MyEnum);
            this.sysPanel1.Size = new System.Drawing.Size(638, 90);
            this.sysPanel1.TabIndex = 15;
            // 
            // DateFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sysPanel1);
            this.Name = "DateFilterControl";
            this.Size = new System.Drawing.Size(638, 90);
            this.sysGroupBoxFilterOptions.ResumeLayout(false);
            this.sysGroupBoxFilterOptions.PerformLayout();
            this.sysPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
