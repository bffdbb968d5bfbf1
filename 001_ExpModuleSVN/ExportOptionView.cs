/*
 * Runs the export-options dialog: it loads display settings and the visible export types from an
 * XML settings file, shows the types as single-choice rows in a grid, and lets the user check
 * source folders in a tree and pick a destination. Choosing a row sets the static ExpAs and
 * reshapes the lower panel, either into a destination-folder layout or, for the EXCHANGE and
 * Office365 types, into a mailbox page that Next swaps for a mailbox-mapping grid. Choices reach
 * the rest of the program mainly through static GeneralSettings fields, which the checkbox
 * handlers write as soon as a box changes. init must run after InitializeComponent, and inside it
 * setPropertiesFromXML must run before the type list is read, because it is what loads m_xmlDoc.
 * Export validates the destination, the folder selection and any mailbox mapping, then calls
 * ExportSettings.ExportBtnClicked and closes the form by setting ExportCanceled.
 */
namespace ExportModule {
    using System;
    using System.Windows.Forms;
    using System.Collections;
    using System.Collections.Generic;
    using log4net;
    using System.Reflection;
    using Logger;
    using System.IO;
    using static ExportModule.Settings;
    using static ExportModule.Settings.Common;
    using System.Xml;
    using System.Diagnostics;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.Writer.SysWriterCommon;
    using System.Drawing;
    using ExportModule.UserControls;
    using GalneVan.Tools;
    using GalneVan.Tools.SysDataGridView;
    using GalneVan.Tools.SysPanel;
    using GalneVan.Tools.SysButton;
    using GalneVan.Tools.SysTableLayout;
    using GalneVan.Tools.SysGroupBox;
    using GalneVan.Tools.SysLabel;
    using GalneVan.Tools.SysPictureBox;
    using System.ComponentModel;
    using LogicNP.FolderViewControl;
    using GalneVan.Tools.SysTreeView;
    using GalneVan.Tools.SysCheckBox;
    using System.Drawing.Drawing2D;
    using GalneVan.Tools.SysTextBox;
    using System.Text.RegularExpressions;

    /// <summary>
    /// This class would act like entry point for Export functionality. calls from external program would come on this class
    /// </summary>
    public partial class ExportOptionView : System.Windows.Forms.Form {

        public delegate void ExportBtnClick(Boolean BtnClick);
        public event ExportBtnClick ExportBtnVisible;

        // local private variable to store all export types present in XML
        private XmlDocument m_xmlDoc = null;
        /// <summary>
        /// Scratch result shared by every XML reading method; each one overwrites it with its own
        /// GetElementsByTagName call, so its contents are only meaningful until the next reader
        /// runs.
        /// </summary>
        private XmlNodeList f_nodeList = null;
        private List<string> m_lstExportType = new List<string>();
        /// <summary>
        /// Maps the name attribute of each visible export type to its description attribute.
        /// readSupportedExportTypesFromXml fills it and LoadAllExportTypesInGridView turns each key
        /// into one grid row. A repeated name makes Add throw, which ends that read.
        /// </summary>
        private Dictionary<string, string> m_dictExportTypes = new Dictionary<string, string>();
        /// <summary>
        /// Static, so every instance of the form writes to the same logger. Nearly every method
        /// here catches its exceptions and logs them instead of rethrowing.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        /// <summary>
        /// Created lazily with (true, null) when a type is first selected or on export, and
        /// replaced by a new instance each time the advanced settings dialog is opened.
        /// </summary>
        private ExportSettings m_objExportSettings = null;
        /// <summary>
        /// Second page of the EXCHANGE/Office365 flow. It is built on Next, placed in row 1 of the
        /// main layout, and disposed and set to null on Back or Cancel, so the next Next builds a
        /// fresh one.
        /// </summary>
        private MailboxMappingGridControl ctrlMailboxMapping = null;
        /// <summary>
        /// Filled by readCSVFile with keys of the form "column0,column1" and credential values,
        /// then handed to MailboxMappingGridControl. It is cleared at the start of each CSV read
        /// and by Back when the type is EXCHANGE.
        /// </summary>
        private Dictionary<string, UserCredentials> m_dictMailboxToExchMailbox = new Dictionary<string, UserCredentials>();
        /// <summary>
        /// Set only by the (bool, bool) constructor; the other constructors leave it false. It
        /// decides whether the folder tree is shown, whether Export checks folder selection, and
        /// which exchange layout SetExportToExchangeView builds.
        /// </summary>
        private bool m_bShowTreeView = false;
        /// <summary>
        /// Collects the sixth backslash-separated segment of each tree node path that
        /// CheckChildNodes sees being checked; entries are never removed when nodes are unchecked.
        /// </summary>
        private List<string> m_lstMailBoxNames = new List<string>();
        /// <summary>
        /// Static backing field for ExpAs, so the selected type is shared across instances and read
        /// by code outside the form.
        /// </summary>
        internal static ExportAs expAs;
        private ImageList m_imgLst = null;
        /// <summary>
        /// Only one of these two panels is used per form. ctrlExchangeExport is built when the tree
        /// is shown; ctrlUserValidation is rebuilt on every EXCHANGE/Office365 selection when the
        /// tree is hidden.
        /// </summary>
        private UserValidationControl ctrlUserValidation = null;
        private ExchangeExportControl ctrlExchangeExport = null;

        /// <summary>
        /// Both dictionaries are cleared at the start of every CheckIfMailsSelectedForExport call.
        /// </summary>
        private Dictionary<string, string> m_dictMailboxNames_FilePath = new Dictionary<string, string>();
        private Dictionary<string, string> m_dictFolderID_MailBoxName = new Dictionary<string, string>();
        /// <summary>
        /// Set by CollectCheckedFolders when a checked node is not an existing file path, and never
        /// reset by it, so callers clear it to false before each CheckIfMailsSelectedForExport.
        /// </summary>
        private bool m_FolderSelected = false;
        private bool expCanceled = false;
        /// <summary>
        /// Raised by readCSVFile when a CSV mailbox name matches no scanned mailbox; Next resets it
        /// before reading and then asks the user whether to continue.
        /// </summary>
        private bool m_bMailboxNotFound = false;
        private UserCredentials m_objUserCredentials = null;
        /// <summary>
        /// Row index of the current export type, kept so the advanced settings handler can reapply
        /// the same type view after its dialog closes.
        /// </summary>
        private int m_IntSelectedExportOptionIndex = 0;
        /// <summary>
        /// Visibility flags read once from the XML by SetUIVisibility. The view setters use them to
        /// restore a checkbox's visibility after another type has hidden it.
        /// </summary>
        private bool m_UseOutlookVisibility = false;
        private bool m_SkipSystemFolderVisibility = false;
        private bool m_MaintainFolderHirarchy = false;
        private bool m_MergeVcardInToSingleFile = false;
        private LogicNP.FolderViewControl.FolderBrowserDialog FolderDlgObj = null;
        /// <summary>
        /// Created on the first hover over the destination box and reused afterwards.
        /// </summary>
        private ToolTip txtBxToolTip = null;

        /// <summary>
        /// Gets or sets the selected export type
        /// </summary>
        public static ExportAs ExpAs {
            // Static, so every instance of the form and any caller of ExportOptionView.ExpAs read
            // and write one shared selected type.
            get { return expAs; }
            set { expAs = value; }
        }

        /// <summary>
        /// this is used to check whether the export is canceled or not
        /// </summary>
        public bool ExportCanceled {
            get {
                return expCanceled;
            }
            // Setting the flag also closes the form, so both Cancel and Export end the dialog by
            // assigning it; a caller reads the flag afterwards to learn which one happened.
            set {
                expCanceled = value;
                this.Close();
            }
        }
        #region constructor

        /// <summary>
        /// Construct export option view
        /// </summary>
        public ExportOptionView(bool p_showTreeView,bool p_IsFullVersion) {
            // This constructor does not call init; the grid and XML settings are loaded later by
            // ExportOptionView_Load, which calls init when the grid still has no columns.
            try {
                // The p_IsFullVersion argument is stored unchanged in
                // GeneralSettings.m_IsDemoVersion. SetOtherExportOptionView later reads it to
                // choose whether sysChkUseOutlook starts checked for PST.
                Settings.GeneralSettings.m_IsDemoVersion = p_IsFullVersion;

                m_bShowTreeView = p_showTreeView;
                // The image list is independent of the designer controls, so it can be filled
                // before InitializeComponent.
                InitImgLst();
                InitializeComponent();
                // Without the tree the form shrinks by the tree panel's width. With designer sizes
                // this is 719 - 251 = 468, the width of the options panel.
                if (!m_bShowTreeView) {
                    this.Width -= sysPnl_FolderTree.Width;
                    // Switching the first column to an absolute width of 0 collapses the tree
                    // column, so the 65 percent column takes the whole body.
                    this.sysTblMainBody.ColumnStyles[0].SizeType = SizeType.Absolute;
                    this.sysTblMainBody.ColumnStyles[0].Width = 0;
                    this.Dock = DockStyle.Left;
                    // Export and Cancel are moved left so they stay inside the narrower form.
                    this.sysBtnExport.Location = new Point(290, 3);
                    this.sysBtnCancle.Location = new Point(370, 3);
                    this.sysPnlControls.Controls.Remove(this.ctrlExchangeExport);

                }
            }
            catch (Exception ex) {
                // Only the message is logged, and the form is still returned, possibly only partly
                // set up.
                m_objLogFile.LogError("ExportOptionView", "ExportOptionView", ex.Message);
            }
        }

        //Initilize Image List
        private void InitImgLst() {
            // Each Add appends, so an image's index is its position in this sequence: folder16 is
            // 0 and DeletedItems is 10. A second call would append another set starting at index
            // 11.
            if (m_imgLst == null)
                m_imgLst = new ImageList();
            m_imgLst.Images.Add(ExportModule.Properties.Resources.folder16); //Folder
            m_imgLst.Images.Add(ExportModule.Properties.Resources.Inbox);  //Inbox  
            m_imgLst.Images.Add(ExportModule.Properties.Resources.Mailbox); //Mailbox
            m_imgLst.Images.Add(ExportModule.Properties.Resources.notes16); //Notes
            m_imgLst.Images.Add(ExportModule.Properties.Resources.Search);
            m_imgLst.Images.Add(ExportModule.Properties.Resources.SentItems); //Sent Items
            m_imgLst.Images.Add(ExportModule.Properties.Resources.tasks16); //Tasks
            m_imgLst.Images.Add(ExportModule.Properties.Resources.Root_Folder);
            m_imgLst.Images.Add(ExportModule.Properties.Resources.journal16);
            m_imgLst.Images.Add(ExportModule.Properties.Resources.Drafts); //Drafts
            m_imgLst.Images.Add(ExportModule.Properties.Resources.DeletedItems); //DeletedItems  
        }

