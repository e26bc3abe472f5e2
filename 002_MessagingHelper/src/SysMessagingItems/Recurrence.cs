using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>Recurrence of an appointment or a task: its pattern, range and the part that the pattern names.</summary>
    public class Recurrence
    {
        public RecType RecurrencePattern { get; set; }
        public DateTime RecurrenceStartDate { get; set; }
        public DateTime RecurrenceEndDate { get; set; }
        public Daily DailyRecurrence { get; set; }
        public Weekly WeeklyRecurrence { get; set; }
        public Monthly MonthlyRecurrence { get; set; }
        public Yearly YearlyRecurrence { get; set; }
    }

    /// <summary>What every recurrence part has: its interval and how it ends.</summary>
    public class RecurrencePart
    {
        public int Interval { get; set; }
        public bool NoEndDate { get; set; }
        public bool EndBy { get; set; }
        public bool EndAfter { get; set; }
        public int Occurrence { get; set; }
        public bool RegenerateNewTask { get; set; }
    }

    public class Daily : RecurrencePart
    {
        public bool EveryWeekDay { get; set; }
    }

    public class Weekly : RecurrencePart
    {
        /// <summary>Days separated by ';', as numbers (0 = Sunday) or names.</summary>
        public string WeekDays { get; set; }
        /// <summary>Day-of-week mask (1 = Sunday ... 64 = Saturday).</summary>
        public int WeekDaysInNumber { get; set; }
    }

    public class Monthly : RecurrencePart
    {
        public RecSubType RecSubType { get; set; }
        public string DayOfMonth { get; set; }
        public int Week { get; set; }
        public string Week_Day { get; set; }
        public int WeekDaysInNumber { get; set; }
        public string RepeatforUnit { get; set; }
    }

    public class Yearly : RecurrencePart
    {
        public RecSubType RecSubType { get; set; }
        public string DayOfMonth { get; set; }
        public Months MonthOfYearEnum { get; set; }
        public Weeks WeekEnum { get; set; }
        public WeekDays WeekDaysEnum { get; set; }
        public string RepeatforUnit { get; set; }
    }
}
