/*
 * Maps each item kind from SysMessagingItems onto its Redemption RDO counterpart: mail,
 * appointment, distribution list, task, sticky note and journal. Each mapping copies scalar
 * fields, picks a body, sets MessageClass for every kind but mail, and adds attachments.
 * setProperties alone creates and saves an item: it adds an appointment to a folder, maps it, and
 * retries Save while DiskFullContinue holds, raising the drive-full event between tries. The other
 * mapping methods only set properties and do not save the item. A file attachment's bytes go to a
 * temporary file under m_strTempFolderPath, are added to the RDO attachments, and the file is
 * deleted; embedded items go to MapToRDOEmbeddedAttachmentObject. Dates equal to DateTime.MinValue
 * or MaxValue count as unset and are skipped everywhere, and COM objects made here are released
 * with Marshal.ReleaseComObject.
 */
using System;
using System.IO;
using TORTEZA.SysMessagingItems;
using Redemption;

namespace PSTWriter
{
    /// <summary>
    /// Mapping of the items of every kind to their RDO counterparts.
    /// </summary>
    public partial class RedemptionWriter
    {
        /// <summary>
        /// Sets the mail's fields and attachments on the RDO mail.
        /// </summary>
        /// <param name="p_objMail">Source mail</param>
        /// <param name="p_rdoMail">Destination RDO mail</param>
        /// <param name="p_isDraft">Whether the mail goes into the Drafts folder (it is then not marked as sent)</param>
        private void EmailItemToRDOMail(Mail p_objMail, ref RDOMail p_rdoMail, bool p_isDraft)
        {
            // Envelope fields are copied without a null check; the source values go straight to
            // the RDO properties.
            p_rdoMail.Subject = p_objMail.Subject;
            p_rdoMail.To = p_objMail.To;
            p_rdoMail.CC = p_objMail.CC;
            p_rdoMail.BCC = p_objMail.BCC;
            p_rdoMail.SenderName = p_objMail.SenderName;
            p_rdoMail.SenderEmailAddress = p_objMail.SenderEmailAddress;
            p_rdoMail.SenderEmailType = p_objMail.SenderEmailType;
            p_rdoMail.SentOnBehalfOfName = p_objMail.SentOnBehalfOfName;
            p_rdoMail.ReceivedByName = p_objMail.ReceivedByName;
            // Each body is set only when non-empty. When several exist, all are assigned in this
            // order, so RTFBody is assigned last.
            if (!string.IsNullOrEmpty(p_objMail.Body))
                p_rdoMail.Body = p_objMail.Body;
            if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                p_rdoMail.HTMLBody = p_objMail.HTMLBody;
            if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                p_rdoMail.RTFBody = p_objMail.RTFBody;
            // The enum numbers match Outlook's body formats, so 1..3 are cast straight to int, and
            // 0 leaves the RDO format untouched.
            if (p_objMail.BodyFormat != BodyFormat.BODY_FORMAT_UNSPECIFIED)
                p_rdoMail.BodyFormat = (int)p_objMail.BodyFormat;
            // Setting categories can throw; the failure is logged and the rest of the mail is
            // still mapped.
            try
            {
                if (!string.IsNullOrEmpty(p_objMail.Categories))
                    p_rdoMail.Categories = p_objMail.Categories;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EmailItemToRDOMail", "error in setting categories", ex);
            }
            // Only 0, 1 and 2 are written; a value such as -1 or 5 leaves the RDO importance as it
            // was.
            if (p_objMail.Importance >= 0 && p_objMail.Importance <= 2)
                p_rdoMail.Importance = p_objMail.Importance;
            p_rdoMail.Sensitivity = p_objMail.Sensitivity;
            // IsDeleted is carried over as DeleteAfterSubmit.
            p_rdoMail.DeleteAfterSubmit = p_objMail.IsDeleted;
            p_rdoMail.ReadReceiptRequested = p_objMail.ReadReceiptRequested;
            p_rdoMail.OriginatorDeliveryReportRequested = p_objMail.OriginatorDeliveryReportRequested;
            p_rdoMail.FlagStatus = p_objMail.FlagStatus;
            // FlagRequest gates the due date: without a request text, FlagDueBy is not written
            // even if set.
            if (!string.IsNullOrEmpty(p_objMail.FlagRequest))
            {
                p_rdoMail.FlagRequest = p_objMail.FlagRequest;
                if (p_objMail.FlagDueBy != DateTime.MinValue && p_objMail.FlagDueBy != DateTime.MaxValue)
                    p_rdoMail.FlagDueBy = p_objMail.FlagDueBy;
            }
            // With ReminderSet false nothing is written, so the RDO reminder keeps its own state.
            if (p_objMail.ReminderSet)
            {
                p_rdoMail.ReminderSet = true;
                if (p_objMail.ReminderTime != DateTime.MinValue && p_objMail.ReminderTime != DateTime.MaxValue)
                    p_rdoMail.ReminderTime = p_objMail.ReminderTime;
            }
            if (p_objMail.SentOn != DateTime.MinValue && p_objMail.SentOn != DateTime.MaxValue)
                p_rdoMail.SentOn = p_objMail.SentOn;
            // Mail's own ReceivedDateTime is the source here, not the inherited ReceivedTime.
            if (p_objMail.ReceivedDateTime != DateTime.MinValue && p_objMail.ReceivedDateTime != DateTime.MaxValue)
                p_rdoMail.ReceivedTime = p_objMail.ReceivedDateTime;
            // Sent comes from p_isDraft alone; the source mail's Sent flag is not used.
            p_rdoMail.Sent = !p_isDraft;
            p_rdoMail.UnRead = p_objMail.UnRead;
            // The caller's type name lets the embedded-item mapper know what kind of item it
            // attaches to.
            AddAttachments(p_objMail.Attachments, p_rdoMail, p_rdoMail.Attachments, "torteza.sysmessagingitems.mail");
        }

