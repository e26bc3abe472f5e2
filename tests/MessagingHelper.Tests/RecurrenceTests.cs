/*
 * Runs one Recurrence through SetRecurrenceString for both an appointment and a task and checks
 * the sentence each receives, for every pattern kind with and without an end date. The Recurrence
 * carries all four pattern objects at once; RecurrencePattern picks the one described, and the
 * interval sets both the number in the text and, for monthly and yearly, the sub type. The
 * placeholders in the expected text are filled with the current culture's short date and time
 * formats, so the comparison holds on any locale the sentence is built in.
 */
using System;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace MessagingHelper.Tests
{
    public class RecurrenceTests
    {
        /// <summary>
        /// Start at 9:00 and End at 10:30 on the same day give the "from ... to ..." span of every
        /// sentence.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 3, 5, 9, 0, 0);
        private static readonly DateTime End = new DateTime(2024, 3, 5, 10, 30, 0);
        /// <summary>
        /// Appears in the text only when NoEndDate is false.
        /// </summary>
        private static readonly DateTime Until = new DateTime(2024, 12, 31);

        // {s} start date, {u} end date, {t} the item's time span
        [Theory]
        [InlineData(RecType.Daily, 1, false, "Occurs every weekday effective {s} from {t}")]
        [InlineData(RecType.Daily, 3, true, "Occurs every 3 days effective {s} until {u} from {t}")]
        [InlineData(RecType.Weekly, 2, false, "Occurs every 2 weeks on Monday and Wednesday effective {s} from {t}")]
        [InlineData(RecType.Weekly, 1, true, "Occurs every Monday and Wednesday effective {s} until {u} from {t}")]
        [InlineData(RecType.Monthly, 1, false, "Occurs day 12 of every months effective {s} from {t}")]
        [InlineData(RecType.Monthly, 2, true, "Occurs the Third  Tuesday of every 2 months effective {s} until {u} from {t}")]
        [InlineData(RecType.Yearly, 1, false, "Occurs every March 12 effective {s} from {t}")]
        [InlineData(RecType.Yearly, 2, true, "Occurs the Second Tue of March effective {s} until {u} from {t}")]
        public void SetRecurrenceString_DescribesEachPatternWithAndWithoutEndDate(RecType pattern, int interval, bool endDate, string expected)
        {
            // interval 2 selects the weekday-of-week sub type for monthly and yearly; interval 1 with no end date an every-weekday daily
            RecSubType subType = interval == 2 ? RecSubType.SubType2 : RecSubType.SubType1;
            // WeekDays "1;3" comes out as Monday and Wednesday and Week 3 as "Third"; EveryWeekDay
            // is set only for interval 1, which is why the first daily row reads every weekday and
            // not every 1 day.
            Recurrence recurrence = new Recurrence
            {
                RecurrencePattern = pattern,
                RecurrenceStartDate = Start,
                RecurrenceEndDate = Until,
                DailyRecurrence = new Daily { Interval = interval, NoEndDate = !endDate, EveryWeekDay = interval == 1 },
                WeeklyRecurrence = new Weekly { Interval = interval, NoEndDate = !endDate, WeekDays = "1;3" },
                MonthlyRecurrence = new Monthly { Interval = interval, NoEndDate = !endDate, RecSubType = subType, DayOfMonth = "12", Week = 3, Week_Day = "Tuesday" },
                YearlyRecurrence = new Yearly { Interval = interval, NoEndDate = !endDate, RecSubType = subType, DayOfMonth = "12", MonthOfYearEnum = Months.March, WeekDaysEnum = WeekDays.Tue, RepeatforUnit = "Second" },
            };
            AppointmentItem appointment = new AppointmentItem { Start = Start, End = End, RecurrenceObject = recurrence };
            // Held as object because a ref argument must have exactly the parameter's type.
            object task = new TaskItem { StartDate = Start, EndDate = End, ObjectRecurrence = recurrence };
            MailManipulator manipulator = new MailManipulator();

            manipulator.SetRecurrenceString(ref appointment);
            manipulator.SetRecurrenceString(ref task);

            // Built with the same current-culture formats as the sentence, e.g. the {t}
            // placeholder becomes the short time of 9:00, " to ", then that of 10:30.
            string text = expected.Replace("{s}", Start.ToShortDateString()).Replace("{u}", Until.ToShortDateString())
                .Replace("{t}", Start.ToShortTimeString() + " to " + End.ToShortTimeString());
            // The appointment receives the sentence in RecurrenceString and the task in its
            // Recurrence property; both must equal the same text.
            Assert.Equal(text, appointment.RecurrenceString);
            Assert.Equal(text, ((TaskItem)task).Recurrence);

            // an item whose recurrence is gone no longer keeps the old text
            appointment.RecurrenceObject = null;
            manipulator.SetRecurrenceString(ref appointment);
            Assert.Null(appointment.RecurrenceString);
        }
    }
}
