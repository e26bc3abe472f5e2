namespace TORTEZA.SysMessagingItems
{
    /// <summary>A source folder: its '\'-separated path, the kind of items it holds and whose mailbox it is from.</summary>
    public class Folder
    {
        public string m_folderPath;
        public FolderType m_FolderType;
        public FolderID m_objFolderID = new FolderID();
    }

    public class FolderID
    {
        public MailboxID m_objMailboxId = new MailboxID();
    }

    public class MailboxID
    {
        public string m_strReaderID;
    }
}
