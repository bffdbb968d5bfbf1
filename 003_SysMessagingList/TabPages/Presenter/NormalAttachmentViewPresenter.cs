/*
 * Prepares mail attachments and stored documents for preview by writing or copying their content
 * into the shared preview folder and returning a PreviewAttachmentsDetails that describes the
 * result. InitViewDetails routes an Attachment or a DocumentItem to WriteAttachmentArrayInFile or
 * WriteDocumentArrayInFile. Each of these first empties the preview folder, then picks a free file
 * name with CalCulateFileNameAndExtention, and finally calls CheckIsOfficeFile. CheckIsOfficeFile
 * classifies the file by extension and compares that with the Office versions found in the
 * registry. The registry results are stored in the static OFFICEINSTALLED on every check, so all
 * instances share the latest lookup. Nearly every failure is logged through
 * MainUserControl.LogError and turned into false, null or NONE instead of being thrown.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    /// <summary>
    /// Presenter behind the normal attachment view; all work is synchronous file and registry
    /// access on the calling thread.
    /// </summary>
    internal class NormalAttachmentViewPresenter : ViewPresenter
    {
        #region Enums

        /// <summary>
        /// Application family of a file, filled from the extension table in
        /// GetMSOfficeFileVersionAndType; that table only ever assigns Word, Excel or Powerpoint.
        /// </summary>
        internal enum MSOfficeFileType
        {
            Word,
            Powerpoint,
            Excel,
            None
        }
        /// <summary>
        /// NONE means no installed application was detected. The 2003ORBELOW members double as the
        /// query keys passed to GetOfficeComponentPath, which may upgrade them to the matching
        /// 2007ORABOVE member.
        /// </summary>
        internal enum OfficeComponent { NONE, WORD2003ORBELOW, WORD2007ORABOVE, EXCEL2003ORBELOW, EXCEL2007ORABOVE, PPT2003ORBELOW, PPT2007ORABOVE }

        #endregion Enums

        #region Class Variables

        /// <summary>
        /// Name used as the source tag in every LogError call from this class; it is set in the
        /// constructor.
        /// </summary>
        private string CLASS_NAME;
        /// <summary>
        /// Static snapshot of the detected Word, Excel and PowerPoint versions, shared by all
        /// presenters. It is null until the first CheckIsOfficeFile call that sees an Office
        /// extension, and each such call replaces it.
        /// </summary>
        internal static OfficeComponentVersion OFFICEINSTALLED = null;

        #endregion
        /// <summary>
        /// Holds one detected OfficeComponent per application, as returned by
        /// GetOfficeComponentPath.
        /// </summary>
        internal class OfficeComponentVersion
        {
            internal OfficeComponent word;
            internal OfficeComponent excel;
            internal OfficeComponent ppt;
            internal OfficeComponentVersion(OfficeComponent word, OfficeComponent excel, OfficeComponent ppt)
            {
                this.word = word;
                this.excel = excel;
                this.ppt = ppt;
            }

        }

        /// <summary>
        /// One row of the extension table: the extension without its dot, the application family,
        /// and the Office generation whose format it belongs to.
        /// </summary>
        internal class MSOfficeFileDetails
        {

            internal string extension;
            internal MSOfficeFileType FileType;
            internal OfficeComponent OfficeVersion;

            internal MSOfficeFileDetails(string ext, MSOfficeFileType filetype, OfficeComponent officeVer)
            {
                // These defaults are overwritten at once by the constructor arguments below, so
                // the stored values always come from the caller.
                extension = string.Empty;
                FileType = MSOfficeFileType.Word;
                OfficeVersion = OfficeComponent.EXCEL2007ORABOVE;

                extension = ext;
                FileType = filetype;
                OfficeVersion = officeVer;
            }
        }
        #region Constructor

        /// <summary>
        /// Sets the logging tag. The literal is the fallback, and GetType().Name replaces it so
        /// that a subclass logs under its own runtime name.
        /// </summary>
        public NormalAttachmentViewPresenter()
        {
            CLASS_NAME = "NormalAttachmentViewPresenter";
            try
            {
                CLASS_NAME = GetType().Name;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }

        #endregion Constructor

        #region EXTERNAL METHODS

        /// <summary>
        /// Entry point for the view. An Attachment that has no byte array but does have an embedded
        /// message is returned unchanged for the caller to handle. Any other Attachment is written
        /// to the preview folder. Every other object is treated as a DocumentItem and copied there.
        /// The return value is either that Attachment, a PreviewAttachmentsDetails, or null.
        /// </summary>
        internal override object InitViewDetails(object p_objectToView)
        {

            Attachment objAttachment = null;
            DocumentItem objDocumentItem = null;
            PreviewAttachmentsDetails p_attachmnetDetails = null;
            try
            {
                if (p_objectToView is Attachment)
                {
                    objAttachment = ((Attachment)p_objectToView);
                    try
                    {
                        // An embedded message has no raw bytes to write, so the object itself goes
                        // back to the caller instead of a file description.
                        if (objAttachment.AsArray == null && objAttachment.EmbeddedMessage != null)
                        {
                            // Returning inside try still runs the finally block below; that block
                            // only clears local references.
                            return objAttachment;
                        }
                        else if (WriteAttachmentArrayInFile(objAttachment, out p_attachmnetDetails))
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
                    }
                }
                else
                {
                    // A direct cast, so an object of any other type throws InvalidCastException.
                    // The outer catch logs it, and the method returns null.
                    objDocumentItem = (DocumentItem)p_objectToView;
                    WriteDocumentArrayInFile(objDocumentItem, out p_attachmnetDetails);
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }

            finally
            {
                p_objectToView = null;
                objAttachment = null;
            }
            // Null when the input was neither a usable Attachment nor a DocumentItem, or when the
            // writer failed before creating the details.
            return p_attachmnetDetails;
        }

        /// <summary>
        /// Reports whether the file's extension is one of the 22 listed Office and CSV extensions.
        /// The comparison ignores case, so "Report.DOCX" matches "docx". A null path or a path
        /// without an extension throws inside the try, and the catch logs it and returns false.
        /// </summary>
        private bool IsFileOfTypeMSOffice(string FilePath)
        {
            bool ret = false;
            // Keep this list in step with the dictionary keys in GetMSOfficeFileVersionAndType.
            // CheckIsOfficeFile uses this list as a gate and then that dictionary for the lookup,
            // so an extension present in only one of them is rejected.
            string[] MSOfficeFileExtensions =
            {
                "docx",
                "docm",
                "dotx",
                "dotm",

                "xlsx",
                "xlsm",
                "xltx",
                "xltm",
                "xlsb",
                "xlam",
                "xll",

                "pptx",
                "pptm",
                "potx",
                "potm",
                "ppam",
                "ppsx",
                "ppsm",

                "doc",
                "xls",
                "csv",
                "ppt"
            };

            try
            {
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new Exception("File Path is null.");
                }
                string ext = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(ext))
                {
                    throw new Exception("Invalid File. File does not have any extension");
                }
                // Path.GetExtension keeps the leading dot, and the table entries have none. For
                // example, ".xlsx" becomes "xlsx" here.
                ext = ext.TrimStart('.');

                for (int i = 0; i < MSOfficeFileExtensions.Length; i++)
                {
                    try
                    {
                        if (MSOfficeFileExtensions[i] != "")
                        {
                            if (MSOfficeFileExtensions[i].ToLower() == ext.ToLower())
                            {
                                ret = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex);
                    }
                }
            }
            catch (Exception ex) { MainUserControl.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex); }
            return ret;
        }
        /// <summary>
        /// Maps a 2003ORBELOW query to the version actually installed by reading the App Paths
        /// "Path" value for the executable. HKEY_CURRENT_USER is read first and HKEY_LOCAL_MACHINE
        /// only if that gave nothing. The version comes from the last folder name of the path. NONE
        /// is returned when no path is found, its folder gives no usable match, or an unexpected
        /// error occurs.
        /// </summary>
        private OfficeComponent GetOfficeComponentPath(OfficeComponent p_officeComponent)
        {
            string PathString = string.Empty;
            string strOfficeComponent = string.Empty;
            try
            {
                // Only the three 2003ORBELOW values select an executable. Any other input leaves
                // the name empty and can never return anything but NONE.
                switch (p_officeComponent)
                {
                    case OfficeComponent.WORD2003ORBELOW:
                        strOfficeComponent = "winword.exe";
                        break;
                    case OfficeComponent.EXCEL2003ORBELOW:
                        strOfficeComponent = "excel.exe";
                        break;
                    case OfficeComponent.PPT2003ORBELOW:
                        strOfficeComponent = "powerpnt.exe";
                        break;
                    default:
                        break;
                }

                RegistryKey rk = Registry.CurrentUser;
                try
                {

                    // Opened read-only. When the key or its Path value is missing, PathString
                    // stays empty, and any exception from the read is logged so the machine-wide
                    // lookup still runs.
                    rk = rk.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\" + strOfficeComponent, false);
                    if (rk != null)
                        PathString = rk.GetValue("Path").ToString();
                }
                catch (Exception ex)
                {
                    MainUserControl.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                }

                if (rk != null)
                    rk.Close();
                // The machine-wide hive is consulted as a fallback, so a per-user registration
                // takes precedence when both exist.
                rk = Registry.LocalMachine;

                if (string.IsNullOrEmpty(PathString))
                {
                    try
                    {
                        rk = rk.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\" + strOfficeComponent, false);
                        if (rk != null)
                            PathString = rk.GetValue("Path").ToString();
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                    }
                }
                if (rk != null)
                    rk.Close();
            }
            catch (Exception Ex)
            {
                // An unexpected failure in the lookup is reported as no installation rather than
                // thrown.
                return OfficeComponent.NONE;
            }
            if (!string.IsNullOrEmpty(PathString))
            {
                string DirectoryName = string.Empty, OfficeVersion = string.Empty;
                int iver = 0;
                // A trailing backslash is removed first so that the last segment is the folder
                // name. For example, "C:\Program Files\Microsoft Office\Office12\" yields
                // "Office12".
                PathString = PathString.TrimEnd('\\');
                if (PathString.LastIndexOf('\\') != -1)
                {

                    DirectoryName = PathString.Substring((PathString.LastIndexOf('\\')));
                    DirectoryName = DirectoryName.Trim('\\');

                    // A folder named plainly "Office" carries no number, so it is treated as
                    // version 11 and therefore classed as 2003 or below.
                    if (DirectoryName.ToUpper() == "OFFICE")
                        DirectoryName = "11";
                    try
                    {
                        // The last two characters are read as the major version. "Office12" gives
                        // 12 and "Office16" gives 16. Names shorter than two characters, and
                        // suffixes that fail to parse (the failure is logged), leave iver at 0,
                        // which classes the install as 2003 or below.
                        if (DirectoryName.Length >= 2)
                        {
                            DirectoryName = DirectoryName.Substring(DirectoryName.Length - 2);
                            iver = Convert.ToInt32(DirectoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                    }
                    // Version 12 and above counts as the 2007 generation. For example, iver 14 for
                    // the Excel query returns EXCEL2007ORABOVE, and iver 11 returns
                    // EXCEL2003ORBELOW.
                    switch (p_officeComponent)
                    {
                        case OfficeComponent.WORD2003ORBELOW:

                            return (iver >= 12) ? OfficeComponent.WORD2007ORABOVE : OfficeComponent.WORD2003ORBELOW;
                        case OfficeComponent.EXCEL2003ORBELOW:

                            return (iver >= 12) ? OfficeComponent.EXCEL2007ORABOVE : OfficeComponent.EXCEL2003ORBELOW;
                        case OfficeComponent.PPT2003ORBELOW:

                            return (iver >= 12) ? OfficeComponent.PPT2007ORABOVE : OfficeComponent.PPT2003ORBELOW;
                    }
                }
            }
            return OfficeComponent.NONE;
        }

        /// <summary>
        /// Builds the 22-entry extension table on every call and returns the row for the file's
        /// extension. The lookup ignores case because the extension is lowercased and the keys are
        /// lowercase. The method returns null for an unknown extension, a null or empty path, or a
        /// path without an extension; the last two are logged.
        /// </summary>
        public MSOfficeFileDetails GetMSOfficeFileVersionAndType(string FilePath)
        {
            OfficeComponent officeComponent = OfficeComponent.NONE;
            bool retval2007 = false;
            Dictionary<string, MSOfficeFileDetails> d = new Dictionary<string, MSOfficeFileDetails>();
            MSOfficeFileDetails detail = null;
            try
            {
                #region WORDFILES

                d.Add("docx", new MSOfficeFileDetails("docx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                d.Add("docm", new MSOfficeFileDetails("docm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                d.Add("dotx", new MSOfficeFileDetails("dotx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                d.Add("dotm", new MSOfficeFileDetails("dotm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));

                d.Add("xlsx", new MSOfficeFileDetails("xlsx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                d.Add("xlsm", new MSOfficeFileDetails("xlsm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                d.Add("xltx", new MSOfficeFileDetails("xltx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                d.Add("xltm", new MSOfficeFileDetails("xltm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                d.Add("xlsb", new MSOfficeFileDetails("xlsb", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                d.Add("xlam", new MSOfficeFileDetails("xlam", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                d.Add("xll", new MSOfficeFileDetails("xll", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));

                d.Add("pptx", new MSOfficeFileDetails("pptx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                d.Add("pptm", new MSOfficeFileDetails("pptm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                d.Add("potx", new MSOfficeFileDetails("potx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                d.Add("potm", new MSOfficeFileDetails("potm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                d.Add("ppam", new MSOfficeFileDetails("ppam", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                d.Add("ppsx", new MSOfficeFileDetails("ppsx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                d.Add("ppsm", new MSOfficeFileDetails("ppsm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));


                // Legacy binary formats, plus csv, are marked as 2003 or below. In
                // CheckIsOfficeFile that means they are accepted whenever the matching application
                // is detected at all.
                d.Add("doc", new MSOfficeFileDetails("doc", MSOfficeFileType.Word, OfficeComponent.WORD2003ORBELOW));
                d.Add("ppt", new MSOfficeFileDetails("ppt", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2003ORBELOW));
                d.Add("csv", new MSOfficeFileDetails("csv", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
                d.Add("xls", new MSOfficeFileDetails("xls", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));

                #endregion WORDFILES

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }
            try
            {
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new Exception("File Path is null.");
                }
                string ext = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(ext))
                {
                    throw new Exception("Invalid File. File does not have any extension");
                }
                ext = ext.TrimStart('.');
                // Dictionary.Add throws on duplicate keys, so adding a row with an existing
                // extension above would fail the whole table build and leave d partly filled.
                if (d.ContainsKey(ext.ToLower()))
                {
                    detail = d[ext.ToLower()];
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }
            return detail;
        }

        /// <summary>
        /// Decides whether an installed Office application can open the file. The file must pass
        /// the extension gate and the table lookup, and its application must be detected. A
        /// 2007-format file also needs a 2007-or-later install, while a 2003-format file only needs
        /// the application to be present. The method refreshes OFFICEINSTALLED with three registry
        /// lookups on each call that passes the extension gate.
        /// </summary>
        internal bool CheckIsOfficeFile(string p_filePath)
        {
            try
            {
                try
                {
                    bool isOfficeFile = IsFileOfTypeMSOffice(p_filePath);

                    if (isOfficeFile)
                    {
                        bool bWord2007Bool = false;
                        bool bPPT2007Bool = false;
                        bool bXLS2007Bool = false;
                        // Each lookup reads the registry. This call stores the result in the
                        // shared static, replacing whatever an earlier call detected.
                        OFFICEINSTALLED = new OfficeComponentVersion(GetOfficeComponentPath(OfficeComponent.WORD2003ORBELOW),
                            GetOfficeComponentPath(OfficeComponent.EXCEL2003ORBELOW),
                            GetOfficeComponentPath(OfficeComponent.PPT2003ORBELOW));

                        MSOfficeFileDetails isOfficeFileOfPerticularVersion = GetMSOfficeFileVersionAndType(p_filePath);
                        if (isOfficeFileOfPerticularVersion != null)
                        {
                            OfficeComponent os;
                            if (isOfficeFileOfPerticularVersion.FileType == MSOfficeFileType.Word)
                            {
                                // Word, Excel and PowerPoint follow the same table. No install
                                // gives false. A 2007+ install accepts both formats. A 2003
                                // install accepts only the 2003 format. For example, a .docx with
                                // only Word 11 detected returns false, and a .doc with Word 12
                                // returns true.
                                if (OFFICEINSTALLED.word != OfficeComponent.NONE)
                                {
                                    os = OFFICEINSTALLED.word;
                                    if (os == OfficeComponent.WORD2007ORABOVE)
                                    {
                                        bWord2007Bool = true;
                                    }
                                    if (isOfficeFileOfPerticularVersion.OfficeVersion == OfficeComponent.WORD2007ORABOVE)
                                    {
                                        if (bWord2007Bool)
                                        {
                                            return true;//"Correct File"
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else if (isOfficeFileOfPerticularVersion.OfficeVersion == OfficeComponent.WORD2003ORBELOW)
                                    {
                                        // Both branches return true, so any 2003-format Word file
                                        // is accepted once Word is detected, whatever its version.
                                        if (bWord2007Bool)
                                        {
                                            //"File belongs to higher version of the installed file."
                                            return true;
                                        }
                                        else if (!bWord2007Bool)
                                        {
                                            //"Correct File"
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else if (isOfficeFileOfPerticularVersion.FileType == MSOfficeFileType.Excel)
                            {
                                // Unlike the Word and PowerPoint branches, the Excel branch has an
                                // explicit else. An Excel row whose version is neither Excel value
                                // therefore returns false here instead of reaching the final
                                // return true.
                                if (OFFICEINSTALLED.excel != OfficeComponent.NONE)
                                {
                                    os = OFFICEINSTALLED.excel;
                                    if (os == OfficeComponent.EXCEL2007ORABOVE)
                                    {
                                        bXLS2007Bool = true;
                                    }
                                    if (isOfficeFileOfPerticularVersion.OfficeVersion == OfficeComponent.EXCEL2007ORABOVE)
                                    {
                                        if (bXLS2007Bool)
                                        {
                                            return true;//"Correct File"
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else if (isOfficeFileOfPerticularVersion.OfficeVersion == OfficeComponent.EXCEL2003ORBELOW)
                                    {
                                        if (bXLS2007Bool)
                                        {
                                            //"File belongs to higher version of the installed file."
                                            return true;
                                        }
                                        else if (!bXLS2007Bool)
                                        {
                                            //"Correct File"
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }

                            else if (isOfficeFileOfPerticularVersion.FileType == MSOfficeFileType.Powerpoint)
                            {
                                // If the PowerPoint row's version matches neither PPT value,
                                // control leaves this branch and reaches the final return true.
                                if (OFFICEINSTALLED.ppt != OfficeComponent.NONE)
                                {
                                    os = OFFICEINSTALLED.ppt;
                                    if (os == OfficeComponent.PPT2007ORABOVE)
                                    {
                                        bPPT2007Bool = true;
                                    }
                                    if (isOfficeFileOfPerticularVersion.OfficeVersion == OfficeComponent.PPT2007ORABOVE)
                                    {
                                        if (bPPT2007Bool)
                                        {
                                            return true;//"Correct File"
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                    else if (isOfficeFileOfPerticularVersion.OfficeVersion == OfficeComponent.PPT2003ORBELOW)
                                    {
                                        if (bPPT2007Bool)
                                        {
                                            //"File belongs to higher version of the installed file."
                                            return true;
                                        }
                                        else if (!bPPT2007Bool)
                                        {
                                            //"Correct File"
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // After an exception is logged, control falls through to the final return, so
                    // the file is reported as an Office file.
                    MainUserControl.LogError(CLASS_NAME, "IsOfficeFile", ex);
                }
            }
            finally
            {
            }
            // Reached only after a logged exception, or when a Word or PowerPoint row has a
            // version value that none of the inner branches tests.
            return true;
        }

        /// <summary>
        /// Clears the preview folder, then writes the attachment bytes under a generated name and
        /// fills the details. The extension is used with its leading dot, as Path.GetExtension
        /// returns it. PDF bytes are not written to disk; they are carried in the details instead.
        /// EML content is stored with a .mht extension. The method returns false on any write
        /// failure, and true otherwise, including when nothing qualified for writing.
        /// </summary>
        public bool WriteAttachmentArrayInFile(Attachment p_objAttachmentobj, out PreviewAttachmentsDetails p_attachmnetDetails)
        {
            string tempName = string.Empty;
            string DMSFileExtn = string.Empty;
            string fileFullPath = string.Empty;
            bool result = false;
            p_attachmnetDetails = null;
            try
            {
                // Deleting first keeps the folder to one preview at a time. Files that cannot be
                // deleted stay, and the File.Exists check below then switches to a numbered name.
                DeletePreviewFiles();
                if (null != p_objAttachmentobj)
                {
                    p_attachmnetDetails = new PreviewAttachmentsDetails();
                    DMSFileExtn = p_objAttachmentobj.Extension;

                    // When the name or extension is missing, the extension is recovered from
                    // Attachment_Path, but only if bytes are present. Without bytes or a path
                    // there is nothing to preview, so the method returns false.
                    if (string.IsNullOrEmpty(p_objAttachmentobj.FileName) || string.IsNullOrEmpty(p_objAttachmentobj.Extension))
                    {
                        if (p_objAttachmentobj.AsArray != null && !string.IsNullOrEmpty(p_objAttachmentobj.Attachment_Path))
                        {
                            DMSFileExtn = Path.GetExtension(p_objAttachmentobj.Attachment_Path);
                        }
                        else
                        {
                            return false;
                        }
                        if (string.IsNullOrEmpty(DMSFileExtn))
                            return false;
                    }
                    // The supported-extension set is filled lazily on first use. This method does
                    // not filter against it, unlike WriteDocumentArrayInFile.
                    if (MessageClass.m_objSupportedPrevieFileExtention == null)
                    {
                        MessageClass.AddSupportedExtension();
                    }
                    // Every preview uses the fixed base name "Attachment", so the second
                    // attachment previewed overwrites the cleared slot rather than adding a file.
                    // For example, ".docx" gives "Attachment.docx".
                    tempName = "Attachment" + DMSFileExtn;
                    // With no bytes and an extension other than .eml, this block is skipped, and
                    // the method returns true with a details object whose FilePath is unset.
                    if ((p_objAttachmentobj.AsArray != null) || (DMSFileExtn.ToUpper() == ".EML"))
                    {
                        string newFilePath = string.Empty;
                        try
                        {
                            fileFullPath = Path.Combine(MessageClass.str_AppFilePreviewPath, tempName);
                            // Only reached when the earlier cleanup left "Attachment" plus the
                            // extension behind. A numbered name is chosen so the leftover file is
                            // not overwritten.
                            if (File.Exists(fileFullPath))
                            {
                                try
                                {
                                    string filename = tempName.Substring(0, tempName.LastIndexOf("."));
                                    string SelFilePath = fileFullPath.Substring(0, fileFullPath.LastIndexOf("\\"));
                                    SelFilePath += "\\";
                                    // The switch to .mht happens before the free name is searched,
                                    // so the numbering probes "Attachment.mht", "Attachment0.mht"
                                    // and so on rather than .eml names.
                                    if (DMSFileExtn.ToLower().Equals(".eml"))
                                    {
                                        DMSFileExtn = ".mht";
                                    }
                                    // newFilePath receives the first free candidate. If the helper
                                    // fails internally, newFilePath stays empty and the write
                                    // below fails into the catch.
                                    CalCulateFileNameAndExtention(ref filename, ref DMSFileExtn, SelFilePath, ref newFilePath);

                                    // PDFs are handed over as bytes and never written, so FilePath
                                    // below names a file that this call did not create.
                                    if (DMSFileExtn.ToLower().Equals(".pdf"))
                                    {
                                        p_attachmnetDetails.IsPDFFile = true;
                                        p_attachmnetDetails.AttachmentFileByteArray = p_objAttachmentobj.AsArray;
                                    }
                                    else
                                    {
                                        if (!(WriteFile(newFilePath, p_objAttachmentobj.AsArray)))
                                            return false;
                                    }
                                    fileFullPath = newFilePath;

                                }

                                catch (Exception ex)
                                {
                                    // The candidate path is reported even on failure, and it can
                                    // still be empty if no name was chosen.
                                    m_FileCreated(newFilePath);
                                    return false;
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (DMSFileExtn.ToLower().Equals(".pdf"))
                                    {
                                        p_attachmnetDetails.IsPDFFile = true;
                                        p_attachmnetDetails.AttachmentFileByteArray = p_objAttachmentobj.AsArray;
                                    }
                                    else
                                    {
                                        if (DMSFileExtn.ToLower().Equals(".eml"))
                                        {
                                            // In the no-conflict path an EML is saved under the
                                            // attachment's own base name with .mht, not under
                                            // "Attachment". DMSFileExtn remains ".eml" here, so
                                            // FileExtension reports .eml.
                                            tempName = Path.GetFileNameWithoutExtension(p_objAttachmentobj.FileName);
                                            tempName += ".mht";
                                            fileFullPath = Path.Combine(MessageClass.str_AppFilePreviewPath, tempName);
                                        }
                                        if (!(WriteFile(fileFullPath, p_objAttachmentobj.AsArray)))
                                            return false;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    return false;

                                }

                            }
                            // These fields are set only after a successful write or PDF hand-over.
                            // CheckIsOfficeFile then runs the registry-based Office check on the
                            // final path.
                            p_attachmnetDetails.FilePath = fileFullPath;
                            p_attachmnetDetails.FileExtension = DMSFileExtn;
                            p_attachmnetDetails.IsOfficeFile = CheckIsOfficeFile(fileFullPath);
                        }
                        catch (Exception ex)
                        {
                            MainUserControl.LogError(CLASS_NAME, " WriteAttachmentArrayInFile", ex);
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, " WriteAttachmentArrayInFile", ex);
                return false;
            }

            return true;

        }
        /// <summary>
        /// The document counterpart of WriteAttachmentArrayInFile. It takes the extension from
        /// FileName, rejects extensions missing from the supported-preview set, and copies the file
        /// from the document's FilePath instead of writing bytes. PDFs are read into memory instead
        /// of being copied. EML files are copied under a .mht name.
        /// </summary>
        public bool WriteDocumentArrayInFile(DocumentItem p_objDocumentItem, out PreviewAttachmentsDetails p_attachmnetDetails)
        {
            string tempName = string.Empty;
            string DMSFileExtn = string.Empty;
            string fileFullPath = string.Empty;
            p_attachmnetDetails = null;
            try
            {
                DeletePreviewFiles();
                if (null != p_objDocumentItem)
                {
                    p_attachmnetDetails = new PreviewAttachmentsDetails();

                    // FileExtension is filled before validation, so a details object returned with
                    // false can still carry the extension.
                    p_attachmnetDetails.FileExtension = DMSFileExtn = Path.GetExtension(p_objDocumentItem.FileName);
                    if (string.IsNullOrEmpty(p_objDocumentItem.FileName) || string.IsNullOrEmpty(DMSFileExtn))
                    {
                        return false;
                    }
                    if (MessageClass.m_objSupportedPrevieFileExtention == null)
                    {
                        MessageClass.AddSupportedExtension();
                    }
                    // The set is compared in upper case with the dot, so ".docx" is looked up as
                    // ".DOCX".
                    if (!MessageClass.m_objSupportedPrevieFileExtention.Contains(DMSFileExtn.ToUpper()))
                    {
                        return false;
                    }
                    tempName = "Attachment" + DMSFileExtn;
                    string newFilePath = string.Empty;
                    try
                    {
                        fileFullPath = Path.Combine(MessageClass.str_AppFilePreviewPath, tempName);
                        // Same numbered-name fallback as for attachments. For example, with
                        // "Attachment.pdf" left behind, the PDF is read from the source and
                        // newFilePath becomes "Attachment0.pdf".
                        if (File.Exists(fileFullPath))
                        {
                            try
                            {
                                string filename = tempName.Substring(0, tempName.LastIndexOf("."));
                                string SelFilePath = fileFullPath.Substring(0, fileFullPath.LastIndexOf("\\"));
                                SelFilePath += "\\";
                                if (DMSFileExtn.ToLower().Equals(".eml"))
                                {
                                    DMSFileExtn = ".mht";
                                }
                                CalCulateFileNameAndExtention(ref filename, ref DMSFileExtn, SelFilePath, ref newFilePath);

                                if (DMSFileExtn.ToLower().Equals(".pdf"))
                                {
                                    p_attachmnetDetails.IsPDFFile = true;
                                    p_attachmnetDetails.AttachmentFileByteArray = File.ReadAllBytes(p_objDocumentItem.FilePath);
                                }
                                else
                                {
                                    // File.Copy without overwrite throws if the target exists.
                                    // Because the chosen name was free when checked, this fails
                                    // only if the file appears in between or the source is
                                    // unreadable.
                                    File.Copy(p_objDocumentItem.FilePath, newFilePath);
                                    m_FileCreated(newFilePath);
                                }
                                fileFullPath = newFilePath;

                            }
                            catch {
                                // A bare catch, so the failure is not logged. The candidate path
                                // is still reported through m_FileCreated.
                                m_FileCreated(newFilePath);
                                return false;
                            }
                        }
                        else
                        {
                            try
                            {
                                if (DMSFileExtn.ToLower().Equals(".pdf"))
                                {
                                    p_attachmnetDetails.IsPDFFile = true;
                                    p_attachmnetDetails.AttachmentFileByteArray = File.ReadAllBytes(p_objDocumentItem.FilePath);
                                }
                                else
                                {
                                    if (DMSFileExtn.ToLower().Equals(".eml"))
                                    {
                                        // The .mht name comes from the document's FileName,
                                        // mirroring the attachment path, and the reported
                                        // extension stays .eml.
                                        tempName = Path.GetFileNameWithoutExtension(p_objDocumentItem.FileName);
                                        tempName += ".mht";
                                        fileFullPath = Path.Combine(MessageClass.str_AppFilePreviewPath, tempName);
                                    }
                                    File.Copy(p_objDocumentItem.FilePath, fileFullPath);
                                    m_FileCreated(fileFullPath);
                                }
                            }
                            catch (Exception ex)
                            {
                                return false;

                            }

                        }
                        // FilePath points at the copy, or for a PDF at the unwritten default slot.
                        p_attachmnetDetails.FilePath = fileFullPath;
                        p_attachmnetDetails.FileExtension = DMSFileExtn;
                        p_attachmnetDetails.IsOfficeFile = CheckIsOfficeFile(fileFullPath);
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, " WriteDocumentArrayInFile", ex);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, " WriteDocumentArrayInFile", ex);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Writes the whole array to the path, creating or replacing the file, and reports the path
        /// through m_FileCreated only after the write succeeds. Failures are logged under the
        /// attachment writer's tag, and the method returns false.
        /// </summary>
        public bool WriteFile(string f_strMovedFilePath, byte[] p_byteFileArray)
        {
            try
            {
                File.WriteAllBytes(f_strMovedFilePath, p_byteFileArray);
                m_FileCreated(f_strMovedFilePath);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, " WriteAttachmentArrayInFile", ex);
                return false;
            }
            finally
            {
                f_strMovedFilePath = string.Empty;
                p_byteFileArray = null;

            }
            return true;
        }

        /// <summary>
        /// Finds the first free name in a folder: first name plus extension, then name0, name1 and
        /// so on. The folder string must already end with a backslash because it is joined by plain
        /// concatenation. The name and extension refs are read but never changed. An exception is
        /// swallowed, leaving f_newFilePath at its incoming value.
        /// </summary>
        private void CalCulateFilePathForPDFExtention(ref string p_strfilename, ref string p_strFileExtention, string f_strOldFilePath, ref  string f_newFilePath)
        {
            int k = 0;
            try
            {
                string Path = string.Empty;
                string NewFileName = p_strfilename;

                Path = f_strOldFilePath;
                Path = Path + p_strfilename + p_strFileExtention;
                // The loop ends only when a candidate does not exist. Each existing file advances
                // k by one, so with "Attachment.pdf" and "Attachment0.pdf" present the result is
                // "Attachment1.pdf".
                while (true)
                {
                    if (File.Exists(Path))
                    {
                        NewFileName = p_strfilename;
                        NewFileName += k;
                        NewFileName += p_strFileExtention;
                        Path = f_strOldFilePath + NewFileName;
                        k++;
                    }
                    else
                    {
                        break;
                    }
                }
                f_newFilePath = Path;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Same search as CalCulateFilePathForPDFExtention, and the one the writers call. The
        /// folder argument must end in a backslash. For example, folder "C:\Prev\", name
        /// "Attachment" and extension ".xls" with only "C:\Prev\Attachment.xls" present give
        /// "C:\Prev\Attachment0.xls".
        /// </summary>
        private void CalCulateFileNameAndExtention(ref string p_strfilename, ref string p_strFileExtention, string f_strOldFilePath, ref string f_newFilePath)
        {
            int k = 0;
            try
            {
                string Path = string.Empty;
                string NewFileName = p_strfilename;

                Path = f_strOldFilePath;
                Path = Path + p_strfilename + p_strFileExtention;
                while (true)
                {
                    // Existence is checked at call time only, so the returned name can be taken by
                    // another process before the caller writes to it.
                    if (File.Exists(Path))
                    {
                        NewFileName = p_strfilename;
                        NewFileName += k;
                        NewFileName += p_strFileExtention;
                        Path = f_strOldFilePath + NewFileName;
                        k++;
                    }
                    else
                    {
                        break;
                    }
                }
                // Exceptions leave f_newFilePath untouched. In the callers it starts empty, so the
                // next write or copy fails on an empty path.
                f_newFilePath = Path;
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Removes every file directly inside the preview folder; subfolders are not searched. A
        /// missing folder is skipped without error, and the writers call this before each new
        /// preview.
        /// </summary>
        internal void DeletePreviewFiles()
        {
            try
            {
                if (Directory.Exists(MessageClass.str_AppFilePreviewPath))
                {
                    string[] files = Directory.GetFiles(MessageClass.str_AppFilePreviewPath, "*.*");
                    DeleteFiles(files);
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "DeletePreviewFiles", ex);
            }
        }
        /// <summary>
        /// Deletes one file when it exists and logs any failure.
        /// </summary>
        internal void DeleteFile(string FilePath)
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    File.Delete(FilePath);
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "DeleteFile", ex);
            }
        }
        /// <summary>
        /// Deletes each non-null path in turn. Errors on single files, such as one still open, are
        /// ignored so the rest are still attempted. A null or empty array does nothing.
        /// </summary>
        internal void DeleteFiles(string[] FilesPaths)
        {
            try
            {

                if (FilesPaths != null && FilesPaths.Length > 0)
                {
                    for (int i = 0; i < FilesPaths.Length; i++)
                    {
                        try
                        {
                            if (FilesPaths[i] != null)
                            {
                                File.Delete(FilesPaths[i]);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "DeleteFiles", ex);
            }
        }
        #endregion EXTERNAL METHODS

    }
}
