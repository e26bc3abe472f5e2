/*
 * Converts RTF mail bodies into interpreted Itenso RTF document structures, deletes temporary
 * attachment and image files, and builds readable recurrence sentences for appointment and task
 * items. ParseRtf turns the RTF text into a group tree. InterpretRtf turns that tree into a
 * document and can write converted images, which it deletes right after interpretation.
 * SetRecurrenceString reads an item's recurrence object and branches on pattern, end-date mode,
 * interval and sub-type, calling MapWeekDays, getWeekDays and GetStringFromNumber to turn day
 * codes and week ordinals into words, then writes the sentence back onto the item. Most failures
 * are logged through m_objLogFile and then swallowed, so callers see null or unchanged values
 * instead of exceptions.
 */
using System;
using System.Linq;
using TORTEZA.SysMessagingItems;
using TORTEZA.Logger;
using Itenso.Rtf.Converter.Html;
using Itenso.Rtf.Converter.Image;
using Itenso.Rtf.Interpreter;
using Itenso.Rtf.Parser;
using Itenso.Rtf.Support;
using Itenso.Rtf;
using System.IO;
using System.Security.Permissions;
using System.Net.Mail;
using log4net;
using SystemAliasAlternateView = System.Net.Mail.AlternateView;
using System.Runtime.CompilerServices;
using System.Diagnostics;
namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
  {

    #region "methods"

    #region "methods for corverting RTF to HTML"
    // Parses the specific RTF content of the provided source and returns the root group.
        [MethodImpl(MethodImplOptions.NoInlining)]
    private IRtfGroup ParseRtf(string p_RTFBody)
    {
      // Stays null unless the LogParser setting is on, and the null check before AddParserListener
      // depends on that.
      RtfParserListenerFileLogger parserLogger = null;
      // A new ProgramSettings instance is created on every call instead of being shared through a
      // field.
      ProgramSettings appProperties = new ProgramSettings();
      try
      {

        // optional: setup a logger
        if ((appProperties.LogParser))
        {
          // The log path is built by BuildDestinationFileName from LogDirectory and the
          // ".parser.log" suffix.
          string logFilePath = appProperties.BuildDestinationFileName(appProperties.LogDirectory, ".parser.log");
          parserLogger = new RtfParserListenerFileLogger(logFilePath);
        }

        // create a standard parser with structure builder and optional logger
        RtfParserListenerStructureBuilder structureBuilder = new RtfParserListenerStructureBuilder();
        // The structure builder is the listener that assembles the group tree, and its
        // StructureRoot is what this method returns after Parse has finished.
        RtfParser parser = new RtfParser(structureBuilder);
        // Tells the parser to ignore anything that follows the closing of the root group.
        parser.IgnoreContentAfterRootGroup = true;
        if ((parserLogger != null))
        {
          parser.AddParserListener(parserLogger);
        }
        // The whole RTF string is parsed in this one call. Any exception from setup or parsing
        // reaches the catch below, so callers must be ready for a null group.
        parser.Parse(new RtfSource(p_RTFBody));
        return structureBuilder.StructureRoot;
      }
      catch (Exception ex)
      {
        // Only the message and stack trace are logged, and null is the sole failure signal to the
        // caller.
        this.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
        return null;
      }

    }

    // Takes the parsed structure and get the interpreted document structure which is
    // used to build the output.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private IRtfDocument InterpretRtf(IRtfGroup p_rtfStructure, IRtfVisualImageAdapter p_imageAdapter)
    {

      // Stays null if BuildDoc throws, because the inner catch only logs. The method can therefore
      // return null from either the inner or the outer failure path.
      IRtfDocument documentStructure = null;
      // Nothing assigns this in the method, so BuildDoc receives it as null and no interpreter log
      // is written.
      RtfInterpreterListenerFileLogger interpreterLogger = null;
      ProgramSettings appProperties = new ProgramSettings();
      try
      {
        // In this case we have a visual image adapter to help
        // creating images we want to display.
            RtfImageConverter imageConverter = null;      

        // Images are converted only when SaveImage is set. Otherwise imageConverter stays null and
        // BuildDoc interprets the document without producing image files.
        if (appProperties.SaveImage)
        {
            RtfImageConvertSettings convertSettings = new RtfImageConvertSettings(p_imageAdapter);
            // Converted images are written into DestinationDirectory, using the configured
            // background colour.
            convertSettings.ImagesPath = appProperties.DestinationDirectory;
            convertSettings.BackgroundColor = appProperties.ImageBackgroundColor;
            if (appProperties.ExtendedImageScale)
            {
                // With ExtendedImageScale on, ScaleExtension is set to 0.5f. Otherwise the
                // converter's own default applies.
                convertSettings.ScaleExtension = 0.5f;
            }
            imageConverter = new RtfImageConverter(convertSettings);
        }
        // This inner try separates the two kinds of failure. Converter setup errors fall to the
        // outer catch and return null, while interpretation errors are logged and the method still
        // returns whatever documentStructure holds.
        try
        {
            // create a simple interpreter which also creates the converted images
            documentStructure = RtfInterpreterTool.BuildDoc(p_rtfStructure, interpreterLogger, imageConverter);

            // creating images might lead to temporary files which should be deleted here
            if (imageConverter != null)
            {
                // Every image file the converter produced is deleted as soon as interpretation
                // ends, so those files exist on disk only while BuildDoc runs.
                foreach (IRtfConvertedImageInfo imageInfo in imageConverter.ConvertedImages)
                {
                    // Entries with no file name, or whose file is already gone, are skipped before
                    // File.Delete is called.
                    if (!string.IsNullOrEmpty(imageInfo.FileName) && (File.Exists(imageInfo.FileName)))
                    {
                        File.Delete(imageInfo.FileName);
                    }
                }
            }
        }
        catch (Exception exDoc)
        {
            // The error is logged but nothing is rethrown, so execution continues to the final
            // return.
            this.m_objLogFile.Error(exDoc.Message + "\n" + exDoc.StackTrace);
        }

      }
      catch (Exception ex)
      {
        // Only failures outside the inner try reach here, such as errors while building the image
        // convert settings.
        this.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
        return null;
      }
      finally
      {
      }

      // Returns null when interpretation failed.
      return documentStructure;
    }

    /// <summary>
    /// This function is used to release the mail attachment data structure.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void release_attachment_Data()
    {
      // Every failure in this method is swallowed without logging.
      try
      {
        // A null list means there is nothing to delete.
        if ((m_tempPathAttachment != null))
        {
          foreach (string file in m_tempPathAttachment)
          {
            try
            {
              // Each delete has its own try, so one locked or missing file does not stop the
              // remaining deletions.
              File.Delete(file);
            }
            catch (Exception ex)
            {
            }
          }
        }
        // The list is dropped even if some deletions failed, so those paths are no longer tracked
        // anywhere.
        m_tempPathAttachment = null;
      }
      catch (Exception ex)
      {
      }
    }
    #endregion

        /// <summary>
        /// Builds a sentence such as "Occurs every 3 days effective &lt;start date&gt; from
        /// &lt;start time&gt; to &lt;end time&gt;" from the item's recurrence object. It stores the
        /// sentence in RecurrenceString for an AppointmentItem or in Recurrence for a TaskItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRecurrenceString(ref object p_objAppointmentItem)
    {
      Recurrence objrecurrence = null;
      string strRecurrence = null;
      string strRecurrencePattern = null;
      DateTime objstartdate, objenddate;
      Daily objdailyRecurrence = null;
      Weekly objweeklyRecurrence = null;
      Monthly objmonthlyRecurrence = null;
      Yearly objyearlyRecurrence = null;
      string ObjAppoitmentTime = null;
      AppointmentItem objAppointmentItem = null;
      TaskItem objTaskItem = null;
      try
      {
        // Only these two types are handled. For any other object both locals stay null, and
        // nothing is written back.
        if (p_objAppointmentItem is AppointmentItem)
          objAppointmentItem = (AppointmentItem)p_objAppointmentItem;
        else if (p_objAppointmentItem is TaskItem)
          objTaskItem = (TaskItem)p_objAppointmentItem;
      }
      catch (Exception ex)
      {
      }

      try
      {
        if ((objAppointmentItem != null))
        {
          // The time range text comes from the appointment's Start and End, or for a task (below)
          // from StartDate and EndDate.
          ObjAppoitmentTime = objAppointmentItem.Start.ToShortTimeString() + " to " + objAppointmentItem.End.ToShortTimeString();
          objrecurrence = objAppointmentItem.RecurrenceObject;
        }
        else if ((objTaskItem != null))
        {
          ObjAppoitmentTime = objTaskItem.StartDate.ToShortTimeString() + " to " + objTaskItem.EndDate.ToShortTimeString();
          objrecurrence = objTaskItem.ObjectRecurrence;
        }

        // Without a recurrence object, strRecurrence stays null, and that null is what gets
        // written back below.
        if ((null != objrecurrence))
        {
          objstartdate = objrecurrence.RecurrenceStartDate;
          // The pattern name is compared in lower case. An unrecognised name matches no branch and
          // leaves strRecurrence null.
          strRecurrencePattern = objrecurrence.RecurrencePattern.ToString();
            int iInterval;
            string strWeekDay;
            string strDayOfWeek;
            RecSubType eRecSubType;

          if (strRecurrencePattern.ToLower().Equals("daily"))
          {
            objdailyRecurrence = objrecurrence.DailyRecurrence;
            // NoEndDate decides whether an "until <end date>" clause is added. RecurrenceEndDate
            // is read only in the end-dated branches.
            if ((objdailyRecurrence.NoEndDate))
            {
              // EveryWeekDay takes precedence over Interval, which is not read in this case.
              if ((objdailyRecurrence.EveryWeekDay))
              {
                strRecurrence = "Occurs every weekday effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
              else
              {
                  iInterval = objdailyRecurrence.Interval;
                // Only an interval above 1 is written as a number. For example, interval 2 gives
                // "every 2 days", while 1, 0 or a negative value all give "every day".
                if (iInterval > 1)
                  strRecurrence = "Occurs every " + iInterval + " days effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
                else
                  strRecurrence = "Occurs every day effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
            }
            else
            {
              objenddate = objrecurrence.RecurrenceEndDate;
              if ((objdailyRecurrence.EveryWeekDay))
              {
                strRecurrence = "Occurs every weekday effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
              else
              {
                  iInterval = objdailyRecurrence.Interval;
                if (iInterval > 1)
                  strRecurrence = "Occurs every " + iInterval + " days effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
                else
                  strRecurrence = "Occurs every day effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
            }
          }
          else if (strRecurrencePattern.ToLower().Equals("weekly"))
          {
            objweeklyRecurrence = objrecurrence.WeeklyRecurrence;
            iInterval = objweeklyRecurrence.Interval;
            strWeekDay = objweeklyRecurrence.WeekDays;
            // Rewrites the day list in place. For example, "1;3;5" becomes "Monday,Wednesday and
            // Friday".
            MapWeekDays(ref strWeekDay);
            if ((objweeklyRecurrence.NoEndDate))
            {
              // Interval 3 gives "every 3 weeks on Monday,Wednesday and Friday", and interval 1
              // gives "every Monday,Wednesday and Friday".
              if (iInterval > 1)
                strRecurrence = "Occurs every " + iInterval + " weeks on " + strWeekDay + " effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
              else
                strRecurrence = "Occurs every " + strWeekDay + " effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;

            }
            else
            {
              objenddate = objrecurrence.RecurrenceEndDate;
              if (iInterval > 1)
                strRecurrence = "Occurs every " + iInterval + " weeks on " + strWeekDay + " effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
              else
                strRecurrence = "Occurs every " + strWeekDay + " effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
            }
          }
          else if (strRecurrencePattern.ToLower().Equals("monthly"))
          {
            objmonthlyRecurrence = objrecurrence.MonthlyRecurrence;
            // SubType1 describes a fixed day of the month and SubType2 a week ordinal plus
            // weekday. Any other sub-type leaves strRecurrence null.
            eRecSubType = objmonthlyRecurrence.RecSubType;
            iInterval = objmonthlyRecurrence.Interval;
            if ((objmonthlyRecurrence.NoEndDate))
            {
              if (eRecSubType == RecSubType.SubType1)
              {
                if (iInterval > 1)
                  strRecurrence = "Occurs day " + objmonthlyRecurrence.DayOfMonth + " of every " + iInterval + " months effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
                else
                  strRecurrence = "Occurs day " + objmonthlyRecurrence.DayOfMonth + " of every months effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
              else if (eRecSubType == RecSubType.SubType2)
              {
                // RepeatforUnit is filled from Week only when it is null, and the value is stored
                // on the recurrence object itself, so it persists after this call. For example,
                // Week 2 gives "Second " with a trailing space.
                if (objmonthlyRecurrence.RepeatforUnit == null)
                {
                  objmonthlyRecurrence.RepeatforUnit = GetStringFromNumber(objmonthlyRecurrence.Week);
                }
                if (iInterval > 1)
                {
                  strDayOfWeek = "";
                  // getWeekDays turns the Week_Day codes or names into day names, collapsing full
                  // weekday or weekend sets.
                  strDayOfWeek = getWeekDays(objmonthlyRecurrence.Week_Day);
                  strRecurrence = "Occurs the " + objmonthlyRecurrence.RepeatforUnit + " " + strDayOfWeek + " of every " + iInterval + " months effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
                }
                else
                {
                  strDayOfWeek = "";
                  strDayOfWeek = getWeekDays(objmonthlyRecurrence.Week_Day);
                  strRecurrence = "Occurs the " + objmonthlyRecurrence.RepeatforUnit + strDayOfWeek + " of every  months effective  " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
                }
              }
            }
            else
            {
              // End-dated monthly text repeats the sub-type logic above and adds the "until"
              // clause.
              objenddate = objrecurrence.RecurrenceEndDate;
              if (eRecSubType == RecSubType.SubType1)
              {
                if (iInterval > 1)
                {
                  strRecurrence = "Occurs day " + objmonthlyRecurrence.DayOfMonth + " of every " + iInterval + " months effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
                }
                else
                {
                  strRecurrence = "Occurs day " + objmonthlyRecurrence.DayOfMonth + " of every  months effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
                }
              }
              else if (eRecSubType == RecSubType.SubType2)
              {
                if (objmonthlyRecurrence.RepeatforUnit == null)
                {
                  objmonthlyRecurrence.RepeatforUnit = GetStringFromNumber(objmonthlyRecurrence.Week);
                }
                if (iInterval > 1)
                {
                  strDayOfWeek = "";
                  strDayOfWeek = getWeekDays(objmonthlyRecurrence.Week_Day);
                  strRecurrence = "Occurs the " + objmonthlyRecurrence.RepeatforUnit + " " + strDayOfWeek + " of every " + iInterval + " months effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
                }
                else
                {
                  strDayOfWeek = "";
                  strDayOfWeek = getWeekDays(objmonthlyRecurrence.Week_Day);
                  strRecurrence = "Occurs the " + objmonthlyRecurrence.RepeatforUnit + " " + strDayOfWeek + " of every  months effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
                }
              }
            }
          }
          else if (strRecurrencePattern.ToLower().Equals("yearly"))
          {
            // In the yearly branch SubType1 uses month and day, and every other sub-type takes the
            // ordinal-weekday form. RepeatforUnit is used as stored, so a null value concatenates
            // as empty text.
            objyearlyRecurrence = objrecurrence.YearlyRecurrence;
            eRecSubType = objyearlyRecurrence.RecSubType;

            if ((objyearlyRecurrence.NoEndDate))
            {
              if (eRecSubType == RecSubType.SubType1)
              {
                // MonthOfYearEnum and WeekDaysEnum appear in the text through their string form.
                strRecurrence = "Occurs every " + objyearlyRecurrence.MonthOfYearEnum + " " + objyearlyRecurrence.DayOfMonth + " effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
              else
              {
                strRecurrence = "Occurs the " + objyearlyRecurrence.RepeatforUnit + " " + objyearlyRecurrence.WeekDaysEnum + " of " + objyearlyRecurrence.MonthOfYearEnum + " effective " + objstartdate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
            }
            else
            {
              objenddate = objrecurrence.RecurrenceEndDate;
              if (eRecSubType == RecSubType.SubType1)
              {
                strRecurrence = "Occurs every " + objyearlyRecurrence.MonthOfYearEnum + " " + objyearlyRecurrence.DayOfMonth + " effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
              else
              {
                strRecurrence = "Occurs the " + objyearlyRecurrence.RepeatforUnit + " " + objyearlyRecurrence.WeekDaysEnum + " of " + objyearlyRecurrence.MonthOfYearEnum + " effective " + objstartdate.ToShortDateString() + " until " + objenddate.ToShortDateString() + " from " + ObjAppoitmentTime;
              }
            }
          }

        }
        // Any exception thrown earlier skips this write, leaving the item's recurrence text as it
        // was before the call.
        if (objAppointmentItem != null)
          objAppointmentItem.RecurrenceString = strRecurrence;
        else if (objTaskItem != null)
          objTaskItem.Recurrence = strRecurrence;
      }
      catch (Exception ex)
      {
        // The error is logged together with the class name and method name, and then swallowed.
        this.m_objLogFile.Error(this.CLASS_NAME + " ===> SetRecurrenceString ", ex);
      }

      objrecurrence = null;
      strRecurrence = null;
      objdailyRecurrence = null;
      objweeklyRecurrence = null;
      objmonthlyRecurrence = null;
      objyearlyRecurrence = null;
      ObjAppoitmentTime = null;

    }

        /// <summary>
        /// Passes the appointment through an object local so the object-typed overload can take it
        /// by ref. Exceptions are swallowed here without logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetRecurrenceString(ref AppointmentItem p_objAppointmentItem) {
      try
      {
        object objAppointmentItem = p_objAppointmentItem;
        SetRecurrenceString(ref objAppointmentItem);
      }
      catch (Exception ex)
      {
      }
    }

        /// <summary>
        /// Accepts two input forms. Text that already contains a day name, "Weekday" or
        /// "WeekendDay" is kept as is. Otherwise the input is a semicolon list whose entries carry
        /// a digit from 0 (Sunday) to 6 (Saturday) after a dot. For example, "a.1;a.5" becomes
        /// "Monday;Friday".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getWeekDays(string p_WeekDays)
    {
      string strDayOfWeek = "";
      string[] arrWeedays;
      string[] arrday;
      try
      {
        // These Contains checks are case-sensitive, so "monday" is not treated as a name and falls
        // to the digit parsing.
        if ((p_WeekDays.Contains("Monday") || p_WeekDays.Contains("Tuesday") || p_WeekDays.Contains("Wednesday") || p_WeekDays.Contains("Thursday") || p_WeekDays.Contains("Friday") || p_WeekDays.Contains("Saturday") || p_WeekDays.Contains("Sunday") || p_WeekDays.Contains("Weekday") || p_WeekDays.Contains("WeekendDay")))
        {
          strDayOfWeek = p_WeekDays;
        }
        else
        {
          arrWeedays = p_WeekDays.Split(';');
          foreach (string day in arrWeedays)
          {
            arrday = day.Split('.');
            // An entry without a dot throws here, and the catch returns whatever was built so far.
            // Digits outside 0–6 match no case and add nothing.
            switch (arrday[1])
            {
              case "1":
                strDayOfWeek += "Monday;";

                break;
              case "2":
                strDayOfWeek += "Tuesday;";

                break;
              case "3":
                strDayOfWeek += "Wednesday;";

                break;
              case "4":
                strDayOfWeek += "Thursday;";

                break;
              case "5":
                strDayOfWeek += "Friday;";

                break;
              case "6":
                strDayOfWeek += "Saturday;";

                break;
              case "0":
                strDayOfWeek += "Sunday;";

                break;
            }
          }
        }
        // A set of exactly Monday to Friday, with no Saturday or Sunday, collapses to "Weekday".
        // The pass-through form is checked here as well.
        if (strDayOfWeek.Contains("Monday") && strDayOfWeek.Contains("Tuesday") && strDayOfWeek.Contains("Wednesday") && strDayOfWeek.Contains("Thursday") && strDayOfWeek.Contains("Friday") && !strDayOfWeek.Contains("Saturday") && !strDayOfWeek.Contains("Sunday"))
        {
          strDayOfWeek = "Weekday";
        }
        // Saturday plus Sunday, with no other day, collapses to "Weekend".
        if (!strDayOfWeek.Contains("Monday") && !strDayOfWeek.Contains("Tuesday") && !strDayOfWeek.Contains("Wednesday") && !strDayOfWeek.Contains("Thursday") && !strDayOfWeek.Contains("Friday") && strDayOfWeek.Contains("Saturday") && strDayOfWeek.Contains("Sunday"))
        {
          strDayOfWeek = "Weekend";
        }
      }
      catch (Exception ex)
      {
        this.m_objLogFile.Error(this.CLASS_NAME + " ===> getWeekDays ", ex);
      }
      // Removes the trailing separator added by the digit form. A null input throws in Contains,
      // is logged, and yields an empty string.
      return strDayOfWeek.TrimEnd(';');
    }

        /// <summary>
        /// Maps a week ordinal to a word with a trailing space. 1–4 give "First " to "Fourth ", 5–7
        /// all give "Last ", and any other number gives an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetStringFromNumber(int pNumber)
    {
      string strOrderNumber = "";

      try
      {
        // The number is matched as text, so 0, negative values and values above 7 hit no case.
        switch (pNumber.ToString())
        {
          case "1":
            strOrderNumber = "First ";

            break;
          case "2":
            strOrderNumber = "Second ";

            break;
          case "3":
            strOrderNumber = "Third ";

            break;
          case "4":
            strOrderNumber = "Fourth ";

            break;
          case "5":
          case "6":
          case "7":
            strOrderNumber = "Last ";

            break;
        }
      }
      catch (Exception ex)
      {
        this.m_objLogFile.Error(this.CLASS_NAME + " ===> GetStringFromNumber ", ex);
      }

      return strOrderNumber;
    }

        /// <summary>
        /// Turns a semicolon list of digit codes (0 is Sunday) or case-insensitive day names into
        /// commas with a final "and". The result replaces the argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapWeekDays(ref string p_weekDays)
    {
      string[] strWeekDays = null;
      string strReturn = string.Empty;
      try
      {
        // A null argument throws here, is logged, and is left null.
        p_weekDays = p_weekDays.Trim();
      strWeekDays = p_weekDays.Split(';');
      foreach (string sTemp in strWeekDays)
      {
        // Empty or unrecognised entries add no name but still receive a comma below.
        if (sTemp.Equals("0"))
        {
          strReturn += "Sunday";
        }
        else if (sTemp.Equals("1"))
        {
          strReturn += "Monday";
        }
        else if (sTemp.Equals("2"))
        {
          strReturn += "Tuesday";
        }
        else if (sTemp.Equals("3"))
        {
          strReturn += "Wednesday";
        }
        else if (sTemp.Equals("4"))
        {
          strReturn += "Thursday";
        }
        else if (sTemp.Equals("5"))
        {
          strReturn += "Friday";
        }
        else if (sTemp.Equals("6"))
        {
          strReturn += "Saturday";
        }
        else
        {
          switch (sTemp.ToLower())
          {
            case "monday":
              strReturn += "Monday";
              break;
            case "tuesday":
              strReturn += "Tuesday";
              break;
            case "wednesday":
              strReturn += "Wednesday";
              break;
            case "thursday":
              strReturn += "Thursday";
              break;
            case "friday":
              strReturn += "Friday";
              break;
            case "saturday":
              strReturn += "Saturday";
              break;
            case "sunday":
              strReturn += "Sunday";
              break;
          }
        }
          strReturn += ",";
      }
          // Trimming removes the trailing comma, as well as leading commas left by unrecognised
          // first entries.
          strReturn = strReturn.Trim(',');
      if (strReturn.Contains(","))
      {
        // The last comma through to the end is cut out. For example, "Monday,Wednesday,Friday"
        // gives ",Friday", which is replaced by " and Friday".
        string cut = strReturn.Substring(strReturn.LastIndexOf(','), strReturn.Length - strReturn.LastIndexOf(','));
        strReturn = strReturn.Replace(cut, " and " + cut.Replace(",", ""));
      }
      // The argument is replaced only on success. On failure after the Trim, it keeps its trimmed
      // value.
      p_weekDays = strReturn;
      }
      catch (Exception ex)
      {
        this.m_objLogFile.Error(this.CLASS_NAME + " ===> MapWeekDays  ", ex);
      }
    }
    #endregion
  }
}
