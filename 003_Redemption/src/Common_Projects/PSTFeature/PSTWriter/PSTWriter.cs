using System;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace PSTWriter
{
    /// <summary>
    /// Base of the PST writers: the export operations and the events they raise.
    /// </summary>
    public abstract class PSTWriter
    {
        /// <summary>An item was written.</summary>
        public event Action<ItemInfo> OnExportSuccess;

        /// <summary>An item could not be written.</summary>
        public event Action<ItemInfo> OnExportFailure;

        /// <summary>The drive of the PST file is full; a handler frees space or clears DiskFullContinue to give up.</summary>
        public event Action OnExportDriveFull;

        /// <summary>The writer went on in a new PST file.</summary>
        public event Action<ExportFileInfo> OnFileNameChanged;

        /// <summary>Whether the writer retries saving an item after a drive-full event.</summary>
        public bool DiskFullContinue { get; set; }

        public abstract bool AddFolder(Folder p_objFolder);

        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        public abstract Guid GetWriterID();

        public abstract void Release();

        protected void RaiseOnExportSuccess(ItemInfo p_objItemInfo)
        {
            OnExportSuccess?.Invoke(p_objItemInfo);
        }

        protected void RaiseOnExportFailure(ItemInfo p_objItemInfo)
        {
            OnExportFailure?.Invoke(p_objItemInfo);
        }

        protected void RaiseOnExportDriveFull()
        {
            // With nobody to free space, retrying cannot succeed.
            if (OnExportDriveFull == null)
                DiskFullContinue = false;
            else
                OnExportDriveFull();
        }

        protected void RaiseOnFileNameChanged(ExportFileInfo p_objFileInfo)
        {
            OnFileNameChanged?.Invoke(p_objFileInfo);
        }
    }
}
