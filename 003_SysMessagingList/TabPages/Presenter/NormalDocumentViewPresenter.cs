/*
 * Prepares an e-mail attachment for preview. InitViewDetails passes it to
 * WriteAttachmentArrayInFile, which clears the folder at MessageClass.str_AppFilePreviewPath,
 * checks the extension against MessageClass's supported list and writes the bytes there under a
 * free name; PDF bytes are kept in memory instead of being written. The written path then goes to
 * CheckIsOfficeFile. That method looks the extension up in a fixed Office table and compares the
 * file's format generation with the Word, Excel or PowerPoint generation read from the registry
 * App Paths entries, storing that registry result in the static OFFICEINSTALLED. Most failures are
 * logged through MainUserControl.LogError and turned into false or null.
 */
namespace GalneVan.Widgets.BriroNex.TabPages.Presenter
{
    #region Namespaces

    using TORTEZA.SysMessagingItems;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;

    #endregion Namespaces

    /// <summary>
    /// Used through InitViewDetails; each write first deletes the earlier preview files, so
    /// normally only the current attachment sits in the preview folder afterwards.
    /// </summary>
    internal class NormalDocumentViewPresenter : ViewPresenter
    {
        // Variable Decleration

        private string CLASS_NAME;

        /// <summary>
        /// Installed Office generations found by the most recent CheckIsOfficeFile call on a file
        /// with an Office extension; null until such a call, and shared by all instances because it
        /// is static.
        /// </summary>
        internal static OfficeComponentVersion OFFICEINSTALLED = null;

        /// <summary>
        /// Groups the registry result for the three applications. Each field is NONE when no App
        /// Paths entry gave a usable path; otherwise it holds the 2003ORBELOW or 2007ORABOVE value
        /// of its application.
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
        /// Table entry mapping one lower-case extension without a dot to its application and format
        /// generation; instances are built by GetMSOfficeFileVersionAndType.
        /// </summary>
        internal class MSOfficeFileDetails
        {
            internal string extension;
            internal MSOfficeFileType FileType;
            internal OfficeComponent OfficeVersion;

            internal MSOfficeFileDetails(string ext, MSOfficeFileType filetype, OfficeComponent officeVer)
            {
                // These defaults are overwritten straight away by the arguments below, so the
                // object ends up holding exactly what was passed in.
                this.extension = string.Empty;
                this.FileType = MSOfficeFileType.Word;
                this.OfficeVersion = OfficeComponent.EXCEL2007ORABOVE;
                this.extension = ext;
                this.FileType = filetype;
                this.OfficeVersion = officeVer;
            }
        }

        /// <summary>
        /// The 2003ORBELOW members double as the request passed to GetOfficeComponentPath, which
        /// answers with NONE or a member of the matching pair; the same values also tag each
        /// extension's format generation in the lookup table.
        /// </summary>
        internal enum OfficeComponent
        {
            NONE,
            WORD2003ORBELOW,
            WORD2007ORABOVE,
            EXCEL2003ORBELOW,
            EXCEL2007ORABOVE,
            PPT2003ORBELOW,
            PPT2007ORABOVE
        }

        internal enum MSOfficeFileType
        {
            Word,
            Powerpoint,
            Excel,
            None
        }

        #region Constructor

        /// <summary>
        /// constructor.
        /// </summary>
        public NormalDocumentViewPresenter()
        {
            // Fallback name in case reading the runtime type fails; GetType().Name then gives the
            // actual class name, which differs from this one for a derived class.
            CLASS_NAME = "NormalDocumentViewPresenter";
            try
            {
                CLASS_NAME = this.GetType().Name;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Constructor", ex);
            }
        }

        #endregion Constructor