        /// <summary>
        /// Builds the grid's three columns, then rows from m_dictExportTypes. The column names are
        /// lookup keys: "Export AS" is used by the painting and click handlers, and "Export Type
        /// Name" by SetExportViewAccordingToSelectedExportType, so renaming a column breaks those
        /// lookups.
        /// </summary>
        private void LoadExportGridView(List<string> m_lstExportType)
        {

            DataGridViewCheckBoxColumn ColExportAs = null;
            DataGridViewTextBoxColumn ColExportTypeName = null;
            DataGridViewImageColumn ColExportTypeIcon = null;
            DataGridViewRow Row = null;
            try
            {
                ColExportAs = new DataGridViewCheckBoxColumn();
                ColExportAs.Name = "Export AS";
                ColExportAs.ValueType = typeof(Boolean);
                // A fixed 20-pixel column with AutoSizeMode None is exempt from the grid's Fill
                // mode; the cell painter centres a 14-pixel radio glyph in it.
                ColExportAs.Width = 20;
                ColExportAs.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.sysDataGridViewExportOptionHolder.Columns.Add(ColExportAs);
                ColExportTypeName = new DataGridViewTextBoxColumn();
                ColExportTypeName.Name = "Export Type Name";
                ColExportTypeName.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                this.sysDataGridViewExportOptionHolder.Columns.Add(ColExportTypeName);
                // The variable is reused for the description column. That column keeps the default
                // auto-size mode, so under the grid's Fill mode it takes the remaining width.
                ColExportTypeName = new DataGridViewTextBoxColumn();
                ColExportTypeName.Name = "Export type Discryption";
                this.sysDataGridViewExportOptionHolder.Columns.Add(ColExportTypeName);
                LoadAllExportTypesInGridView();
                // Simulates a click on row 0 so the first type is selected at load, which sets
                // ExpAs and lays out the lower panel. With no rows, Rows[0] throws inside the
                // handler and is only logged.
                sysDataGridViewExportOptionHolder_CellContentClick(sysDataGridViewExportOptionHolder, new DataGridViewCellEventArgs(0, 0));
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "LoadExportGridView", Ex.Message);
            }

        }

