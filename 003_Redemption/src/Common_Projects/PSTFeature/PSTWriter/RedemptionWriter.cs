using System;
using System.Collections;
using System.IO;
using TORTEZA.PSTWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Redemption;
using System.Collections.Generic;
using System.Linq;
using TORTEZA.Logger;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        #region Declarations
        private const string CLASS_NAME = "RedemptionWriter";
        private const string m_strTmpFldrName = "Attachments";
        private const int MAX_ITEM_SIZE = 52428800;
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("LuceneSearchEngine");
        private int m_splitPstCount;
        private long m_PSTMaxFileSize;
        public string m_pstFileName;
        public string m_originalPSTFileName;
        private RDOSession m_RDOSessionForDest;
        private RDOPstStore m_RDOPstStoreDest;
        private RDOFolder m_RDOFolderDest;
        private Guid m_guid;
        private string m_strTempFolderPath;
        private int m_fileFormat = (int)rdoStoreType.olStoreUnicode;
        #endregion Declarations

        #region Constructor
        /// <summary>
        /// Constructor: Initializes Redemption objects
        /// </summary>
        /// <param name="p_PSTFileMode">: Specifies whether to create new PST file or append files into existing PST file</param>
        /// <param name="p_filePath">: Output PST file path</param>
        /// <param name="p_PSTMaxFileSize">: Maximum size for single PST file</param>
        public RedemptionWriter(TORTEZA.Writer.SysWriterCommon.Mode p_PSTFileMode, string p_filePath, long p_PSTMaxFileSize, int p_FileFormat)
        {
            this.m_splitPstCount = 1;
            this.m_PSTMaxFileSize = CommonMessageLiterals.PSTMaxFileSizeLimit;
            this.m_pstFileName = null;
            this.m_originalPSTFileName = null;
            this.m_RDOSessionForDest = null;
            this.m_RDOPstStoreDest = null;

            CreatePST(p_filePath, p_PSTFileMode, p_FileFormat);
            if (m_pstFileName == null)
                m_pstFileName = p_filePath;
            m_originalPSTFileName = p_filePath;
            m_PSTMaxFileSize = p_PSTMaxFileSize;
            m_guid = Guid.NewGuid();
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Create a new PST file or append items into existing PST file
        /// </summary>
        /// <param name="p_fileName">PST File Name</param>
        /// <param name="p_pstFileMode">Create or Append PST file mode</param>
        private void CreatePST(string p_fileName, TORTEZA.Writer.SysWriterCommon.Mode p_pstFileMode, int p_FileFormat)
        {
            const string m_strProcessName = "createPST";
            try
            {
                /* START: To remove invalid chars for PST */
                int slashIndex = p_fileName.LastIndexOf(Path.DirectorySeparatorChar);
                string fileNamePreSlash = p_fileName.Substring(0, slashIndex);
                string fileNamePostSlash = p_fileName.Substring(slashIndex, p_fileName.Length - slashIndex);
                p_fileName = RemoveInvalidCharsForPST(fileNamePostSlash);
                p_fileName = fileNamePreSlash + Path.DirectorySeparatorChar + p_fileName;
                m_pstFileName = p_fileName;

                /* END */

                if (p_pstFileMode == TORTEZA.Writer.SysWriterCommon.Mode.APPEND)
                {
                    try
                    {
                        if (p_fileName == null)
                        {
                            throw new PSTWriterException(PSTErrorCode.PathNull);
                        }
                        m_RDOSessionForDest = new Redemption.RDOSession();

                        m_RDOPstStoreDest = m_RDOSessionForDest.LogonPstStore(p_fileName, (int)rdoStoreType.olStoreUnicode);
                        m_RDOFolderDest = m_RDOPstStoreDest.IPMRootFolder;

                        if (m_RDOSessionForDest == null)
                        {
                            throw new PSTWriterException(PSTErrorCode.SessionNull);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName + ":::" + "p_pstFileMode == Mode.APPEND ->", " Exception :" + ex);
                    }
                }
                else
                {
                    m_RDOSessionForDest = new Redemption.RDOSession();
                    int i = 1;
                    try
                    {
                        string newPath = p_fileName;
                        while (File.Exists(newPath))
                        {
                            var tempFileName = Path.GetFileNameWithoutExtension(p_fileName);
                            tempFileName = tempFileName + "(" + (i++) + ").pst";
                            newPath = Path.GetDirectoryName(p_fileName);
                            newPath = newPath + Path.DirectorySeparatorChar + tempFileName;
                        }

                        if (m_RDOSessionForDest == null)
                            return;
                        var storeName = newPath.Substring(newPath.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        if (storeName.EndsWith(".pst"))
                            storeName = storeName.Remove(storeName.IndexOf(".pst"), 4);
                        if (p_FileFormat == 0)
                            p_FileFormat = (int)rdoStoreType.olStoreUnicode;
                        m_RDOPstStoreDest = m_RDOSessionForDest.LogonPstStore(newPath, p_FileFormat, storeName);
                        m_pstFileName = newPath;
                        m_fileFormat = p_FileFormat;
                        m_RDOPstStoreDest.ValidateIPMTree();
                        m_RDOFolderDest = m_RDOPstStoreDest.IPMRootFolder;
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName + ":::" + "else ->", " Exception :" + exp);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex);
            }

        }

        /// <summary>
        /// Removes the invalid characters for PST
        /// </summary>
        /// <param name="p_strName">P_str name.</param>
        private string RemoveInvalidCharsForPST(string p_strName)
        {
            if (!string.IsNullOrEmpty(p_strName))
            {
                char[] invalidChars = Path.GetInvalidFileNameChars();
                foreach (char c in invalidChars)
                {
                    if (p_strName.Contains(c.ToString()))
                        p_strName = p_strName.Replace(c.ToString(), "");
                }
                p_strName = p_strName.Replace(":", "");
            }
            return p_strName;
        }

        /// <summary>
        /// Adds the folder.
        /// </summary>
        /// <param name="p_objFolder">P_obj folder.</param>
        /// <returns></returns>
        public override bool AddFolder(Folder p_objFolder)
        {
            const string m_strProcessName = "AddFolder";
            bool itemCreated = false;
            RDOFolder rdoDest = null;

            try
            {
                if (p_objFolder == null)
                {
                    throw new PSTWriterException(PSTErrorCode.ObjectNull);
                }
                try
                {
                    rdoDest = CreateRDOFolder(p_objFolder);

                    if (rdoDest != null)
                    {
                        itemCreated = true;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
            finally
            {
                if (null != rdoDest)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoDest);
                rdoDest = null;
                p_objFolder = null;
            }

            return itemCreated;
        }

        /// <summary>
        /// Split PST if Max size exceeded
        /// </summary>
        /// <param name="f_messageItem": Reference to Generic Message Item</param>
        /// <param name="p_Size">:Returns the Message item Size</param>
        private void SplitPSTIfMaxSizeExceeded(GenericMessageItem f_messageItem, out long p_Size)
        {
            long gmItemSize = 0;
            p_Size = gmItemSize;
            FileInfo ff = null;
            try
            {
                switch (f_messageItem.m_objIPMClassType)
                {
                    case IPMClassType.Mail:
                        Mail mailItem = (Mail)f_messageItem;
                        gmItemSize = mailItem.Size;

                        break;
                    case IPMClassType.Contact:
                        ContactItem contactItem = (ContactItem)f_messageItem;
                        gmItemSize = contactItem.Size;
                        break;
                    case IPMClassType.DistributionList:
                        DistListItem distListItem = (DistListItem)f_messageItem;
                        gmItemSize = distListItem.Size;
                        break;
                    case IPMClassType.Appointment:
                        AppointmentItem appointmentItem = (AppointmentItem)f_messageItem;
                        gmItemSize = appointmentItem.Size;
                        break;
                    case IPMClassType.Task:
                        TaskItem taskItem = (TaskItem)f_messageItem;
                        gmItemSize = taskItem.Size;
                        break;
                    case IPMClassType.StickyNote:
                        NoteItem noteItem = (NoteItem)f_messageItem;
                        gmItemSize = noteItem.Size;
                        break;
                    case IPMClassType.Journal:
                        JournalItem journalItem = (JournalItem)f_messageItem;
                        gmItemSize = journalItem.Size;
                        break;
                }
                p_Size = gmItemSize;
                try
                {
                    if (!string.IsNullOrEmpty(m_pstFileName) && File.Exists(m_pstFileName))
                    {
                        ff = new FileInfo(m_pstFileName);
                        ff.Refresh();
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "SplitPSTIfMaxSizeExceeded", " Exception At Split:" + ex);
                }
                if (ff != null && ff.Length + gmItemSize >= m_PSTMaxFileSize)
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(
                                   m_originalPSTFileName);
                        DirectoryInfo dir = fileInfo.Directory;
                        string destPath = dir.FullName;
                        string pstfileName = Path.GetFileNameWithoutExtension(m_originalPSTFileName);
                        while (File.Exists(System.IO.Path.Combine(destPath, pstfileName + " (" + m_splitPstCount + ").pst")))
                        {
                            m_splitPstCount = m_splitPstCount + 1;
                        }
                        m_pstFileName = Path.Combine(destPath, pstfileName + " (" + m_splitPstCount + ").pst");
                        m_splitPstCount = m_splitPstCount + 1;
                        splitNewPST(m_pstFileName);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "SplitPSTIfMaxSizeExceeded::: Else Splitting pst ->", " Exception :" + ex);
                    }
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, "SplitPSTIfMaxSizeExceeded", " Exception :" + exc);
            }
            finally
            {
                ff = null;
            }
        }

        /// <summary>
        /// Add Multiple items to folder
        /// </summary>
        /// <param name="p_objFolder">: Folder for Generic Message item</param>
        /// <param name="p_objItems">: Reference to Item collections</param>
        /// <returns>True on Successful Message item creation else false</returns>
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            const string m_strProcessName = "AddFolderItems";
            bool itemCreated = false;
            string m_strCurrentFolder = "";
            string m_readrName = "";
            try
            {
                m_strCurrentFolder = p_objFolder.m_folderPath.ToString();
                foreach (GenericMessageItem gmItem in p_objItems)
                {
                    ItemInfo m_ObjInfoItem = new ItemInfo();
                    itemCreated = false;
                    m_readrName = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                    m_ObjInfoItem.FolderPath = m_strCurrentFolder;
                    m_ObjInfoItem.ReaderID = m_readrName;
                    try
                    {
                        if (gmItem != null)
                        {
                            Add(ref itemCreated, ref m_strCurrentFolder, gmItem, ref m_ObjInfoItem);
                        }
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName + " Outer", " Exception :" + Ex);
                    }
                    finally
                    {
                        if (itemCreated)
                        {
                            RaiseOnExportSuccess(m_ObjInfoItem);
                        }
                        else
                        {
                            m_ObjInfoItem.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(m_ObjInfoItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName + " Inner", " Exception :" + ex);
            }
            finally
            {
                p_objFolder = null;
            }
            return itemCreated;
        }

        /// <summary>
        /// Add Multiple items to folder
        /// </summary>
        /// <param name="p_objFolder">: Folder for Generic Message item</param>
        /// <param name="p_objItems">: Reference to Item collections</param>
        /// <returns>True on Successful Message item creation else false</returns>
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            const string m_strProcessName = "AddFolderItems";
            bool bMainResult = false;
            bool itemCreated = false;
            string m_strCurrentFolder = "";
            string m_readrName = "";
            bMainResult = true;
            try
            {
                m_strCurrentFolder = p_objFolder.m_folderPath.ToString();
                if (p_objParams != null && p_objParams.Length > 0)
                {
                    for (int i = 0; i < p_objParams.Length; i++)
                    {
                        ItemInfo m_ObjInfoItem = new ItemInfo();
                        itemCreated = false;
                        m_readrName = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        m_ObjInfoItem.FolderPath = m_strCurrentFolder;
                        m_ObjInfoItem.ReaderID = m_readrName;
                        try
                        {
                            if (p_objParams[i].objGenericMsgItem != null)
                            {
                                Add(ref itemCreated, ref m_strCurrentFolder, p_objParams[i].objGenericMsgItem, ref m_ObjInfoItem);
                            }
                        }
                        catch (Exception Ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName + " Outer", " Exception :" + Ex);
                        }
                        finally
                        {
                            if (itemCreated)
                            {
                                RaiseOnExportSuccess(m_ObjInfoItem);
                            }
                            else
                            {
                                bMainResult = false;
                                m_ObjInfoItem.ErrorMsg = "Fail To Export";
                                RaiseOnExportFailure(m_ObjInfoItem);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName + " Inner", " Exception :" + ex);
            }
            finally
            {
                p_objFolder = null;
            }
            return bMainResult;
        }

        /// <summary>
        /// Split PST if Max size exceeded
        /// </summary>
        /// <param name="f_messageItem": Reference to Generic Message Item</param>
        private void SplitPSTIfMaxSizeExceeded(GenericMessageItem f_messageItem)
        {
            long gmItemSize = 0;
            Mail mailItem;
            ContactItem contactItem;
            DistListItem distListItem;
            AppointmentItem appointmentItem;
            TaskItem taskItem;
            NoteItem noteItem;
            JournalItem journalItem;
            try
            {
                switch (f_messageItem.m_objIPMClassType)
                {
                    case IPMClassType.Mail:
                        mailItem = (Mail)f_messageItem;
                        gmItemSize = mailItem.Size;

                        break;
                    case IPMClassType.Contact:
                        contactItem = (ContactItem)f_messageItem;
                        gmItemSize = contactItem.Size;
                        break;
                    case IPMClassType.DistributionList:
                        distListItem = (DistListItem)f_messageItem;
                        gmItemSize = distListItem.Size;
                        break;
                    case IPMClassType.Appointment:
                        appointmentItem = (AppointmentItem)f_messageItem;
                        gmItemSize = appointmentItem.Size;
                        break;
                    case IPMClassType.Task:
                        taskItem = (TaskItem)f_messageItem;
                        gmItemSize = taskItem.Size;
                        break;
                    case IPMClassType.StickyNote:
                        noteItem = (NoteItem)f_messageItem;
                        gmItemSize = noteItem.Size;
                        break;
                    case IPMClassType.Journal:
                        journalItem = (JournalItem)f_messageItem;
                        gmItemSize = journalItem.Size;
                        break;
                }

                FileInfo ff = new FileInfo(m_pstFileName);
                ff.Refresh();
                long extraSize = 104857600;
                long calMaxSize = (m_PSTMaxFileSize * 1024 * 1024 * 1024) - extraSize;
                if (ff.Length + gmItemSize >= calMaxSize)
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(
                                   m_originalPSTFileName);
                        DirectoryInfo dir = fileInfo.Directory;
                        string destPath = dir.FullName;

                        string pstfileName = Path.GetFileNameWithoutExtension(m_originalPSTFileName);
                        while (File.Exists(System.IO.Path.Combine(destPath, pstfileName + " (" + m_splitPstCount + ").pst")))
                        {
                            m_splitPstCount = m_splitPstCount + 1;
                        }
                        m_pstFileName = Path.Combine(destPath, pstfileName + " (" + m_splitPstCount + ").pst");
                        m_splitPstCount = m_splitPstCount + 1;
                        splitNewPST(m_pstFileName);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "SplitPSTIfMaxSizeExceeded::: Else Splitting pst ->", " Exception :" + ex);
                    }
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, "SplitPSTIfMaxSizeExceeded", " Exception :" + exc);
            }
        }
        #endregion Public Methods
        #region "Private Methods"

        /// <summary>
        /// Add Items to the Folder
        /// </summary>
        /// <param name="p_objFolder">: Folder for Generic Message item</param>
        /// <param name="p_objParams">: Reference of CreateParams structure</param>
        /// <returns>True on Successful Message item creation else false</returns>
        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            bool itemCreated = false;
            string m_strFolderPath = string.Empty;
            string m_readrName = string.Empty;
            ItemInfo m_ObjInfoItem = new ItemInfo();
            try
            {
                if (null == p_objFolder)
                    return false;
                if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                    m_strFolderPath = p_objFolder.m_folderPath;

                /* START: Code for solving file locking issue */
                if (!string.IsNullOrEmpty(p_objParams.TempStorageFolderPath))
                    m_strTempFolderPath = p_objParams.TempStorageFolderPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + m_strTmpFldrName;
                else
                {
                    m_strTempFolderPath = m_strTmpFldrName;
                }
                if (!Directory.Exists(m_strTempFolderPath))
                    Directory.CreateDirectory(m_strTempFolderPath);
                /* END: Code for solving file locking issue */
                try
                {
                    m_readrName = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                    m_ObjInfoItem.FolderPath = m_strFolderPath;
                    m_ObjInfoItem.ReaderID = m_readrName;
                }
                catch { }
                if (null != p_objParams)
                {
                    if (null != p_objParams.objGenericMsgItem)
                    {
                        Add(ref itemCreated, ref m_strFolderPath, p_objParams.objGenericMsgItem, ref m_ObjInfoItem);
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddItem", Ex);
            }
            finally
            {
                if (itemCreated)
                {
                    RaiseOnExportSuccess(m_ObjInfoItem);
                }
                else
                {
                    m_ObjInfoItem.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(m_ObjInfoItem);
                }
            }
            return itemCreated;
        }

        /// <summary>
        /// Adds the specified item.
        /// </summary>
        /// <param name="f_itemCreated">F_item created.</param>
        /// <param name="FolderPath">The folder path.</param>
        /// <param name="f_messageItem">F_message item.</param>
        /// <param name="f_InfoObj">The F_info obj.</param>
        private void Add(ref bool f_itemCreated, ref string FolderPath, GenericMessageItem f_messageItem, ref ItemInfo f_InfoObj)
        {
            Mail mailMessage = null;

            long gmItemSize = 0;
            SplitPSTIfMaxSizeExceeded(f_messageItem, out gmItemSize);

            DiskFullContinue = true;
            switch (f_messageItem.m_objIPMClassType)
            {
                case IPMClassType.Mail:
                    mailMessage = (Mail)f_messageItem;
                    string msgPath = mailMessage.m_strEMLFilePath;
                    string nmsgPath = null;
                    if (!string.IsNullOrEmpty(FolderPath))
                    {
                        if (FolderPath.Contains("($Inbox)"))
                            FolderPath = FolderPath.Replace("($Inbox)", "Inbox");
                        if (FolderPath.Contains("($Sent)"))
                            FolderPath = FolderPath.Replace("($Sent)", "Sent Items");
                        if (FolderPath.Contains("($Drafts)"))
                            FolderPath = FolderPath.Replace("($Drafts)", "Drafts");
                    }

                    f_itemCreated = saveSysEmailToPST(mailMessage, msgPath, FolderPath, m_pstFileName, out nmsgPath, false);
                    f_InfoObj.Subject = mailMessage.Subject;
                    f_InfoObj.Type = ItemType.Mail;
                    f_InfoObj.EmlPath = mailMessage.m_strEMLFilePath;
                    break;

                case IPMClassType.Contact:
                    f_itemCreated = SaveContactToPST(f_messageItem, FolderPath);
                    f_InfoObj.Type = ItemType.Contact;
                    break;

                case IPMClassType.DistributionList:
                    f_itemCreated = SaveDistListToPST(f_messageItem, FolderPath);
                    f_InfoObj.Type = ItemType.DistributionList;
                    break;

                case IPMClassType.Appointment:
                    f_itemCreated = SaveAppointmentToPST(f_messageItem, FolderPath);
                    f_InfoObj.Type = ItemType.Appointment;
                    f_InfoObj.EmlPath = ((AppointmentItem)f_messageItem).ICSPath;
                    break;

                case IPMClassType.Task:
                    f_itemCreated = SaveTaskItemToPST(f_messageItem, FolderPath);
                    f_InfoObj.Type = ItemType.Task;
                    break;

                case IPMClassType.StickyNote:
                    f_itemCreated = SaveNoteItemToPST(f_messageItem, FolderPath);
                    f_InfoObj.Type = ItemType.StickyNote;
                    break;

                case IPMClassType.Journal:
                    f_itemCreated = SaveJournalItemToPST(f_messageItem, FolderPath);
                    f_InfoObj.Type = ItemType.Journal;
                    break;
            }
            f_messageItem = null;
        }

        /// <summary>
        /// Checks for drive full.
        /// </summary>
        /// <param name="p_ItemSize">Size of the item.</param>
        private bool checkForDriveFull(long p_ItemSize)
        {
            bool IsExceedMaxLimit = false;
            try
            {
                string driveTobeChecked = m_pstFileName;
                /* START: Getting Drive Name */
                driveTobeChecked = driveTobeChecked.Substring(0, 3);
                DriveInfo driveInfo = new DriveInfo(driveTobeChecked);
                if (driveInfo.TotalFreeSpace < p_ItemSize)
                {
                    RaiseOnExportDriveFull();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "checkForDriveFull", " Exception :" + ex);
            }
            return IsExceedMaxLimit;
        }

        /// <summary>
        /// Closes the existing session.
        /// </summary>
        private void CloseExistingSession()
        {

            if (m_RDOSessionForDest != null && m_RDOSessionForDest.LoggedOn)
            {
                m_RDOSessionForDest.Logoff();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RDOSessionForDest);
                m_RDOSessionForDest = null;
            }

            if (null != m_RDOPstStoreDest)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RDOPstStoreDest);
                m_RDOPstStoreDest = null;

            }
            if (null != m_RDOFolderDest)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RDOFolderDest);
                m_RDOFolderDest = null;
            }
        }

        /// <summary>
        /// Saves the appointment to PST.
        /// </summary>
        /// <param name="p_messageItem">The p_message item.</param>
        /// <param name="FolderPath">The folder path.</param>
        /// <returns></returns>
        private bool SaveAppointmentToPST(GenericMessageItem p_messageItem, string FolderPath)
        {
            const string m_strProcessName = "SaveAppointmentToPST";
            RDOFolder folder = null;
            RDOAppointmentItem rdoAppointmentItem = null;
            RDOItems rdoItems = null;
            AppointmentItem appointmentItem = null;
            string strApptICSPath = null;
            bool isItemCreated = false;

            try
            {
                folder = CreateFolderIfNotPresent(FolderPath);
                appointmentItem = (AppointmentItem)p_messageItem;
                if (null != appointmentItem)
                {
                    strApptICSPath = appointmentItem.ICSPath;
                    if (!String.IsNullOrEmpty(strApptICSPath) && appointmentItem.Size < MAX_ITEM_SIZE)
                    {
                        //For Limit the size of appointment item to 50MB
                        rdoItems = folder.Items;
                        rdoAppointmentItem = (RDOAppointmentItem)rdoItems.Add(rdoItemType.olAppointmentItem);
                        try
                        {
                            rdoAppointmentItem.Import(strApptICSPath, (int)rdoSaveAsType.olICal);
                            while (DiskFullContinue)
                            {
                                try
                                {
                                    rdoAppointmentItem.Save();
                                    isItemCreated = true;
                                    break;
                                }
                                catch (Exception Ex)
                                {
                                    if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                    {
                                        RaiseOnExportDriveFull();
                                    }
                                    else
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                                        isItemCreated = false;
                                        break;
                                    }
                                    isItemCreated = false;
                                }
                            }
                        }
                        catch
                        {
                            if (setProperties(appointmentItem, folder))
                                isItemCreated = true;
                        }
                    }
                    else
                    {
                        if (setProperties(appointmentItem, folder))
                            isItemCreated = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                {
                    RaiseOnExportDriveFull();
                }
                isItemCreated = false;
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + Ex);
                isItemCreated = false;
            }
            finally
            {
                if (null != folder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }
                if (null != rdoAppointmentItem)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoAppointmentItem);
                    rdoAppointmentItem = null;
                }
                if (null != rdoItems)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoItems);
                    rdoItems = null;
                }

                appointmentItem = null;
                strApptICSPath = null;
            }

            return isItemCreated;
        }

        /// <summary>
        /// Constructs the weekdaysstring.
        /// </summary>
        private void constructweekdaysstring()
        {


        }

        /// <summary>
        /// Saves the contact to PST.
        /// </summary>
        /// <param name="p_messageItem">The p_message item.</param>
        /// <param name="FolderPath">The folder path.</param>
        /// <returns></returns>
        private bool SaveContactToPST(GenericMessageItem p_messageItem, string FolderPath)
        {
            const string m_strProcessName = "SaveContactToPST";
            RDOFolder folder = null;
            ContactItem contactItem = null;
            RDOContactItem rdoContact = null;
            bool isItemCreated = false;
            try
            {
                folder = CreateFolderIfNotPresent(FolderPath);
                contactItem = (ContactItem)p_messageItem;
                rdoContact = (RDOContactItem)folder.Items.Add(rdoItemType.olContactItem);
                try
                {
                    if (!string.IsNullOrEmpty(contactItem.VCardPath) && contactItem.Size < MAX_ITEM_SIZE)
                    {
                        //For Limit the size of contact item to 50MB
                        rdoContact.Import(contactItem.VCardPath, (int)rdoSaveAsType.olVCard);
                        while (DiskFullContinue)
                        {
                            try
                            {
                                rdoContact.Save();
                                isItemCreated = true;
                                break;
                            }
                            catch (Exception Ex)
                            {
                                if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                {
                                    RaiseOnExportDriveFull();
                                }
                                else
                                {
                                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                                    isItemCreated = false;
                                    break;
                                }
                                isItemCreated = false;
                            }
                        }
                    }
                    else
                        SetContactProperties(contactItem, ref rdoContact);
                }
                catch (Exception Ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + Ex);
                }
                while (DiskFullContinue)
                {
                    try
                    {
                        rdoContact.Save();
                        isItemCreated = true;
                        break;
                    }
                    catch (Exception Ex)
                    {
                        if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                            isItemCreated = false;
                            break;
                        }
                        isItemCreated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                {

                    RaiseOnExportDriveFull();
                }
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex);
                isItemCreated = false;
            }
            finally
            {
                if (null != folder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }
                if (null != rdoContact)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoContact);
                    rdoContact = null;
                }

                contactItem = null;
                p_messageItem = null;
            }
            return isItemCreated;
        }

        /// <summary>
        /// Sets the contact properties.
        /// </summary>
        /// <param name="f_contactItem">The f_contact item.</param>
        /// <param name="f_objRDOContact">The f_obj RDO contact.</param>
        private void SetContactProperties(ContactItem f_contactItem, ref RDOContactItem f_objRDOContact)
        {
            Exception ex;
            try
            {
                if (!string.IsNullOrEmpty(f_contactItem.Body))
                    f_objRDOContact.Body = f_contactItem.Body;
                if (!string.IsNullOrEmpty(f_contactItem.HTMLBody))
                    f_objRDOContact.HTMLBody = f_contactItem.HTMLBody;
                if (!string.IsNullOrEmpty(f_contactItem.RTFBody) && f_contactItem.Body == null)
                    f_objRDOContact.RTFBody = f_contactItem.RTFBody;
                f_objRDOContact.AlternateRecipientAllowed = f_contactItem.AlternateRecipientAllowed;
                if (f_contactItem.Anniversary != DateTime.MinValue && f_contactItem.Anniversary != DateTime.MaxValue)
                    f_objRDOContact.Anniversary = f_contactItem.Anniversary;
                f_objRDOContact.AssistantName = f_contactItem.AssistantName;
                f_objRDOContact.AssistantTelephoneNumber = f_contactItem.AssistantTelephoneNumber;
                f_objRDOContact.AutoForwarded = f_contactItem.AutoForwarded;
                f_objRDOContact.BCC = f_contactItem.BCC;
                f_objRDOContact.BillingInformation = f_contactItem.BillingInformation;
                if (f_contactItem.Birthday != DateTime.MinValue && f_contactItem.Birthday != DateTime.MaxValue)
                    f_objRDOContact.Birthday = f_contactItem.Birthday;
                f_objRDOContact.Business2TelephoneNumber = f_contactItem.Business2TelephoneNumber;
                f_objRDOContact.BusinessAddress = f_contactItem.BusinessAddress;
                f_objRDOContact.BusinessAddressCity = f_contactItem.BusinessAddressCity;
                f_objRDOContact.BusinessAddressCountry = f_contactItem.BusinessAddressCountry;
                f_objRDOContact.BusinessAddressPostalCode = f_contactItem.BusinessAddressPostalCode;
                f_objRDOContact.BusinessAddressPostOfficeBox = f_contactItem.BusinessAddressPostOfficeBox;
                f_objRDOContact.BusinessAddressState = f_contactItem.BusinessAddressState;
                f_objRDOContact.BusinessAddressStreet = f_contactItem.BusinessAddressStreet;
                f_objRDOContact.BusinessFaxNumber = f_contactItem.BusinessFaxNumber;
                f_objRDOContact.BusinessHomePage = f_contactItem.BusinessHomePage;
                f_objRDOContact.BusinessTelephoneNumber = f_contactItem.BusinessTelephoneNumber;
                f_objRDOContact.CallbackTelephoneNumber = f_contactItem.CallbackTelephoneNumber;
                f_objRDOContact.CarTelephoneNumber = f_contactItem.CarTelephoneNumber;
                try
                {
                    f_objRDOContact.Categories = f_contactItem.Categories;
                }
                catch (Exception ex1)
                {
                    ex = ex1;
                    m_objLogFile.LogError(CLASS_NAME, "SetContactProperties", "error in setting categories", ex);
                }
                f_objRDOContact.CC = f_contactItem.CC;
                f_objRDOContact.Children = f_contactItem.Children;
                if (!string.IsNullOrEmpty(f_contactItem.Companies))
                    f_objRDOContact.Companies = f_contactItem.Companies;
                if (!string.IsNullOrEmpty(f_contactItem.CompanyName))
                    f_objRDOContact.CompanyName = f_contactItem.CompanyName;
                f_objRDOContact.CompanyMainTelephoneNumber = f_contactItem.CompanyMainTelephoneNumber;
                f_objRDOContact.CompanyName = f_contactItem.CompanyName;
                f_objRDOContact.ComputerNetworkName = f_contactItem.ComputerNetworkName;
                f_objRDOContact.ContactAccount = f_contactItem.ContactAccount;
                f_objRDOContact.ConversationTopic = f_contactItem.ConversationTopic;
                f_objRDOContact.CustomerID = f_contactItem.CustomerID;
                if (f_contactItem.DeferredDeliveryTime != DateTime.MaxValue && f_contactItem.DeferredDeliveryTime != DateTime.MinValue)
                    f_objRDOContact.DeferredDeliveryTime = f_contactItem.DeferredDeliveryTime;
                f_objRDOContact.DeleteAfterSubmit = f_contactItem.DeleteAfterSubmit;
                f_objRDOContact.Department = f_contactItem.Department;
                f_objRDOContact.DownloadPictures = f_contactItem.DownloadPictures;

                if (!string.IsNullOrEmpty(f_contactItem.Email1Address))
                    f_objRDOContact.Email1Address = f_contactItem.Email1Address;
                else
                    f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/8084001F"] = f_contactItem.Email1AddressDescription;

                //Display name for Email1
                f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062004-0000-0000-C000-000000000046}/8080001F"] = f_contactItem.Email1DisplayName;

                f_objRDOContact.Email2Address = f_contactItem.Email2Address;
                f_objRDOContact.Email2DisplayName = f_contactItem.Email2DisplayName;
                f_objRDOContact.Email3Address = f_contactItem.Email3Address;
                f_objRDOContact.Email3DisplayName = f_contactItem.Email3DisplayName;
                if (f_contactItem.ExpiryTime != DateTime.MaxValue && f_contactItem.ExpiryTime != DateTime.MinValue)
                    f_objRDOContact.ExpiryTime = f_contactItem.ExpiryTime;
                f_objRDOContact.FileAs = f_contactItem.FileAs;
                if (f_contactItem.FileUnderId > 0 && f_contactItem.FileUnderId < 6)
                    f_objRDOContact.FileUnderId = (rdoFileUnderId)f_contactItem.FileUnderId;
                f_objRDOContact.FirstName = f_contactItem.FirstName;
                if (f_contactItem.FlagDueBy != DateTime.MinValue && f_contactItem.FlagDueBy != DateTime.MaxValue)
                    f_objRDOContact.FlagDueBy = f_contactItem.FlagDueBy;
                f_objRDOContact.FlagIcon = f_contactItem.FlagIcon;
                f_objRDOContact.FlagRequest = f_contactItem.FlagRequest;
                f_objRDOContact.FlagStatus = f_contactItem.FlagStatus;

                //PR_TASK_STATE
                f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81010003"] = f_contactItem.TaskState;
                if (f_contactItem.TeamTask)
                {
                    //PR_TASK_ACCEPTED
                    f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/8103000B"] = f_contactItem.TeamTask;
                }

                f_objRDOContact.FTPSite = f_contactItem.FTPSite;
                f_objRDOContact.FullName = f_contactItem.FullName;
                f_objRDOContact.Gender = (rdoGender)f_contactItem.Gender;
                f_objRDOContact.GovernmentIDNumber = f_contactItem.GovernmentIDNumber;
                f_objRDOContact.HidePaperClip = f_contactItem.HidePaperClip;
                f_objRDOContact.Hobby = f_contactItem.Hobby;
                f_objRDOContact.Home2TelephoneNumber = f_contactItem.Home2TelephoneNumber;                
                f_objRDOContact.HomeAddress = f_contactItem.HomeAddress;
                f_objRDOContact.HomeAddressCity = f_contactItem.HomeAddressCity;
                f_objRDOContact.HomeAddressCountry = f_contactItem.HomeAddressCountry;
                f_objRDOContact.HomeAddressPostalCode = f_contactItem.HomeAddressPostalCode;
                f_objRDOContact.HomeAddressPostOfficeBox = f_contactItem.HomeAddressPostOfficeBox;
                f_objRDOContact.HomeAddressState = f_contactItem.HomeAddressState;
                f_objRDOContact.HomeAddressStreet = f_contactItem.HomeAddressStreet;
                f_objRDOContact.HomeFaxNumber = f_contactItem.HomeFaxNumber;
                f_objRDOContact.HomeTelephoneNumber = f_contactItem.HomeTelephoneNumber;
                f_objRDOContact.IMAddress = f_contactItem.IMAddress;
                if (f_contactItem.Importance >= 0 && f_contactItem.Importance <= 2)
                    f_objRDOContact.Importance = f_contactItem.Importance;
                f_objRDOContact.Initials = f_contactItem.Initials;
                f_objRDOContact.InternetCodepage = f_contactItem.InternetCodepage;
                f_objRDOContact.InternetFreeBusyAddress = f_contactItem.InternetFreeBusyAddress;
                f_objRDOContact.ISDNNumber = f_contactItem.ISDNNumber;
                f_objRDOContact.JobTitle = f_contactItem.JobTitle;
                f_objRDOContact.Journal = f_contactItem.Journal;
                f_objRDOContact.Language = f_contactItem.Language;
                f_objRDOContact.LastName = f_contactItem.LastName;                
                f_objRDOContact.MailingAddress = f_contactItem.MailingAddress;
                f_objRDOContact.MailingAddressCity = f_contactItem.MailingAddressCity;
                f_objRDOContact.MailingAddressCountry = f_contactItem.MailingAddressCountry;
                f_objRDOContact.MailingAddressPostalCode = f_contactItem.MailingAddressPostalCode;
                f_objRDOContact.MailingAddressPostOfficeBox = f_contactItem.MailingAddressPostOfficeBox;
                f_objRDOContact.MailingAddressState = f_contactItem.MailingAddressState;
                f_objRDOContact.MailingAddressStreet = f_contactItem.MailingAddressStreet;
                f_objRDOContact.ManagerName = f_contactItem.ManagerName;
                f_objRDOContact.MessageClass = "IPM.Contact";
                f_objRDOContact.MiddleName = f_contactItem.MiddleName;
                f_objRDOContact.Mileage = f_contactItem.Mileage;
                f_objRDOContact.MobileTelephoneNumber = f_contactItem.MobileTelephoneNumber;
                f_objRDOContact.NetMeetingAlias = f_contactItem.NetMeetingAlias;
                f_objRDOContact.NetMeetingServer = f_contactItem.NetMeetingServer;
                f_objRDOContact.NickName = f_contactItem.NickName;
                f_objRDOContact.NoAging = f_contactItem.NoAging;
                f_objRDOContact.OfficeLocation = f_contactItem.OfficeLocation;
                f_objRDOContact.OrganizationalIDNumber = f_contactItem.OrganizationalIDNumber;
                f_objRDOContact.OriginatorDeliveryReportRequested = f_contactItem.OriginatorDeliveryReportRequested;
                f_objRDOContact.OtherAddress = f_contactItem.OtherAddress;
                f_objRDOContact.OtherAddressCity = f_contactItem.OtherAddressCity;
                f_objRDOContact.OtherAddressCountry = f_contactItem.OtherAddressCountry;
                f_objRDOContact.OtherAddressPostalCode = f_contactItem.OtherAddressPostalCode;
                f_objRDOContact.OtherAddressPostOfficeBox = f_contactItem.OtherAddressPostOfficeBox;
                f_objRDOContact.OtherAddressState = f_contactItem.OtherAddressState;
                f_objRDOContact.OtherAddressStreet = f_contactItem.OtherAddressStreet;
                f_objRDOContact.OtherFaxNumber = f_contactItem.OtherFaxNumber;
                f_objRDOContact.OtherTelephoneNumber = f_contactItem.OtherTelephoneNumber;
                f_objRDOContact.PagerNumber = f_contactItem.PagerNumber;
                f_objRDOContact.PersonalHomePage = f_contactItem.PersonalHomePage;
                f_objRDOContact.PrimaryTelephoneNumber = f_contactItem.PrimaryTelephoneNumber;
                f_objRDOContact.Profession = f_contactItem.Profession;
                f_objRDOContact.RadioTelephoneNumber = f_contactItem.RadioTelephoneNumber;
                f_objRDOContact.ReadReceiptRequested = f_contactItem.ReadReceiptRequested;
                f_objRDOContact.ReceivedByEntryID = f_contactItem.ReceivedByEntryID;
                f_objRDOContact.ReceivedByName = f_contactItem.ReceivedByName;
                f_objRDOContact.ReceivedOnBehalfOfEntryID = f_contactItem.ReceivedOnBehalfOfEntryID;
                f_objRDOContact.ReceivedOnBehalfOfName = f_contactItem.ReceivedOnBehalfOfName;
                if (f_contactItem.ReceivedTime != DateTime.MinValue && f_contactItem.ReceivedTime != DateTime.MaxValue)
                    f_objRDOContact.ReceivedTime = f_contactItem.ReceivedTime;
                f_objRDOContact.RecipientReassignmentProhibited = f_contactItem.RecipientReassignmentProhibited;
                f_objRDOContact.FlagStatus = f_contactItem.FlagStatus;
                f_objRDOContact.ReferredBy = f_contactItem.ReferredBy;

                if (f_contactItem.ExpiryTime > DateTime.MinValue && f_contactItem.ExpiryTime != DateTime.MaxValue)
                    f_objRDOContact.ExpiryTime = f_contactItem.ExpiryTime.AddDays(1);
                if (f_contactItem.TaskStartTime > DateTime.MinValue && f_contactItem.TaskStartTime != DateTime.MaxValue)
                    f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81040040"] = f_contactItem.TaskStartTime.AddDays(1);
                f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8586001F"] = f_contactItem.Contacts;
                if (f_contactItem.CreationTime > DateTime.MinValue)
                    f_objRDOContact["DAV:creationdate"] = f_contactItem.CreationTime;

                if (f_contactItem.ReminderSet)
                {
                    f_objRDOContact.ReferredBy = f_contactItem.ReferredBy;
                    f_objRDOContact.ReminderOverrideDefault = f_contactItem.ReminderOverrideDefault;
                    f_objRDOContact.ReminderPlaySound = f_contactItem.ReminderPlaySound;
                    f_objRDOContact.ReminderSet = f_contactItem.ReminderSet;
                    f_objRDOContact.ReminderSoundFile = f_contactItem.ReminderSoundFile;
                    if (f_contactItem.ReminderTime != DateTime.MaxValue && f_contactItem.ReminderTime != DateTime.MinValue)
                        f_objRDOContact.ReminderTime = f_contactItem.ReminderTime;
                }
                f_objRDOContact.SelectedMailingAddress = (rdoMailingAddress)f_contactItem.SelectedMailingAddress;
                f_objRDOContact.SenderEmailAddress = f_contactItem.SenderEmailAddress;
                f_objRDOContact.SenderEmailType = f_contactItem.SenderEmailType;
                f_objRDOContact.SenderEntryID = f_contactItem.SenderEntryID;
                f_objRDOContact.SenderName = f_contactItem.SenderName;
                f_objRDOContact.Sensitivity = f_contactItem.Sensitivity;
                f_objRDOContact.Sent = f_contactItem.Sent;
                if (f_contactItem.SentOn != DateTime.MaxValue && f_contactItem.SentOn != DateTime.MinValue)
                    f_objRDOContact.SentOn = f_contactItem.SentOn;
                f_objRDOContact.SentOnBehalfOfEmailAddress = f_contactItem.SentOnBehalfOfEmailAddress;
                f_objRDOContact.SentOnBehalfOfEmailType = f_contactItem.SentOnBehalfOfEmailType;
                f_objRDOContact.SentOnBehalfOfEntryID = f_contactItem.SentOnBehalfOfEntryID;
                f_objRDOContact.SentOnBehalfOfName = f_contactItem.SentOnBehalfOfName;
                f_objRDOContact.Spouse = f_contactItem.Spouse;

                f_objRDOContact.Subject = f_contactItem.Subject;
                f_objRDOContact.Suffix = f_contactItem.Suffix;
                f_objRDOContact.TelexNumber = f_contactItem.TelexNumber;
                f_objRDOContact.Title = f_contactItem.Title;
                f_objRDOContact.To = f_contactItem.To;
                f_objRDOContact.TTYTDDTelephoneNumber = f_contactItem.TTYTDDTelephoneNumber;
                f_objRDOContact.UnRead = f_contactItem.UnRead;

                f_objRDOContact.User1 = f_contactItem.User1;
                f_objRDOContact.User2 = f_contactItem.User2;
                f_objRDOContact.User3 = f_contactItem.User3;
                f_objRDOContact.User4 = f_contactItem.User4;
                f_objRDOContact.UserCertificate = f_contactItem.UserCertificate;

                f_objRDOContact.VotingOptions = f_contactItem.VotingOptions;
                f_objRDOContact.VotingResponse = f_contactItem.VotingResponse;
                f_objRDOContact.WebPage = f_contactItem.WebPage;
                f_objRDOContact.YomiCompanyName = f_contactItem.YomiCompanyName;
                f_objRDOContact.YomiFirstName = f_contactItem.YomiFirstName;
                f_objRDOContact.YomiLastName = f_contactItem.YomiLastName;
                try
                {
                    if (null != f_contactItem && null != f_contactItem.m_objCustomPropertiesHash)
                    {
                        f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/850F0102"] = f_contactItem.CustomFormDiscription;
                        f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/85420003"] = 0x03000000;
                        f_objRDOContact["http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/85130102"] = f_contactItem.PageDirective;

                        RDOUserProperty oProp = null;
                        /*create a slot into the Redemption store*/
                        foreach (string propertyKey in f_contactItem.m_objCustomPropertiesHash.Keys)
                        {
                            if (!string.IsNullOrEmpty(propertyKey))
                            {
                                if (null != f_contactItem.m_objCustomPropertiesDataType)
                                {
                                    int propertyDataType = 0;
                                    f_contactItem.m_objCustomPropertiesDataType.TryGetValue(propertyKey, out propertyDataType);
                                    switch (propertyDataType)
                                    {
                                        case 2:
                                        case 14:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olNumber, true, 8);
                                            break;
                                        case 3:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olDuration, true, 8);
                                            break;
                                        case 4:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olInteger, true, 8);
                                            break;
                                        case 5:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olNumber, true, 8);
                                            break;
                                        case 6:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olCurrency, true, 8);
                                            break;
                                        case 7:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olDateTime, true, 8);
                                            break;
                                        case 9:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olText, true, 8);
                                            break;
                                        case 11:
                                            oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olYesNo, true, 8);

                                            break;
                                        default:
                                            if (propertyKey.Contains("Keyword"))
                                            {
                                                oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olKeywords, true, 8);
                                            }
                                            else
                                            {
                                                oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olText, true, 8);
                                            }

                                            break;
                                    }

                                }
                                else
                                    oProp = f_objRDOContact.UserProperties.Add(propertyKey, rdoUserPropertyType.olKeywords, true, 8);

                                if (f_contactItem.m_objCustomPropertiesHash[propertyKey] != null)
                                {
                                    if (!string.IsNullOrEmpty((f_contactItem.m_objCustomPropertiesHash[propertyKey]).ToString()))
                                        oProp.Value = f_contactItem.m_objCustomPropertiesHash[propertyKey];
                                    else
                                        oProp.Value = "";
                                }
                            }
                        }
                    }
                }
                catch (Exception ex1)
                {
                    ex = ex1;
                    m_objLogFile.LogError(CLASS_NAME, "SetContactProperties", "error in setting custom properties", ex);
                }
                RDOAttachment rdoattachment;
                if (((f_contactItem.Attachments != null) && (f_contactItem.Attachments.Count > 0)))
                {
                    rdoattachment = null;
                    for (int f = 0; (f < f_contactItem.Attachments.Count); f++)
                    {
                        try
                        {
                            Attachment attach = f_contactItem.Attachments[f];
                            if (!(null == attach))
                            {
                                if (attach.IsEmbeded == false || attach.IsOLEObject == true)
                                {
                                    string attachFileName = m_strTempFolderPath;
                                    string custAttachFileName = string.Empty;
                                    if (!string.IsNullOrEmpty(attach.FileName))
                                        custAttachFileName = attach.FileName;
                                    else if (!string.IsNullOrEmpty(attach.DisplayName))
                                        custAttachFileName = attach.DisplayName;
                                    else if (!string.IsNullOrEmpty(attach.Extension))
                                        custAttachFileName = "Sys_Recovered" + attach.Extension;
                                    else
                                        custAttachFileName = "Sys_Recovered";

                                    custAttachFileName = removeInvalidChar(custAttachFileName);
                                    if (!string.IsNullOrEmpty(attach.FileName))
                                        attachFileName = attachFileName + Path.DirectorySeparatorChar + custAttachFileName;
                                    else if (!string.IsNullOrEmpty(attach.DisplayName))
                                        attachFileName = attachFileName + Path.DirectorySeparatorChar + custAttachFileName;
                                    else
                                        attachFileName = attachFileName + Path.DirectorySeparatorChar + custAttachFileName;
                                    byte[] attachBytes = attach.AsArray;
                                    try
                                    {
                                        File.WriteAllBytes(attachFileName, attachBytes);
                                    }
                                    catch (Exception ex1)
                                    {
                                        ex = ex1;

                                        m_objLogFile.LogError(CLASS_NAME, "SetContactProperties", "Exception in write bytes", ex);
                                    }
                                    if (attach.AttachmentContactPhoto)
                                    {
                                        f_objRDOContact.AddPicture(attachFileName);
                                    }
                                    else
                                    {
                                        if (attach.IsOLEObject == false)
                                            rdoattachment = f_objRDOContact.Attachments.Add(attachFileName, rdoAttachmentType.olByValue,
                                                f, attach.FileName);
                                        else if (attach.IsOLEObject == true)
                                            rdoattachment = f_objRDOContact.Attachments.Add(attachFileName, rdoAttachmentType.olOLE,
                                                attach.Position, attach.FileName);
                                    }
                                    if (!(null == rdoattachment))
                                        rdoattachment.Save();
                                }
                                else if (attach.IsEmbeded == true)
                                {
                                    object iObj = f_objRDOContact;
                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.contactitem", ref iObj, ref rdoattachment, attach);
                                    iObj = null;
                                }
                            }
                            attach = null;
                        }
                        catch (Exception ex1)
                        {
                            ex = ex1;

                            m_objLogFile.LogError(CLASS_NAME, "SetContactProperties", "While adding attachment :: ", ex);
                        }
                        finally
                        {
                            if (!(null == rdoattachment))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoattachment);
                                rdoattachment = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                ex = ex1;
                m_objLogFile.LogError(CLASS_NAME, "SetContactProperties", ex);
            }
        }

        #region MAIL methods

        /// <summary>
        /// Determines whether [is embedded items present] [the specified p_obj mail].
        /// </summary>
        /// <param name="p_objMail">The p_obj mail.</param>
        /// <returns></returns>
        private bool IsEmbeddedItemsPresent(Mail p_objMail)
        {
            const string m_strProcessName = "IsEmbeddedItemsPresent";
            bool isItemPresent = false;
            int attachCount = 0;

            try
            {
                if (p_objMail == null || p_objMail.Attachments == null || 0 == p_objMail.Attachments.Count)
                    return isItemPresent;
                attachCount = p_objMail.Attachments.Count;
                for (short k = 0; k < attachCount; k++)
                {
                    try
                    {
                        Attachment iAttach = p_objMail.Attachments[k];
                        if ((iAttach != null) && iAttach.IsEmbeded)
                        {
                            GenericMessageItem embeddedItem = iAttach.EmbeddedMessage;
                            if (null != embeddedItem)
                            {
                                isItemPresent = true;
                                break;
                            }
                        }
                        else if ((iAttach != null) && !string.IsNullOrEmpty(iAttach.FileName) && iAttach.FileName.EndsWith(".eml"))
                        {
                            isItemPresent = true;
                            break;
                        }
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
            return isItemPresent;
        }

        /// <summary>
        /// Removes the eml attachments.
        /// </summary>
        /// <param name="p_objMail">The p_obj mail.</param>
        /// <returns></returns>
        private bool RemoveAllEmbededEMLAttachments(ref RDOMail p_objMail)
        {
            const string m_strProcessName = "RemoveAllEmbededEMLAttachments";
            bool isEMLAttachPresent = false;
            ArrayList strAttacNameList = null;
            int attachCount = 0;
            try
            {
                if (p_objMail == null || p_objMail.Attachments == null || 0 == p_objMail.Attachments.Count)
                    return isEMLAttachPresent;
                attachCount = p_objMail.Attachments.Count;
                strAttacNameList = new ArrayList();
                for (short counter = 1; counter <= attachCount; counter++)
                {
                    try
                    {
                        RDOAttachment objAttach = p_objMail.Attachments[counter];
                        if (objAttach.FileName.EndsWith(".eml") || objAttach.FileName.EndsWith(".dat"))
                        {
                            isEMLAttachPresent = true;
                            strAttacNameList.Add(objAttach.FileName);
                        }
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                    }
                }
                for (short counter = 1; counter <= attachCount; counter++)
                {
                    try
                    {
                        RDOAttachment objAttach = p_objMail.Attachments[counter];
                        if (null != objAttach && strAttacNameList.Contains(objAttach.FileName))
                        {
                            p_objMail.Attachments.Remove(counter);
                            counter = 0;
                            attachCount = p_objMail.Attachments.Count;
                        }
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
            finally
            {
                if (null != strAttacNameList)
                {
                    strAttacNameList.Clear();
                    strAttacNameList = null;
                }
            }
            return isEMLAttachPresent;
        }

        #endregion MAIL methods

        /// <summary>
        /// Saves the task item to PST.
        /// </summary>
        /// <param name="f_messageItem">The f_message item.</param>
        /// <param name="FolderPath">The folder path.</param>
        /// <returns></returns>
        private bool SaveTaskItemToPST(GenericMessageItem f_messageItem, string FolderPath)
        {
            const string m_strProcessName = "createTaskItem";
            RDOFolder folder = null;
            TaskItem task = null;
            RDOTaskItem rdoTask = null;
            bool isItemCreated = false;

            try
            {
                folder = CreateFolderIfNotPresent(FolderPath);
                task = (TaskItem)f_messageItem;
                rdoTask = (RDOTaskItem)folder.Items.Add(rdoItemType.olTaskItem);
                try
                {
                    TaskItemToRDOTask(task, ref rdoTask);
                }
                catch (Exception ex1)
                {
                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex1);
                }
                while (DiskFullContinue)
                {
                    try
                    {
                        rdoTask.Save();
                        isItemCreated = true;
                        break;
                    }
                    catch (Exception Ex)
                    {
                        if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                            isItemCreated = false;
                            break;
                        }
                        isItemCreated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                {
                    RaiseOnExportDriveFull();
                }
                isItemCreated = false;
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex);
            }
            finally
            {
                if (null != folder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }
                if (null != rdoTask)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoTask);
                    rdoTask = null;
                }

                task = null;
            }
            return isItemCreated;
        }

        /// <summary>
        /// Setweekdayvalue.
        /// </summary>
        /// <param name="p_WeekDayValue">The p_week day value.</param>
        /// <param name="p_WeekDay">The p_week day.</param>
        private void setWeekDayValue(ref int p_WeekDayValue, WeekDays p_WeekDay)
        {
            try
            {
                switch (p_WeekDay)
                {
                    case WeekDays.Sat:
                        p_WeekDayValue = 1;
                        break;
                    case WeekDays.Sun:
                        p_WeekDayValue = 2;
                        break;
                    case WeekDays.Mon:
                        p_WeekDayValue = 4;
                        break;
                    case WeekDays.Tue:
                        p_WeekDayValue = 8;
                        break;
                    case WeekDays.Wed:
                        p_WeekDayValue = 16;
                        break;
                    case WeekDays.Thurs:
                        p_WeekDayValue = 32;
                        break;
                    case WeekDays.Fri:
                        p_WeekDayValue = 64;
                        break;
                    case WeekDays.WeedayOnly:
                        p_WeekDayValue = 62;
                        break;
                    case WeekDays.WeekendOnly:
                        p_WeekDayValue = 65;
                        break;
                    case WeekDays.Every:
                        p_WeekDayValue = 127;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "setWeekDayValue", ex);
            }
        }

        /// <summary>
        /// Setinstancevalue.
        /// </summary>
        /// <param name="p_intInstanceValue">The p_int instance value.</param>
        /// <param name="p_Week">The p_ week.</param>
        private void setInstanceValue(ref int p_intInstanceValue, Weeks p_Week)
        {
            try
            {
                switch (p_Week)
                {
                    case Weeks.First:
                        p_intInstanceValue = 1;
                        break;
                    case Weeks.Second:
                        p_intInstanceValue = 2;
                        break;
                    case Weeks.Third:
                        p_intInstanceValue = 3;
                        break;
                    case Weeks.Fourth:
                        p_intInstanceValue = 4;
                        break;
                    case Weeks.Last:
                        p_intInstanceValue = 5;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "setInstanceValue", ex);
            }
        }

        /// <summary>
        /// Saves the note item to PST.
        /// </summary>
        /// <param name="f_messageItem">The f_message item.</param>
        /// <param name="p_FolderPath">The p_folder path.</param>
        /// <returns></returns>
        private bool SaveNoteItemToPST(GenericMessageItem f_messageItem, string p_FolderPath)
        {
            const string m_strProcessName = "SaveNoteItemToPST";
            NoteItem noteItem = null;
            RDONoteItem rdoNote = null;
            RDOFolder folder = null;
            bool isItemCreated = false;
            try
            {
                noteItem = (NoteItem)f_messageItem;
                folder = CreateFolderIfNotPresent(p_FolderPath);
                rdoNote = (RDONoteItem)folder.Items.Add(rdoItemType.olNoteItem);
                try
                {
                    NoteItemToRDONote(noteItem, ref rdoNote);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception while setting property :" + ex);
                }
                while (DiskFullContinue)
                {
                    try
                    {
                        rdoNote.Save();
                        isItemCreated = true;
                        break;
                    }
                    catch (Exception Ex)
                    {
                        if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                            isItemCreated = false;
                            break;
                        }
                        isItemCreated = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                {
                    RaiseOnExportDriveFull();
                }
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex);
                isItemCreated = false;
            }
            finally
            {
                if (null != folder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }
                if (null != rdoNote)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoNote);
                    rdoNote = null;
                }

                noteItem = null;
            }
            return isItemCreated;
        }

        /// <summary>
        /// Saves the journal item to PST.
        /// </summary>
        /// <param name="f_messageItem">The f_message item.</param>
        /// <param name="FolderPath">The folder path.</param>
        /// <returns></returns>
        private bool SaveJournalItemToPST(GenericMessageItem f_messageItem, string FolderPath)
        {
            const string m_strProcessName = "createJournalItem";
            JournalItem journalItem = (JournalItem)f_messageItem;
            RDOFolder folder = null;
            string subject = string.Empty;
            string body = string.Empty;
            string category = string.Empty;
            ArrayList attachmentPaths = null;
            RDOJournalItem rdoJournal = null;
            DateTime startTime = DateTime.MinValue;
            DateTime endTime = DateTime.MinValue;
            bool isItemCreated = false;

            try
            {
                folder = CreateFolderIfNotPresent(FolderPath);
                subject = journalItem.Subject;
                body = journalItem.Body;
                startTime = journalItem.CreationTime;
                endTime = journalItem.End;
                try
                {
                    category = journalItem.Categories;
                }
                catch (Exception exp) { }
                attachmentPaths = journalItem.Attachments;
                rdoJournal = null;
                try
                {
                    rdoJournal = (RDOJournalItem)folder.Items.Add(rdoItemType.olJournalItem);
                    JournalItemToRDOJrnl(journalItem, ref rdoJournal);
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception while setting property :" + ex);
                }
                while (DiskFullContinue)
                {
                    try
                    {
                        rdoJournal.Save();
                        isItemCreated = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
                            isItemCreated = false;
                            break;
                        }
                        isItemCreated = false;
                    }
                }

                if (!string.IsNullOrEmpty(journalItem.RTFBody) && rdoJournal.BodyFormat != (int)rdoBodyFormat.olFormatRichText)
                {
                    using (System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox())
                    {
                        rtb.Rtf = journalItem.RTFBody;
                        rdoJournal.Body = rtb.Text;
                    }
                    while (DiskFullContinue)
                    {
                        try
                        {
                            rdoJournal.Save();
                            isItemCreated = true;
                            break;
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                            {
                                RaiseOnExportDriveFull();
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
                                isItemCreated = false;
                                break;
                            }
                            isItemCreated = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
                if (ex.Message.Contains(" MAPI_E_NOT_ENOUGH_DISK"))
                {
                    RaiseOnExportDriveFull();
                }
                isItemCreated = false;
            }
            finally
            {
                if (null != folder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folder);
                    folder = null;
                }
                if (null != rdoJournal)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoJournal);
                    rdoJournal = null;
                }
                attachmentPaths = null;
                journalItem = null;
            }
            return isItemCreated;
        }

        /// <summary>
        /// Create folder at destination
        /// </summary>
        /// <param name="p_Folder">Source folder</param>
        /// <returns> </returns>
        private RDOFolder CreateRDOFolder(Folder p_Folder)
        {
            const string m_strProcessName = "CreateRDOFolder";
            RDOFolder rdoFolder = null;
            RDOFolder tempRDOFolder = null;
            string[] strArrSourceFolders = null;
            string m_strFolderName = null;
            string m_matchFldrName = null;
            RDOFolders m_folderCollections = null;

            try
            {
                if (!string.IsNullOrEmpty(p_Folder.m_folderPath))
                {
                    strArrSourceFolders = p_Folder.m_folderPath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                    tempRDOFolder = m_RDOFolderDest;
                }

                for (int folderIndex = 0; folderIndex < strArrSourceFolders.Length; folderIndex++)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(strArrSourceFolders[folderIndex]) || strArrSourceFolders[folderIndex].Length == 0)
                        {
                            continue;
                        }
                        /*to handle exception cases*/
                        m_matchFldrName = null;
                        /*Create folder based on folder type*/
                        m_strFolderName = strArrSourceFolders[folderIndex];
                        m_strFolderName = m_strFolderName.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                        m_folderCollections = tempRDOFolder.Folders;
                        switch (p_Folder.m_FolderType)
                        {
                            case FolderType.Appointments:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderCalendar);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;

                            case FolderType.Contacts:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderContacts);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;

                            case FolderType.ContactsGroup:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderContacts);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;

                            case FolderType.Journals:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderJournal);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;

                            case FolderType.Messages:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderInbox);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;

                            case FolderType.Notes:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderNotes);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;

                            case FolderType.Tasks:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderTasks);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;

                            case FolderType.Emails:
                                if (folderIndex == (strArrSourceFolders.Length - 1))
                                    rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderInbox);
                                else
                                    rdoFolder = m_folderCollections.Add(m_strFolderName);
                                break;
                            case FolderType.Records:
                                {
                                    if (folderIndex == (strArrSourceFolders.Length - 1))
                                        rdoFolder = m_folderCollections.Add(m_strFolderName, rdoDefaultFolders.olFolderInbox);
                                    else
                                        rdoFolder = m_folderCollections.Add(m_strFolderName);
                                }
                                break;
                        }
                    }
                    catch (Exception ex1)
                    {
                        m_matchFldrName = strArrSourceFolders[folderIndex].Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                        foreach (RDOFolder childFolder in tempRDOFolder.Folders)
                        {
                            try
                            {
                                if (childFolder.Name.ToLower() == m_matchFldrName.ToLower())
                                {
                                    tempRDOFolder = childFolder;
                                    rdoFolder = tempRDOFolder;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Iterating folder array :" + ex1);
                            }
                        }
                    }
                    finally
                    {
                        // We are ignoring the exception as Folder is already existing
                        // This is for the case where INBOX and INBOX($) are equal
                        if (null != m_folderCollections)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_folderCollections);
                            m_folderCollections = null;
                        }
                    }

                    // This is for the root directories
                    // To avoid this condition the tempRDOFolder change for each directory
                    if (m_matchFldrName == null) tempRDOFolder = rdoFolder;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + Ex);
            }
            finally
            {
                m_strFolderName = null;
                m_matchFldrName = null;
                strArrSourceFolders = null;

                if (null != tempRDOFolder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(tempRDOFolder);
                    tempRDOFolder = null;
                }

            }
            return rdoFolder;
        }

        /// <summary>
        /// Checks if folder matches.
        /// </summary>
        /// <param name="outlookFolder">The outlook folder.</param>
        /// <param name="FolderToCheck">The folder to check.</param>
        /// <returns></returns>
        private bool CheckIfFolderMatches(RDOFolder outlookFolder, string FolderToCheck)
        {
            string strOrgName = null;
            bool doesMatch = false;
            try
            {
                strOrgName = outlookFolder.Name;
                if (strOrgName.ToLower() == FolderToCheck.ToLower())
                {
                    doesMatch = true;
                }
                else
                {
                    strOrgName = strOrgName.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                    if (strOrgName.ToLower() == FolderToCheck.ToLower())
                    {
                        doesMatch = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfFolderMatches", ex);
            }
            finally
            {
                strOrgName = null;
            }
            return doesMatch;
        }

        /// <summary>
        /// Create folder at destination
        /// </summary>
        /// <param name="p_strSourceFolderPath">Destination folder path</param>
        /// <returns></returns>
        private RDOFolder CreateFolderIfNotPresent(string p_strSourceFolderPath)
        {
            RDOFolder rdoFolder = null;
            RDOFolder tempRDOFolder = null;
            RDOFolders rdoFolders = null;
            string[] strArrSourceFolders = null;
            string m_strFolderName = null;
            string m_matchFldrName = null;

            try
            {
                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    strArrSourceFolders = p_strSourceFolderPath.Split('\\');
                    tempRDOFolder = m_RDOFolderDest;
                }
                /* START :  Getting Default Outlook folder */

                if (!string.IsNullOrEmpty(p_strSourceFolderPath))
                {
                    if (tempRDOFolder != null)
                    {
                        p_strSourceFolderPath = p_strSourceFolderPath.Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                        try
                        {
                            p_strSourceFolderPath = p_strSourceFolderPath.TrimStart('\\');
                            rdoFolder = m_RDOSessionForDest.GetFolderFromPath(p_strSourceFolderPath);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "CreateFolderIfNotPresent", "GetFolderFromPath : " + ex);
                        }
                        if (rdoFolder == null)
                        {
                            for (int folderIndex = 0; folderIndex < strArrSourceFolders.Length; folderIndex++)
                            {
                                try
                                {
                                    if (strArrSourceFolders[folderIndex].Length == 0)
                                    {
                                        continue;
                                    }
                                    m_matchFldrName = null;
                                    m_strFolderName = strArrSourceFolders[folderIndex];
                                    rdoFolders = tempRDOFolder.Folders;
                                    rdoFolder = rdoFolders.Add(m_strFolderName, rdoDefaultFolders.olFolderInbox);
                                }
                                catch (Exception ex)
                                {
                                    m_matchFldrName = strArrSourceFolders[folderIndex].Replace("%2F", "/").Replace("%5C", "\\").Replace("%25", "%");
                                    foreach (RDOFolder childFolder in tempRDOFolder.Folders)
                                    {
                                        try
                                        {
                                            bool doesMatch = CheckIfFolderMatches(childFolder, m_matchFldrName);
                                            if (doesMatch)
                                            {
                                                tempRDOFolder = childFolder;
                                                rdoFolder = tempRDOFolder;
                                                break;
                                            }
                                        }
                                        catch (Exception expCase)
                                        {
                                            m_objLogFile.LogError(CLASS_NAME, "CreateFolderIfNotPresent", " iteratung folders:" + ex);
                                        }
                                    }
                                }
                                finally
                                {
                                    // We are ignoring the exception as Folder is already existing
                                    // This is for the case where INBOX and INBOX($) are equal
                                    if (null != rdoFolders)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoFolders);
                                        rdoFolders = null;
                                    }
                                }
                                // This is for the root directories
                                // To avoid this condition the tempRDOFolder change for each directory
                                if (null == m_matchFldrName)
                                    tempRDOFolder = rdoFolder;
                            }
                        }
                    }
                }
                /* END */

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateFolderIfNotPresent", ex);
            }
            return rdoFolder;
        }

        /// <summary>
        /// Removes the invalid char.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private string removeInvalidChar(string fileName)
        {
            try
            {
                char[] invalidChas = Path.GetInvalidFileNameChars();
                if (string.IsNullOrEmpty(fileName)) return null;
                foreach (char cha in invalidChas)
                    fileName = fileName.Replace(cha, '_');
                return fileName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Get character set from html
        /// </summary>
        /// <param name="p_strHtmlBody"> string containing Html body</param>
        /// <returns></returns>
        protected string getCharSet(string p_strHtmlBody)
        {
            string strCharSet = "";
            string strPattern = "charset=";

            try
            {
                if (p_strHtmlBody != null)
                {
                    int iindx1 = p_strHtmlBody.IndexOf(strPattern, StringComparison.OrdinalIgnoreCase);
                    int iindx2 = -1;
                    int len = 0;

                    if (iindx1 != -1)
                    {
                        iindx1 += strPattern.Length;
                        iindx2 = p_strHtmlBody.IndexOf("\"", iindx1 + 1);
                        if (iindx2 == -1)
                            iindx2 = p_strHtmlBody.IndexOf(";", iindx1 + 1);
                        if (iindx2 == -1)
                            iindx2 = p_strHtmlBody.IndexOf(" ", iindx1 + 1);

                        if (iindx2 != -1 && iindx2 > iindx1)
                            len = iindx2 - iindx1;

                        if (len > 0)
                            strCharSet = p_strHtmlBody.Substring(iindx1, len);
                    }
                }
                if (strCharSet.Contains("utf-8") || strCharSet.Contains("unicode") || strCharSet.Trim() == "")
                    strCharSet = "utf-8";
                else if (strCharSet.IndexOf("\">") != -1)
                {
                    strCharSet = strCharSet.Replace("\">", "").Trim();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogInformation(ex.Message);
                m_objLogFile.LogInformation(ex.StackTrace);
            }
            return strCharSet;
        }

        /// <summary>
        /// Saves the attach to file.
        /// </summary>
        /// <param name="attachSavePath">The attach save path.</param>
        /// <param name="attach">The attach.</param>
        /// <returns></returns>
        private string SaveAttachToFile(string attachSavePath, Attachment attach)
        {
            string uniqueFldrName = string.Empty;
            string fileName = string.Empty;
            try
            {
                uniqueFldrName = System.IO.Path.GetDirectoryName(
                               System.Reflection.Assembly.GetExecutingAssembly().Location);
                uniqueFldrName = System.IO.Path.Combine(uniqueFldrName, "Temp");
                if (!System.IO.Directory.Exists(uniqueFldrName))
                    System.IO.Directory.CreateDirectory(uniqueFldrName);
                if (!string.IsNullOrEmpty(attach.FileName))
                    fileName = attach.FileName;
                else if (!string.IsNullOrEmpty(attach.DisplayName))
                    fileName = attach.DisplayName;
                attachSavePath = System.IO.Path.Combine(uniqueFldrName, fileName);
                File.WriteAllBytes(attachSavePath, attach.AsArray);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogInformation(ex.Message);
                m_objLogFile.LogInformation(ex.StackTrace);
            }
            return attachSavePath;
        }
        #endregion Private Methods

        #region "DistList handling"

        /// <summary>
        /// Saves the dist list to PST.
        /// </summary>
        /// <param name="p_DistListItem">The p_ dist list item.</param>
        /// <param name="p_strFolderPath">The p_ string folder path.</param>
        /// <returns></returns>
        public bool SaveDistListToPST(GenericMessageItem p_DistListItem, string p_strFolderPath)
        {
            RDOFolder rdoFolder = null;
            DistListItem distListItem = (DistListItem)p_DistListItem;
            RDODistListItem rdoDistItem = null;
            bool isItemCreated = false;

            try
            {
                if (null == p_DistListItem)
                    return false;

                rdoFolder = CreateFolderIfNotPresent(p_strFolderPath);

                rdoDistItem = (RDODistListItem)rdoFolder.Items.Add(rdoItemType.olDistributionListItem);

                DistListItemToRDODistLst(distListItem, ref rdoDistItem);

                while (DiskFullContinue)
                {
                    try
                    {
                        rdoDistItem.Save();
                        isItemCreated = true;
                        break;
                    }
                    catch (Exception Ex)
                    {
                        if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "SaveDistListToPST", Ex);
                            isItemCreated = false;
                            break;
                        }
                        isItemCreated = false;
                    }
                }
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains(" MAPI_E_NOT_ENOUGH_DISK"))
                {
                    RaiseOnExportDriveFull();
                }
                isItemCreated = false;
                m_objLogFile.LogInformation(exc.Message);
                m_objLogFile.LogInformation(exc.StackTrace);
            }
            finally
            {
                if (null != rdoFolder)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoFolder);
                    rdoFolder = null;
                }
                if (null != rdoDistItem)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoDistItem);
                    rdoDistItem = null;
                }

                distListItem = null;
            }
            return isItemCreated;
        }

        /// <summary>
        /// Maps to RDO embedded attachment object.
        /// </summary>
        /// <param name="iCallerType">Type of the caller.</param>
        /// <param name="p_ParentObject">The p_ parent object.</param>
        /// <param name="p_rdoAttach">The p_RDO attach.</param>
        /// <param name="attach">The attach.</param>
        protected void MapToRDOEmbeddedAttachmentObject(string iCallerType, ref object p_ParentObject, ref RDOAttachment p_rdoAttach, Attachment attach)
        {
            string fileName = null;

            if (null == p_ParentObject)
                return;

            if (!string.IsNullOrEmpty(attach.FileName))
                fileName = attach.FileName;
            else
                fileName = "Untitled";

            fileName = removeInvalidChar(fileName);
            if (string.IsNullOrEmpty(Path.GetExtension(fileName)))
                fileName = m_strTempFolderPath + Path.DirectorySeparatorChar + fileName + ".msg";
            else
                fileName = m_strTempFolderPath + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(fileName) + ".msg";

            RDOMail rdoMail = null;
            RDOContactItem rdoContact = null;
            RDOAppointmentItem rdoAppointment = null;
            RDONoteItem rdoNote = null;
            RDOTaskItem rdoTask = null;
            RDOJournalItem rdoJournal = null;
            RDODistListItem rdoDistList = null;
            RDOMail fRDOMail = null;
            RDOContactItem fRDOContact = null;
            RDOAppointmentItem fRDOAppointment = null;
            RDONoteItem fRDONote = null;
            RDOTaskItem fRDOTask = null;
            RDOJournalItem fRDOJournal = null;
            RDODistListItem fRDODistList = null;
            RDOFolder fRDOFolder = null;

            Mail EmbededMail = null;
            ContactItem EmbededContact = null;
            AppointmentItem EmbededAppointment = null;
            TaskItem EmbededTask = null;
            JournalItem EmbededJournal = null;
            NoteItem EmbededNote = null;
            DistListItem EmbededDistList = null;

            RDOItems rdoItems = null;
            RDOAttachments attachs = null;

            try
            {
                switch (iCallerType)
                {
                    case "torteza.sysmessagingitems.mail":
                        rdoMail = (RDOMail)p_ParentObject;
                        fRDOFolder = (RDOFolder)rdoMail.Parent;
                        break;
                    case "torteza.sysmessagingitems.contactitem":
                        rdoContact = (RDOContactItem)p_ParentObject;
                        fRDOFolder = (RDOFolder)rdoContact.Parent;
                        break;
                    case "torteza.sysmessagingitems.appointmentitem":
                        rdoAppointment = (RDOAppointmentItem)p_ParentObject;
                        fRDOFolder = (RDOFolder)rdoAppointment.Parent;
                        break;
                    case "torteza.sysmessagingitems.noteitem":
                        rdoNote = (RDONoteItem)p_ParentObject;
                        fRDOFolder = (RDOFolder)rdoNote.Parent;
                        break;
                    case "torteza.sysmessagingitems.taskitem":
                        rdoTask = (RDOTaskItem)p_ParentObject;
                        fRDOFolder = (RDOFolder)rdoTask.Parent;
                        break;
                    case "torteza.sysmessagingitems.journalitem":
                        rdoJournal = (RDOJournalItem)p_ParentObject;
                        fRDOFolder = (RDOFolder)rdoJournal.Parent;
                        break;
                    case "torteza.sysmessagingitems.distlistitem":
                        rdoDistList = (RDODistListItem)p_ParentObject;
                        fRDOFolder = (RDOFolder)rdoDistList.Parent;
                        break;
                }

                string embeddedTypeName = attach.EmbeddedMessage.GetType().ToString().ToLower();
                rdoItems = fRDOFolder.Items;
                bool isMsgSaved = false;
                switch (embeddedTypeName)
                {
                    case "torteza.sysmessagingitems.mail":
                        fRDOMail = rdoItems.Add(rdoItemType.olMailItem);
                        EmbededMail = (Mail)attach.EmbeddedMessage;
                        EmbededMail.UnRead = false;
                        EmailItemToRDOMail(EmbededMail, ref fRDOMail, false);
                        fRDOMail.SaveAs(fileName, rdoSaveAsType.olMSG);
                        isMsgSaved = true;
                        break;
                    case "torteza.sysmessagingitems.contactitem":
                        fRDOContact = (RDOContactItem)rdoItems.Add(rdoItemType.olContactItem);
                        EmbededContact = (ContactItem)attach.EmbeddedMessage;
                        EmbededContact.UnRead = false;
                        SetContactProperties(EmbededContact, ref fRDOContact);
                        fRDOContact.SaveAs(fileName, rdoSaveAsType.olMSG);
                        isMsgSaved = true;
                        break;
                    case "torteza.sysmessagingitems.appointmentitem":
                        fRDOAppointment = (RDOAppointmentItem)rdoItems.Add(rdoItemType.olAppointmentItem);
                        EmbededAppointment = (AppointmentItem)attach.EmbeddedMessage;
                        EmbededAppointment.UnRead = false;
                        AppointmentItemToRDOAppt(EmbededAppointment, ref fRDOAppointment);
                        fRDOAppointment.SaveAs(fileName, rdoSaveAsType.olMSG);
                        isMsgSaved = true;
                        break;
                    case "torteza.sysmessagingitems.noteitem":
                        fRDONote = (RDONoteItem)rdoItems.Add(rdoItemType.olNoteItem);
                        EmbededNote = (NoteItem)attach.EmbeddedMessage;
                        EmbededNote.UnRead = false;
                        NoteItemToRDONote(EmbededNote, ref fRDONote);
                        fRDONote.SaveAs(fileName, rdoSaveAsType.olMSG);
                        isMsgSaved = true;
                        break;
                    case "torteza.sysmessagingitems.taskitem":
                        fRDOTask = (RDOTaskItem)rdoItems.Add(rdoItemType.olTaskItem);
                        EmbededTask = (TaskItem)attach.EmbeddedMessage;
                        EmbededTask.UnRead = false;
                        TaskItemToRDOTask(EmbededTask, ref fRDOTask);
                        fRDOTask.SaveAs(fileName, rdoSaveAsType.olMSG);
                        isMsgSaved = true;
                        break;
                    case "torteza.sysmessagingitems.journalitem":
                        fRDOJournal = (RDOJournalItem)rdoItems.Add(rdoItemType.olJournalItem);
                        EmbededJournal = (JournalItem)attach.EmbeddedMessage;
                        EmbededJournal.UnRead = false;
                        JournalItemToRDOJrnl(EmbededJournal, ref fRDOJournal);
                        fRDOJournal.SaveAs(fileName, rdoSaveAsType.olMSG);
                        isMsgSaved = true;
                        break;
                    case "torteza.sysmessagingitems.distlistitem":
                        fRDODistList = (RDODistListItem)rdoItems.Add(rdoItemType.olDistributionListItem);
                        EmbededDistList = (DistListItem)attach.EmbeddedMessage;
                        EmbededDistList.UnRead = false;
                        DistListItemToRDODistLst(EmbededDistList, ref fRDODistList);
                        fRDODistList.SaveAs(fileName, rdoSaveAsType.olMSG);
                        isMsgSaved = true;
                        break;
                }
                if (isMsgSaved)
                {
                    // Attach the saved message to whichever parent item was passed in
                    if (null != rdoMail)
                    {
                        attachs = rdoMail.Attachments;
                        p_rdoAttach = attachs.Add(fileName, null, attach.Position, attach.FileName);
                    }
                    else if (null != rdoContact)
                    {
                        attachs = rdoContact.Attachments;
                        p_rdoAttach = attachs.Add(fileName, null, attach.Position, attach.FileName);
                    }
                    else if (null != rdoAppointment)
                    {
                        attachs = rdoAppointment.Attachments;
                        p_rdoAttach = attachs.Add(fileName, null, attach.Position, attach.FileName);
                    }
                    else if (null != rdoNote)
                    {
                        attachs = rdoNote.Attachments;
                        p_rdoAttach = attachs.Add(fileName, null, attach.Position, attach.FileName);
                    }
                    else if (null != rdoTask)
                    {
                        attachs = rdoTask.Attachments;
                        p_rdoAttach = attachs.Add(fileName, null, attach.Position, attach.FileName);
                    }
                    else if (null != rdoJournal)
                    {
                        attachs = rdoJournal.Attachments;
                        p_rdoAttach = attachs.Add(fileName, null, attach.Position, attach.FileName);
                    }
                    else if (null != rdoDistList)
                    {
                        attachs = rdoDistList.Attachments;
                        p_rdoAttach = attachs.Add(fileName, null, attach.Position, attach.DisplayName);
                    }
                }
                p_rdoAttach.Save();
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogInformation(Ex.Message);
                m_objLogFile.LogInformation(Ex.StackTrace);
            }
            finally
            {
                if (System.IO.File.Exists(fileName))
                    System.IO.File.Delete(fileName);
                if (null != fRDOMail)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fRDOMail);
                fRDOMail = null;
                if (null != fRDOContact)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fRDOContact);
                fRDOContact = null;
                if (fRDOAppointment != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fRDOAppointment);
                fRDOAppointment = null;
                if (fRDONote != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fRDONote);
                fRDONote = null;
                if (fRDOTask != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fRDOTask);
                fRDOTask = null;
                if (fRDOJournal != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fRDOJournal);
                fRDOJournal = null;
                if (fRDODistList != null)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(fRDODistList);
                fRDODistList = null;
                if (null != rdoItems)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoItems);
                rdoItems = null;
                if (null != attachs)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(attachs);
                attachs = null;
                fRDOFolder = null;
            }
        }

        #endregion "DistList handling"

        #region "Attachment handling"

        /// <summary>
        /// Determines whether [is OLE object present] [the specified p_obj mail].
        /// </summary>
        /// <param name="p_objMail">The p_obj mail.</param>
        /// <returns></returns>
        private bool IsOLEObjectPresent(Mail p_objMail)
        {
            const string m_strProcessName = "IsOLEObjectPresent";
            bool isItemPresent = false;
            int attachCount = 0;

            try
            {
                if (p_objMail == null || p_objMail.Attachments == null || 0 == p_objMail.Attachments.Count)
                    return isItemPresent;
                attachCount = p_objMail.Attachments.Count;
                for (short k = 0; k < attachCount; k++)
                {
                    try
                    {
                        Attachment iAttach = p_objMail.Attachments[k];
                        if ((iAttach != null) && iAttach.IsOLEObject)
                        {
                            isItemPresent = true;
                            break;
                        }
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.LogInformation("In loop");
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
            return isItemPresent;
        }

        #endregion "Attachment handling"

        #region MSG file create fixes

        /// <summary>
        /// saves the email item to pst.
        /// </summary>
        /// <param name="p_sysEmail"> the sys email.</param>
        /// <param name="p_tmpEmlPath"></param>
        /// <param name="p_folderName">Name of the folder.</param>
        /// <param name="p_pstFileName">Name of the P_PST file.</param>
        /// <param name="p_NewPstFileName">New name of the P_PST file.</param>
        /// <param name="p_avoidDuplicates">if set to <c>true</c> [P_ avoid duplicates].</param>
        /// <returns></returns>
        private bool saveSysEmailToPST(Mail p_sysEmail, string p_tmpEmlPath, string p_folderName, string p_pstFileName, out string p_NewPstFileName, bool p_avoidDuplicates)
        {
            const string m_strProcessName = "saveSysEmailToPST";
            bool isItemCreated = false;
            bool isEMLAttachPresent = false;
            bool isDraftFolder = false;
            RDOMail objMail = null;
            RDOItems rdoItems = null;
            RDOMail newMail = null;
            RDOMail mailItem = null;
            RDOItems folderItems = null;
            RDOAddressBook rdoAddrBook = null;
            RDOAddressEntry addressEntry = null;
            RDOUserProperties rdoUserProps = null;
            p_NewPstFileName = p_pstFileName;
            try
            {
                RDOFolder folder;
                string tempPath;
                string dupeMd5HashValue;
                string receivedDate;
                string columnName;
                int dupeCounter;
                RDOUserProperty hashUserProperty;
                string md5HashValue;
                try
                {
                    try
                    {
                        folder = null;
                        tempPath = p_tmpEmlPath;
                        folder = CreateFolderIfNotPresent(p_folderName);
                        folderItems = folder.Items;
                        newMail = folderItems.Add(rdoItemType.olMailItem);
                        try
                        {
                            if (p_avoidDuplicates)
                            {
                                mailItem = folder.Items.Add(rdoItemType.olMailItem);
                                //Load the mail item from eml file

                                if (null != mailItem)
                                {
                                    mailItem.Import(tempPath, (int)PSTFormatsType.olRFC822_Redemption);
                                }
                                dupeMd5HashValue = GetNoteMD5Hash(mailItem);
                                receivedDate = createDateTime(mailItem.ReceivedTime.Day, mailItem.ReceivedTime.Month, mailItem.ReceivedTime.Second, mailItem.ReceivedTime.Minute, mailItem.ReceivedTime.Hour, mailItem.ReceivedTime.Year);
                                columnName = "ReceivedTime";
                                rdoItems = folder.Items.Restrict(columnName + " = '" + receivedDate + "'");
                                for (dupeCounter = 1; dupeCounter <= rdoItems.Count; dupeCounter++)
                                {
                                    objMail = rdoItems[dupeCounter];

                                    hashUserProperty = objMail.UserProperties.Find("SysUserProp", null);
                                    if (hashUserProperty == null)
                                        continue;
                                    if ((hashUserProperty.Value.ToString()) == dupeMd5HashValue)
                                    {
                                        System.Runtime.InteropServices.Marshal.ReleaseComObject(hashUserProperty);
                                        isItemCreated = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (null != hashUserProperty)
                                        {
                                            System.Runtime.InteropServices.Marshal.ReleaseComObject(hashUserProperty);
                                            rdoUserProps = null;
                                        }
                                    }
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoItems);
                            }
                            if (isItemCreated)
                            {
                                isItemCreated = false;
                                return false;
                            }
                            if (null != newMail)
                            {
                                if (IsOLEObjectPresent(p_sysEmail) || string.IsNullOrEmpty(tempPath) || !System.IO.File.Exists(tempPath) || p_sysEmail.Size >= MAX_ITEM_SIZE)
                                {
                                    if (!string.IsNullOrEmpty(folder.Name) && folder.Name.Equals("Drafts", StringComparison.OrdinalIgnoreCase))
                                        isDraftFolder = true;
                                    else
                                        isDraftFolder = false;

                                    EmailItemToRDOMail(p_sysEmail, ref newMail, isDraftFolder);
                                }
                                else if (!string.IsNullOrEmpty(tempPath) && System.IO.File.Exists(tempPath))
                                {
                                    try
                                    {
                                        try
                                        {
                                            newMail.Import(tempPath, (int)PSTFormatsType.olRFC822_Redemption);
                                            isEMLAttachPresent = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
                                            newMail.Import(tempPath, (int)PSTFormatsType.olRFC822);
                                        }
                                        // even after this, if no field is populated it re-create mail item by parsing the eml
                                        if ((newMail.Size == 0) && string.IsNullOrEmpty(newMail.SenderEmailAddress) && string.IsNullOrEmpty(newMail.SenderName) && string.IsNullOrEmpty(newMail.Body))
                                        {
                                            newMail.Import(tempPath, (int)PSTFormatsType.olRFC822_Outlook);
                                        }
                                        if (p_sysEmail.ReceivedDateTime != DateTime.MinValue && p_sysEmail.ReceivedDateTime != DateTime.MaxValue)
                                            newMail.ReceivedTime = p_sysEmail.ReceivedDateTime;
                                        //Added the following to handle import failure of "TO" property
                                        if (string.IsNullOrEmpty(newMail.To) && !string.IsNullOrEmpty(p_sysEmail.To))
                                        {
                                            newMail.To = p_sysEmail.To;
                                        }
                                        if (string.IsNullOrEmpty(newMail.CC) && !string.IsNullOrEmpty(p_sysEmail.CC))
                                        {
                                            newMail.CC = p_sysEmail.CC;
                                        }
                                        if (string.IsNullOrEmpty(newMail.Subject) && !string.IsNullOrEmpty(p_sysEmail.Subject))
                                        {
                                            newMail.Subject = p_sysEmail.Subject;
                                        }
                                        if (string.IsNullOrEmpty(newMail.BCC) && !string.IsNullOrEmpty(p_sysEmail.BCC))
                                        {
                                            newMail.BCC = p_sysEmail.BCC;
                                        }
                                        if (!string.IsNullOrEmpty(p_sysEmail.FlagRequest))
                                        {
                                            newMail.FlagRequest = p_sysEmail.FlagRequest;
                                            newMail.FlagDueBy = p_sysEmail.FlagDueBy;
                                        }
                                        if (p_sysEmail.ReminderSet)
                                        {
                                            newMail.ReminderSet = true;
                                            newMail.ReminderTime = p_sysEmail.ReminderTime;
                                        }
                                        if (p_sysEmail.Importance >= 0 && p_sysEmail.Importance <= 2)
                                            newMail.Importance = p_sysEmail.Importance;
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(p_sysEmail.Categories))
                                                newMail.Categories = p_sysEmail.Categories;
                                        }
                                        catch
                                        {
                                        }
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(p_sysEmail.RTFBody))
                                                newMail.RTFBody = p_sysEmail.RTFBody;
                                        }
                                        catch { }
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(p_sysEmail.HTMLBody))
                                                newMail.HTMLBody = p_sysEmail.HTMLBody;
                                        }
                                        catch { }
                                        if (p_sysEmail.SentOn != DateTime.MinValue && p_sysEmail.SentOn != DateTime.MaxValue)
                                            newMail.SentOn = p_sysEmail.SentOn;
                                        //when import takes place the date of item define received and received = sent+1 day hence below is added
                                        if (p_sysEmail.ReceivedDateTime != DateTime.MinValue && p_sysEmail.ReceivedDateTime != DateTime.MaxValue)
                                            newMail.ReceivedTime = p_sysEmail.ReceivedDateTime;
                                        if (!folder.Name.Equals("drafts", StringComparison.OrdinalIgnoreCase))
                                            newMail.Sent = true;

                                        /***Code for handling embedded emls starts***/
                                        if (IsEmbeddedItemsPresent(p_sysEmail) && !isEMLAttachPresent)
                                        {

                                            for (short k = 0; k < p_sysEmail.Attachments.Count; k++)
                                            {
                                                try
                                                {
                                                    Attachment iAttach = p_sysEmail.Attachments[k];
                                                    if (null != iAttach)
                                                    {
                                                        if (iAttach.IsEmbeded && null != iAttach.EmbeddedMessage)
                                                        {
                                                            GenericMessageItem source = iAttach.EmbeddedMessage;
                                                            RDOAttachment rdoAttach = null;
                                                            object EmbededObj = newMail;
                                                            switch (source.GetType().ToString().ToLower())
                                                            {
                                                                case "torteza.sysmessagingitems.contactitem":
                                                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.mail", ref EmbededObj, ref rdoAttach, iAttach);
                                                                    break;
                                                                case "torteza.sysmessagingitems.appointmentitem":
                                                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.mail", ref EmbededObj, ref rdoAttach, iAttach);
                                                                    break;
                                                                case "torteza.sysmessagingitems.noteitem":
                                                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.mail", ref EmbededObj, ref rdoAttach, iAttach);
                                                                    break;
                                                                case "torteza.sysmessagingitems.journalitem":
                                                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.mail", ref EmbededObj, ref rdoAttach, iAttach);
                                                                    break;
                                                                case "torteza.sysmessagingitems.taskitem":
                                                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.mail", ref EmbededObj, ref rdoAttach, iAttach);
                                                                    break;
                                                                case "torteza.sysmessagingitems.mail":
                                                                    MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.mail", ref EmbededObj, ref rdoAttach, iAttach);
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    m_objLogFile.LogInformation("In loop");
                                                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                                                }
                                            }

                                        }
                                        /***Code for handling embedded emls ends***/

                                        /***Code for handling attachment name by setting displayname***/
                                        if ((newMail.Attachments.Count) > 0)
                                        {
                                            for (int i = 1; i <= newMail.Attachments.Count; i++)
                                            {
                                                // RDO will not have Displayname sometimes hence adding below code
                                                try
                                                {
                                                    string fileName = newMail.Attachments.Item(i).FileName.ToString();
                                                    newMail.Attachments.Item(i).DisplayName = fileName;
                                                }
                                                catch (Exception ex)
                                                {
                                                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
                                                }
                                            }
                                        }
                                        /***Code for handling attachment name ends***/
                                        newMail.UnRead = p_sysEmail.UnRead;
                                    }
                                    catch (Exception Ex)
                                    {
                                        m_objLogFile.LogDebug(" Exception for mail : " + p_sysEmail.Subject);
                                        m_objLogFile.LogDebug(" Exception for mail : " + tempPath);
                                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName + "::: Creating Mail Inner ->", " Exception :" + Ex);
                                        isDraftFolder = folder.Name.ToUpper() == "DRAFTS" ? true : false;
                                        EmailItemToRDOMail(p_sysEmail, ref newMail, isDraftFolder);
                                    }
                                }
                                else
                                {
                                    m_objLogFile.LogDebug("Export not handled for this case..!!");
                                }
                            }
                            /***Code for setting sender name and email handling starts***/
                            string strOneOffEntryId = "";
                            if (!string.IsNullOrEmpty(p_sysEmail.SenderName) && !string.IsNullOrEmpty(p_sysEmail.SenderEmailAddress))
                            {
                                try
                                {
                                    rdoAddrBook = this.m_RDOSessionForDest.AddressBook;
                                    // User's name, Address Type, email Address, Save address, Display Settings = True
                                    if (!p_sysEmail.SenderName.Contains("@"))
                                        strOneOffEntryId = rdoAddrBook.CreateOneOffEntryID(p_sysEmail.SenderName, "SMTP", p_sysEmail.SenderEmailAddress, false, true);
                                    else
                                        strOneOffEntryId = rdoAddrBook.CreateOneOffEntryID(p_sysEmail.SenderEmailAddress, "SMTP", p_sysEmail.SenderName, false, true);
                                    addressEntry = rdoAddrBook.GetAddressEntryFromID(strOneOffEntryId);
                                    newMail.Sender = addressEntry;
                                    newMail.SentOnBehalfOf = addressEntry;
                                }
                                catch (Exception rdoexception)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName, rdoexception);
                                }
                            }

                            /***Code for setting sender name and email handling ends***/

                            if (p_sysEmail.Sensitivity > 0)
                                newMail.Sensitivity = p_sysEmail.Sensitivity;

                            md5HashValue = GetNoteMD5Hash(newMail);
                            rdoUserProps = newMail.UserProperties;
                            rdoUserProps.Add("SysUserProp", rdoUserPropertyType.olText, null, null).Value = md5HashValue;
                            while (DiskFullContinue)
                            {
                                try
                                {
                                    newMail.Save();
                                    isItemCreated = true;
                                    break;
                                }
                                catch (Exception Ex)
                                {
                                    if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                    {
                                        RaiseOnExportDriveFull();
                                    }
                                    else if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_MEMORY")
                                            && !string.IsNullOrEmpty(tempPath) && System.IO.File.Exists(tempPath))
                                    {
                                        newMail.Import(tempPath, (int)PSTFormatsType.olRFC822_Outlook);
                                        newMail.Save();
                                    }
                                    else
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                                        isItemCreated = false;
                                        break;
                                    }
                                    isItemCreated = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Contains(" MAPI_E_NOT_ENOUGH_DISK"))
                            {
                                RaiseOnExportDriveFull();
                            }
                            isItemCreated = false;
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName + "::: Creating Mail Inner ->", " Exception :" + ex);
                        }
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName + "::: Creating Mail Outer->", " Exception :" + Ex);
                    }

                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, m_strProcessName + "::: Outer loop ->", " Exception :" + ex);
                }
            }
            finally
            {
                if (null != objMail)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objMail);
                    objMail = null;
                }
                if (null != rdoItems)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoItems);
                    rdoItems = null;
                }
                if (null != newMail)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(newMail);
                    newMail = null;
                }
                if (null != mailItem)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(mailItem);
                    mailItem = null;
                }
                if (null != folderItems)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(folderItems);
                    folderItems = null;
                }
                if (null != rdoAddrBook)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoAddrBook);
                    rdoAddrBook = null;
                }
                if (null != addressEntry)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(addressEntry);
                    addressEntry = null;
                }
                if (null != rdoUserProps)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoUserProps);
                    rdoUserProps = null;
                }
            }
            return isItemCreated;
        }

        /// <summary>
        /// Create Mail Item
        /// </summary>
        /// <param name="p_objDestFolder">Destination folder</param>
        /// <param name="p_objSysEmail">Source mail item</param>
        private void createMailItem(RDOFolder p_objDestFolder, Mail p_objSysEmail)
        {
            const string m_strProcessName = "createMailItem";
            try
            {
                RDOMail mailItem = p_objDestFolder.Items.Add(p_objDestFolder.DefaultItemType);
                mailItem.SentOn = p_objSysEmail.SentOn;
                mailItem.ReceivedTime = mailItem.SentOn;
                mailItem.ReceivedByName = p_objSysEmail.ReceivedByName;
                mailItem.SenderEmailAddress = p_objSysEmail.SenderEmailAddress;
                mailItem.To = p_objSysEmail.To;
                mailItem.CC = p_objSysEmail.CC;
                mailItem.BCC = p_objSysEmail.BCC;
                mailItem.Subject = p_objSysEmail.Subject;
                mailItem.DeleteAfterSubmit = p_objSysEmail.IsDeleted;
                mailItem.FlagStatus = p_objSysEmail.FlagStatus;
                mailItem.Importance = Convert.ToInt16(p_objSysEmail.Importance);
                mailItem.ReadReceiptRequested = p_objSysEmail.ReadReceiptRequested;
                string senderDisplayName = p_objSysEmail.SenderName;
                string[] senderEmailIdParts = null;
                string senderEmailId = null;
                if (senderDisplayName.Contains(@"\"))
                {
                    senderEmailIdParts = senderDisplayName.Split('<');
                }
                else if (senderDisplayName.Contains("<"))
                {
                    senderEmailIdParts = senderDisplayName.Split('<');
                }
                else
                {
                    senderEmailIdParts = senderDisplayName.Split('@');
                }

                senderEmailId = senderEmailIdParts[senderEmailIdParts.Length - 1];

                mailItem.SenderName = p_objSysEmail.SenderName;

                mailItem.Sent = true;
                mailItem.Recipients.Add(mailItem.To);
                mailItem.SentOnBehalfOfName = p_objSysEmail.SentOnBehalfOfName;
                mailItem.OriginatorDeliveryReportRequested = p_objSysEmail.OriginatorDeliveryReportRequested;
                mailItem.Sensitivity = p_objSysEmail.Sensitivity;


                switch (p_objSysEmail.BodyFormat)
                {
                    case BodyFormat.BODY_FORMAT_RTF:
                        mailItem.DownloadPictures = true;
                        mailItem.BodyFormat = (int)rdoBodyFormat.olFormatPlain;
                        mailItem.Body = p_objSysEmail.Body;
                        break;
                    case BodyFormat.BODY_FORMAT_HTML:
                        mailItem.DownloadPictures = true;
                        mailItem.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                        mailItem.Body = p_objSysEmail.Body;
                        break;
                    case BodyFormat.BODY_FORMAT_PLAIN:
                        mailItem.Body = p_objSysEmail.Body;
                        break;
                }
                if (p_objSysEmail.Attachments.Count > 0)
                {
                    ArrayList attachmentList = p_objSysEmail.Attachments;

                    foreach (string attachmentPath in attachmentList)
                    {
                        try
                        {
                            int attachIndex = 0;
                            mailItem.Attachments.Add(attachmentPath, (int)rdoAttachmentType.olByValue, attachIndex + 1, "");
                            File.Delete(attachmentPath);
                        }
                        catch (Exception Ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName + ": Adding Attachments -> ", " Exception :" + Ex);
                        }
                    }
                }
                mailItem.Sent = true;
                mailItem.Save();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName + " -> ", " Exception :" + ex);
            }
        }

        /// <summary>
        /// Return array of attachment path
        /// </summary>
        /// <param name="p_strAttachPaths">Attachment paths with separator ;</param>
        /// <returns>array of attachment path</returns>
        private string[] getAttachmentPaths(string p_strAttachPaths)
        {
            const string m_strProcessName = "getAttachmentPaths";
            string[] arrAttachPaths = null;
            try
            {
                arrAttachPaths = p_strAttachPaths.Split(';');
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex);
            }
            return arrAttachPaths;
        }

        /// <summary>
        /// Split new PST based on Max Size
        /// </summary>
        /// <param name="f_fileName">PST File Name</param>
        public void splitNewPST(string f_fileName)
        {
            const string m_strProcessName = "splitNewPST";
            string storeName = string.Empty;
            try
            {
                CloseExistingSession();

                m_RDOSessionForDest = new Redemption.RDOSession();

                if (m_RDOSessionForDest == null)
                    return;
                storeName = Path.GetFileNameWithoutExtension(f_fileName);

                m_RDOPstStoreDest =
                m_RDOSessionForDest.LogonPstStore(f_fileName,
                 m_fileFormat, storeName);

                m_RDOFolderDest = m_RDOPstStoreDest.IPMRootFolder;

                // Fire Event
                ExportFileInfo m_ExportFileInfo = new ExportFileInfo();
                m_ExportFileInfo.OriginalFileName = m_originalPSTFileName;
                m_ExportFileInfo.ChangedFileName = m_pstFileName;
                RaiseOnFileNameChanged(m_ExportFileInfo);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception :" + ex);
            }
        }

        /// <summary>
        /// Gets the note MD5 hash.
        /// </summary>
        /// <param name="p_EmailObj">The p_ email obj.</param>
        /// <returns></returns>
        private string GetNoteMD5Hash(RDOMail p_EmailObj)
        {
            const string m_strProcessName = "GetNoteMD5Hash";
            string md5Hash = string.Empty;
            try
            {
                string subject = "";
                string senderEmailAddress = "";
                string receivedDate = null;

                if (string.IsNullOrEmpty(p_EmailObj.Subject))
                {
                    subject = "";
                }
                else
                {
                    subject = p_EmailObj.Subject;
                    subject = subject.Trim();
                    subject = subject.Replace(@"'", "''");
                }

                if (string.IsNullOrEmpty(p_EmailObj.SenderEmailAddress))
                {
                    senderEmailAddress = "";
                }
                else
                {
                    senderEmailAddress = p_EmailObj.SenderEmailAddress;
                    senderEmailAddress = senderEmailAddress.Replace(@"'", "''");
                }

                if (p_EmailObj.ReceivedTime.ToString() != "")
                {
                    receivedDate = createDateTime(p_EmailObj.ReceivedTime.Day, p_EmailObj.ReceivedTime.Month, p_EmailObj.ReceivedTime.Second, p_EmailObj.ReceivedTime.Minute, p_EmailObj.ReceivedTime.Hour, p_EmailObj.ReceivedTime.Year);
                }
                else
                {
                    receivedDate = "";
                }
                string sentDate = "";
                string hashInput = "";
                hashInput = senderEmailAddress.Trim() + "," + subject.Trim()
                                + "," + receivedDate.Trim() + ","
                                + sentDate.Trim();

                string recList = "";

                recList += p_EmailObj.To;
                recList += ",";
                if (recList != null)
                    hashInput = hashInput + "," + recList.Trim();

                string recListCC = "";
                recListCC += p_EmailObj.CC;
                recListCC += ",";
                if (recListCC != null)
                    hashInput = hashInput + "," + recListCC.Trim();

                if (p_EmailObj.Body != null)
                {
                    string bodyText = p_EmailObj.Body.Trim();
                    hashInput = hashInput + "," + createMD5Hash(bodyText.Replace(" ", string.Empty));
                }
                if (p_EmailObj.HTMLBody != null)
                {
                    string tempHtmlBody = p_EmailObj.HTMLBody;
                    if (tempHtmlBody != null)
                    {
                        string bodyText = tempHtmlBody.Trim();
                        hashInput = hashInput + "," + createMD5Hash(bodyText.Replace(" ", string.Empty));
                    }
                }
                md5Hash = createMD5Hash(hashInput);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
            return md5Hash;
        }

        /// <summary>
        /// Creates the MD5 hash.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        private string createMD5Hash(string input)
        {
            // Use input string to calculate MD5 hash
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Creates the date time.
        /// </summary>
        /// <param name="p_iDay">The p_i day.</param>
        /// <param name="p_iMonth">The p_i month.</param>
        /// <param name="p_iSec">The p_i sec.</param>
        /// <param name="p_iMin">The p_i min.</param>
        /// <param name="p_iHr">The p_i hr.</param>
        /// <param name="p_iYear">The p_i year.</param>
        /// <returns></returns>
        private string createDateTime(int p_iDay, int p_iMonth, int p_iSec, int p_iMin, int p_iHr, int p_iYear)
        {
            const string m_strProcessName = "createDateTime";
            int i_Day = 0;
            int i_Month = 0;
            int i_Sec = 0;
            int i_Min = 0;
            int i_Hr = 0;
            int i_newSec = 0;
            string sDay = "";
            string sSec = "";
            string nSec = "";
            string sMonth = "";
            string sYear = "";
            string sMin = "";
            string s_Hr = "";
            string retValue = string.Empty;
            try
            {
                i_Day = p_iDay;
                i_Month = p_iMonth;
                i_Sec = p_iSec;
                i_Min = p_iMin;
                i_Hr = p_iHr;
                sYear = p_iYear.ToString();
                if (i_Hr < 10)
                {
                    s_Hr = "0" + i_Hr.ToString();
                }
                else
                {
                    s_Hr = i_Hr.ToString();
                }
                if (i_Min < 10)
                {
                    sMin = "0" + i_Min.ToString();
                }
                else
                {
                    sMin = i_Min.ToString();
                }
                if (i_Sec > 0)
                {
                    i_newSec = i_Sec - 1;
                    if (i_newSec < 10)
                    {
                        sSec = "0" + i_newSec.ToString();
                    }
                    else
                    {
                        sSec = i_newSec.ToString();
                    }
                }
                else
                {
                    i_newSec = i_Sec;
                    sSec = "0" + i_newSec.ToString();
                }
                if (i_Sec < 59)
                {
                    i_Sec = i_Sec + 1;
                    if (i_Sec < 10)
                    {
                        nSec = "0" + i_Sec.ToString();
                    }
                    else
                    {
                        nSec = i_Sec.ToString();
                    }
                }
                else
                {
                    i_newSec = i_Sec;
                    nSec = "0" + i_Sec.ToString();
                }

                if (i_Day < 10)
                {
                    sDay = "0" + i_Day.ToString();
                }
                else
                {
                    sDay = i_Day.ToString();
                }
                if (i_Month < 10)
                {
                    sMonth = "0" + i_Month.ToString();
                }
                else
                {
                    sMonth = i_Month.ToString();
                }
                System.Windows.Forms.Application.DoEvents();
                System.Text.StringBuilder s = new System.Text.StringBuilder(100);
                s.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}",
                    sYear, sMonth, sDay, s_Hr, sMin, sSec);

                retValue = s.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
            return retValue;
        }

        #endregion MSG file create fixes

        /// <summary>
        /// Gets the writer ID.
        /// </summary>
        /// <returns></returns>
        public override Guid GetWriterID()
        {
            return m_guid;
        }

        /// <summary>
        /// Releases this instance.
        /// </summary>        
        public override void Release()
        {
            const string m_strProcessName = "Release";
            try
            {
                m_RDOPstStoreDest.Save();
                m_RDOSessionForDest.Logoff();

                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RDOPstStoreDest);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RDOSessionForDest);
                if (null != m_RDOFolderDest)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RDOFolderDest);

                m_RDOPstStoreDest = null;
                m_RDOSessionForDest = null;
                m_RDOFolderDest = null;

                /* START: Code for solving file locking issue */
                if (Directory.Exists(m_strTempFolderPath))
                {
                    Directory.Delete(m_strTempFolderPath, true);
                }
                /* END: Code for solving file locking issue */
                GC.Collect();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
        }
    }
}
