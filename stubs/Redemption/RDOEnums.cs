// Stands in for the rdo... enumerations of Redemption (Dimastr's Outlook/MAPI COM library) that RedemptionWriter names
// and that the project's own interface files do not hold. Only the members the writer names; the values are this
// stand-in's own (the item kinds and day bits follow Outlook's published object model numbering).
namespace Redemption
{
    public enum rdoStoreType { olStoreDefault = 1, olStoreUnicode = 2 }

    public enum rdoItemType
    {
        olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3, olJournalItem = 4, olNoteItem = 5,
        olDistributionListItem = 7
    }

    public enum rdoSaveAsType { olMSG = 3, olVCard = 6, olICal = 8 }

    public enum rdoBodyFormat { olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }

    public enum rdoUserPropertyType
    {
        olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olDuration = 7, olKeywords = 11, olCurrency = 14, olInteger = 20
    }

    public enum rdoRecurrenceType
    {
        olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursMonthNth = 3, olRecursYearly = 5, olRecursYearNth = 6
    }

    public enum rdoRecurrenceEndKind { rekEndByDate = 1 }

    public enum OlDayOfWeek
    {
        olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64
    }

    // The writer only casts numbers from the item model to these.
    public enum rdoNoteColor { }
    public enum rdoTaskDelegationState { }
    /// <summary>
    /// Redemption names task states such as olTaskNotStarted; this enum has no members at all.
    /// </summary>
    public enum rdoTaskStatus { }
    public enum rdoMailingAddress { }
}