        /// <summary>
        /// Adds one row per export type in the dictionary's enumeration order. Nothing is added
        /// when the dictionary is empty, for example when the settings XML was missing.
        /// </summary>
        private void LoadAllExportTypesInGridView()
        {
            DataGridViewRow Row = null;
            try
            {
                if (m_dictExportTypes.Count > 0)
                {
                    foreach (string strKey in m_dictExportTypes.Keys)
                    {
                        string strExportTypeDiscription = "";
                        Row = new DataGridViewRow();
                        Row.CreateCells(this.sysDataGridViewExportOptionHolder);
                        Row.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

                        // Every row starts with its radio cell true; the simulated click on row 0
                        // then clears all rows except the clicked one.
                        Row.Cells[0].Value = true;
                        Row.Cells[1].ValueType = typeof(string);
                        // The display names set here are what
                        // SetExportViewAccordingToSelectedExportType switches on: "LIVE EXCHANGE"
                        // becomes "live exchange" when lowercased, and "Office 365" is mapped to
                        // "office365". Changing the text here requires matching changes there.
                        if (strKey == "EXCHANGE")
                            Row.Cells[1].Value = "LIVE EXCHANGE";
                        else if (strKey == "Office365")
                        {
                            Row.Cells[1].Value = "Office 365";
                        }
                        else
                            Row.Cells[1].Value = strKey;
                        Row.Cells[2].ValueType = typeof(string);
                        // The key comes from the same dictionary, so the lookup always finds the
                        // description.
                        this.m_dictExportTypes.TryGetValue(strKey, out strExportTypeDiscription);
                        Row.Cells[2].Value = strExportTypeDiscription;
                        this.sysDataGridViewExportOptionHolder.Rows.Add(Row);
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "LoadAllExportTypesInGridView", Ex.Message);
            }
        }

        /// <summary>
        /// Construct export option view by taking treeview source as input
        /// </summary>
        /// <param name="p_showTreeView">Show treeview or not</param>
        /// <param name="p_treeView">Treeview that is to be show on control</param>
        public ExportOptionView(bool p_showTreeView, TreeView p_treeView) {
            InitializeComponent();
            init();
            FillListViewWithSupportedExportTypes();
        }

        /// <summary>
        /// Construct export option view by taking file mapping DataGridView as input
        /// </summary>
        /// <param name="p_DataGridFileMapping">DataGridView which contains the source of the mailboxnames and File Paths</param>
        public ExportOptionView(DataGridView p_DataGridFileMapping) {
            InitializeComponent();
            init();
            FillListViewWithSupportedExportTypes();
        }

        public ExportOptionView(TreeView p_TreeView, DataGridView p_DataGridFileMapping)
        {
            InitializeComponent();
            init();
            FillListViewWithSupportedExportTypes();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Read all supported export types from xml and populate in list view
        /// </summary>
        private void FillListViewWithSupportedExportTypes() {
            readSupportedExportTypesFromXml();
        }

        /// <summary>
        /// read all supported export types from xml
        /// </summary>
        private void readSupportedExportTypesFromXml() {
            // Reads every ExportType element and keeps each child whose visibility attribute is
            // "true" in any case. The dictionary is cleared first, so the constructors that call
            // this both directly and through init end with one copy of each entry.
            try {
                m_dictExportTypes.Clear();
                this.f_nodeList = m_xmlDoc.GetElementsByTagName(XMLDoc.m_strExportType);
                if ((this.f_nodeList != null) && (this.f_nodeList.Count > 0)) {
                    foreach (XmlNode node in this.f_nodeList) {
                        if (node.HasChildNodes) {
                            foreach (XmlNode childNode in node) {
                                // A child without the visibility, name or description attribute
                                // throws a NullReferenceException. The catch logs it and stops the
                                // read, keeping only the entries added before it.
                                if (childNode.Attributes[XMLDoc.m_strVisibility].Value.ToString().ToLower() == "true") {
                                    // IntPtr.Size is 8 in a 64-bit process, so the "nsf" type is
                                    // left out of the list there.
                                    if (childNode.Attributes[XMLDoc.m_strAttribName].Value.ToString().ToLower() == "nsf" && IntPtr.Size == 8) {
                                        continue;
                                    }
                                    m_dictExportTypes.Add(childNode.Attributes[XMLDoc.m_strAttribName].Value.ToString(), childNode.Attributes[XMLDoc.m_strAttribDiscription].Value.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "readSupportedExportTypesFromXml", ex.Message);
            }
        }

        /// <summary>
        /// Order matters: setPropertiesFromXML loads m_xmlDoc, which both the type reader and the
        /// grid loader depend on. If the file is absent, m_xmlDoc stays null, the reader's call on
        /// it throws and is logged, and the grid gets columns but no rows.
        /// </summary>
        private void init() {
            try {
                this.setPropertiesFromXML();
                FillListViewWithSupportedExportTypes();
                LoadExportGridView(m_lstExportType);
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "init", ex);
            }
        }

        /// <summary>
        /// Reads export settings xml, populate export format as well as read all UI properties for export option view control
        /// like Dialog box text, Title, Icon etc
        /// </summary>
        internal void setPropertiesFromXML() {
            // There is no try block here, so a load or parse failure propagates to init's catch,
            // and the header, footer and visibility settings are all skipped.
            if (System.IO.File.Exists(Settings.XMLDoc.m_strBasicExportSettings)) {
                // Create a file info object
                System.IO.FileInfo info = new System.IO.FileInfo(XMLDoc.m_strBasicExportSettings);

                // Clear the hidden attribute
                info.Attributes = System.IO.FileAttributes.Normal;
                // The file's attributes are reset to Normal just before this, clearing hidden or
                // read-only flags so the settings file can be opened.
                m_xmlDoc = new XmlDocument();
                m_xmlDoc.Load(Settings.XMLDoc.m_strBasicExportSettings);
                // Header, footer and visibility are each read from their own elements of the same
                // document, and each overwrites f_nodeList.
                this.ReadHeaderPropertiesFromXml();
                this.ReadFooterPropertiesFromXml();
                SetUIVisibility();
            }
            else {
                m_objLogFile.LogError("ExportOptionView", "setPropertiesFromXML", "BasicExportSettings.xml is not present");
            }
        }

        /// <summary>
        /// Uses only the first ExportOptionVisibility element and reads its children by position: 0
        /// is the use-Outlook checkbox, 1 skip system folders, 2 maintain hierarchy, 3 merge vCard.
        /// Reordering the XML children therefore changes which checkbox each value controls.
        /// </summary>
        public void SetUIVisibility() {
            try {
                this.f_nodeList = m_xmlDoc.GetElementsByTagName(XMLDoc.m_ExportOptionVisibility);
                if ((this.f_nodeList != null) && (this.f_nodeList.Count > 0)) {
                    foreach (XmlNode node in this.f_nodeList) {
                        // bool.Parse accepts only "true" or "false", in any case. Any other value
                        // throws, is logged, and leaves the later checkboxes at their designer
                        // state.
                        sysChkUseOutlook.Visible = m_UseOutlookVisibility = bool.Parse(node.ChildNodes[0].Attributes[XMLDoc.m_strAttribValue].Value);
                        sysChkSkipSystemFolders.Visible = m_SkipSystemFolderVisibility = bool.Parse(node.ChildNodes[1].Attributes[XMLDoc.m_strAttribValue].Value);
                        sysChkBxMaintainFolderHirarchy.Visible = m_MaintainFolderHirarchy = bool.Parse(node.ChildNodes[2].Attributes[XMLDoc.m_strAttribValue].Value);
                        sysChkMergeVcard.Visible = m_MergeVcardInToSingleFile = bool.Parse(node.ChildNodes[3].Attributes[XMLDoc.m_strAttribValue].Value);
                        lnkLblSystemFolders.Visible = sysChkSkipSystemFolders.Visible;
                        // The global flag stores the inverse of Checked, the same mapping
                        // sysChkBxMaintainFolderHirarchy_CheckedChanged uses. The designer checks
                        // the box, so the flag starts false.
                        if (sysChkBxMaintainFolderHirarchy.Checked) {
                            GeneralSettings.m_bMaintainFolderHirarchy = false;
                        }
                        else {
                            GeneralSettings.m_bMaintainFolderHirarchy = true;
                        }
                        // When the hierarchy box is shown, the skip-system-folders flag is reset
                        // to false; SetOtherExportOptionView later sets it again from that
                        // checkbox.
                        if (sysChkBxMaintainFolderHirarchy.Visible)
                            GeneralSettings.m_bSkipSystemFolder = false;
                        // Stops after the first element, so later ExportOptionVisibility elements
                        // are ignored.
                        break;
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "SetUIVisibility", ex.Message);
                m_objLogFile.LogError("ExportOptionView", "SetUIVisibility", ex.StackTrace);
            }
        }


        /// <summary>
        /// read header properties from xml to form UI accordingly
        /// </summary>
        private void ReadHeaderPropertiesFromXml() {
            string strTemp;
            Color iclor;
            string sz;
            string[] sizes = null;
            // Each header element is applied in turn, so with several elements the last one that
            // reads without error wins. Image paths are relative to the executing assembly's
            // directory.
            this.f_nodeList = m_xmlDoc.GetElementsByTagName(XMLDoc.m_strTagBasicExportSettings_Header);
            if ((this.f_nodeList != null) && (this.f_nodeList.Count > 0)) {
                Image img;
                foreach (XmlNode node in this.f_nodeList) {
                    try {
                        strTemp = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + node.Attributes["Background"].Value.ToString();
                        // Image.FromFile keeps the file open for the lifetime of the image. A
                        // missing file throws and skips every remaining header property of that
                        // element.
                        img = System.Drawing.Image.FromFile(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), node.Attributes["Background"].Value.ToString()));
                        this.sysPnl_Title.BackgroundImage = img;

                        img = System.Drawing.Image.FromFile(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), node.Attributes["Icon"].Value.ToString()));
                        this.sysTitleIcon.BackgroundImage = img;
                        // The icon is resized to 15x15, overriding the designer's 17x17.
                        this.sysTitleIcon.Size = new System.Drawing.Size(15, 15);
                        sz = node.Attributes["ImageStyle"].Value.ToString();
                        // The ImageStyle attribute is matched without regard to case; any value
                        // other than the five names shown falls back to Stretch.
                        switch (sz.ToLower()) {
                            case "stretch":
                                this.sysPnl_Title.BackgroundImageLayout = ImageLayout.Stretch;
                                break;
                            case "center":
                                this.sysPnl_Title.BackgroundImageLayout = ImageLayout.Center;
                                break;
                            case "tile":
                                this.sysPnl_Title.BackgroundImageLayout = ImageLayout.Tile;
                                break;
                            case "zoom":
                                this.sysPnl_Title.BackgroundImageLayout = ImageLayout.Zoom;
                                break;
                            case "none":
                                this.sysPnl_Title.BackgroundImageLayout = ImageLayout.None;
                                break;
                            default:
                                this.sysPnl_Title.BackgroundImageLayout = ImageLayout.Stretch;
                                break;
                        }
                        this.sysLblTitle.Text = node.Attributes["Title_name"].Value.ToString();
                        // Reads the Product key from the application configuration into
                        // Settings.Constant.m_Product, the caption used by every alert on this
                        // form. A missing key throws here, so the title font and colour below are
                        // not applied.
                        Settings.Constant.m_Product = System.Configuration.ConfigurationManager.AppSettings["Product"].ToString();

                        // The XML supplies only the font family; the size is always 9 and the
                        // style always bold.
                        this.sysLblTitle.Font = new Font(node.Attributes["Font"].Value.ToString(), 9, FontStyle.Bold);
                        iclor = System.Drawing.Color.FromName(node.Attributes["ForeColor"].Value.ToString());
                        this.sysLblTitle.ForeColor = iclor;
                    }
                    catch (Exception ex) {
                        m_objLogFile.LogError("ExportOptionView", "ReadHeaderPropertiesFromXml", ex.Message);
                        m_objLogFile.LogError("ExportOptionView", "ReadHeaderPropertiesFromXml", ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// read footer properties from xml to form UI accordingly
        ///
        /// </summary>
        private void ReadFooterPropertiesFromXml() {
            // Uses positional children of each footer element: child 0 gives the bottom panel's
            // background and ImageStyle, and child 1's Text attribute labels the cancel button.
            this.f_nodeList = m_xmlDoc.GetElementsByTagName(XMLDoc.m_strTagBasicExportSettings_Footer);
            if ((this.f_nodeList != null) && (this.f_nodeList.Count > 0)) {
                Image img;
                string style;
                foreach (XmlNode node in this.f_nodeList) {
                    try {
                        if (node.HasChildNodes) {//Bottom Panel properties
                            img = Image.FromFile(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), node.ChildNodes[0].Attributes["Background"].Value.ToString()));
                            this.sysPnl_Bottom.BackgroundImage = img;
                            style = node.ChildNodes[0].Attributes["ImageStyle"].Value.ToString();
                            switch (style.ToLower()) {
                                case "stretch":
                                    this.sysPnl_Bottom.BackgroundImageLayout = ImageLayout.Stretch;
                                    break;
                                case "center":
                                    this.sysPnl_Bottom.BackgroundImageLayout = ImageLayout.Center;
                                    break;
                                case "tile":
                                    this.sysPnl_Bottom.BackgroundImageLayout = ImageLayout.Tile;
                                    break;
                                case "zoom":
                                    this.sysPnl_Bottom.BackgroundImageLayout = ImageLayout.Zoom;
                                    break;
                                case "none":
                                    this.sysPnl_Bottom.BackgroundImageLayout = ImageLayout.None;
                                    break;
                                default:
                                    this.sysPnl_Bottom.BackgroundImageLayout = ImageLayout.Stretch;
                                    break;
                            }//Export button properties
                            // The Export label is fixed. Its ampersand makes Alt+E the button's
                            // mnemonic, and the form's KeyDown handler also maps Alt+E to export.
                            this.sysBtnExport.Font = new Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
                            this.sysBtnExport.Text = "&Export";

                            //Second Button
                            this.sysBtnCancle.Font = new Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
                            this.sysBtnCancle.Text = node.ChildNodes[1].Attributes["Text"].Value.ToString();
                        }
                    }
                    catch (Exception ex) {
                        m_objLogFile.LogError("ExportOptionView", "ReadFooterPropertiesFromXml", ex.Message);
                        m_objLogFile.LogError("ExportOptionView", "ReadFooterPropertiesFromXml", ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Close export option view controller
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysBtnCancle_Click(object sender, EventArgs e) {
            // Setting ExportCanceled closes the form first, but the cleanup below still runs
            // because Close does not leave this method. It resets the CSV flag, disposes the
            // mapping page and empties the global Office365 dictionary.
            ExportCanceled = true;
            GeneralSettings.m_strExchUseCSV = false;
            if (this.ctrlMailboxMapping != null) {
                this.ctrlMailboxMapping.Dispose();
                this.ctrlMailboxMapping = null;
            }
            if (GeneralSettings.m_dictMbName_O365Object.Count > 0)
                GeneralSettings.m_dictMbName_O365Object.Clear();
        }


        #endregion

        /// <summary>
        /// Paints the "Export AS" checkbox column as radio buttons. RowIndex &gt;= 0 excludes the
        /// header row, and cells in other columns get default painting.
        /// </summary>
        private void sysDataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
            try {
                // Ignore if a column or row header is clicked
                if (e.ColumnIndex == this.sysDataGridViewExportOptionHolder.Columns["Export AS"].Index && e.RowIndex >= 0) {
                    // Draw the background of the cell, if specified
                    e.PaintBackground(e.ClipBounds, true);

                    // Calculate the area in which to draw the radio button.
                    System.Drawing.Rectangle rectRadio = new System.Drawing.Rectangle();
                    // The 14x14 glyph is centred in the cell. For a cell at (0,0) that is 20 wide
                    // and 22 high, X = (20 - 14) / 2 = 3 and Y = (22 - 14) / 2 = 4.
                    rectRadio.Width = 14;
                    rectRadio.Height = 14;
                    rectRadio.X = e.CellBounds.X + (e.CellBounds.Width - rectRadio.Width) / 2;
                    rectRadio.Y = e.CellBounds.Y + (e.CellBounds.Height - rectRadio.Height) / 2;

                    // Draw the radio button.
                    if (e.Value == null || !Convert.ToBoolean(e.Value))
                        System.Windows.Forms.ControlPaint.DrawRadioButton(e.Graphics, rectRadio, System.Windows.Forms.ButtonState.Normal);
                    else
                        System.Windows.Forms.ControlPaint.DrawRadioButton(e.Graphics, rectRadio, System.Windows.Forms.ButtonState.Checked);

                    // Draw the focus rectangle, if this is the current cell.
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
                    // Marking the event handled stops the grid from drawing its own checkbox over
                    // the radio glyph; only the background, the glyph and the focus rectangle are
                    // drawn.
                    e.Handled = true;
                }
            }
            catch (Exception Ex) {
                m_objLogFile.LogError("ExportOptionView", "sysDataGridViewExportOptionHolder_CellPainting", Ex);
            }
        }

        /// <summary>
        /// Whatever the clicked cell held before, both branches end with the clicked row true and
        /// every other row false, so exactly one type stays selected. LoadExportGridView also calls
        /// this with row 0 to make the initial selection.
        /// </summary>
        private void sysDataGridViewExportOptionHolder_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            string ExportTypeName = "";
            bool exportAs = false;
            string headerExportAs = null;
            string headerExportTypeName = null;
            try {
                // The single-PDF checkbox is hidden on every click and shown again only if the new
                // type is PDF.
                cb_singlepdf.Visible = false;
                DataGridViewRow row = this.sysDataGridViewExportOptionHolder.Rows[e.RowIndex];
                headerExportAs = "Export AS";
                headerExportTypeName = "Export Type Name";
                exportAs = Convert.ToBoolean(this.sysDataGridViewExportOptionHolder.Rows[e.RowIndex].Cells[0].Value);
                // When the clicked row was already true, only the other rows are cleared;
                // otherwise the clicked row is set true first. Both branches give the same final
                // state.
                if (exportAs) {
                    int selectedRowIndex = e.RowIndex;
                    // remove all other selected exports as only single export flow allowed
                    for (int i = 0; i <= this.sysDataGridViewExportOptionHolder.Rows.Count - 1; i++) {
                        if (i != selectedRowIndex) {
                            this.sysDataGridViewExportOptionHolder.Rows[i].Cells[headerExportAs].Value = false;
                        }
                    }

                }
                else {
                    this.sysDataGridViewExportOptionHolder.Rows[e.RowIndex].Cells[headerExportAs].Value = true;
                    int selectedRowIndex = e.RowIndex;
                    for (int i = 0; i <= this.sysDataGridViewExportOptionHolder.Rows.Count - 1; i++) {
                        if (i != selectedRowIndex) {
                            this.sysDataGridViewExportOptionHolder.Rows[i].Cells[headerExportAs].Value = false;
                        }
                    }
                }
                // The stored index is what the advanced settings handler reuses to reapply this
                // type's view.
                m_IntSelectedExportOptionIndex = e.RowIndex;
                SetExportViewAccordingToSelectedExportType(e.RowIndex);
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "sysDataGridViewExportOptionHolder_CellContentClick", ex);
            }
        }

        /// <summary>
        /// Same single-selection logic as the content-click handler, but it runs for a click on any
        /// cell. A click on a checkbox fires both handlers, which is harmless because both produce
        /// the same state. A header click has RowIndex -1, so Rows[-1] throws and is only logged.
        /// </summary>
        private void sysDataGridViewExportOptionHolder_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            string ExportTypeName = "";
            bool exportAs = false;
            string headerExportAs = null;
            string headerExportTypeName = null;
            try {
                cb_singlepdf.Visible = false;
                headerExportAs = "Export AS";
                headerExportTypeName = "Export Type Name";
                exportAs = Convert.ToBoolean(this.sysDataGridViewExportOptionHolder.Rows[e.RowIndex].Cells[0].Value);
                if (exportAs) {
                    int selectedRowIndex = e.RowIndex;
                    // remove all other selected exports as only single export flow allowed
                    for (int i = 0; i <= this.sysDataGridViewExportOptionHolder.Rows.Count - 1; i++) {
                        if (i != selectedRowIndex) {
                            this.sysDataGridViewExportOptionHolder.Rows[i].Cells[headerExportAs].Value = false;
                        }
                    }

                }
                else {
                    this.sysDataGridViewExportOptionHolder.Rows[e.RowIndex].Cells[headerExportAs].Value = true;
                    int selectedRowIndex = e.RowIndex;
                    for (int i = 0; i <= this.sysDataGridViewExportOptionHolder.Rows.Count - 1; i++) {
                        if (i != selectedRowIndex) {
                            this.sysDataGridViewExportOptionHolder.Rows[i].Cells[headerExportAs].Value = false;
                        }
                    }
                }
                m_IntSelectedExportOptionIndex = e.RowIndex;
                SetExportViewAccordingToSelectedExportType(e.RowIndex);
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "sysDataGridViewExportOptionHolder_CellMouseClick()", ex);
            }
        }

        private void SetExportViewAccordingToSelectedExportType(int p_intIndex) {
            try {
                // The type is taken from the displayed name, not the dictionary key, so "LIVE
                // EXCHANGE" and "Office 365" arrive here in their display form.
                string strExportType = Convert.ToString(this.sysDataGridViewExportOptionHolder.Rows[p_intIndex].Cells["Export Type Name"].Value);
                // Moving the current cell to column 1 of the chosen row keeps the grid's highlight
                // on the selected type.
                this.sysDataGridViewExportOptionHolder.CurrentCell = this.sysDataGridViewExportOptionHolder[1, p_intIndex];
                if (strExportType.Equals("PDF")) cb_singlepdf.Visible = true;
                GeneralSettings.m_strSelectedExportType = strExportType;

                // GeneralSettings.m_strSelectedExportType keeps the display text for every other
                // type, for example "LIVE EXCHANGE" or "PDF"; only "Office 365" is rewritten, to
                // "office365". sysBtnExport_Click compares this field against "live exchange".
                if (string.Equals(GeneralSettings.m_strSelectedExportType, "Office 365")) {
                    GeneralSettings.m_strSelectedExportType = "office365";
                    strExportType = "office365";
                }
                // Only the two mailbox-based types get the exchange view. Every other name is
                // lowercased, so "PDF" arrives at SetOtherExportOptionView as "pdf".
                switch (strExportType.ToLower()) {
                    case "live exchange":
                        {
                            ExpAs = ExportAs.EXCHANGE;
                            SetExportToExchangeView(ExpAs);
                            break;
                        }
                    case "office365":
                        {
                            ExpAs = ExportAs.Office365;
                            SetExportToExchangeView(ExpAs);
                            break;
                        }
                    default:
                        {
                            SetOtherExportOptionView(strExportType.ToLower());
                            break;
                        }
                }
                // Reset to true on each type change; sysBtnExport_Click refuses an EXCHANGE export
                // while it is still true.
                GeneralSettings.m_bIsMailboxNameInvalid = true;
                this.sysPnlControls.Refresh();
                // The settings object is created once, then reloaded for the current ExpAs on
                // every selection.
                if (m_objExportSettings == null) {
                    m_objExportSettings = new ExportSettings(true, null);
                    this.m_objExportSettings.GetAllExportSettings(ExpAs);
                }
                else
                    this.m_objExportSettings.GetAllExportSettings(ExpAs);
                // Category application is switched off for EML, EXCHANGE, PRINT, PDF and
                // Undefined. It is never switched on here.
                if ((ExpAs == ExportAs.EML || ExpAs == ExportAs.EXCHANGE || ExpAs == ExportAs.PRINT || ExpAs == ExportAs.Undefined || ExpAs == ExportAs.PDF) && GeneralSettings.m_bApplyCategories)
                    GeneralSettings.m_bApplyCategories = false;
            }            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "SetExportViewAccordingToSelectedExportType", ex);
            }
        }

        /// <summary>
        /// Restores the destination-folder layout: it removes the exchange panel, puts the
        /// destination group back at (3,70), shows Export instead of Next, and then branches on
        /// whether the type is PST.
        /// </summary>
        private void SetOtherExportOptionView(string p_strSelectedExportType) {
            // hide user validation control

            try {
                if (ctrlUserValidation != null)
                    ctrlUserValidation.Visible = false;
                sysBtnExport.Enabled = true;
                sysBtnExport.Visible = true;
                sysBtnNext.Visible = false;
                linkLabel1.Visible = true;
                sysChkBxMaintainFolderHirarchy.Visible = m_MaintainFolderHirarchy;
                // Removing and re-adding are guarded by Contains, so switching between
                // non-exchange types leaves the panel unchanged.
                if (sysPnlControls.Controls.Contains(ctrlExchangeExport)) {
                    sysPnlControls.Controls.Remove(ctrlExchangeExport);
                }
                if (!sysPnlControls.Controls.Contains(sysGrpDestination)) {
                    sysPnlControls.Controls.Add(sysGrpDestination);
                    sysGrpDestination.Location = new Point(3, 70);
                }

                // ExportAs.PST.ToString().ToLower() is "pst"; the caller has already lowercased
                // p_strSelectedExportType.
                if (p_strSelectedExportType != Settings.ExportAs.PST.ToString().ToLower()) {
                    SetSelectedExportType(p_strSelectedExportType);
                    if (!sysBtnAdvSettings.Visible) sysBtnAdvSettings.Visible = true;
                    sysBtnExport.Visible = true; sysBtnNext.Visible = false;
                    if (ctrlExchangeExport != null) ctrlExchangeExport.Visible = false;
                    sysChkUseOutlook.Visible = false;
                    GeneralSettings.m_bUseOutlook = false;
                    // With the use-Outlook checkbox hidden, skip-system-folders takes its slot at
                    // (24,216) and its help link moves alongside. The PST branch moves them back
                    // to (24,190) and (316,194) only when the use-Outlook box is visible.
                    sysChkSkipSystemFolders.Location = sysChkUseOutlook.Location;
                    lnkLblSystemFolders.Location = new Point(316, 216);
                    // vCard hides Adv. Settings and shows the merge-into-one-vCard box; every
                    // other non-PST type hides the merge box.
                    if (p_strSelectedExportType.ToLower() == Settings.ExportAs.vCard.ToString().ToLower()) {
                        sysBtnAdvSettings.Visible = false;
                        sysChkMergeVcard.Visible = true;
                    } else sysChkMergeVcard.Visible = false;
                }
                else {
                    // For PST, ExpAs is set directly here; SetSelectedExportType has no "pst"
                    // case.
                    ExpAs = ExportAs.PST;
                    sysChkUseOutlook.Visible = m_UseOutlookVisibility;
                    if (sysChkUseOutlook.Visible) {
                        sysChkSkipSystemFolders.Location = new Point(24, 190);
                        lnkLblSystemFolders.Location = new Point(316, 194);
                    }
                    sysChkMergeVcard.Visible = false;
                    lnkLblSystemFolders.Visible = sysChkSkipSystemFolders.Visible = m_SkipSystemFolderVisibility;
                    if (!sysBtnAdvSettings.Visible) sysBtnAdvSettings.Visible = true;
                    // Tag holds the user's last choice, written by
                    // sysChkUseOutlook_CheckedChanged, so it survives switches between types.
                    // Before any choice, the box starts unchecked when m_IsDemoVersion is true and
                    // checked when it is false. Setting Checked raises CheckedChanged, which also
                    // writes the Tag and the global flag.
                    if (GeneralSettings.m_IsDemoVersion) {
                        if (this.sysChkUseOutlook.Tag == null) {
                            this.sysChkUseOutlook.Checked = false;
                            this.sysChkUseOutlook.Tag = false;
                        }
                        else {
                            this.sysChkUseOutlook.Checked = Boolean.Parse(this.sysChkUseOutlook.Tag.ToString());
                        }
                    }
                    else {
                        if (this.sysChkUseOutlook.Tag == null) {
                            this.sysChkUseOutlook.Checked = true;
                            this.sysChkUseOutlook.Tag = true;
                        }
                        else {
                            this.sysChkUseOutlook.Checked = Boolean.Parse(this.sysChkUseOutlook.Tag.ToString());
                        }
                    }
                    GeneralSettings.m_bUseOutlook = this.sysChkUseOutlook.Checked;
                }

                // PRINT writes no output folder, so the destination group is hidden for it and
                // shown for every other type handled here.
                if (ExpAs != ExportAs.PRINT)
                    sysGrpDestination.Visible = true;
                else
                    sysGrpDestination.Visible = false;

                Settings.Constant.m_IsCSVOptonSelected = false;
                this.sysChkBxMaintainFolderHirarchy.Visible = this.m_MaintainFolderHirarchy;
                // Skip-system-folders defaults to checked until the user changes it; after that
                // its Tag restores the user's choice on each type switch.
                if (this.sysChkSkipSystemFolders.Tag != null) {
                    this.sysChkSkipSystemFolders.Checked = Boolean.Parse(this.sysChkSkipSystemFolders.Tag.ToString());
                }
                else {
                    this.sysChkSkipSystemFolders.Checked = true;
                }
                GeneralSettings.m_bSkipSystemFolder = this.sysChkSkipSystemFolders.Checked;
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "SetOtherExportOptionView", ex);
            }

        }

        /// <summary>
        /// Maps a lowercase type name to ExpAs. A name with no matching case, including "pst",
        /// leaves ExpAs at its previous value.
        /// </summary>
        private void SetSelectedExportType(string p_strSelectedExportType) {
            try {
                switch (p_strSelectedExportType.ToLower()) {
                    case "eml":
                        ExpAs = ExportAs.EML;
                        break;
                    case "pdf":
                        ExpAs = ExportAs.PDF;
                        break;
                    case "msg":
                        ExpAs = ExportAs.MSG;
                        break;
                    case "print":
                        ExpAs = ExportAs.PRINT;
                        break;
                    case "html":
                        ExpAs = ExportAs.HTML;
                        break;
                    case "nsf":
                        ExpAs = ExportAs.NSF;
                        break;
                    case "mbox":
                        ExpAs = ExportAs.MBOX;
                        break;
                    case "csv":
                        ExpAs = ExportAs.CSV;
                        break;
                    case "vcard":
                        ExpAs = ExportAs.vCard;
                        break;
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "SetSelectedExportType", ex);
            }
        }

        /// <summary>
        /// Builds the mailbox page for EXCHANGE or Office365. With the folder tree shown, it uses
        /// an ExchangeExportControl and a Next step. Without the tree, it uses a
        /// UserValidationControl and exports directly.
        /// </summary>
        private void SetExportToExchangeView(ExportAs p_ExpAs) {
            try {
                GeneralSettings.m_bUseOutlook = false;
                sysChkUseOutlook.Visible = false;
                if (!sysBtnAdvSettings.Visible) sysBtnAdvSettings.Visible = true;
                // In the tree-shown layout the export happens in two steps: Next shows the mailbox
                // mapping grid, and only then does Export appear.
                if (m_bShowTreeView) {
                    // The exchange control is created only when it is not already in the panel, so
                    // switching between EXCHANGE and Office365 reuses it and changes only its
                    // texts.
                    if (!sysPnlControls.Controls.Contains(ctrlExchangeExport)) {
                        ctrlExchangeExport = new ExchangeExportControl(p_ExpAs, this);
                        ctrlExchangeExport.Init();

                        if (sysPnlControls.Controls.Contains(sysGrpDestination)) {
                            sysPnlControls.Controls.Remove(sysGrpDestination);
                        }
                        sysPnlControls.Controls.Add(ctrlExchangeExport);
                    }
                    if (p_ExpAs == ExportAs.EXCHANGE) {
                        ctrlExchangeExport.lbl_MailboxExplanation.Text = "(Enter Mailbox (SMTP address) on next page)";
                        ctrlExchangeExport.rdoBtnCsv.Text = "Provide destination Mailbox(SMTP address) from CSV";
                    }
                    else if (p_ExpAs == ExportAs.Office365) {
                        ctrlExchangeExport.lbl_MailboxExplanation.Text = "(Enter Office 365 Account on next page)";
                        ctrlExchangeExport.rdoBtnCsv.Text = "Provide destination Office 365 Account from CSV";
                    }
                    ctrlExchangeExport.Location = new Point(12, 50);
                    // Hiding Export and showing Next forces the user through sysBtnNext_Click,
                    // which builds the mapping page.
                    this.sysBtnExport.Visible = false;
                    this.sysBtnNext.Visible = true;
                    this.ctrlExchangeExport.Visible = true;
                    sysGrpDestination.Visible = false;
                    sysChkBxMaintainFolderHirarchy.Visible = false;
                    sysChkMergeVcard.Visible = false;
                    linkLabel1.Visible = false;
                    // Office365 is the one mailbox type that shows the maintain-hierarchy box, as
                    // far as the XML allows, and its help link.
                    if (p_ExpAs == ExportAs.Office365) {
                        sysChkBxMaintainFolderHirarchy.Visible = m_MaintainFolderHirarchy;
                        linkLabel1.Visible = true;
                    }

                }
                else {
                    // A fresh validation control is built on each call; any previous one is first
                    // taken out of the panel.
                    if (sysPnlControls.Controls.Contains(ctrlUserValidation)) {
                        sysPnlControls.Controls.Remove(ctrlUserValidation);
                        ctrlUserValidation = null;
                    }
                    ctrlUserValidation = new UserValidationControl();
                    // The validation control decides when Export may be pressed by raising
                    // eEnableExportButon.
                    ctrlUserValidation.eEnableExportButon += new UserValidationControl.EnableExportButton(ctrlUserValidation_eEnableExportButon);
                    if (!sysPnlControls.Controls.Contains(ctrlUserValidation))
                        sysPnlControls.Controls.Add(ctrlUserValidation);
                    sysPnlControls.Controls.Remove(sysGrpDestination);
                    // With impersonation on, the control sits 20 pixels lower, at (3,70) rather
                    // than (3,50).
                    if (GeneralSettings.m_useImpersonationExch)
                        ctrlUserValidation.Location = new Point(3, 70);
                    else
                        ctrlUserValidation.Location = new Point(3, 50);
                    ctrlUserValidation.BringToFront();
                    ctrlUserValidation.Visible = true;
                    sysChkBxMaintainFolderHirarchy.Visible = false;
                    linkLabel1.Visible = false;
                    sysChkMergeVcard.Visible = false;
                    // For Office365, Export starts disabled and stays so until the validation
                    // control raises its event with true. The skip-system-folders box takes the
                    // use-Outlook slot at (24,216).
                    if (p_ExpAs == ExportAs.Office365) {
                        sysBtnExport.Enabled = false;
                        sysChkBxMaintainFolderHirarchy.Visible = m_MaintainFolderHirarchy;
                        linkLabel1.Visible = true;
                        if (sysChkSkipSystemFolders != null) {
                            sysChkSkipSystemFolders.Visible = true;
                            sysChkSkipSystemFolders.Location = sysChkUseOutlook.Location;
                            lnkLblSystemFolders.Location = new Point(316, 216);
                        }
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "SetExportToExchangeView", ex);
            }
        }

        /// <summary>
        /// Handler for UserValidationControl.eEnableExportButon; it simply mirrors the flag onto
        /// the Export button.
        /// </summary>
        public void ctrlUserValidation_eEnableExportButon(Boolean p_blEnable) {
            this.sysBtnExport.Enabled = p_blEnable;
        }

        private void sysBtnNext_Click(object sender, EventArgs e)
        {
            // Acts only for EXCHANGE and Office365; for any other type, Next does nothing.
            if (ExpAs == ExportAs.EXCHANGE || ExpAs == ExportAs.Office365)
            {
                try
                {
                    m_FolderSelected = false;
                    // The selection check must come first, because it also rebuilds
                    // GeneralSettings.m_mailboxName_ReaderID_MapHash, which the CSV validation and
                    // the mapping grid both read.
                    if (!CheckIfMailsSelectedForExport())
                    {
                        SysUtil.ShowAlert("", Constant.m_Product, "There is no folder(s) selected. Please select folder(s) to export.", Choice.OK, IconType.Information); return;
                    }
                    // Only EXCHANGE needs stored credentials at this point; Office365 goes on
                    // without them.
                    if (ExpAs == ExportAs.EXCHANGE)
                    {
                        if (GeneralSettings.m_objExchangeUserCredentials == null)
                        {
                            SysUtil.ShowAlert("", Constant.m_Product, "Please check Live Exchange settings and try again.", Choice.OK, IconType.Information);
                            return;
                        }
                    }
                    // In CSV mode the file path is required and the file must parse. If some CSV
                    // mailboxes match no scanned mailbox, the user may still continue by answering
                    // Yes.
                    if (GeneralSettings.m_strExchUseCSV)
                    {
                        m_bMailboxNotFound = false;
                        if (string.IsNullOrEmpty(GeneralSettings.m_strExchCSVFilePath))
                        { SysUtil.ShowAlert("", Constant.m_Product, "Please select CSV File.", Choice.OK, IconType.Information); return; }
                        else
                        {
                            if (!readCSVFile(Settings.GeneralSettings.m_strExchCSVFilePath))
                            { SysUtil.ShowAlert("", Constant.m_Product, "Can not read csv file. Please check if file is correct or make sure that file is not open in any other application.", Choice.OK, IconType.Information); return; }
                            else
                            {
                                if (m_bMailboxNotFound)
                                {
                                    DialogResult dlgResult = SysUtil.ShowAlert("", Constant.m_Product, "Some of the mailboxes from CSV are not found in scanned file(s). Results may be inconsistance. Would you like to continue ?", Choice.YESNO, IconType.Question);
                                    if (dlgResult == DialogResult.No)
                                        return;
                                }
                            }
                        }
                    }
                    // The mapping page is built only when none exists; Back and Cancel dispose it,
                    // so each Next after Back builds a new one from the current map and CSV
                    // dictionary.
                    if (ctrlMailboxMapping == null)
                    {
                        ctrlMailboxMapping = new MailboxMappingGridControl(Settings.GeneralSettings.m_mailboxName_ReaderID_MapHash,
                            this.m_dictMailboxToExchMailbox);
                    }
                    // The options container is hidden and the mapping page takes the same layout
                    // cell, row 1, so the title and button rows stay in place.
                    sysPanelMainContainer.Visible = false;
                    sysTblLayPnl_Main.Controls.Add(this.ctrlMailboxMapping, 0, 1);
                    this.sysBtnBack.Visible = true;
                    sysBtnNext.Visible = false;
                    sysBtnExport.Visible = true;
                    // Export stays disabled while loadGrid fills the mapping grid and is enabled
                    // once it returns.
                    sysBtnExport.Enabled = false;
                    this.ctrlMailboxMapping.loadGrid();
                    sysBtnExport.Enabled = true;

                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ExportOptionView", "sysBtnNext_Click", ex);
                }
            }
        }

        /// <summary>
        /// Returns true when the walk finds at least one checked node that is not a file path. It
        /// rebuilds the global mailbox map from scratch on every call.
        /// </summary>
        public Boolean CheckIfMailsSelectedForExport() {
            Boolean objIsFolderChecked = false;
            try {
                // All three collections are cleared first, so unchecking folders between calls
                // removes their mailboxes from the map.
                m_dictMailboxNames_FilePath.Clear();
                m_dictFolderID_MailBoxName.Clear();
                Settings.GeneralSettings.m_mailboxName_ReaderID_MapHash.Clear();

                foreach (TreeNode tn in this.sysTreeView_ExportList.Nodes) {
                    if (CollectCheckedFolders(tn)) {
                        objIsFolderChecked = true;
                    }
                }
            }
            catch (Exception e) {
                m_objLogFile.LogError("ExportOptionView", "CheckIfMailsSelectedForExport", e);
            }
            return objIsFolderChecked;
        }

        /// <summary>
        /// Recursively walks the subtree depth first. The return values of the recursive calls are
        /// ignored; the result is carried in the shared m_FolderSelected, which this method only
        /// ever sets to true.
        /// </summary>
        private bool CollectCheckedFolders(TreeNode p_TreeNode) {
            try {
                if (null != p_TreeNode) {
                    if (p_TreeNode.Checked) {
                        // A checked node whose Text is an existing file path does not count as a
                        // selected folder by itself. Its mailbox information is still collected.
                        if (!System.IO.File.Exists(p_TreeNode.Text)) {
                            m_FolderSelected = true;
                        }
                        getMailboxNamesOfSelectedFolders(p_TreeNode);
                    }
                    // Children are visited whether or not their parent is checked, so a checked
                    // folder under an unchecked parent is still found.
                    if (p_TreeNode.Nodes.Count > 0) {
                        foreach (TreeNode tnNode in p_TreeNode.Nodes) {
                            CollectCheckedFolders(tnNode);
                        }
                    }
                }
            }
            catch (Exception e) {
                m_objLogFile.LogError("ExportOptionView", "CollectCheckedFolders", e);
            }
            return m_FolderSelected;
        }

        /// <summary>
        /// Shows the full destination text as a tooltip, so long paths can be read without
        /// scrolling the box. The sender is cast to TextBox.
        /// </summary>
        private void txtbxDestinationPath_MouseHover(object sender, EventArgs e) {
            if (txtBxToolTip == null)
                txtBxToolTip = new ToolTip();
            TextBox txt = (TextBox)sender;
            txtBxToolTip.Show(txt.Text, (IWin32Window)txt);
            txt = null;
        }
        /// <summary>
        /// For a checked folder node, derives a display mailbox name and records one entry per
        /// reader and mailbox ID pair in the global map. The name is rewritten on the Folder object
        /// itself, so later calls see the shortened value.
        /// </summary>
        private void getMailboxNamesOfSelectedFolders(TreeNode p_TreeNode) {
            NodeInfo objNodeInfo = null;
            Object objtag;
            try {
                if (null != p_TreeNode && null != p_TreeNode.Tag) {
                    // If Tag is not a NodeInfo, the cast fails silently and objNodeInfo stays
                    // null. The next dereference then throws into the outer catch, so that node is
                    // skipped with a log entry.
                    try {
                        objtag = p_TreeNode.Tag;
                        objNodeInfo = (NodeInfo)objtag;
                    }
                    catch (Exception ex) {
                    }
                    // Only folder nodes contribute; other node types are ignored.
                    if (objNodeInfo.Nodetype == NodeType.Folder) {
                        Folder objfolder = objNodeInfo.Fldr as Folder;

                        #region setting objfolder m_strMailboxName to the objnodeinfo.FilePath incase if the Filename is having a invalid characters
                        // The node's file path is turned into a file-name-safe form to match names
                        // built from it. On Windows, "C:\data\a.pst" becomes "C__data_a.pst".
                        String fileObjectNamePath = objNodeInfo.FilePath;
                        char[] strDirectoryPath;
                        strDirectoryPath = (Path.GetInvalidFileNameChars());

                        for (int i = 0; i < strDirectoryPath.Length; i++) {
                            if (fileObjectNamePath.Contains(strDirectoryPath[i].ToString())) {
                                fileObjectNamePath = fileObjectNamePath.Replace(strDirectoryPath[i].ToString(), "_");
                            }
                        }
                        // A name that embeds the sanitised path loses it, along with leading
                        // underscores: "C__data_a.pst_Mailbox1" becomes "_Mailbox1" and then
                        // "Mailbox1".
                        if (objfolder.m_strMailboxName.Contains(fileObjectNamePath)) {
                            objfolder.m_strMailboxName = objfolder.m_strMailboxName.Replace(fileObjectNamePath, "").TrimStart('_');
                        }
                        #endregion

                        #region setting the objfolder m_strMailboxNAme to Objnodeinfo.Filepath if the Folder contains subFolders
                        // A name that still contains the raw path keeps only the part after the
                        // last backslash: "C:\data\a.pst\Mailbox1" becomes "Mailbox1".
                        if (objfolder.m_strMailboxName.Contains(objNodeInfo.FilePath)) {
                            objfolder.m_strMailboxName = objfolder.m_strMailboxName.Substring(objfolder.m_strMailboxName.LastIndexOf("\\") + 1);
                        }
                        #endregion

                        String strReaderID = objfolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        String strMbrID = objfolder.m_objFolderID.m_objMailboxId.m_strMailboxID;
                        // The key joins the reader ID and mailbox ID with an underscore. Entries
                        // with either ID empty are skipped, and for a repeated key the first
                        // folder's path and name are kept.
                        String strKey = strReaderID + "_" + strMbrID;
                        if (!String.IsNullOrEmpty(strReaderID) && !String.IsNullOrEmpty(strMbrID)) {
                            if (!GeneralSettings.m_mailboxName_ReaderID_MapHash.ContainsKey(strKey)) {
                                MailBoxReaderMap objMbReader = new MailBoxReaderMap(objNodeInfo.FilePath, objfolder.m_strMailboxName, strReaderID + "_" + strMbrID);
                                GeneralSettings.m_mailboxName_ReaderID_MapHash.Add(strKey, objMbReader);
                            }
                        }
                    }
                }
            }
            catch (Exception e) {
                m_objLogFile.LogError("ExportOptionView", "getMailboxNamesOfSelectedFolders", e);
            }
        }

        /// <summary>
        /// Read csv file which gives mapping between mailbox name from pst/msg to exch mailbox name
        /// </summary>
        /// <param name="p_CSVFilePath"> csv file path </param>
        /// <returns> true if file read properly else false </returns>
        private bool readCSVFile(String p_CSVFilePath) {
            FileStream objFStream = null; StreamReader objSReader = null;
            Boolean retVal = false;
            int mailboxCounter = 0; //Added to include the Headers from the CSV
            // Returns false only when an exception occurs, for example when the file cannot be
            // opened. A mailbox that is missing from the scan does not make it fail; it only sets
            // m_bMailboxNotFound.
            try {
                m_dictMailboxToExchMailbox.Clear();
                // FileShare.Read lets other processes keep reading, but the open fails if another
                // process already holds the file with write access. That case reaches the catch
                // and Next reports it.
                objFStream = new FileStream(p_CSVFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                objSReader = new StreamReader(objFStream);
                string[] strFields = new string[0];
                while (!objSReader.EndOfStream) {
                    mailboxCounter++;
                    char[] whiteSpace = new char[] { ',' };
                    // Fields are split on every comma with no handling of quotes, so a quoted
                    // value containing a comma spreads over two fields.
                    strFields = objSReader.ReadLine().Split(whiteSpace);
                    // The first line is treated as a header and ignored, whatever it contains.
                    if (mailboxCounter == 1) {
                        // Neglect the headers from the CSV File
                    }
                    else {
                        // Lines with fewer than three fields, including blank lines, are skipped
                        // without marking a mailbox as missing.
                        if (strFields.Length < 3) {
                            continue;
                        }
                        else { //Validate the Mailbox Name from the CSV with that of the Mailbox Name from the Scanned files
                            // Column 1 is the source mailbox name and must match a scanned
                            // mailbox. Column 0 only forms part of the key, column 2 is the user
                            // name, and column 3 is the password.
                            if (ValidateMailboxNameFromCSVFile(strFields[1])) {
                                m_objUserCredentials = new UserCredentials();
                                // For a line "a.pst,Mailbox1,user1", the key is "a.pst,Mailbox1"
                                // with UserName "user1". A later line with the same first two
                                // columns is ignored.
                                if (!m_dictMailboxToExchMailbox.ContainsKey(strFields[0] + "," + strFields[1])) {
                                    m_objUserCredentials.UserName = strFields[2];
                                    // The password column is read only when Office365
                                    // impersonation is off.
                                    if (strFields.Length > 3 && !GeneralSettings.m_UseImpersonationO365)
                                        m_objUserCredentials.UserPass = strFields[3];
                                    m_dictMailboxToExchMailbox.Add(strFields[0] + "," + strFields[1], m_objUserCredentials);
                                }
                            }
                            else //Set the m_bMailboxNotFound to TRUE if the Mailbox is not found.
                                m_bMailboxNotFound = true;
                        }
                    }
                }
                // Success is reported after the whole file is read, even when some mailboxes were
                // not found.
                retVal = true;
            }
            catch (Exception e) {
                retVal = false;
                m_objLogFile.LogError("ExportOptionView", "readCSVFile", e);
            }
            finally {
                if (objFStream != null) objFStream.Close();
            }
        
            return retVal;
        }

        /// <summary>
        /// Returns true when the CSV name equals the MailboxName of any entry in the global mailbox
        /// map; the comparison is exact and case-sensitive.
        /// </summary>
        private Boolean ValidateMailboxNameFromCSVFile(String p_strMailboxNameFromCSV) {
            Boolean retVal = false;
            Object o = null;
            try {
                //Check if the CSV contains Mailbox Names with quotes, and if they contains then remove the quotes.
                if (p_strMailboxNameFromCSV.Contains("\"")) {
                    // Quotes are stripped, so "\"Mailbox1\"" compares as Mailbox1.
                    p_strMailboxNameFromCSV = p_strMailboxNameFromCSV.Replace("\"", "");
                }
                // The loop does not stop at the first match; the result is true if any entry
                // matches.
                foreach (System.Collections.DictionaryEntry de in GeneralSettings.m_mailboxName_ReaderID_MapHash) {
                    MailBoxReaderMap mailboxReaderMap = (MailBoxReaderMap)de.Value;
                    if (p_strMailboxNameFromCSV.Equals(mailboxReaderMap.MailboxName)) {
                        retVal = true;

                    }
                }
            }
            catch (Exception e) {
                m_objLogFile.LogError("ExportOptionView", "ValidateMailboxNameFromCSVFile", e);
            }
            return retVal;

        }

        /// <summary>
        /// Opens a fresh settings dialog on the tab of the current type, then reapplies the type
        /// view, since the dialog may change settings that view reads.
        /// </summary>
        private void sysBtnAdvSettings_Click(object sender, EventArgs e) {
            try {
                // The previous settings object is disposed before being replaced, so at most one
                // exists at a time.
                if (m_objExportSettings != null)
                    m_objExportSettings.Dispose();
                m_objExportSettings = new ExportSettings(false, Settings.GeneralSettings.m_strSelectedExportType);
                m_objExportSettings.GetSelectedTab(Settings.GeneralSettings.m_strSelectedExportType);
                m_objExportSettings.ShowDialog();
                // The hierarchy checkbox state is captured before the type view is reapplied and
                // restored afterwards.
                bool prevFldrStatusVisibility = this.sysChkBxMaintainFolderHirarchy.Checked;
                SetExportViewAccordingToSelectedExportType(m_IntSelectedExportOptionIndex);
                this.sysChkBxMaintainFolderHirarchy.Checked = prevFldrStatusVisibility;
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "sysBtnAdvSettings_Click", ex);
            }
        }

        /// <summary>
        /// Opens the dialog that explains system folders, modally.
        /// </summary>
        private void lnkLblSystemFolders_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
                SystemFolder sysFol = new SystemFolder();
                sysFol.ShowDialog();            
        }

        /// <summary>
        /// Mirrors the box into the global flag and into Tag. SetOtherExportOptionView reads the
        /// Tag back when PST is reselected, so the user's choice survives type switches.
        /// </summary>
        private void sysChkUseOutlook_CheckedChanged(object sender, EventArgs e) {
            if (sysChkUseOutlook.Checked) {
                GeneralSettings.m_bUseOutlook = true;
                this.sysChkUseOutlook.Tag = true;
            }
            else {
                GeneralSettings.m_bUseOutlook = false;
                this.sysChkUseOutlook.Tag = false;
            }
        }

        /// <summary>
        /// Same pattern as the use-Outlook box. The Tag restores this choice on each later type
        /// switch, and without a Tag the box defaults to checked.
        /// </summary>
        private void sysChkSkipSystemFolders_CheckedChanged(object sender, EventArgs e) {
            if (sysChkSkipSystemFolders.Checked) {
                GeneralSettings.m_bSkipSystemFolder = true;
                this.sysChkSkipSystemFolders.Tag = true;

            }
            else {
                GeneralSettings.m_bSkipSystemFolder = false;
                this.sysChkSkipSystemFolders.Tag = false;

            }
        }

        /// <summary>
        /// Uses the standard folder browser. A cancelled dialog leaves both the text box and the
        /// global destination unchanged.
        /// </summary>
        private void sysBtnDestination_Click(object sender, EventArgs e) {
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.Description = "Please select folder for export.";
            if (System.Windows.Forms.DialogResult.OK == folderDialog.ShowDialog(this)) {

                if (folderDialog.SelectedPath != String.Empty) {
                    // Probing write permission creates and removes a temporary subfolder in the
                    // chosen folder before the path is stored.
                    Boolean obBLFolderPermission = HasWritePermissionOnDir(folderDialog.SelectedPath);
                    Settings.GeneralSettings.m_strDestinationFolderPath = folderDialog.SelectedPath;
                    this.txtbxDestinationPath.Text = folderDialog.SelectedPath;

                }
            }
        }

        /// <summary>
        /// Tests write access by creating and then deleting a GUID-named subfolder. Any exception,
        /// such as access denied or a missing path, gives false.
        /// </summary>
        public static bool HasWritePermissionOnDir(string path) {
            bool result = false;
            string rndFolder = null;
            try {
                Guid objGuid = Guid.NewGuid();
                rndFolder = objGuid.ToString();
                // A fresh GUID name makes a clash with an existing folder practically impossible,
                // so the created folder is the probe's own.
                System.IO.Directory.CreateDirectory(Path.Combine(path, rndFolder));
                System.IO.Directory.Delete(Path.Combine(path, rndFolder));
                result = true;
            }
            catch (Exception Ex) {
                result = false;
            }
            finally {
                // Removes the probe folder if it is still there after the try block.
                if (System.IO.Directory.Exists(Path.Combine(path, rndFolder))) {
                    System.IO.Directory.Delete(Path.Combine(path, rndFolder));
                }
            }
            return result;
        }

        /// <summary>
        /// Configures the file-system folder dialog: no drag and drop or renaming, rooted at the
        /// Desktop, new-folder button on, hidden objects off. Errors are logged.
        /// </summary>
        private void SetFolderBrowserDialogProperties(LogicNP.FolderViewControl.FolderBrowserDialog FolderDlgObj) {
            try {
                FolderDlgObj.FolderView.AllowDragDrop = false;
                FolderDlgObj.FolderView.AllowNodeRenaming = false;
                FolderDlgObj.FolderView.ExpandSelectedNode = true;
                FolderDlgObj.FolderView.Location = new System.Drawing.Point(0, 0);
                FolderDlgObj.FolderView.Name = "m_folderView";
                FolderDlgObj.FolderView.ShowInfoTips = true;
                FolderDlgObj.FolderView.TabIndex = 4;
                FolderDlgObj.RootFolder = Environment.SpecialFolder.Desktop;
                FolderDlgObj.RootFolderPath = null;
                FolderDlgObj.RootFolderPIDL = null;
                FolderDlgObj.SelectedPath = null;
                FolderDlgObj.ShowNewFolderButton = true;
                FolderDlgObj.FolderBrowserDialogForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                FolderDlgObj.FolderBrowserDialogForm.ShowIcon = true;
                FolderDlgObj.FolderView.ShowHiddenObjects = false;
                FolderDlgObj.FolderView.ShowSpecialFolders = true;
                FolderDlgObj.FolderView.HideSelection = false;

            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "SetFolderBrowserDialogProperties", ex);
            }
        }

        /// <summary>
        /// Runs the pre-export checks in order: destination path format, folder selection, then the
        /// type-specific destination or mailbox checks. It calls ExportBtnClicked and closes the
        /// form only if every check passes, and shows an alert and returns at the first failure.
        /// </summary>
        private void sysBtnExport_Click(object sender, EventArgs e) {
            try {
                try {
                    // Accepts a drive letter with colon, or a leading backslash, followed either
                    // by a single backslash or by backslash-led segments free of / : * ? < > " |.
                    // "C:\Exports" and "C:\" match; "C:" and "C:\Exports\" do not, because a
                    // backslash must be followed by a non-backslash character.
                    Regex objRx = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
                    // Mailbox and print types have no destination folder, so the format check is
                    // skipped for them.
                    if (!ExpAs.Equals(ExportAs.Office365) && !ExpAs.Equals(ExportAs.EXCHANGE) && !ExpAs.Equals(ExportAs.PRINT))
                    {
                        // Where the directory separator is '/', an absolute path beginning with
                        // "/" is accepted as well. A rejected path is cleared from the box.
                        if (!objRx.IsMatch(this.txtbxDestinationPath.Text) && !(Path.DirectorySeparatorChar == '/' && this.txtbxDestinationPath.Text.StartsWith("/")))
                        {
                            SysUtil.ShowAlert("", Constant.m_Product, "Please select valid path.", Choice.OK, IconType.Information);
                            this.txtbxDestinationPath.Clear();
                            return;
                        }
                    }
                }
                catch (Exception ex) {
                    m_objLogFile.LogError("ExportOptionView", "sysBtnExport_Click", "Destination Path Validation" + ex);

                }

                // Folder selection is checked only when the tree is shown. m_FolderSelected is
                // reset first because the walk only ever sets it.
                if (m_bShowTreeView) {
                    m_FolderSelected = false;
                    if (!CheckIfMailsSelectedForExport()) {
                        SysUtil.ShowAlert("", Constant.m_Product, "There is no folder(s) selected. Please select folder(s) to export.", Choice.OK, IconType.Information);
                        return;
                    }
                    // The export code receives the tree itself through this global, so the checked
                    // state of its nodes is what gets exported.
                    Settings.GeneralSettings.m_TreeNodeView = this.sysTreeView_ExportList;
                }
                // Compared against the display text, since that is what
                // GeneralSettings.m_strSelectedExportType holds for this type.
                if (Settings.GeneralSettings.m_strSelectedExportType.ToLower().Equals("live exchange")) {
                    if (GeneralSettings.m_objExchangeUserCredentials == null) {
                        SysUtil.ShowAlert("", Constant.m_Product, "Please check Live Exchange settings and try again.", Choice.OK, IconType.Information);
                        return;
                    }
                }
                else {
                    // The three destination checks run in order: not empty, exists, writable.
                    // PRINT skips all three; Office365 skips the first two.
                    if (string.IsNullOrEmpty(this.txtbxDestinationPath.Text) && ExpAs != ExportAs.PRINT && ExpAs != ExportAs.Office365) {
                        SysUtil.ShowAlert("", Constant.m_Product, "Please select destination folder.", Choice.OK, IconType.Information);
                        return;
                    }
                    else if (!Directory.Exists(this.txtbxDestinationPath.Text) && ExpAs != ExportAs.Office365 && ExpAs != ExportAs.PRINT) {
                        SysUtil.ShowAlert("", Constant.m_Product, "\"" + this.txtbxDestinationPath.Text + "\"\n Path does not exist. \n Please check the path and try again.", Choice.OK, IconType.Information);
                        return;
                    }
                    else if (ExpAs != ExportAs.PRINT && !HasWritePermissionOnDir(this.txtbxDestinationPath.Text)) {
                        SysUtil.ShowAlert("", Constant.m_Product, "Access Denied on selected destination.", Choice.OK, IconType.Information);
                        return;
                    }
                }
                // Makes sure a settings object exists before ExportBtnClicked is called on it at
                // the end.
                if (m_objExportSettings == null) {
                    m_objExportSettings = new ExportSettings(true, null);
                }

                // The flag is set true on every type change, so EXCHANGE export stops here unless
                // it has been cleared since.
                if (ExpAs == ExportAs.EXCHANGE) {
                    if (Settings.GeneralSettings.m_bIsMailboxNameInvalid) {
                        SysUtil.ShowAlert("", Constant.m_Product, "Some Mailbox names are invalid.", Choice.OK, IconType.Information);
                        return;
                    }
                }

                if (ExpAs == ExportAs.Office365)
                {
                    // Without impersonation, each mapping row must carry a non-null Tag in cell 3.
                    // A row whose Tag is empty also needs a cell 2 value that is neither empty nor
                    // the placeholder text.
                    if (ctrlMailboxMapping != null && !GeneralSettings.m_UseImpersonationO365)
                    {
                        Int32 rowCount = 0;
                        foreach (DataGridViewRow r in ctrlMailboxMapping.sysDataGridMailbox.Rows)
                        {
                            if (r.Cells[3].Tag != null)
                            {
                                if (!string.IsNullOrEmpty(r.Cells[3].Tag.ToString()))
                                {
                                    rowCount += 1;
                                }
                                else
                                {
                                    if (r.Cells[2].Value == "<Enter mailbox name here>" || string.IsNullOrEmpty(r.Cells[2].Value.ToString()))
                                    {
                                        SysUtil.ShowAlert("", Constant.m_Product, "Please enter valid office 365 account credentials.", Choice.OK, IconType.Information);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                SysUtil.ShowAlert("", Constant.m_Product, "Please enter valid office 365 account credentials.", Choice.OK, IconType.Information);
                                return;
                            }

                        }
                        // Second pass: now that every row has passed, each non-empty cell 3 Tag is
                        // copied into that cell's Value.
                        rowCount = 0;
                        foreach (DataGridViewRow r in ctrlMailboxMapping.sysDataGridMailbox.Rows)
                        {
                            if (r.Cells[3].Tag != null)
                            {
                                if (!string.IsNullOrEmpty(r.Cells[3].Tag.ToString()))
                                {
                                    r.Cells[3].Value = r.Cells[3].Tag;
                                    rowCount += 1;
                                }
                            }
                        }
                    }
                    // With impersonation and no CSV, it is enough for one row to have been marked
                    // "valid", a lowercase, case-sensitive match.
                    if (ctrlMailboxMapping != null && ctrlMailboxMapping.sysDataGridMailbox != null &&
                        ctrlMailboxMapping.sysDataGridMailbox.Rows.Count > 0 && !GeneralSettings.m_strExchUseCSV &&
                        GeneralSettings.m_UseImpersonationO365)
                    {
                        bool validMb = false;
                        foreach (DataGridViewRow dgvRow in ctrlMailboxMapping.sysDataGridMailbox.Rows)
                        {
                            if (dgvRow.Cells[3].Tag != null && string.Equals(dgvRow.Cells[3].Tag.ToString(), "valid"))
                            {
                                validMb = true;
                                break;
                            }
                        }
                        if (!validMb)
                        {
                            SysUtil.ShowAlert("", Constant.m_Product, "Please enter valid office 365 account name.", Choice.OK, IconType.Information);
                            return;
                        }
                    }
                }

                if (ExpAs == ExportAs.EXCHANGE)
                {
                    // Without impersonation, every row's cell 4 Tag must be exactly "Valid". Rows
                    // with a non-empty cell 3 Tag get it copied into the cell's Value; rows
                    // without one need a real entry in cell 2.
                    if (ctrlMailboxMapping != null && !GeneralSettings.m_useImpersonationExch)
                    {
                        Int32 rowCount = 0;
                        foreach (DataGridViewRow r in ctrlMailboxMapping.sysDataGridMailbox.Rows)
                        {
                            if (r.Cells[4].Tag != null && r.Cells[4].Tag.ToString() == "Valid")
                            {
                                if (!String.IsNullOrEmpty(r.Cells[3].Tag.ToString()))
                                {
                                    r.Cells[3].Value = r.Cells[3].Tag;
                                    rowCount += 1;
                                }
                                else
                                {
                                    if (r.Cells[2].Value.ToString() == "<Enter mailbox name here>" || string.IsNullOrEmpty(r.Cells[2].Value.ToString()))
                                    {
                                        SysUtil.ShowAlert("", Constant.m_Product, "Some Mailbox names are invalid.", Choice.OK, IconType.Information);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                SysUtil.ShowAlert("", Constant.m_Product, "Some Mailbox names are invalid.", Choice.OK, IconType.Information);
                                return;
                            }
                        }
                    }
                    // Both branches apply the same row check on cell 3 Tag; the CSV flag only
                    // selects which branch runs.
                    if (ctrlMailboxMapping != null && GeneralSettings.m_strExchUseCSV)
                    {
                        foreach (DataGridViewRow r in ctrlMailboxMapping.sysDataGridMailbox.Rows)
                        {
                            if (r.Cells[3].Tag == null || r.Cells[3].Tag == "Invalid")
                            {
                                SysUtil.ShowAlert("", Constant.m_Product, "Some Mailbox names are invalid.", Choice.OK, IconType.Information);
                                return;
                            }
                        }
                    }
                    else if(ctrlMailboxMapping != null)
                    {
                        foreach (DataGridViewRow r in ctrlMailboxMapping.sysDataGridMailbox.Rows)
                        {
                            if (r.Cells[3].Tag == null || r.Cells[3].Tag == "Invalid")
                            {
                                SysUtil.ShowAlert("", Constant.m_Product, "Some Mailbox names are invalid.", Choice.OK, IconType.Information);
                                return;
                            }
                        }
                    }
                }
                // Hands off to the settings object to start the export, then closes the form by
                // setting ExportCanceled to false.
                m_objExportSettings.ExportBtnClicked();
                ExportCanceled = false;
                if (GeneralSettings.m_dictMbName_O365Object.Count > 0)
                    GeneralSettings.m_dictMbName_O365Object.Clear();
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "sysBtnExport_Click", ex);
            }
        }


        private void sysBtnBack_Click(object sender, EventArgs e) {
            // Disposing the mapping page removes it from its parent, and clearing the field makes
            // the next Next build a new one. m_boolStopValidation is reset along with it.
            if (this.ctrlMailboxMapping != null) {
                this.ctrlMailboxMapping.Dispose();
                this.ctrlMailboxMapping = null;
                Constant.m_boolStopValidation = false;
            }
            sysPanelMainContainer.Visible = true;
            sysTblLayPnl_Main.Controls.Remove(this.ctrlMailboxMapping);
            this.sysBtnBack.Visible = false;
            sysBtnNext.Visible = true;
            sysBtnExport.Visible = false;
            if (GeneralSettings.m_dictMbName_O365Object.Count > 0)
                GeneralSettings.m_dictMbName_O365Object.Clear();
            // For EXCHANGE the CSV mapping dictionary is cleared, so the next Next reloads it.
            if (ExpAs == ExportAs.EXCHANGE) {
                if (m_dictMailboxToExchMailbox != null)
                    m_dictMailboxToExchMailbox.Clear();
            }

        }

        /// <summary>
        /// Show treeview to select folders for exhange export
        /// </summary>
        /// <param name="p_FolderTree">Source folder nodes retrieved from MainForm</param>
        public void ShowFolderSelTreeView(TreeNodeCollection p_FolderTree, ImageList p_ImgLst)
        {
            // i tracks the index of the last added root; it advances only after Add and the first
            // Expand succeed, so a failed clone does not shift later indices.
            int i = 0;
            if (p_FolderTree != null)
            {
                // The caller's image list is used, so the cloned nodes keep their image indexes.
                this.sysTreeView_ExportList.ImageList = p_ImgLst;
                foreach (TreeNode tn in p_FolderTree)
                {
                    try
                    {
                        // Clone copies the whole subtree, so checking nodes here never changes the
                        // caller's tree.
                        this.sysTreeView_ExportList.Nodes.Add((TreeNode)tn.Clone());
                        this.sysTreeView_ExportList.Nodes[i].Expand();
                        // Beyond each root, only the chain of first children is opened, four
                        // levels deep.
                        ExpandUptoLevel(this.sysTreeView_ExportList.Nodes[i++], 4);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ExportOptionView", "ShowFolderSelTreeView", ex);
                    }
                }
            }
        }

        //Expand tree node based on the Level specified
        private TreeNode ExpandUptoLevel(TreeNode tn, int level) {
            // Follows the first-child chain only, opening one child per level until level reaches
            // 0 or a node has no children, and returns the deepest node reached. With level 4 from
            // root R, it opens R's first child, that child's first child, and so on, four in all.
            try {
                if (level != 0) {
                    level--;
                    if (tn.FirstNode != null) {
                        tn.Nodes[0].Expand();
                        return ExpandUptoLevel(tn.FirstNode, level);
                    }
                }
            }
            catch (Exception e) {
                m_objLogFile.LogError("ExportOptionView", "ExpandUptoLevel", e);
            }
            return tn;
        }


        /// <summary>
        /// Builds a throwaway tree of the logical drives. Each node shows only the drive letter and
        /// keeps the full root in Tag.
        /// </summary>
        private void MainForm_Load() {
            SysTreeView dirsTreeView = new SysTreeView();
            try {
                string[] drives = Environment.GetLogicalDrives();
                foreach (string dr in drives) {
                    DriveInfo di = new DriveInfo(dr);
                    int driveImage;
                    // Picks an image index per drive type; every type not listed falls to the
                    // default.
                    switch (di.DriveType) {
                        case DriveType.CDRom:
                            driveImage = 3;
                            break;
                        case DriveType.Network:
                            driveImage = 6;
                            break;
                        case DriveType.NoRootDirectory:
                            driveImage = 8;
                            break;
                        case DriveType.Unknown:
                            driveImage = 8;
                            break;
                        default:
                            driveImage = 2;
                            break;
                    }
                    TreeNode node = new TreeNode(dr.Substring(0, 1));
                    node.Tag = dr;
                    // A "..." placeholder child is added only for ready drives, so they show an
                    // expand marker.
                    if (di.IsReady == true)
                        node.Nodes.Add("...");
                    dirsTreeView.Nodes.Add((TreeNode)node.Clone());

                }
                // Fills child directories for the drive nodes of this tree.
                dirsTreeView_BeforeExpand(dirsTreeView);
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "MainForm_Load", ex);
            }
        }

        /// <summary>
        /// Walks every root node, but only a node with Text "E" is populated, with the directories
        /// under "E:".
        /// </summary>
        private void dirsTreeView_BeforeExpand(TreeView dirsTreeView) {
            int Count = dirsTreeView.Nodes.Count;
            int i = 0;
            if (dirsTreeView.Nodes.Count > 0) {
                while (Count > 0) {
                    if (dirsTreeView.Nodes[i].Text == "E") {
                        string[] dirs = System.IO.Directory.GetDirectories(dirsTreeView.Nodes[i].Text.ToString() + ":");
                        AddSubNodes(dirsTreeView.Nodes[i], dirs, i);
                    }
                    Count--;
                    i++;
                }
            }
        }

        /// <summary>
        /// Adds one node per directory and recurses into those that have subdirectories. The i
        /// parameter is passed down unchanged.
        /// </summary>
        private static void AddSubNodes(TreeNode dirsTreeView, string[] dirs, int i) {
            foreach (string dir in dirs) {
                DirectoryInfo dirInfo = new DirectoryInfo(dir);
                TreeNode dirNode = new TreeNode(dirInfo.Name, 0, 1);
                try {
                    dirNode.Tag = dir;
                    // Listing the subdirectories comes before Add, so a directory that throws here
                    // is never added to the tree.
                    int x = dirInfo.GetDirectories().Length;
                    if (x > 0) {
                        dirsTreeView.Nodes.Add(dirNode);
                        AddSubNodes(dirNode, System.IO.Directory.GetDirectories(dirInfo.FullName), i);
                    }
                    else
                        dirsTreeView.Nodes.Add(dirNode);
                }
                catch (UnauthorizedAccessException) {
                    // The image index is set on a node that has not been added.
                    dirNode.ImageIndex = 12;
                    dirNode.SelectedImageIndex = 12;
                }
                catch (Exception ex) {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "DirectoryLister",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally {
                }
            }
        }


        /// <summary>
        /// Check or uncheck all child nodes corresponding to particular node
        /// </summary>
        /// <param name="p_TreeNodeObj"> Collection of selected nodes </param>
        /// <param name="p_ChkValue"> boolean value telling whether to check or uncheck nodes </param>
        internal void CheckChildNodes(TreeNode p_TreeNodeObj, bool p_ChkValue) {
            // Checks or unchecks the direct children. Each assignment raises AfterCheck for that
            // child, which calls this method again, so the change spreads through the whole
            // subtree.
            try {
                if (null == p_TreeNodeObj) {
                    m_objLogFile.LogError("ExportOptionView", "CheckChildNodes", "TreeNode is null");
                    return;
                }
                foreach (TreeNode node in p_TreeNodeObj.Nodes) {
                    node.Checked = p_ChkValue;
                }

                string[] strs;
                // The path is split on the tree's default backslash separator, with empty parts
                // dropped. Nodes whose text contains backslashes add extra segments.
                strs = p_TreeNodeObj.FullPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                // Only checking records a name, and only for paths with at least six segments. For
                // "a\b\c\d\e\Mailbox\Inbox", index 5 is "Mailbox".
                if (strs.Length > 5) {
                    if (!m_lstMailBoxNames.Contains(strs[5]) && p_ChkValue) {
                        m_lstMailBoxNames.Add(strs[5]);
                    }
                }
            }
            catch (Exception e) {
                m_objLogFile.LogError("ExportOptionView", "CheckChildNodes", e);
            }
        }

        /// <summary>
        /// AfterCheck fires for programmatic changes as well as user clicks, which is what carries
        /// a check down the tree through CheckChildNodes.
        /// </summary>
        private void sysTreeView_ExportList_AfterCheck(object sender, TreeViewEventArgs e) {
            CheckChildNodes(e.Node, e.Node.Checked);
        }


        /// <summary>
        /// Passes through to the settings object; it does nothing before one has been created.
        /// </summary>
        public void ReadAllExportSettings(ExportAs ExpAs) {
            if (m_objExportSettings != null)
                m_objExportSettings.ReadAllExportSettings(ExpAs);
        }


        /// <summary>
        /// Builds a new PDF settings object on each call from the default PDF values and two
        /// general flags, so changes to the returned object do not affect those sources.
        /// </summary>
        public PDFSettings2 GetPdfSettings() {
            PDFSettings2 objPDFSettings = new PDFSettings2();
            objPDFSettings.Bottom_Margin = DefalutPDFSettings.BottomMargin;
            objPDFSettings.Left_Margin = DefalutPDFSettings.LeftMargin;
            objPDFSettings.Right_Margin = DefalutPDFSettings.RightMargin;
            objPDFSettings.Top_Margin = DefalutPDFSettings.TopMargin;
            objPDFSettings.Paper_Orientation = DefalutPDFSettings.PaperOrientation;
            objPDFSettings.Paper_Size = DefalutPDFSettings.PaperSize;
            objPDFSettings.BatesNumbering = DefalutPDFSettings.f_usePDFBatesNumbering;
            objPDFSettings.PdfBatesNum = DefalutPDFSettings.f_objPDFBatesNum;
            objPDFSettings.MIMEView = GeneralSettings.m_bInternetMessageHeader;
            objPDFSettings.SaveAttachOnPin = GeneralSettings.m_bAsSaveOnPin;
            return objPDFSettings;
        }

        private void ExportOptionView_KeyPress(object sender, KeyPressEventArgs e) {

        }

        /// <summary>
        /// KeyPreview is on, so these Alt shortcuts reach the form before the focused control.
        /// Alt+N runs only while Next is visible, but Alt+E runs the export checks even when Export
        /// is hidden or disabled.
        /// </summary>
        private void ExportOptionView_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode.Equals(Keys.A) && e.Alt)
                this.sysBtnAdvSettings_Click(this.sysBtnAdvSettings, new EventArgs());
            if (e.KeyCode.Equals(Keys.B) && e.Alt)
                this.sysBtnDestination_Click(this.sysBtnDestination, new EventArgs());
            if (e.KeyCode.Equals(Keys.N) && e.Alt) {
                if (sysBtnNext.Visible)
                    this.sysBtnNext_Click(this.sysBtnNext, new EventArgs());
            }
            if (e.KeyCode.Equals(Keys.C) && e.Alt)
                this.sysBtnCancle_Click(this.sysBtnCancle, new EventArgs());
            if (e.KeyCode.Equals(Keys.E) && e.Alt)
                this.sysBtnExport_Click(this.sysBtnExport, new EventArgs());
            // Alt+F4 is handled as cancel by setting ExportCanceled, which also closes the form.
            if (e.KeyCode.Equals(Keys.F4) && e.Alt) {
                ExportCanceled = true;
            }

        }

        /// <summary>
        /// Stores the inverse of Checked in the global flag, matching SetUIVisibility, so a checked
        /// box leaves m_bMaintainFolderHirarchy false.
        /// </summary>
        private void sysChkBxMaintainFolderHirarchy_CheckedChanged(object sender, EventArgs e) {
            if (sysChkBxMaintainFolderHirarchy.Checked) {
                GeneralSettings.m_bMaintainFolderHirarchy = false;
                this.sysChkBxMaintainFolderHirarchy.Tag = false;
            }
            else {
                GeneralSettings.m_bMaintainFolderHirarchy = true;
                this.sysChkBxMaintainFolderHirarchy.Tag = true;
            }
        }

        private void txtbxDestinationPath_MouseEnter(object sender, EventArgs e) {
        }

        private void txtbxDestinationPath_MouseLeave(object sender, EventArgs e) {
        }

        private void ExportOptionView_FormClosing(object sender, FormClosingEventArgs e) {
        }

        /// <summary>
        /// Writes the checkbox state straight into the global single-vCard flag.
        /// </summary>
        private void sysChkMergeVcard_CheckedChanged(object sender, EventArgs e) {
            if (sysChkMergeVcard.Checked) {
                // set the public property
                GeneralSettings.m_ExportInToSingleVcard = true; ;
            } else {
                GeneralSettings.m_ExportInToSingleVcard = false;
            }
        }

        /// <summary>
        /// Copies typed text into the global destination only when it is non-empty, so clearing the
        /// box leaves the previous path in GeneralSettings. Export itself validates the box text,
        /// not the global value.
        /// </summary>
        private void txtbxDestinationPath_Validated(object sender, EventArgs e) {
            if (!string.IsNullOrEmpty(this.txtbxDestinationPath.Text))
            {
                GeneralSettings.m_strDestinationFolderPath = this.txtbxDestinationPath.Text;
            }
        }

        /// <summary>
        /// Runs init only when the grid has no columns. That loads forms from the (bool, bool)
        /// constructor, while forms whose constructor already called init do not get a second set
        /// of columns.
        /// </summary>
        private void ExportOptionView_Load(object sender, EventArgs e) {
            if (sysDataGridViewExportOptionHolder.Columns.Count == 0)
                init();
        }

        /// <summary>
        /// Opens the folder-hierarchy explanation dialog modally; any failure is logged by message.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                MaintainFolderImage maintFldrImg = new MaintainFolderImage();
                maintFldrImg.ShowDialog();
            }
            catch (Exception ex) {
                m_objLogFile.LogError("ExportOptionView", "linkLabel1_LinkClicked", ex.Message);
            }
        }

    }
}