        /// <summary>
        /// Saves an appointment from its fields into the folder.
        /// </summary>
        /// <param name="p_appointmentItem">Source appointment</param>
        /// <param name="p_folder">Destination folder</param>
        /// <returns>True when the appointment was saved</returns>
        private bool setProperties(AppointmentItem p_appointmentItem, RDOFolder p_folder)
        {
            // Name used in this method's log entries.
            const string m_strProcessName = "setProperties";
            // Starts null so the finally block releases only an appointment that Add actually
            // created.
            RDOAppointmentItem rdoAppointment = null;
            bool isItemCreated = false;
            try
            {
                // Creates the appointment inside the folder; a failure here goes to the outer
                // catch and the method returns false.
                rdoAppointment = (RDOAppointmentItem)p_folder.Items.Add(rdoItemType.olAppointmentItem);
                AppointmentItemToRDOAppt(p_appointmentItem, ref rdoAppointment);
                // Save is retried while DiskFullContinue stays true. If the flag is false on
                // entry, nothing is saved and the result is false. A drive-full error raises the
                // event and loops; RaiseOnExportDriveFull clears the flag when nobody handles the
                // event, so the loop ends. Any other error is logged and ends the loop.
                while (DiskFullContinue)
                {
                    try
                    {
                        rdoAppointment.Save();
                        // Success is set only after Save returned, and break leaves the retry
                        // loop.
                        isItemCreated = true;
                        break;
                    }
                    catch (Exception Ex)
                    {
                        // A full disk is recognised only by this text in the exception message.
                        if (Ex.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                        {
                            RaiseOnExportDriveFull();
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, m_strProcessName, Ex);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from Add or mapping are logged; the result stays false.
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, ex);
            }
            finally
            {
                // The COM object is released whether or not the save succeeded.
                if (null != rdoAppointment)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoAppointment);
            }
            return isItemCreated;
        }

        /// <summary>
        /// Sets the appointment's fields and attachments on the RDO appointment.
        /// </summary>
        /// <param name="p_appointmentItem">Source appointment</param>
        /// <param name="p_rdoAppointment">Destination RDO appointment</param>
        private void AppointmentItemToRDOAppt(AppointmentItem p_appointmentItem, ref RDOAppointmentItem p_rdoAppointment)
        {
            p_rdoAppointment.Subject = p_appointmentItem.Subject;
            p_rdoAppointment.Location = p_appointmentItem.Location;
            // Start and End are written only when set; an unset date leaves Redemption's value.
            if (p_appointmentItem.Start != DateTime.MinValue && p_appointmentItem.Start != DateTime.MaxValue)
                p_rdoAppointment.Start = p_appointmentItem.Start;
            if (p_appointmentItem.End != DateTime.MinValue && p_appointmentItem.End != DateTime.MaxValue)
                p_rdoAppointment.End = p_appointmentItem.End;
            p_rdoAppointment.AllDayEvent = p_appointmentItem.AllDayEvent;
            // The int is cast straight to rdoBusyStatus.
            p_rdoAppointment.BusyStatus = (rdoBusyStatus)p_appointmentItem.BusyStatus;
            // Only one body is written: the first non-empty of HTML, plain, RTF. With HTMLBody ""
            // and Body "x", only Body is set.
            if (!string.IsNullOrEmpty(p_appointmentItem.HTMLBody))
                p_rdoAppointment.HTMLBody = p_appointmentItem.HTMLBody;
            else if (!string.IsNullOrEmpty(p_appointmentItem.Body))
                p_rdoAppointment.Body = p_appointmentItem.Body;
            else if (!string.IsNullOrEmpty(p_appointmentItem.RTFBody))
                p_rdoAppointment.RTFBody = p_appointmentItem.RTFBody;
            // Categories are assigned even when null or empty; any error is logged and mapping
            // goes on.
            try
            {
                p_rdoAppointment.Categories = p_appointmentItem.Categories;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AppointmentItemToRDOAppt", "error in setting categories", ex);
            }
            p_rdoAppointment.To = p_appointmentItem.To;
            p_rdoAppointment.CC = p_appointmentItem.CC;
            p_rdoAppointment.SenderName = p_appointmentItem.SenderName;
            p_rdoAppointment.SenderEmailAddress = p_appointmentItem.SenderEmailAddress;
            // Importance and Sensitivity are copied without a range check, unlike the mail
            // mapping.
            p_rdoAppointment.Importance = p_appointmentItem.Importance;
            p_rdoAppointment.Sensitivity = p_appointmentItem.Sensitivity;
            // Reminder sound and time are copied only when the reminder is on.
            if (p_appointmentItem.ReminderSet)
            {
                p_rdoAppointment.ReminderSet = true;
                p_rdoAppointment.ReminderPlaySound = p_appointmentItem.ReminderPlaySound;
                p_rdoAppointment.ReminderSoundFile = p_appointmentItem.ReminderSoundFile;
                if (p_appointmentItem.ReminderTime != DateTime.MinValue && p_appointmentItem.ReminderTime != DateTime.MaxValue)
                    p_rdoAppointment.ReminderTime = p_appointmentItem.ReminderTime;
            }
            // The message class is set explicitly after the fields.
            p_rdoAppointment.MessageClass = "IPM.Appointment";
            p_rdoAppointment.UnRead = p_appointmentItem.UnRead;
            // Attachments are added last, after every field is set.
            AddAttachments(p_appointmentItem.Attachments, p_rdoAppointment, p_rdoAppointment.Attachments, "torteza.sysmessagingitems.appointmentitem");
        }

        /// <summary>
        /// Sets the distribution list's fields, members and attachments on the RDO distribution list.
        /// </summary>
        /// <param name="p_distListItem">Source distribution list</param>
        /// <param name="p_rdoDistList">Destination RDO distribution list</param>
        private void DistListItemToRDODistLst(DistListItem p_distListItem, ref RDODistListItem p_rdoDistList)
        {
            p_rdoDistList.Subject = p_distListItem.Subject;
            // The subject doubles as the list's name.
            p_rdoDistList.DLName = p_distListItem.Subject;
            if (!string.IsNullOrEmpty(p_distListItem.Body))
                p_rdoDistList.Body = p_distListItem.Body;
            // Errors from setting categories are logged and skipped.
            try
            {
                p_rdoDistList.Categories = p_distListItem.Categories;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DistListItemToRDODistLst", "error in setting categories", ex);
            }
            p_rdoDistList.Importance = p_distListItem.Importance;
            p_rdoDistList.Sensitivity = p_distListItem.Sensitivity;
            p_rdoDistList.MessageClass = "IPM.DistList";
            p_rdoDistList.UnRead = p_distListItem.UnRead;
            // A null member list adds no members; the others are added in list order.
            if (p_distListItem.Members != null)
            {
                foreach (DistListMember member in p_distListItem.Members)
                    p_rdoDistList.AddMemberEx(member.Name, member.Address, member.AddressType);
            }
            // Attachments follow the same shared path as mails and appointments.
            AddAttachments(p_distListItem.Attachments, p_rdoDistList, p_rdoDistList.Attachments, "torteza.sysmessagingitems.distlistitem");
        }

        /// <summary>
        /// Adds the attachments to the RDO item: files through the temporary attachment folder, items attached
        /// inside the item as .msg.
        /// </summary>
        /// <param name="p_attachments">Source attachments</param>
        /// <param name="p_rdoItem">Destination RDO item</param>
        /// <param name="p_rdoAttachments">The attachments of the destination RDO item</param>
        /// <param name="p_callerType">Type name of the source item</param>
        private void AddAttachments(AttachmentList p_attachments, object p_rdoItem, RDOAttachments p_rdoAttachments, string p_callerType)
        {
            // A null list is a no-op.
            if (p_attachments == null)
                return;
            // Each attachment has its own try, so a failing one is logged and the rest are still
            // added.
            for (int f = 0; f < p_attachments.Count; f++)
            {
                // Declared per iteration so the finally block releases this attachment's COM
                // object.
                RDOAttachment rdoattachment = null;
                try
                {
                    Attachment attach = p_attachments[f];
                    if (null == attach)
                        continue;
                    // Embedded items that are not OLE objects become nested items. continue skips
                    // the file path, and the finally block still runs and releases whatever the
                    // ref parameter set.
                    if (attach.IsEmbeded && !attach.IsOLEObject)
                    {
                        MapToRDOEmbeddedAttachmentObject(p_callerType, ref p_rdoItem, ref rdoattachment, attach);
                        continue;
                    }
                    // Name order: FileName, else DisplayName, else "Sys_Recovered" plus Extension.
                    // FileName "" with DisplayName "report.pdf" gives "report.pdf"; both empty
                    // with Extension ".bin" gives "Sys_Recovered.bin".
                    string custAttachFileName = !string.IsNullOrEmpty(attach.FileName) ? attach.FileName
                        : !string.IsNullOrEmpty(attach.DisplayName) ? attach.DisplayName : "Sys_Recovered" + attach.Extension;
                    // Invalid file-name characters become '_' before the name is joined to the
                    // temporary folder.
                    string attachFileName = m_strTempFolderPath + Path.DirectorySeparatorChar + removeInvalidChar(custAttachFileName);
                    // WriteAllBytes replaces any file of the same name. A null AsArray throws
                    // ArgumentNullException, which the catch logs.
                    File.WriteAllBytes(attachFileName, attach.AsArray);
                    // OLE objects are added as olOLE and everything else by value, at
                    // attach.Position. FileName is the display name even when the temporary name
                    // came from DisplayName.
                    rdoattachment = p_rdoAttachments.Add(attachFileName, attach.IsOLEObject ? rdoAttachmentType.olOLE : rdoAttachmentType.olByValue,
                        attach.Position, attach.FileName);
                    // The temporary file is deleted only after the attachment has been saved.
                    rdoattachment.Save();
                    File.Delete(attachFileName);
                }
                catch (Exception ex)
                {
                    // Logged per attachment; the loop moves on to the next one.
                    m_objLogFile.LogError(CLASS_NAME, "AddAttachments", "While adding attachment :: ", ex);
                }
                finally
                {
                    // Released on every path, including the embedded continue.
                    if (null != rdoattachment)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoattachment);
                }
            }
        }