        /// <summary>
        /// method is used to init the Normal document to View
        /// </summary>
        /// <param name="p_objectToView">object containing the attachment details</param>
        internal override object InitViewDetails(object p_objectToView)
        {
            Attachment objAttachmentobj = null;
            PreviewAttachmentsDetails attachmentFileDetails = null;

            try
            {
                // An argument that is not an Attachment makes this cast throw; the error is logged
                // and null is returned.
                objAttachmentobj = (Attachment)p_objectToView;
                // The boolean result is not used; the out value is returned either way. Callers
                // get null when the attachment is null or the cast fails, and may get a partly
                // filled object when the write stops early.
                if (WriteAttachmentArrayInFile(objAttachmentobj, out attachmentFileDetails))
                {
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "InitViewDetails", ex);
            }

            finally
            {
                p_objectToView = null;
                objAttachmentobj = null;
            }

            return attachmentFileDetails;
        }
        /// <summary>
        /// Check whether the file is MS Office File or not.
        /// </summary>
        /// <param name="FilePath">File Path</param>
        /// <returns>True - If the file is MS office File else False</returns>
        private bool IsFileOfTypeMSOffice(string FilePath)
        {
            bool isOfficeFile = false;

            // Holds the same 22 extensions as the keys of the table in
            // GetMSOfficeFileVersionAndType, so a true result here always finds an entry there;
            // the two lists have to be changed together.
            string[] arrOfficeFileExt = 
            { 
                //Word
                "docx", "docm", "dotx", "dotm", 
                
                //Excel
                "xlsx", "xlsm", "xltx", "xltm", "xlsb", "xlam", "xll",
                
                //PowerPoint 
                "pptx", "pptm", "potx", "potm", "ppam", "ppsx", "ppsm", 

                //Older Version
                "doc", "xls", "csv", "ppt"
            };

            string extension = null;
            try
            {
                // A null or empty path, or one without an extension, throws into the outer catch,
                // which logs the error and leaves the result false.
                if (string.IsNullOrEmpty(FilePath))
                    throw new Exception("File Path is null.");

                extension = Path.GetExtension(FilePath);

                if (string.IsNullOrEmpty(extension))
                    throw new Exception("Invalid File. File does not have any extension");

                // Path.GetExtension keeps the dot, so "Report.DOCX" gives ".DOCX"; once the dot is
                // trimmed, both sides are lower-cased in the loop below, so "docx" matches.
                extension = extension.TrimStart(new char[] { '.' });

                for (int count = 0; count < arrOfficeFileExt.Length; count++)
                {
                    try
                    {
                        if (arrOfficeFileExt[count] != "")
                        {
                            if (arrOfficeFileExt[count].ToLower() == extension.ToLower())
                            {
                                isOfficeFile = true;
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
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex);
            }

            return isOfficeFile;
        }

        /// <summary>
        /// Gets the Office installed path for the component mentioned
        /// </summary>
        /// <param name="p_officeComponent">Office Component</param>
        /// <returns>The Office Component Version</returns>
        private OfficeComponent GetOfficeComponentPath(OfficeComponent p_officeComponent)
        {
            string installedPath = string.Empty;
            string registryAppName = string.Empty;
            RegistryKey key;
            try
            {
                // Only the three 2003ORBELOW values select an executable name. Any other value
                // leaves registryAppName empty, so the lookup opens the App Paths key itself, and
                // the final switch has no case for it, which gives NONE.
                switch (p_officeComponent)
                {
                    case OfficeComponent.WORD2003ORBELOW:
                        registryAppName = "winword.exe";
                        break;
                    case OfficeComponent.EXCEL2003ORBELOW:
                        registryAppName = "excel.exe";
                        break;
                    case OfficeComponent.PPT2003ORBELOW:
                        registryAppName = "powerpnt.exe";
                        break;
                }

                // The per-user App Paths entry is tried first; the machine-wide entry is read only
                // when the per-user one gave no path.
                key = Registry.CurrentUser;
                try
                {
                    key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\" + registryAppName);
                    if (key != null)
                    {
                        // A key without a Path value makes GetValue return null and ToString
                        // throw; that error is logged here and the lookup moves on to the other
                        // hive.
                        installedPath = key.GetValue("Path").ToString();
                    }
                }
                catch (Exception ex)
                {
                    MainUserControl.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                }

                if (key != null) key.Close();
                key = Registry.LocalMachine;
                if (string.IsNullOrEmpty(installedPath))
                {
                    try
                    {

                        key = key.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\" + registryAppName);
                        if (key != null)
                        {
                            installedPath = key.GetValue("Path").ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                    }
                }

                if (key != null) key.Close();
            }
            catch (Exception ex)
            {
                // Only errors outside the two inner try blocks land here, and they give NONE
                // without being logged.
                return OfficeComponent.NONE;
            }

            // An empty path falls through to NONE, as does a path with no backslash.
            if (!string.IsNullOrEmpty(installedPath))
            {
                string strOfficeVersion = string.Empty;
                int OfficeVersion = 0;

                // The version comes from the last folder of the Path value. Example: "C:\Program
                // Files\Microsoft Office\Office14\" loses its trailing backslash, its last segment
                // "Office14" is cut to "14", and 14 >= 12 gives the 2007ORABOVE value.
                installedPath = installedPath.TrimEnd(new char[] { '\\' });
                if (installedPath.LastIndexOf('\\') != -1)
                {
                    strOfficeVersion = installedPath.Substring(installedPath.LastIndexOf('\\'));
                    strOfficeVersion = strOfficeVersion.Trim(new char[] { '\\' });

                    // A last folder named just OFFICE, in any letter case, is read as version 11,
                    // which falls in the 2003ORBELOW range.
                    if (strOfficeVersion.ToUpper() == "OFFICE")
                        strOfficeVersion = "11";
                    try
                    {
                        // Only the last two characters are parsed. If they are not digits, Convert
                        // throws, the error is logged and OfficeVersion stays 0, which gives the
                        // 2003ORBELOW value; a one-character folder name also leaves 0.
                        if (strOfficeVersion.Length >= 2)
                        {
                            strOfficeVersion = strOfficeVersion.Substring(strOfficeVersion.Length - 2);
                            OfficeVersion = Convert.ToInt32(strOfficeVersion);
                        }
                    }
                    catch (Exception ex)
                    {
                        MainUserControl.LogError(CLASS_NAME, "GetOfficeComponentPath", ex);
                    }

                    // Versions 12 and above map to 2007ORABOVE; anything lower returns the
                    // requested 2003ORBELOW value unchanged.
                    switch (p_officeComponent)
                    {
                        case OfficeComponent.WORD2003ORBELOW:
                            return ((OfficeVersion >= 12) ? OfficeComponent.WORD2007ORABOVE : OfficeComponent.WORD2003ORBELOW);
                        case OfficeComponent.EXCEL2003ORBELOW:
                            return ((OfficeVersion >= 12) ? OfficeComponent.EXCEL2007ORABOVE : OfficeComponent.EXCEL2003ORBELOW);
                        case OfficeComponent.PPT2003ORBELOW:
                            return ((OfficeVersion >= 12) ? OfficeComponent.PPT2007ORABOVE : OfficeComponent.PPT2003ORBELOW);
                    }
                }
            }

            return OfficeComponent.NONE;
        }

        /// <summary>
        /// gets the MS Office File Version and Type
        /// </summary>
        /// <param name="FilePath">File Path</param>
        /// <returns>Returns the MS Office File Version and FileType</returns>
        public MSOfficeFileDetails GetMSOfficeFileVersionAndType(string FilePath)
        {
            OfficeComponent OfficeVersionByExtention = OfficeComponent.NONE;

            // The table is rebuilt on every call. Keys are lower-case with no dot, and Add throws
            // on a duplicate key, which would be logged and leave the table only partly filled.
            Dictionary<string, MSOfficeFileDetails> dictFileVersionAndType = new Dictionary<string, MSOfficeFileDetails>();
            MSOfficeFileDetails objDetails = null;
            try
            {
                //1.  Word Version 2007 and above
                dictFileVersionAndType.Add("docx", new MSOfficeFileDetails("docx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                dictFileVersionAndType.Add("docm", new MSOfficeFileDetails("docm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                dictFileVersionAndType.Add("dotx", new MSOfficeFileDetails("dotx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                dictFileVersionAndType.Add("dotm", new MSOfficeFileDetails("dotm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));

                //2. excel Version 2007 and Above Version
                dictFileVersionAndType.Add("xlsx", new MSOfficeFileDetails("xlsx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                dictFileVersionAndType.Add("xlsm", new MSOfficeFileDetails("xlsm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                dictFileVersionAndType.Add("xltx", new MSOfficeFileDetails("xltx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                dictFileVersionAndType.Add("xltm", new MSOfficeFileDetails("xltm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                dictFileVersionAndType.Add("xlsb", new MSOfficeFileDetails("xlsb", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                dictFileVersionAndType.Add("xlam", new MSOfficeFileDetails("xlam", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                dictFileVersionAndType.Add("xll", new MSOfficeFileDetails("xll", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));

                //3. Powepoint Version 2007 and Above Version
                dictFileVersionAndType.Add("pptx", new MSOfficeFileDetails("pptx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                dictFileVersionAndType.Add("pptm", new MSOfficeFileDetails("pptm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                dictFileVersionAndType.Add("potx", new MSOfficeFileDetails("potx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                dictFileVersionAndType.Add("potm", new MSOfficeFileDetails("potm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                dictFileVersionAndType.Add("ppam", new MSOfficeFileDetails("ppam", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                dictFileVersionAndType.Add("ppsx", new MSOfficeFileDetails("ppsx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                dictFileVersionAndType.Add("ppsm", new MSOfficeFileDetails("ppsm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));

                //4. Word version 2003 and below
                dictFileVersionAndType.Add("doc", new MSOfficeFileDetails("doc", MSOfficeFileType.Word, OfficeComponent.WORD2003ORBELOW));

                //5. Powepoint Version 2003 and below
                dictFileVersionAndType.Add("ppt", new MSOfficeFileDetails("ppt", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2003ORBELOW));

                //6. excel Version 2003 and below
                dictFileVersionAndType.Add("csv", new MSOfficeFileDetails("csv", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
                dictFileVersionAndType.Add("xls", new MSOfficeFileDetails("xls", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }

            string extension = null;
            try
            {
                // A missing path or extension throws into the catch below, which logs the error
                // and returns null; an extension outside the table also gives null.
                if (string.IsNullOrEmpty(FilePath))
                    throw new Exception("File Path is null.");
                extension = Path.GetExtension(FilePath);

                if (string.IsNullOrEmpty(extension))
                    throw new Exception("Invalid File. File does not have any extension");

                extension = extension.TrimStart(new char[] { '.' });
                // Example: "Budget.XLSM" gives "xlsm", and the Excel entry tagged EXCEL2007ORABOVE
                // is returned.
                if (dictFileVersionAndType.ContainsKey(extension.ToLower()))
                {
                    objDetails = dictFileVersionAndType[extension.ToLower()];
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }

            return objDetails;
        }

        /// <summary>
        /// Decides whether a file can be opened with the installed Office. Non-Office extensions,
        /// lookup failures and an application with no usable registry entry give false. A
        /// 2007-or-later format needs a 2007ORABOVE install, while a 2003-or-earlier format is
        /// accepted with either generation. Example: a .docx with Word found under Office11 gives
        /// false, and a .doc with the same install gives true.
        /// </summary>
        internal bool CheckIsOfficeFile(string p_filePath)
        {
            try
            {
                bool isOfficeFile = IsFileOfTypeMSOffice(p_filePath);
                if (isOfficeFile)
                {
                    bool isWordOfficeAvailable = false;
                    bool isExcelOfficeAvailable = false;
                    bool isPowerPointOfficeAvailable = false;

                    // The registry is read again for all three applications on each Office file,
                    // even though only one result is used, and the static field is replaced each
                    // time.
                    OFFICEINSTALLED = new OfficeComponentVersion(GetOfficeComponentPath(OfficeComponent.WORD2003ORBELOW),
                                                                 GetOfficeComponentPath(OfficeComponent.EXCEL2003ORBELOW),
                                                                 GetOfficeComponentPath(OfficeComponent.PPT2003ORBELOW));

                    MSOfficeFileDetails FileDetails = GetMSOfficeFileVersionAndType(p_filePath);
                    if (FileDetails != null)
                    {
                        switch (FileDetails.FileType)
                        {
                            case MSOfficeFileType.Word:
                                // With no usable Word entry, every Word file is rejected, old or
                                // new.
                                if (OFFICEINSTALLED.word != OfficeComponent.NONE)
                                {
                                    switch (OFFICEINSTALLED.word)
                                    {
                                        case OfficeComponent.WORD2003ORBELOW:
                                            break;
                                        case OfficeComponent.WORD2007ORABOVE:
                                            isWordOfficeAvailable = true;
                                            break;
                                    }

                                    switch (FileDetails.OfficeVersion)
                                    {
                                        case OfficeComponent.WORD2007ORABOVE:
                                            if (isWordOfficeAvailable)
                                                return true;
                                            else
                                                return false;
                                        // Both remaining branches return true, so for an
                                        // older-format file the outcome depends only on Word being
                                        // found at all.
                                        case OfficeComponent.WORD2003ORBELOW:
                                            if (isWordOfficeAvailable)
                                                return true;
                                            else if (!isWordOfficeAvailable)
                                                return true;
                                            else
                                                return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                                break;
                            case MSOfficeFileType.Excel:
                                if (OFFICEINSTALLED.excel != OfficeComponent.NONE)
                                {
                                    switch (OFFICEINSTALLED.excel)
                                    {
                                        case OfficeComponent.EXCEL2003ORBELOW:
                                            break;
                                        case OfficeComponent.EXCEL2007ORABOVE:
                                            isExcelOfficeAvailable = true;
                                            break;
                                    }

                                    switch (FileDetails.OfficeVersion)
                                    {
                                        case OfficeComponent.EXCEL2007ORABOVE:
                                            if (isExcelOfficeAvailable)
                                                return true;
                                            else
                                                return false;
                                        case OfficeComponent.EXCEL2003ORBELOW:
                                            if (isExcelOfficeAvailable)
                                                return true;
                                            else if (!isExcelOfficeAvailable)
                                                return true;
                                            else
                                                return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                                return false;
                            case MSOfficeFileType.Powerpoint:
                                if (OFFICEINSTALLED.ppt != OfficeComponent.NONE)
                                {
                                    switch (OFFICEINSTALLED.ppt)
                                    {
                                        case OfficeComponent.PPT2003ORBELOW:
                                            break;
                                        case OfficeComponent.PPT2007ORABOVE:
                                            isPowerPointOfficeAvailable = true;
                                            break;
                                    }

                                    switch (FileDetails.OfficeVersion)
                                    {
                                        case OfficeComponent.PPT2007ORABOVE:
                                            if (isPowerPointOfficeAvailable)
                                                return true;
                                            else
                                                return false;
                                        case OfficeComponent.PPT2003ORBELOW:
                                            if (isPowerPointOfficeAvailable)
                                                return true;
                                            else if (!isPowerPointOfficeAvailable)
                                                return true;
                                            else
                                                return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                                break;
                            default:
                                return false;
                        }
                    }
                    else
                    {   //Attachment File Type is not Determined
                        return false;
                    }
                }
                else
                {   //Attachment is not an Office File
                    return false;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "IsOfficeFile", ex);
            }
            finally
            {

            }

            // Every branch above returns for the table's entries, so this line is reached after a
            // logged exception, and the file is then reported as an Office file.
            return true;
        }
        /// <summary>
        /// method to write the Attachmentin the provided path
        /// </summary>
        /// <param name="p_objAttachmentobj">contains the byte array for the attachment</param>
        /// <param name="p_attachmnetDetails">details of the written attachment</param>
        /// <returns>success/failure</returns>
        public bool WriteAttachmentArrayInFile(Attachment p_objAttachmentobj, out PreviewAttachmentsDetails p_attachmnetDetails)
        {
            string strFileName = String.Empty;
            string strFileExtention = String.Empty;
            string filepath = string.Empty;
            bool isEmbededFile = false;
            p_attachmnetDetails = null;

            // Every file directly in the preview folder is deleted before anything else, so
            // earlier previews are gone even when this call later returns false.
            try
            {
                //Delete Previous Previewed Files if any
                DeletePreviewFiles();

                if (p_objAttachmentobj != null)
                {
                    // The details object exists from here on, so a later return of false still
                    // leaves the caller a non-null, partly filled object.
                    p_attachmnetDetails = new PreviewAttachmentsDetails();

                    strFileExtention = p_objAttachmentobj.Extension;
                    // Without a file name or extension, the extension is taken from
                    // Attachment_Path, and Path.GetExtension returns it with its dot, such as
                    // ".pdf". With no bytes or no path, the attachment is rejected.
                    if ((string.IsNullOrEmpty(p_objAttachmentobj.FileName) || string.IsNullOrEmpty(p_objAttachmentobj.Extension)))
                    {
                        if (p_objAttachmentobj.AsArray != null && !(string.IsNullOrEmpty(p_objAttachmentobj.Attachment_Path)))
                        {
                            strFileExtention = Path.GetExtension(p_objAttachmentobj.Attachment_Path);
                        }
                        else
                        {
                            return false;
                        }
                        if (string.IsNullOrEmpty(strFileExtention))
                            return false;
                    }

                    //check the supported file extention for preview...
                    if (MessageClass.m_objSupportedPrevieFileExtention == null)
                    {
                        // Fills the supported list on first use.
                        MessageClass.AddSupportedExtension();
                    }
                    // The extension is only upper-cased for this lookup, so ".pdf" is searched for
                    // as ".PDF" with its dot.
                    if (!MessageClass.m_objSupportedPrevieFileExtention.Contains(strFileExtention.ToUpper()))
                    {
                        return false;
                    }

                    isEmbededFile = p_objAttachmentobj.IsEmbeded;
                    // The base name is always Attachment plus the extension, such as
                    // "Attachment.docx"; the attachment's own name is used only for a new EML file
                    // below.
                    strFileName = "Attachment" + strFileExtention;

                    // Embedded attachments pass this test but are rejected below. When there are
                    // no bytes, the extension is not EML and the attachment is not embedded, the
                    // block is skipped and true is returned with no path set.
                    if (p_objAttachmentobj.AsArray != null || strFileExtention.ToUpper() == ".EML" || isEmbededFile)
                    {

                        string f_strNewFilePath = String.Empty;
                        try
                        {
                            if (!isEmbededFile)
                            {
                                filepath = Path.Combine(MessageClass.str_AppFilePreviewPath, strFileName);
                                // A file with this name can still exist if the earlier delete
                                // failed, so a numbered name is worked out instead.
                                if (File.Exists(filepath))
                                {
                                    try
                                    {
                                        // tempFileName becomes "Attachment" and tempFileExtention
                                        // becomes the folder with a trailing backslash, which are
                                        // the pieces CalCulateFileNameAndExtention joins back
                                        // together.
                                        string tempFileName = strFileName.Substring(0, strFileName.LastIndexOf("."));
                                        string tempFileExtention = filepath.Substring(0, filepath.LastIndexOf("\\"));
                                        tempFileExtention = tempFileExtention + "\\";

                                        // An EML attachment is written with the .mht extension,
                                        // and in this branch strFileExtention keeps .mht for the
                                        // details set later.
                                        if (strFileExtention.ToLower().Equals(".eml"))
                                        {
                                            strFileExtention = ".mht";
                                        }
                                        // If the probing throws, f_strNewFilePath stays empty, and
                                        // WriteFile then fails and logs the error.
                                        CalCulateFileNameAndExtention(ref tempFileName, ref strFileExtention,
                                            tempFileExtention, ref f_strNewFilePath);

                                        // A PDF is not written; its bytes go to the details
                                        // object, while FilePath still receives the computed path.
                                        if (strFileExtention.ToLower().Equals(".pdf"))
                                        {
                                            p_attachmnetDetails.IsPDFFile = true;
                                            p_attachmnetDetails.AttachmentFileByteArray = p_objAttachmentobj.AsArray;
                                        }
                                        else
                                        {
                                            if (!WriteFile(f_strNewFilePath, p_objAttachmentobj.AsArray))
                                                return false;
                                        }
                                        // filepath now points at the numbered name, which is what
                                        // the details and the Office check receive.
                                        filepath = f_strNewFilePath;
                                    }
                                    catch (Exception ex)
                                    {
                                        //log the file name... which is created...
                                        m_FileCreated(f_strNewFilePath);
                                        // The computed path is handed to m_FileCreated before
                                        // returning false, and this error is not logged.
                                        return false;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if (strFileExtention.ToLower().Equals(".pdf"))
                                        {
                                            p_attachmnetDetails.IsPDFFile = true;
                                            p_attachmnetDetails.AttachmentFileByteArray = p_objAttachmentobj.AsArray;
                                        }
                                        else
                                        {
                                            if (strFileExtention.ToLower().Equals(".eml"))
                                            {
                                                // For an EML file, the name comes from the
                                                // attachment's own FileName with .mht appended.
                                                strFileName = Path.GetFileNameWithoutExtension(p_objAttachmentobj.FileName);
                                                strFileName += ".mht";
                                                filepath = Path.Combine(MessageClass.str_AppFilePreviewPath, strFileName);
                                            }

                                            if (!WriteFile(filepath, p_objAttachmentobj.AsArray))
                                                return false;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                // Embedded attachments end here with false, after the details
                                // object was already created.
                                return false;
                            }

                            // Reached only after a successful write or a PDF hand-over;
                            // CheckIsOfficeFile also refreshes the static OFFICEINSTALLED when the
                            // path has an Office extension.
                            p_attachmnetDetails.FilePath = filepath;
                            p_attachmnetDetails.FileExtension = strFileExtention;
                            p_attachmnetDetails.IsOfficeFile = CheckIsOfficeFile(filepath);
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
                    // error occured while getting the attachment's byte array.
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
        /// Writes the bytes to the given path, replacing any file already there, then passes the
        /// path to m_FileCreated; any exception is logged and turned into false.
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
        /// Finds the first free path in folder f_strOldFilePath, which must end with a separator
        /// because the parts are joined by plain concatenation. It tries name plus extension, then
        /// name0, name1 and so on; with Attachment.pdf and Attachment0.pdf present, it returns the
        /// folder plus Attachment1.pdf. The ref name and extension are left unchanged, and after an
        /// exception f_newFilePath keeps the caller's value.
        /// </summary>
        private void CalCulateFilePathForPDFExtention(ref string p_strfilename, ref string p_strFileExtention, string f_strOldFilePath, ref string f_newFilePath)
        {
            int count = 0;
            try
            {
                string newFilepath = string.Empty;
                string strfilename = p_strfilename;

                newFilepath = f_strOldFilePath;
                newFilepath = newFilepath + p_strfilename + p_strFileExtention;

                while (true)
                {
                    if (File.Exists(newFilepath))
                    {
                        strfilename = p_strfilename;
                        strfilename = strfilename + count;
                        strfilename = strfilename + p_strFileExtention;

                        newFilepath = f_strOldFilePath + strfilename;
                        count++;
                    }
                    else
                        break;
                }
                f_newFilePath = newFilepath;
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Same probing as CalCulateFilePathForPDFExtention; WriteAttachmentArrayInFile passes
        /// "Attachment", the extension and the preview folder with a trailing backslash. If
        /// Attachment.docx exists but Attachment0.docx does not, the result is the folder plus
        /// Attachment0.docx.
        /// </summary>
        private void CalCulateFileNameAndExtention(ref string p_strfilename, ref string p_strFileExtention, string f_strOldFilePath, ref string f_newFilePath)
        {
            int count = 0;
            try
            {
                string newFilepath = string.Empty;
                string strfilename = p_strfilename;

                newFilepath = f_strOldFilePath;
                newFilepath = newFilepath + p_strfilename + p_strFileExtention;

                while (true)
                {
                    if (File.Exists(newFilepath))
                    {
                        // Numbering starts at 0 and is placed directly before the extension, never
                        // after it.
                        strfilename = p_strfilename;
                        strfilename = strfilename + count;
                        strfilename = strfilename + p_strFileExtention;

                        newFilepath = f_strOldFilePath + strfilename;
                        count++;
                    }
                    else
                        break;
                }
                f_newFilePath = newFilepath;
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Deletes only the files directly in the preview folder and leaves subfolders and their
        /// contents; a missing folder is skipped without error.
        /// </summary>
        internal void DeletePreviewFiles()
        {
            try
            {
                if (Directory.Exists(MessageClass.str_AppFilePreviewPath))
                {
                    string[] filePaths = Directory.GetFiles(MessageClass.str_AppFilePreviewPath, "*.*");
                    DeleteFiles(filePaths);
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "DeletePreviewFiles", ex);
            }
        }


        /// <summary>
        /// Deletes one file if it is present; failures such as a locked file are logged rather than
        /// thrown.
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
        /// Each delete has its own empty catch, so a file that cannot be removed is skipped
        /// silently and the rest are still tried; null entries are passed over.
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
                        catch { }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "DeleteFiles", ex);
            }
        }
    }
}
