namespace TORTEZA.SysMessagingItems
{
    /// <summary>Kind of an item; the writers switch on it.</summary>
    public enum IPMClassType
    {
        Mail,
        Contact,
        DistributionList,
        Appointment,
        Task,
        StickyNote,
        Journal
    }

    /// <summary>Kind of the items a folder holds.</summary>
    public enum FolderType
    {
        Messages,
        Emails,
        Appointments,
        Contacts,
        ContactsGroup,
        Tasks,
        Notes,
        Journals,
        Records
    }

    /// <summary>Body format of a mail, numbered as Outlook's olBodyFormat.</summary>
    public enum BodyFormat
    {
        BODY_FORMAT_UNSPECIFIED = 0,
        BODY_FORMAT_PLAIN = 1,
        BODY_FORMAT_HTML = 2,
        BODY_FORMAT_RTF = 3
    }

    /// <summary>Pattern of a recurrence.</summary>
    public enum RecType
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }

    /// <summary>
    /// Sub type of a monthly or yearly recurrence: SubType1 is a day of the month ("day 12 of every month",
    /// "every March 12"), SubType2 a weekday of a week ("the second Tuesday").
    /// Monthly/Yearly and MonthNth/YearNth are the names the PST writer uses for the same two values.
    /// </summary>
    public enum RecSubType
    {
        SubType1 = 1,
        SubType2 = 2,
        Monthly = SubType1,
        Yearly = SubType1,
        MonthNth = SubType2,
        YearNth = SubType2
    }

    /// <summary>Day(s) of the week of a recurrence.</summary>
    public enum WeekDays
    {
        Sun,
        Mon,
        Tue,
        Wed,
        Thurs,
        Fri,
        Sat,
        WeedayOnly,
        WeekendOnly,
        Every
    }

    /// <summary>Week of the month of a recurrence.</summary>
    public enum Weeks
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Last = 5
    }

    /// <summary>Month of a yearly recurrence.</summary>
    public enum Months
    {
        January = 1,
        February,
        March,
        April,
        May,
        June,
        July,
        August,
        September,
        October,
        November,
        December
    }
}