        /// <summary>
        /// Sets the task's fields, attachments and recurrence pattern on the RDO task.
        /// </summary>
        private void TaskItemToRDOTask(TaskItem task, ref RDOTaskItem rdoTask)
        {
            // Name used in this method's log entries.
            const string m_strProcessName = "createTaskItem";
            // Filled only for a recurring task without RecurrenceState.
            RDORecurrencePattern taskRecr = null;
            // Body priority is plain, then HTML, then RTF; the first non-empty one is written with
            // its matching BodyFormat. With Body empty, HTMLBody "<p>x</p>" and RTFBody set, only
            // HTML is written, as olFormatHTML.
            bool isBodySet = false;
            rdoTask.ActualWork = task.ActualWork;
            rdoTask.AlternateRecipientAllowed = task.AlternateRecipientAllowed;
            rdoTask.AutoForwarded = task.AutoForwarded;
            rdoTask.BCC = task.BCC;
            rdoTask.BillingInformation = task.BillingInformation;
            if (!string.IsNullOrEmpty(task.Body))
            {
                rdoTask.Body = task.Body;
                rdoTask.BodyFormat = (int)rdoBodyFormat.olFormatPlain;
                isBodySet = true;
            }
            rdoTask.CardData = task.CardData;
            try
            {
                // Categories are assigned even when empty; a failure is logged at information
                // level and mapping goes on.
                rdoTask.Categories = task.Categories;
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogInformation(Ex.Message);
                m_objLogFile.LogInformation(Ex.StackTrace);
            }

            rdoTask.CC = task.CC;
            rdoTask.Companies = task.Companies;
            rdoTask.Complete = task.Complete;
            rdoTask.ConversationTopic = task.ConversationTopic;
            // Each date below is written only when not DateTime.MinValue or MaxValue.
            if (task.DateCompleted != DateTime.MinValue && task.DateCompleted != DateTime.MaxValue)
                rdoTask.DateCompleted = task.DateCompleted;
            if (task.DeferredDeliveryTime != DateTime.MinValue && task.DeferredDeliveryTime != DateTime.MaxValue)
                rdoTask.DeferredDeliveryTime = task.DeferredDeliveryTime;
            // The int is cast straight to rdoTaskDelegationState.
            rdoTask.DelegationState = (rdoTaskDelegationState)task.DelegationState;
            rdoTask.DeleteAfterSubmit = task.DeleteAfterSubmit;
            rdoTask.DownloadPictures = task.DownloadPictures;
            if (task.ExpiryTime != DateTime.MinValue && task.ExpiryTime != DateTime.MaxValue)
                rdoTask.ExpiryTime = task.ExpiryTime;
            if (task.FlagDueBy != DateTime.MinValue && task.FlagDueBy != DateTime.MaxValue)
                rdoTask.FlagDueBy = task.FlagDueBy;
            rdoTask.FlagIcon = task.FlagIcon;
            rdoTask.FlagRequest = task.FlagRequest;
            rdoTask.FlagStatus = task.FlagStatus;
            rdoTask.HidePaperClip = task.HidePaperClip;
            // Written only when no plain body was set before.
            if (!string.IsNullOrEmpty(task.HTMLBody) && !isBodySet)
            {
                rdoTask.HTMLBody = task.HTMLBody;
                rdoTask.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                isBodySet = true;
            }
            rdoTask.Importance = task.Importance;
            rdoTask.InternetCodepage = task.InternetCodepage;
            // The message class is set in the middle of the field copy.
            rdoTask.MessageClass = "IPM.Task";
            // Mileage is skipped only when null; an empty string is written.
            if (null != task.Mileage)
                rdoTask.Mileage = task.Mileage;
            rdoTask.NoAging = task.NoAging;
            rdoTask.Ordinal = task.Ordinal;
            rdoTask.OriginatorDeliveryReportRequested = task.OriginatorDeliveryReportRequested;
            rdoTask.Owner = task.Owner;
            rdoTask.PercentComplete = task.PercentComplete;
            rdoTask.ReadReceiptRequested = task.ReadReceiptRequested;
            rdoTask.ReceivedByEntryID = task.ReceivedByEntryID;
            rdoTask.ReceivedByName = task.ReceivedByName;
            rdoTask.ReceivedOnBehalfOfEntryID = task.ReceivedOnBehalfOfEntryID;
            rdoTask.ReceivedOnBehalfOfName = task.ReceivedOnBehalfOfName;
            if (task.ReceivedTime != DateTime.MinValue && task.ReceivedTime != DateTime.MaxValue)
                rdoTask.ReceivedTime = task.ReceivedTime;
            rdoTask.RecipientReassignmentProhibited = task.RecipientReassignmentProhibited;
            // The override flag is copied even when no reminder is set; the other reminder fields
            // are not.
            rdoTask.ReminderOverrideDefault = task.ReminderOverrideDefault;
            if (task.ReminderSet)
            {
                rdoTask.ReminderPlaySound = task.ReminderPlaySound;
                rdoTask.ReminderSet = task.ReminderSet;
                rdoTask.ReminderSoundFile = task.ReminderSoundFile;
                if (task.ReminderTime != DateTime.MinValue && task.ReminderTime != DateTime.MaxValue)
                    rdoTask.ReminderTime = task.ReminderTime;
            }
            rdoTask.Role = task.Role;
            // Reached only when neither a plain nor an HTML body was written.
            if (!string.IsNullOrEmpty(task.RTFBody) && !isBodySet)
            {
                rdoTask.RTFBody = task.RTFBody;
                rdoTask.BodyFormat = (int)rdoBodyFormat.olFormatRichText;
            }

            rdoTask.SchedulePlusPriority = task.SchedulePlusPriority;
            rdoTask.SenderEmailAddress = task.SenderEmailAddress;
            rdoTask.SenderEmailType = task.SenderEmailType;
            rdoTask.SenderEntryID = task.SenderEntryID;
            rdoTask.SenderName = task.SenderName;
            rdoTask.Sensitivity = task.Sensitivity;
            rdoTask.Sent = task.Sent;
            if (task.SentOn != DateTime.MinValue && task.SentOn != DateTime.MaxValue)
                rdoTask.SentOn = task.SentOn;
            rdoTask.SentOnBehalfOfEmailAddress = task.SentOnBehalfOfEmailAddress;
            rdoTask.SentOnBehalfOfEmailType = task.SentOnBehalfOfEmailType;
            rdoTask.SentOnBehalfOfEntryID = task.SentOnBehalfOfEntryID;
            rdoTask.SentOnBehalfOfName = task.SentOnBehalfOfName;
            if (task.StartDate != DateTime.MinValue && task.StartDate != DateTime.MaxValue)
                rdoTask.StartDate = task.StartDate;
            if (task.DueDate != DateTime.MinValue && task.DueDate != DateTime.MaxValue)
                rdoTask.DueDate = task.DueDate;
            // The int is cast straight to rdoTaskStatus.
            rdoTask.Status = (rdoTaskStatus)task.Status;
            rdoTask.StatusOnCompletionRecipients = task.StatusOnCompletionRecipients;
            rdoTask.StatusUpdateRecipients = task.StatusUpdateRecipients;
            rdoTask.TeamTask = task.TeamTask;
            rdoTask.TotalWork = task.TotalWork;
            rdoTask.Subject = task.Subject;
            rdoTask.To = task.To;
            rdoTask.UnRead = task.UnRead;
            rdoTask.VotingOptions = task.VotingOptions;
            rdoTask.VotingResponse = task.VotingResponse;

            //0-Low importance/1-Normal/2-High importance
            rdoTask["http://schemas.microsoft.com/mapi/proptag/0x00260003"] = task.Priority;

            // Unlike AddAttachments, this loop strips control characters from FileName, uses the
            // loop index as position for plain files, and calls Save once after either branch.
            if (((task.Attachments != null) && (task.Attachments.Count > 0)))
            {
                // One variable serves all iterations; the finally block releases it and resets it
                // to null each time.
                RDOAttachment rdoattachment = null;
                for (int f = 0; (f < task.Attachments.Count); f++)
                {
                    try
                    {
                        Attachment attach = task.Attachments[f];
                        if (!(null == attach))
                        {
                            // A plain file or an OLE object goes through a temporary file; an
                            // embedded non-OLE item goes to the embedded mapper.
                            if (attach.IsEmbeded == false || attach.IsOLEObject == true)
                            {
                                string attachFileName = m_strTempFolderPath;
                                // NUL, CR and LF are removed from the source attachment's FileName
                                // itself, so the change stays on the caller's object.
                                attach.FileName = attach.FileName.Replace("\0", "");
                                attach.FileName = attach.FileName.Replace("\r", "");
                                attach.FileName = attach.FileName.Replace("\n", "");
                                // Same name order as AddAttachments, plus plain "Sys_Recovered"
                                // when Extension is empty too.
                                string custAttachFileName = string.Empty;
                                if (!string.IsNullOrEmpty(attach.FileName))
                                    custAttachFileName = attach.FileName;
                                else if (!string.IsNullOrEmpty(attach.DisplayName))
                                    custAttachFileName = attach.DisplayName;
                                else if (!string.IsNullOrEmpty(attach.Extension))
                                    custAttachFileName = "Sys_Recovered" + attach.Extension;
                                else
                                    custAttachFileName = "Sys_Recovered";

                                // Invalid characters become '_'.
                                custAttachFileName = removeInvalidChar(custAttachFileName);

                                // All three branches build the same path: temporary folder,
                                // separator, sanitised name.
                                if (!string.IsNullOrEmpty(attach.FileName))
                                    attachFileName = attachFileName + Path.DirectorySeparatorChar + custAttachFileName;
                                else if (!string.IsNullOrEmpty(attach.DisplayName))
                                    attachFileName = attachFileName + Path.DirectorySeparatorChar + custAttachFileName;
                                else
                                    attachFileName = attachFileName + Path.DirectorySeparatorChar + custAttachFileName;
                                byte[] attachBytes = attach.AsArray;
                                File.WriteAllBytes(attachFileName, attachBytes);
                                // Plain files go at loop index f and OLE objects at
                                // attach.Position; the third plain attachment is inserted at
                                // position 2.
                                if (!attach.IsOLEObject)
                                    rdoattachment = rdoTask.Attachments.Add(attachFileName, rdoAttachmentType.olByValue, f, attach.FileName);
                                else if (attach.IsOLEObject)
                                    rdoattachment = rdoTask.Attachments.Add(attachFileName, rdoAttachmentType.olOLE, attach.Position, attach.FileName);
                                // The temporary file is deleted after Add, before the Save below.
                                if ((File.Exists(attachFileName)))
                                    File.Delete(attachFileName);
                            }
                            else if (attach.IsEmbeded == true)
                            {
                                // rdoTask is passed through an object variable because the mapper
                                // takes the item by ref as object.
                                object iObj = rdoTask;
                                MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.taskitem", ref iObj, ref rdoattachment, attach);
                                iObj = null;
                            }
                        }
                        attach = null;
                        // One Save covers both branches; for an embedded item it saves what the
                        // mapper returned through rdoattachment.
                        rdoattachment.Save();
                    }
                    catch (Exception ex1)
                    {
                        // A failing attachment is logged and the loop goes on with the next.
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, "While adding attachment :: ", ex1);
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
            // The recurring flag goes to a named MAPI property first, then either the raw state or
            // a built pattern follows.
            if (task.IsRecurring)
            {
                rdoTask["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/8126000B"] = task.IsRecurring;
                // A non-empty RecurrenceState is written as is (else branch), and ObjectRecurrence
                // is then ignored.
                if (string.IsNullOrEmpty(task.RecurrenceState))
                {
                    // The pattern object is fetched even when ObjectRecurrence is null; in that
                    // case nothing more is set on it.
                    taskRecr = rdoTask.GetRecurrencePattern();
                    Recurrence taskRec = task.ObjectRecurrence;
                    if (!(null == task.ObjectRecurrence))
                    {
                        //setting regeneration 

                        switch (task.ObjectRecurrence.RecurrencePattern)
                        {
                            case RecType.Daily:
                                // A missing DailyRecurrence part leaves the pattern untouched.
                                if (null != taskRec.DailyRecurrence)
                                {
                                    taskRecr.RecurrenceType = rdoRecurrenceType.olRecursDaily;
                                    // An Interval of 0 or less keeps the pattern's existing
                                    // interval.
                                    if (taskRec.DailyRecurrence.Interval > 0)
                                        taskRecr.Interval = taskRec.DailyRecurrence.Interval;
                                    // Occurrences are written only with EndAfter and a count from
                                    // 1 to 999. Occurrence 10 with EndAfter gives 10; 1000 is
                                    // skipped.
                                    if (taskRec.DailyRecurrence.Occurrence < 1000 && taskRec.DailyRecurrence.Occurrence > 0 && taskRec.DailyRecurrence.EndAfter == true)
                                        taskRecr.Occurrences = taskRec.DailyRecurrence.Occurrence;
                                    // Regeneration is only switched on here, never off.
                                    if (taskRec.DailyRecurrence.RegenerateNewTask)
                                        taskRecr.REgenerate = true;

                                    // The start date is skipped when it equals either of the two
                                    // parsed dates, year 4500 or year 1, which both mean unset
                                    // here.
                                    if (taskRec.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                        taskRecr.PatternStartDate = taskRec.RecurrenceStartDate;
                                    // 62 = 2+4+8+16+32, Monday to Friday under the mask where 1 is
                                    // Sunday and 64 Saturday.
                                    if (taskRec.DailyRecurrence.EveryWeekDay)
                                        taskRecr.DayOfWeekMask = 62;
                                    taskRecr.NoEndDate = taskRec.DailyRecurrence.NoEndDate;
                                    // Errors while setting the end are ignored, and the pattern
                                    // keeps whatever was already set.
                                    try
                                    {
                                        if (taskRec.DailyRecurrence.EndBy == true)
                                        {
                                            // The end kind is set to end-by-date even when the end
                                            // date itself is one of the unset dates and is not
                                            // written.
                                            taskRecr.PatternEndKind = Redemption.rdoRecurrenceEndKind.rekEndByDate;
                                            if (taskRec.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                taskRecr.PatternEndDate = taskRec.RecurrenceEndDate;
                                        }
                                    }
                                    catch { }
                                }
                                break;
                            case RecType.Weekly:
                                if (null != task.ObjectRecurrence.WeeklyRecurrence)
                                {
                                    // Same interval, count, start and regeneration rules as the
                                    // daily case.
                                    taskRecr.RecurrenceType = rdoRecurrenceType.olRecursWeekly;
                                    if (taskRec.WeeklyRecurrence.Interval > 0)
                                        taskRecr.Interval = taskRec.WeeklyRecurrence.Interval;
                                    if (taskRec.WeeklyRecurrence.Occurrence < 1000 && taskRec.WeeklyRecurrence.Occurrence > 0 && taskRec.WeeklyRecurrence.EndAfter == true)
                                        taskRecr.Occurrences = taskRec.WeeklyRecurrence.Occurrence;

                                    if (taskRec.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                        taskRecr.PatternStartDate = taskRec.RecurrenceStartDate;
                                    if (taskRec.WeeklyRecurrence.RegenerateNewTask)
                                        taskRecr.REgenerate = true;
                                    taskRecr.NoEndDate = taskRec.WeeklyRecurrence.NoEndDate;
                                    // A mask from 1 to 127 is used directly, where 127 is all
                                    // seven days. Otherwise the ';'-separated WeekDays text is
                                    // read.
                                    if (taskRec.WeeklyRecurrence.WeekDaysInNumber > 0 && taskRec.WeeklyRecurrence.WeekDaysInNumber < 128)
                                        taskRecr.DayOfWeekMask = taskRec.WeeklyRecurrence.WeekDaysInNumber;
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(taskRec.WeeklyRecurrence.WeekDays))
                                        {
                                            // Each token "0" to "6" ORs in its day bit, so "1;3;5"
                                            // adds Monday, Wednesday and Friday. Any other token,
                                            // such as a day name, adds nothing.
                                            var weekDayList = taskRec.WeeklyRecurrence.WeekDays.Split(';');
                                            foreach (var days in weekDayList)
                                            {
                                                switch (days)
                                                {
                                                    case "1":
                                                        // OR keeps the bits the pattern mask already had.
                                                        taskRecr.DayOfWeekMask = taskRecr.DayOfWeekMask | (int)OlDayOfWeek.olMonday;
                                                        break;
                                                    case "2":
                                                        taskRecr.DayOfWeekMask = taskRecr.DayOfWeekMask | (int)OlDayOfWeek.olTuesday;
                                                        break;
                                                    case "3":
                                                        taskRecr.DayOfWeekMask = taskRecr.DayOfWeekMask | (int)OlDayOfWeek.olWednesday;
                                                        break;
                                                    case "4":
                                                        taskRecr.DayOfWeekMask = taskRecr.DayOfWeekMask | (int)OlDayOfWeek.olThursday;
                                                        break;
                                                    case "5":
                                                        taskRecr.DayOfWeekMask = taskRecr.DayOfWeekMask | (int)OlDayOfWeek.olFriday;
                                                        break;
                                                    case "6":
                                                        taskRecr.DayOfWeekMask = taskRecr.DayOfWeekMask | (int)OlDayOfWeek.olSaturday;
                                                        break;
                                                    case "0":
                                                        taskRecr.DayOfWeekMask = taskRecr.DayOfWeekMask | (int)OlDayOfWeek.olSunday;
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    // Same end-by handling as the daily case.
                                    try
                                    {
                                        if (taskRec.WeeklyRecurrence.EndBy == true)
                                        {
                                            taskRecr.PatternEndKind = Redemption.rdoRecurrenceEndKind.rekEndByDate;
                                            if (taskRec.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                taskRecr.PatternEndDate = taskRec.RecurrenceEndDate;
                                        }
                                    }
                                    catch { }
                                }
                                break;
                            case RecType.Monthly:
                                if (null != task.ObjectRecurrence.MonthlyRecurrence)
                                {
                                    // MonthNth gives a pattern such as "second Tuesday"; Monthly
                                    // gives a day of the month. The default 0 matches neither, and
                                    // the recurrence type is then left as it was.
                                    if (taskRec.MonthlyRecurrence.RecSubType == RecSubType.MonthNth)
                                        taskRecr.RecurrenceType = Redemption.rdoRecurrenceType.olRecursMonthNth;
                                    else if (taskRec.MonthlyRecurrence.RecSubType == RecSubType.Monthly)
                                        taskRecr.RecurrenceType = Redemption.rdoRecurrenceType.olRecursMonthly;

                                    if (taskRec.MonthlyRecurrence.Interval > 0)
                                        taskRecr.Interval = taskRec.MonthlyRecurrence.Interval;
                                    if (taskRec.MonthlyRecurrence.Occurrence < 1000 && taskRec.MonthlyRecurrence.Occurrence > 0 && taskRec.MonthlyRecurrence.EndAfter == true)
                                        taskRecr.Occurrences = taskRec.MonthlyRecurrence.Occurrence;

                                    if (taskRec.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                        taskRecr.PatternStartDate = taskRec.RecurrenceStartDate;

                                    // The weekday mask is taken only from 1 to 127.
                                    if (taskRec.MonthlyRecurrence.WeekDaysInNumber > 0 && taskRec.MonthlyRecurrence.WeekDaysInNumber < 128)
                                        taskRecr.DayOfWeekMask = taskRec.MonthlyRecurrence.WeekDaysInNumber;

                                    // Week 1 to 5 becomes the Instance, 5 being the last week.
                                    if (taskRec.MonthlyRecurrence.Week>0 && taskRec.MonthlyRecurrence.Week < 6)
                                        taskRecr.Instance = taskRec.MonthlyRecurrence.Week;

                                    if (taskRec.MonthlyRecurrence.RegenerateNewTask)
                                        taskRecr.REgenerate = true;
                                    // NoEndDate is copied as is; the end-by block may set the end
                                    // kind afterwards.
                                    taskRecr.NoEndDate = taskRec.MonthlyRecurrence.NoEndDate;
                                    try
                                    {
                                        if (taskRec.MonthlyRecurrence.EndBy == true)
                                        {
                                            taskRecr.PatternEndKind = Redemption.rdoRecurrenceEndKind.rekEndByDate;
                                            if (taskRec.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                taskRecr.PatternEndDate = taskRec.RecurrenceEndDate;
                                        }
                                    }
                                    catch { }
                                }
                                break;
                            case RecType.Yearly:
                                if (null != task.ObjectRecurrence.YearlyRecurrence)
                                {

                                    // Filled below by setInstanceValue and setWeekDayValue from
                                    // the yearly enums.
                                    int yearlyRecInstance = 0, yearlyDayOfWeek = 0;
                                    // Same selection as monthly: YearNth gives a weekday of a
                                    // week, Yearly a fixed date, any other value leaves the type.
                                    if (taskRec.YearlyRecurrence.RecSubType == RecSubType.YearNth)
                                        taskRecr.RecurrenceType = Redemption.rdoRecurrenceType.olRecursYearNth;
                                    else if (taskRec.YearlyRecurrence.RecSubType == RecSubType.Yearly)
                                        taskRecr.RecurrenceType = Redemption.rdoRecurrenceType.olRecursYearly;
                                    if (taskRec.YearlyRecurrence.Occurrence < 1000 && taskRec.YearlyRecurrence.Occurrence > 0 && taskRec.YearlyRecurrence.EndAfter == true)
                                        taskRecr.Occurrences = taskRec.YearlyRecurrence.Occurrence;
                                    if (taskRec.RecurrenceStartDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceStartDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                        taskRecr.PatternStartDate = taskRec.RecurrenceStartDate;
                                    taskRecr.NoEndDate = taskRec.YearlyRecurrence.NoEndDate;
                                    if (taskRec.YearlyRecurrence.RegenerateNewTask)
                                        taskRecr.REgenerate = true;

                                    // An Interval of 0 or less keeps the pattern's existing
                                    // interval.
                                    if (taskRec.YearlyRecurrence.Interval > 0)
                                        taskRecr.Interval = taskRec.YearlyRecurrence.Interval;
                                    // Int32.Parse throws FormatException on non-numeric text, and
                                    // nothing in this method catches it.
                                    if (!string.IsNullOrEmpty(taskRec.YearlyRecurrence.DayOfMonth))
                                        taskRecr.DayOfMonth = Int32.Parse(taskRec.YearlyRecurrence.DayOfMonth);

                                    //Needed to work around Redemption mapping, weird as it seems.
                                    setInstanceValue(ref yearlyRecInstance, taskRec.YearlyRecurrence.WeekEnum);
                                    // Only 1 to 5 becomes the Instance.
                                    if (yearlyRecInstance > 0 && yearlyRecInstance < 6)
                                        taskRecr.Instance = yearlyRecInstance;
                                    setWeekDayValue(ref yearlyDayOfWeek, taskRec.YearlyRecurrence.WeekDaysEnum);
                                    // The weekday value is written unchecked, unlike Instance.
                                    taskRecr.DayOfWeekMask = yearlyDayOfWeek;

                                    // Same end-by handling as the other cases.
                                    try
                                    {
                                        if (taskRec.YearlyRecurrence.EndBy == true)
                                        {
                                            taskRecr.PatternEndKind = Redemption.rdoRecurrenceEndKind.rekEndByDate;
                                            if (taskRec.RecurrenceEndDate != DateTime.Parse("1/1/4500 12:00:00 AM") && taskRec.RecurrenceEndDate != DateTime.Parse("1/1/0001 12:00:00 AM"))
                                                taskRecr.PatternEndDate = taskRec.RecurrenceEndDate;
                                        }
                                    }
                                    catch { }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // The raw recurrence state text is written to its named property; a failure is
                    // logged and the task keeps its other fields.
                    try
                    {
                        if (!string.IsNullOrEmpty(task.RecurrenceState))
                            rdoTask["http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81160102"] = task.RecurrenceState;
                    }
                    catch (Exception ex1)
                    {
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, "While setting the recurrence state :: ", ex1);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the sticky note's fields and attachments on the RDO note.
        /// </summary>
        private void NoteItemToRDONote(NoteItem noteItem, ref RDONoteItem rdoNote)
        {
            // Name used in this method's log entries.
            const string m_strProcessName = "SaveNoteItemToPST";
            rdoNote.AlternateRecipientAllowed = noteItem.AlternateRecipientAllowed;
            rdoNote.AutoForwarded = noteItem.AutoForwarded;
            rdoNote.BCC = noteItem.BCC;
            // A null subject is written as an empty string.
            if (null == noteItem.Subject)
                rdoNote.Subject = string.Empty;
            else
                rdoNote.Subject = noteItem.Subject;
            if (!string.IsNullOrEmpty(noteItem.Body))
                rdoNote.Body = noteItem.Body;
            // BodyFormat is written before the HTML and RTF bodies below are assigned.
            rdoNote.BodyFormat = noteItem.BodyFormat;
            try
            {
                // Categories are assigned even when empty; a failure is logged.
                rdoNote.Categories = noteItem.Categories;
            }
            catch (Exception ex1)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, "error in setting categories", ex1);
            }
            rdoNote.CC = noteItem.CC;
            // The int is cast straight to rdoNoteColor.
            rdoNote.Color = (rdoNoteColor)noteItem.Color;
            rdoNote.Companies = noteItem.Companies;
            // Any error setting the conversation index is ignored.
            try
            {
                rdoNote.ConversationIndex = noteItem.ConversationIndex;
            }
            catch { }
            rdoNote.ConversationTopic = noteItem.ConversationTopic;
            try
            {
                // The creation time goes through the "DAV:creationdate" property after a fixed 5 h
                // 30 min is subtracted: 10:00 is written as 04:30. Errors are ignored.
                TimeSpan ts = new TimeSpan(5, 30, 0);
                if (noteItem.CreationTime != DateTime.MinValue && noteItem.CreationTime != DateTime.MaxValue)
                    rdoNote["DAV:creationdate"] = noteItem.CreationTime.Subtract(ts);
            }
            catch { }
            if (noteItem.DeferredDeliveryTime != DateTime.MinValue && noteItem.DeferredDeliveryTime != DateTime.MaxValue)
                rdoNote.DeferredDeliveryTime = noteItem.DeferredDeliveryTime;
            rdoNote.DownloadPictures = noteItem.DownloadPictures;
            if (noteItem.ExpiryTime != DateTime.MaxValue && noteItem.ExpiryTime != DateTime.MinValue)
                rdoNote.ExpiryTime = noteItem.ExpiryTime;
            if (noteItem.FlagDueBy != DateTime.MinValue && noteItem.FlagDueBy != DateTime.MaxValue)
                rdoNote.FlagDueBy = noteItem.FlagDueBy;
            rdoNote.FlagIcon = noteItem.FlagIcon;
            rdoNote.FlagRequest = noteItem.FlagRequest;
            rdoNote.FlagStatus = noteItem.FlagStatus;
            // Window geometry is copied straight over.
            rdoNote.Height = noteItem.Height;
            rdoNote.HidePaperClip = noteItem.HidePaperClip;
            // HTML, then RTF further down, are assigned when non-empty, after Body and BodyFormat.
            if (!string.IsNullOrEmpty(noteItem.HTMLBody))
                rdoNote.HTMLBody = noteItem.HTMLBody;
            rdoNote.Importance = noteItem.Importance;
            rdoNote.InternetCodepage = noteItem.InternetCodepage;
            rdoNote.Left = noteItem.Left;
            rdoNote.Mileage = noteItem.Mileage;
            rdoNote.NoAging = noteItem.NoAging;
            rdoNote.OriginatorDeliveryReportRequested = noteItem.OriginatorDeliveryReportRequested;
            rdoNote.ReadReceiptRequested = noteItem.ReadReceiptRequested;
            rdoNote.ReceivedByEntryID = noteItem.ReceivedByEntryID;
            rdoNote.ReceivedByName = noteItem.ReceivedByName;
            rdoNote.ReceivedOnBehalfOfEntryID = noteItem.ReceivedOnBehalfOfEntryID;
            rdoNote.ReceivedOnBehalfOfName = noteItem.ReceivedOnBehalfOfName;
            if (noteItem.ReceivedTime != DateTime.MaxValue && noteItem.ReceivedTime != DateTime.MinValue)
                rdoNote.ReceivedTime = noteItem.ReceivedTime;
            rdoNote.RecipientReassignmentProhibited = noteItem.RecipientReassignmentProhibited;
            // Reminder fields are copied only when the reminder is on.
            if (noteItem.ReminderSet)
            {
                rdoNote.ReminderOverrideDefault = noteItem.ReminderOverrideDefault;
                rdoNote.ReminderPlaySound = noteItem.ReminderPlaySound;
                rdoNote.ReminderSet = noteItem.ReminderSet;
                rdoNote.ReminderSoundFile = noteItem.ReminderSoundFile;
                if (noteItem.ReminderTime != DateTime.MinValue && noteItem.ReminderTime != DateTime.MaxValue)
                    rdoNote.ReminderTime = noteItem.ReminderTime;
            }
            if (!(string.IsNullOrEmpty(noteItem.RTFBody)))
                rdoNote.RTFBody = noteItem.RTFBody;
            rdoNote.SenderEmailAddress = noteItem.SenderEmailAddress;
            rdoNote.SenderEmailType = noteItem.SenderEmailType;
            rdoNote.SenderEntryID = noteItem.SenderEntryID;
            rdoNote.SenderName = noteItem.SenderName;
            rdoNote.Sensitivity = noteItem.Sensitivity;
            rdoNote.Sent = noteItem.Sent;
            if (noteItem.SentOn != DateTime.MaxValue && noteItem.SentOn != DateTime.MinValue)
                rdoNote.SentOn = noteItem.SentOn;
            rdoNote.SentOnBehalfOfEmailAddress = noteItem.SentOnBehalfOfEmailAddress;
            rdoNote.SentOnBehalfOfEmailType = noteItem.SentOnBehalfOfEmailType;
            rdoNote.SentOnBehalfOfEntryID = noteItem.SentOnBehalfOfEntryID;
            rdoNote.SentOnBehalfOfName = noteItem.SentOnBehalfOfName;
            rdoNote.Top = noteItem.Top;
            // The message class is set near the end of the field copy.
            rdoNote.MessageClass = "IPM.StickyNote";
            rdoNote.To = noteItem.To;
            rdoNote.UnRead = noteItem.UnRead;
            rdoNote.VotingOptions = noteItem.VotingOptions;
            rdoNote.VotingResponse = noteItem.VotingResponse;

            // This loop has no try, so an error adding an attachment leaves the whole method.
            if (((noteItem.Attachments != null) && (noteItem.Attachments.Count > 0)))
            {
                for (int f = 0; (f < noteItem.Attachments.Count); f++)
                {
                    Attachment attach = noteItem.Attachments[f];
                    // Every non-embedded attachment, OLE or not, is added by value at the loop
                    // index.
                    if ((attach != null) && (attach.IsEmbeded == false))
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
                        File.WriteAllBytes(attachFileName, attachBytes);
                        // Added and released at once; this loop makes no Save call on the
                        // attachment.
                        RDOAttachment fileAttachment = rdoNote.Attachments.Add(attachFileName, rdoAttachmentType.olByValue, f, attach.FileName);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(fileAttachment);
                        // The temporary file is removed right after Add.
                        if ((File.Exists(attachFileName)))
                            File.Delete(attachFileName);
                    }
                    else if (attach != null && attach.IsEmbeded == true)
                    {
                        object iObj = rdoNote;
                        RDOAttachment rdoattachment = null;
                        MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.noteitem", ref iObj, ref rdoattachment, attach);
                        if (!(null == rdoattachment))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoattachment);
                            rdoattachment = null;
                        }
                        iObj = null;
                    }
                    attach = null;
                }
            }
        }

        /// <summary>
        /// Sets the journal entry's fields and attachments on the RDO journal item.
        /// </summary>
        private void JournalItemToRDOJrnl(JournalItem journalItem, ref RDOJournalItem rdoJournal)
        {
            // Name used in this method's log entries.
            const string m_strProcessName = "createJournalItem";
            rdoJournal.AlternateRecipientAllowed = journalItem.AlternateRecipientAllowed;
            rdoJournal.AutoForwarded = journalItem.AutoForwarded;
            rdoJournal.BCC = journalItem.BCC;
            rdoJournal.BillingInformation = journalItem.BillingInformation;
            // Only one body is written: the first non-empty of HTML, plain, RTF.
            if (!string.IsNullOrEmpty(journalItem.HTMLBody))
                rdoJournal.HTMLBody = journalItem.HTMLBody;
            else if (!string.IsNullOrEmpty(journalItem.Body))
                rdoJournal.Body = journalItem.Body;
            else if (!string.IsNullOrEmpty(journalItem.RTFBody))
                rdoJournal.RTFBody = journalItem.RTFBody;
            try
            {
                // Categories are assigned even when empty; a failure is logged.
                rdoJournal.Categories = journalItem.Categories;
            }
            catch (Exception ex1)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, "error in setting categories", ex1);
            }
            rdoJournal.CC = journalItem.CC;
            rdoJournal.Companies = journalItem.Companies;
            rdoJournal.ConversationTopic = journalItem.ConversationTopic;
            if (journalItem.DeferredDeliveryTime != DateTime.MinValue && journalItem.DeferredDeliveryTime != DateTime.MaxValue)
                rdoJournal.DeferredDeliveryTime = journalItem.DeferredDeliveryTime;
            rdoJournal.DeleteAfterSubmit = journalItem.DeleteAfterSubmit;
            rdoJournal.DocPosted = journalItem.DocPosted;
            rdoJournal.DocPrinted = journalItem.DocPrinted;
            rdoJournal.DocRouted = journalItem.DocRouted;
            rdoJournal.DocSaved = journalItem.DocSaved;
            // Contacts are written to a calendar contact property only when non-empty.
            if (journalItem.Contacts != null && journalItem.Contacts != "")
                rdoJournal["urn:schemas:calendar:contact"] = journalItem.Contacts;
            rdoJournal.DownloadPictures = journalItem.DownloadPictures;
            if (journalItem.End != DateTime.MinValue && journalItem.End != DateTime.MaxValue)
                rdoJournal.End = journalItem.End;
            if (journalItem.ExpiryTime != DateTime.MinValue && journalItem.ExpiryTime != DateTime.MaxValue)
                rdoJournal.ExpiryTime = journalItem.ExpiryTime;
            if (journalItem.FlagDueBy != DateTime.MinValue && journalItem.FlagDueBy != DateTime.MaxValue)
                rdoJournal.FlagDueBy = journalItem.FlagDueBy;
            rdoJournal.FlagIcon = journalItem.FlagIcon;
            rdoJournal.FlagRequest = journalItem.FlagRequest;
            rdoJournal.FlagStatus = journalItem.FlagStatus;
            rdoJournal.HidePaperClip = journalItem.HidePaperClip;
            rdoJournal.Importance = journalItem.Importance;
            rdoJournal.InternetCodepage = journalItem.InternetCodepage;
            // The message class is set in the middle of the field copy.
            rdoJournal.MessageClass = "IPM.Activity";
            rdoJournal.Mileage = journalItem.Mileage;
            rdoJournal.NoAging = journalItem.NoAging;
            rdoJournal.OriginatorDeliveryReportRequested = journalItem.OriginatorDeliveryReportRequested;
            rdoJournal.ReadReceiptRequested = journalItem.ReadReceiptRequested;
            rdoJournal.ReceivedByEntryID = journalItem.ReceivedByEntryID;
            rdoJournal.ReceivedByName = journalItem.ReceivedByName;
            rdoJournal.ReceivedOnBehalfOfEntryID = journalItem.ReceivedOnBehalfOfEntryID;
            rdoJournal.ReceivedOnBehalfOfName = journalItem.ReceivedOnBehalfOfName;
            if (journalItem.ReceivedTime != DateTime.MinValue && journalItem.ReceivedTime != DateTime.MaxValue)
                rdoJournal.ReceivedTime = journalItem.ReceivedTime;
            rdoJournal.RecipientReassignmentProhibited = journalItem.RecipientReassignmentProhibited;
            if (journalItem.ReminderSet)
            {
                rdoJournal.ReminderOverrideDefault = journalItem.ReminderOverrideDefault;
                rdoJournal.ReminderPlaySound = journalItem.ReminderPlaySound;
                rdoJournal.ReminderSet = journalItem.ReminderSet;
                rdoJournal.ReminderSoundFile = journalItem.ReminderSoundFile;
                if (journalItem.ReminderTime != DateTime.MaxValue && journalItem.ReminderTime != DateTime.MinValue)
                    rdoJournal.ReminderTime = journalItem.ReminderTime;
            }
            rdoJournal.SenderEmailAddress = journalItem.SenderEmailAddress;
            rdoJournal.SenderEmailType = journalItem.SenderEmailType;
            rdoJournal.SenderEntryID = journalItem.SenderEntryID;
            rdoJournal.SenderName = journalItem.SenderName;
            rdoJournal.Sensitivity = journalItem.Sensitivity;
            if (journalItem.SentOn != DateTime.MinValue && journalItem.SentOn != DateTime.MaxValue)
                rdoJournal.SentOn = journalItem.SentOn;
            rdoJournal.SentOnBehalfOfEmailAddress = journalItem.SentOnBehalfOfEmailAddress;
            rdoJournal.SentOnBehalfOfEmailType = journalItem.SentOnBehalfOfEmailType;
            rdoJournal.SentOnBehalfOfEntryID = journalItem.SentOnBehalfOfEntryID;
            rdoJournal.SentOnBehalfOfName = journalItem.SentOnBehalfOfName;
            if (journalItem.Start != DateTime.MinValue && journalItem.Start != DateTime.MaxValue)
                rdoJournal.Start = journalItem.Start;
            rdoJournal.Subject = journalItem.Subject;
            rdoJournal.To = journalItem.To;
            // The journal Type comes from Type, or from EntryID when Type is null; when both are
            // null nothing is set. Errors are logged.
            try
            {
                if (null != journalItem.Type)
                {
                    rdoJournal.Type = journalItem.Type;
                }
                else
                {
                    if (null != journalItem.EntryID)
                    {
                        rdoJournal.Type = journalItem.EntryID;
                    }
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, m_strProcessName, " Exception while setting type :" + exc);
            }
            rdoJournal.UnRead = journalItem.UnRead;
            rdoJournal.VotingOptions = journalItem.VotingOptions;
            rdoJournal.VotingResponse = journalItem.VotingResponse;
            // A negative duration is skipped; 0 and above are written.
            if (journalItem.Duration >= 0)
                rdoJournal.Duration = journalItem.Duration;

            // Same per-attachment try, naming and positions as the task loop, but without cleaning
            // FileName and without a Save call.
            if (((journalItem.Attachments != null) && (journalItem.Attachments.Count > 0)))
            {
                RDOAttachment rdoattachment = null;
                for (int f = 0; (f < journalItem.Attachments.Count); f++)
                {
                    try
                    {
                        Attachment attach = journalItem.Attachments[f];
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
                                File.WriteAllBytes(attachFileName, attachBytes);
                                // Plain files go at loop index f and OLE objects at
                                // attach.Position.
                                if (!attach.IsOLEObject)
                                    rdoattachment = rdoJournal.Attachments.Add(attachFileName, rdoAttachmentType.olByValue, f, attach.FileName);
                                else if (attach.IsOLEObject)
                                    rdoattachment = rdoJournal.Attachments.Add(attachFileName, rdoAttachmentType.olOLE, attach.Position, attach.FileName);
                                // The temporary file is removed right after Add.
                                if ((File.Exists(attachFileName)))
                                    File.Delete(attachFileName);
                            }
                            else if (attach.IsEmbeded == true)
                            {
                                // rdoJournal is passed through an object variable because the
                                // mapper takes the item by ref as object.
                                object iObj = rdoJournal;
                                MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.journalitem", ref iObj, ref rdoattachment, attach);
                                iObj = null;
                            }
                        }
                        attach = null;
                    }
                    catch (Exception ex1)
                    {
                        m_objLogFile.LogError(CLASS_NAME, m_strProcessName, "While adding attachment :: ", ex1);
                    }
                    finally
                    {
                        // Released and reset each iteration so the next attachment starts from
                        // null.
                        if (!(null == rdoattachment))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoattachment);
                            rdoattachment = null;
                        }
                    }
                }
            }
        }
    }
}
