using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    /// <summary>
    /// Settings common to the writers.
    /// </summary>
    public static class SysWriterCommon
    {
        /// <summary>
        /// Whether a writer creates a new output file or appends to the one at the path.
        /// </summary>
        public enum Mode
        {
            CREATE,
            APPEND
        }
    }

    /// <summary>
    /// An item handed to a writer, with the folder for its temporary files.
    /// </summary>
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem;
        public string TempStorageFolderPath;
    }

    /// <summary>
    /// Kind of an exported item.
    /// </summary>
    public enum ItemType
    {
        Mail,
        Contact,
        DistributionList,
        Appointment,
        Task,
        StickyNote,
        Journal
    }

    /// <summary>
    /// What the export events tell about one item.
    /// </summary>
    public class ItemInfo
    {
        public string FolderPath;
        public string ReaderID;
        public string Subject;
        public ItemType Type;
        public string EmlPath;
        public string ErrorMsg;
    }

    /// <summary>
    /// The output file name before and after the writer went on in a new file.
    /// </summary>
    public class ExportFileInfo
    {
        public string OriginalFileName;
        public string ChangedFileName;
    }
}
