/*
 * Computes hash strings for mail, appointment and document-metadata items and builds EML files
 * from Mail items for this partial class. Each hash method creates a HashCodeCalculator and uses
 * the overload that takes a property list when the shared MD5PropertyList field is non-empty, and
 * the default overload otherwise; exceptions are logged and an empty string is returned. The EML
 * converter fills a Chilkat.Email in a fixed order: date, headers, body text, attachments
 * (embedded mails are converted recursively into temporary files), recipients, sender, subject,
 * priority, and then it saves. Temporary files from the EML path collect in the shared
 * m_tempPathAttachment list, and only the outermost call (isRecursive 0) deletes them. Smaller
 * helpers copy header-dictionary values into an Aspose MailMessage, convert an EML file to MSG
 * through Aspose after a one-time validation step, cut the extension from a file name, and pack a
 * DateTime into eight file-time bytes.
 */
using Aspose.Email.Mapi;
using TORTEZA.SysMessagingItems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;

namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
    {
        #region SHA256

        /// <summary>
        /// Hashes any object over the named properties using the SHA256 mode of
        /// HashCodeCalculator.getHash; which members are read and how they are combined is left to
        /// getHash.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256ValueOfGivenObject(object pObj, List<string> psha256HashPropertiesList)
        {
            // Starts empty so that a thrown exception still returns "" to the caller instead of
            // null.
            string lstrSHA256Value = string.Empty;
            HashCodeCalculator lHashCodeCal = null;
            try
            {
                lHashCodeCal = new HashCodeCalculator();

                // A fresh calculator is built on every call, so no hashing state carries over
                // between objects.
                lstrSHA256Value = lHashCodeCal.getHash(pObj, psha256HashPropertiesList, TORTEZA.MailExaminerCommon.enum_hash.SHA256);
            }
            catch (Exception e) { m_objLogFile.Error(this.CLASS_NAME + "GetSHA256ValueOfGivenObject", e); }
            // Callers cannot tell a failure from a real hash except by the empty string, because
            // the exception is only logged under CLASS_NAME plus the method label.
            return lstrSHA256Value;

        }

        /// <summary>
        /// GetSHA256Value
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256Value(Mail p_objMail)
        {
            // This text is used only as the method label in the error log, joined to CLASS_NAME.
            string strMethodName = "GetSHA1Value()";
            string hashVal = string.Empty;
            HashCodeCalculator lHashCodeCal = null;

            try
            {
                lHashCodeCal = new HashCodeCalculator();
                // MD5PropertyList is a field shared by every hash method here; when it is null or
                // has no entries, the overload without a list decides which mail fields feed the
                // SHA-256 value.
                if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                    hashVal = lHashCodeCal.getMailSHA256HashCode(p_objMail, MD5PropertyList);
                else
                    hashVal = lHashCodeCal.getMailSHA256HashCode(p_objMail);
            }
            catch (Exception e)
            {
                // The exception is swallowed after logging, so hashVal stays "" when hashing
                // fails.
                m_objLogFile.Error(this.CLASS_NAME + strMethodName, e);
            }
            // Returns the calculator's string, or "" when an exception was raised.
            return hashVal;
        }
        /// <summary>
        /// To find the SHA-1 value of the passed Mail Item
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA1ValueGeneric(object p_obj)
        {
            // Log label only; each case below reports errors under it.
            string strMethodName = "GetSHA1ValueGeneric";
            string hashVal = string.Empty;
            HashCodeCalculator lHashCodeCal = null;
            // Dispatch uses the short runtime type name, so a type whose name matches none of the
            // three cases falls through and gets "". GetType() runs outside every try block, so a
            // null argument raises to the caller instead of being logged.
            string strType = p_obj.GetType().Name;
            switch (strType)
            {
                // With a property list, appointments go through GetCalendarSHA1HashCode; without
                // one, they go through GetAppointmentSHA1HashCode.
                case "AppointmentItem":

                    // Each case has its own try, so a failed cast or hash only logs and leaves
                    // hashVal empty.
                    try
                    {
                        AppointmentItem lObjAppointmentItem = (AppointmentItem)p_obj;
                        lHashCodeCal = new HashCodeCalculator();
                        if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                            hashVal = lHashCodeCal.GetCalendarSHA1HashCode(lObjAppointmentItem, MD5PropertyList);
                        else
                            hashVal = lHashCodeCal.GetAppointmentSHA1HashCode(lObjAppointmentItem);
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Error(this.CLASS_NAME + strMethodName, e);
                    }
                    break;
                // Mail items use the same getMailSHA1HashCode name for both the list and the
                // no-list overloads.
                case "Mail":
                    try
                    {
                        Mail lObjMail = (Mail)p_obj;
                        lHashCodeCal = new HashCodeCalculator();
                        if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                            hashVal = lHashCodeCal.getMailSHA1HashCode(lObjMail, MD5PropertyList);
                        else
                            hashVal = lHashCodeCal.getMailSHA1HashCode(lObjMail);
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Error(this.CLASS_NAME + strMethodName, e);
                    }
                    break;
                // Document metadata is hashed with GetDocumentSHA1HashCode, with or without the
                // shared property list.
                case "MetaDataProperties":
                    try
                    {
                        MetaDataProperties lObjMetaDataProperties = (MetaDataProperties)p_obj;
                        lHashCodeCal = new HashCodeCalculator();
                        if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                            hashVal = lHashCodeCal.GetDocumentSHA1HashCode(lObjMetaDataProperties, MD5PropertyList);
                        else
                            hashVal = lHashCodeCal.GetDocumentSHA1HashCode(lObjMetaDataProperties);
                    }
                    catch (Exception e)
                    {
                        m_objLogFile.Error(this.CLASS_NAME + strMethodName, e);
                    }
                    break;

            }
            // Empty when the type name matched no case or when the chosen branch threw.
            return hashVal;
        }
        /// <summary>
        /// To find the SHA-256 value of the passed Appointment Item
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256Value(AppointmentItem p_objAppointmentItem)
        {
            // Log label that tells this overload apart from the Mail and metadata versions in the
            // error log.
            string strMethodName = "GetSHA256Value : AppointmentItem";
            string hashVal = string.Empty;
            HashCodeCalculator lHashCodeCal = null;
            try
            {
                lHashCodeCal = new HashCodeCalculator();
                // As in the SHA-1 path, a property list sends the item through the calendar
                // variant, and no list sends it through the appointment variant.
                if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                    hashVal = lHashCodeCal.GetCalendarSHA256HashCode(p_objAppointmentItem, MD5PropertyList);
                else
                    hashVal = lHashCodeCal.GetAppointmentSHA256HashCode(p_objAppointmentItem);
            }
            catch (Exception e)
            {
                // Logged and swallowed; the caller receives "".
                m_objLogFile.Error(this.CLASS_NAME + strMethodName, e);
            }
            return hashVal;
        }
        /// <summary>
        /// To find the SHA-256 value of the passed MetaDataProperties Item
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256Value(MetaDataProperties p_objMetaDataProperties)
        {
            // Label passed to the error log for failures in this overload.
            string strMethodName = "GetSHA256Value()";
            string hashVal = string.Empty;
            HashCodeCalculator lHashCodeCal = null;
            try
            {
                lHashCodeCal = new HashCodeCalculator();
                // Same list-or-default choice as the other hash methods, using the SHA-256
                // document hash.
                if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                    hashVal = lHashCodeCal.GetDocumentSHA256HashCode(p_objMetaDataProperties, MD5PropertyList);
                else
                    hashVal = lHashCodeCal.GetDocumentSHA256HashCode(p_objMetaDataProperties);
            }
            catch (Exception e)
            {
                m_objLogFile.Error(this.CLASS_NAME + strMethodName, e);
            }
            // Returns the hash text, or "" after a logged exception.
            return hashVal;
        }

        #endregion



        #region Load Existing Emails

        /// <summary>
        /// Add the internet header values of the dictionary to the header of the mail message
        /// </summary>
        /// <param name="p_dictInternetHeadProps">internet header values</param>
        /// <param name="f_createMSG">mail message</param>
        /// <param name="p_bAddContenTypeToHeader">whether the Content-Type header is added</param>
        /// <returns>true if a header value was found</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool addDictValuesToMsgHeader(Dictionary<string, ArrayList> p_dictInternetHeadProps, ref Aspose.Email.MailMessage f_createMSG, bool p_bAddContenTypeToHeader)
        {
            // Returns false before reading the dictionary when there is no message or its header
            // collection renders as an empty string.
            if ((f_createMSG == null) || string.IsNullOrEmpty(f_createMSG.Headers.ToString()))
                return false;

            // Set only when an entry with at least one value reaches the end of its handling; it
            // is the return value.
            bool headerFound = false;

            // These keys are skipped outright; the match is case-sensitive, so keys such as "CC"
            // or "bcc" pass here and are caught by the lower-case test below.
            ArrayList notApplicableHeaders = new ArrayList() { "To", "From", "Cc", "Subject", "BCc" };
            // Any exception during the walk is swallowed, and headerFound keeps whatever value it
            // had reached.
            try
            {
                // A null or empty dictionary adds nothing, and the method returns false.
                if (p_dictInternetHeadProps != null && p_dictInternetHeadProps.Count > 0)
                {
                    foreach (KeyValuePair<string, System.Collections.ArrayList> entry in p_dictInternetHeadProps)
                    {
                        // Content-Type is dropped unless the caller asked for it; CompareTo
                        // returns 0 only when the key equals CONTENT_TYPE.
                        if ((!p_bAddContenTypeToHeader && entry.Key.CompareTo(CONTENT_TYPE) == 0) || notApplicableHeaders.Contains(entry.Key))
                            continue;

                        // Entries whose value list is null or empty are ignored and do not count
                        // as a found header.
                        if (entry.Value != null && entry.Value.Count > 0)
                        {
                            // A non-empty first value makes every value of the entry a header
                            // line; when the first value is null or empty, only a Message-ID key
                            // has any effect.
                            if (!string.IsNullOrEmpty((string)entry.Value[0]))
                            {
                                try
                                {
                                    //This case is for TO Tag having TO string, Which is invalid in CDO and header gets dropped.
                                    if(entry.Key.ToLower() == "to" || entry.Key.ToLower() == "cc" || entry.Key.ToLower() == "bcc")
                                    {
                                        // This continue leaves the entry before headerFound is
                                        // set, so a dictionary holding only recipient keys returns
                                        // false.
                                        continue;
                                    }

                                    // Add_ is called once per value, so a key with two values,
                                    // such as two Received lines, becomes two header fields in
                                    // list order.
                                    f_createMSG.Headers.Add_(entry.Key, (string)entry.Value[0]);

                                    // Values after the first are appended under the same key; a
                                    // one-value list skips the loop.
                                    if (entry.Value.Count > 1)
                                    {
                                        for (int i = 1; i < entry.Value.Count; i++)
                                            f_createMSG.Headers.Add_(entry.Key, (string)entry.Value[i]);
                                    }
                                }
                                catch (Exception e) { }
                            }
                            else if (entry.Key == "Message-ID")
                            {
                                // Assigns the message id from that first value even though it is
                                // null or empty.
                                f_createMSG.MessageId = (string)entry.Value[0];
                            }
                            // Reached even when Add_ threw inside the inner try, because that
                            // exception is swallowed.
                            headerFound = true;
                        }
                    }
                }
            }
            catch (Exception e) { }

            // True when at least one entry with values was processed past the recipient check.
            return headerFound;
        }
        #endregion

        #region Chilkat emls

        /// <summary>
        /// To convert Email Item to EML File
        /// </summary>
        /// <param name="p_emailItem"></param>
        /// <param name="p_emlFilePath"></param>
        /// <param name="p_tempFolderPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool convertEmailItemToEml(ref Mail p_emailItem, string p_emlFilePath, string p_tempFolderPath)
        {
            // Passes 0 to mark a top-level call, so the temporary files of embedded messages are
            // deleted when it returns.
            return convertEmailItemToEml(ref p_emailItem,
                p_emlFilePath,
                p_tempFolderPath, 0);
        }

        /// <summary>
        /// To convert Email Item to EML File
        /// </summary>
        /// <param name="p_emailItem"></param>
        /// <param name="p_emlFilePath"></param>
        /// <param name="p_tempFolderPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool convertEmailItemToEml(ref Mail p_emailItem, string p_emlFilePath, string p_tempFolderPath, int isRecursive = 0)
        {
            // Stays false unless SaveEml succeeds, and is returned after the finally block runs.
            bool isConverted = false;
            Hashtable headerDictionary = new Hashtable();
            string htmlStr = null;
            string charSet = string.Empty;
            string body = "";
            // Becomes true only when a plain multi-address BCC was written as a raw header; it
            // then stops the Bcc line from being added again after saving.
            bool fNeedToAddBcc = false;
            string subject = p_emailItem.Subject;
            // Kept outside the try so that the finally block can dispose it whether or not
            // conversion failed.
            Chilkat.Email email = null;
            try
            {
                // The subject is written at Error level as a trace of which item is being
                // converted.
                m_objLogFile.Error(p_emailItem.Subject);
                email = new Chilkat.Email();
                string priority = "X-Priority";
                // SentOn is preferred and ReceivedDateTime is the fallback; DateTime.MinValue
                // means unset. SpecifyKind only relabels the value as local time and does not
                // shift the clock reading.
                if (p_emailItem.SentOn != DateTime.MinValue)
                {
                    email.LocalDate = DateTime.SpecifyKind(p_emailItem.SentOn, DateTimeKind.Local);
                }
                else
                {
                    if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                    {
                        email.LocalDate = DateTime.SpecifyKind(p_emailItem.ReceivedDateTime, DateTimeKind.Local);
                    }
                }

                // The transport header is parsed through an out argument that replaces the item's
                // own dictionary, so callers see the parsed headers after this method returns;
                // Content-Type is excluded here.
                if (!string.IsNullOrEmpty(p_emailItem.TransportMessageHeader))
                {
                    bool bAddContenTypeToHeader = false;
                    getInternetHeaderProps(p_emailItem.TransportMessageHeader, out p_emailItem.m_dictInternetHeaderProps, bAddContenTypeToHeader);
                    addDictValuesToEmlHeader(p_emailItem.m_dictInternetHeaderProps, ref email, bAddContenTypeToHeader);
                }
                else if (p_emailItem.m_dictInternetHeaderProps != null && p_emailItem.m_dictInternetHeaderProps.Count > 0)
                {
                    // With no raw header text, the dictionary already held by the item is applied
                    // directly.
                    addDictValuesToEmlHeader(p_emailItem.m_dictInternetHeaderProps, ref email, false);
                }

                // Ensures a dictionary exists so that the Message-ID check and the Add below
                // cannot meet null.
                if (null == p_emailItem.m_dictInternetHeaderProps)
                    p_emailItem.m_dictInternetHeaderProps = new Dictionary<string, ArrayList>();
                const string MSGID = "Message-ID";
                //Ensure the Message Id is there in header
                if (!p_emailItem.m_dictInternetHeaderProps.ContainsKey(MSGID))
                {
                    Dictionary<string, System.Collections.ArrayList> dictInternetHeaderProps = new Dictionary<string, System.Collections.ArrayList>();
                    ArrayList messageIDLst = new ArrayList();
                    if (!string.IsNullOrEmpty(p_emailItem.InternetMessageID))
                        messageIDLst.Add(p_emailItem.InternetMessageID);
                    else
                    {
                        messageIDLst.Add("");
                    }
                    dictInternetHeaderProps.Add(MSGID, messageIDLst);
                    addDictValuesToEmlHeader(dictInternetHeaderProps, ref email, false);
                    p_emailItem.m_dictInternetHeaderProps.Add(MSGID, messageIDLst);
                }

                // Body source order: raw HTML bytes first, then the HTML string, then RTF
                // converted to HTML or text.
                if (p_emailItem.ByteArrHtmlBody != null && p_emailItem.ByteArrHtmlBody.Length > 0)
                {
                    // This UTF-8 decode is used only to read the charset declared in the markup
                    // through getCharSet; the real decode happens further down.
                    string strhtml = Encoding.UTF8.GetString(p_emailItem.ByteArrHtmlBody);
                    charSet = getCharSet(strhtml);

                    Encoding oEncoding = null;

                    // A code page other than -1 overrides the declared charset; for example, 65001
                    // gives the UTF-8 encoding, and charSet becomes its BodyName "utf-8".
                    if (p_emailItem.InternetCodepage != -1)
                    {
                        oEncoding = Encoding.GetEncoding(p_emailItem.InternetCodepage);

                        charSet = oEncoding.BodyName;
                    }
                    else if (charSet.Contains("utf-8") || charSet.Contains("unicode") || charSet.Trim() == "")
                        oEncoding = Encoding.GetEncoding("utf-8");
                    else
                    {
                        // getEncodingOrUtf8 may rewrite charSet through ref, and the Chilkat
                        // charset is set at once; it is set again from charSet after the body is
                        // attached.
                        oEncoding = getEncodingOrUtf8(ref charSet);
                        email.Charset = charSet;
                    }
                        
                    // The HTML bytes are decoded with the chosen encoding, and this text becomes
                    // the HTML part.
                    htmlStr = oEncoding.GetString(p_emailItem.ByteArrHtmlBody);
                }
                else if (!string.IsNullOrEmpty(p_emailItem.HTMLBody))
                {
                    // For a string body, the declared charset is read from the markup and the text
                    // is used as it is.
                    charSet = getCharSet(p_emailItem.HTMLBody);
                    htmlStr = p_emailItem.HTMLBody;
                }
                else if (!string.IsNullOrEmpty(p_emailItem.RTFBody))  // Used to fetch body from RTF body if HTML and Plain text body is not there in item.
                {
                    try
                    {
                        // Aspose's MapiMessage turns the RTF into HTML, and the result is also
                        // stored back into the item's HTMLBody.
                        using (MapiMessage acMapiMsg = new MapiMessage())
                        {
                            acMapiMsg.SetBodyContent(p_emailItem.RTFBody, BodyContentType.Rtf);
                            p_emailItem.HTMLBody = acMapiMsg.BodyHtml;
                            htmlStr = p_emailItem.HTMLBody;
                        }
                    }
                    catch (Exception e)
                    {
                        // A failed RTF conversion is only logged; htmlStr may then stay null, and
                        // the plain-text extraction below still runs.
                        m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                    }
                    //Code added to remove the unwanted/ junkcakes from body whenever some body are not extracted properly
                    if (!string.IsNullOrEmpty(p_emailItem.RTFBody) && string.IsNullOrEmpty(body))
                    {
                        // A WinForms RichTextBox loads the RTF and yields its plain text in body;
                        // that text is used only when no HTML body was produced.
                        using (System.Windows.Forms.RichTextBox richTextBxControl = new System.Windows.Forms.RichTextBox())
                        {
                            richTextBxControl.Rtf = p_emailItem.RTFBody;
                            if (!string.IsNullOrEmpty(richTextBxControl.Text))
                                body = richTextBxControl.Text;
                        }
                    }
                    else
                        htmlStr = body;
                }


                // Attachments are handled before the body is added to the email, so inline content
                // IDs can still be rewritten inside htmlStr.
                if (p_emailItem.Attachments != null && p_emailItem.Attachments.Count > 0)
                {
                    string attName = string.Empty;
                    string extension = string.Empty;
                    string strNewPath = string.Empty;
                    int attachCntMissingData = 0;
                    int inlineAttachmentCount = 0;
                    int attachCnt = 0;
                    // The list is shared with nested calls for embedded messages; each adds its
                    // temporary paths here for the outermost call to delete.
                    if (m_tempPathAttachment == null)
                        m_tempPathAttachment = new List<string>();

                    m_objLogFile.Error("Total Attachment Count =>" + p_emailItem.Attachments.Count.ToString());

                    foreach (Attachment att in p_emailItem.Attachments)
                    {
                        if (att != null)
                        {
                            try
                            {
                                // Attachments holding 50,000,000 bytes or more in memory are
                                // skipped and are not counted as added or missing.
                                if (att.AsArray != null && att.AsArray.Length >= 50000000)
                                {
                                    continue;
                                }

                                // removeInvalidChar runs only on a non-empty extension; a null or
                                // empty one passes through and may be filled from Attachment_Path.
                                extension = string.IsNullOrEmpty(att.Extension) ? att.Extension : removeInvalidChar(att.Extension);

                                try //Code added to remove any any extension & adding the original extension to remove the unwanted extensions added dynamically
                                {
                                    string fileName = string.Empty;
                                    if (string.IsNullOrEmpty(extension) && !string.IsNullOrEmpty(att.Attachment_Path))
                                    {
                                        extension = Path.GetExtension(att.Attachment_Path);
                                    }
                                    // fileName is a fresh GUID plus an extension, so attName
                                    // becomes the GUID text; for ".pdf", attName is just the GUID,
                                    // which gives temporary files unique base names.
                                    if (!string.IsNullOrEmpty(att.Extension))
                                    {
                                        fileName = System.Guid.NewGuid().ToString() + att.Extension;
                                    }
                                    else if (!string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                    {
                                        fileName = System.Guid.NewGuid().ToString() + Path.GetExtension(att.FileName);
                                    }
                                    // Checks Extension once more, then takes the extension from
                                    // DisplayName when both earlier sources gave nothing.
                                    if (string.IsNullOrEmpty(fileName))
                                    {
                                        if (!string.IsNullOrEmpty(att.Extension))
                                        {
                                            fileName = System.Guid.NewGuid().ToString() + att.Extension;
                                        }
                                        else if (!string.IsNullOrEmpty(Path.GetExtension(att.DisplayName)))
                                        {
                                            fileName = System.Guid.NewGuid().ToString() + Path.GetExtension(att.DisplayName);
                                        }
                                    }
                                    // When no extension was found anywhere, fileName stays empty
                                    // and so does attName, which the embedded path later turns
                                    // into "Untitled".
                                    fileName = removeInvalidChar(fileName);
                                    if (fileName.Contains("."))
                                        attName = fileName.Substring(0, fileName.LastIndexOf("."));
                                    else
                                        attName = fileName;
                                }
                                catch (Exception e)
                                {
                                    // Runs only if the GUID naming threw; a name without a dot
                                    // makes Substring throw, and that exception is swallowed,
                                    // leaving attName as it was.
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(att.FileName))
                                            attName = att.FileName.Substring(0, att.FileName.LastIndexOf('.'));
                                        else if (!string.IsNullOrEmpty(att.DisplayName))
                                            attName = att.DisplayName.Substring(0, att.DisplayName.LastIndexOf('.'));
                                        else if (!string.IsNullOrEmpty(att.FileNameLong))
                                            attName = att.FileNameLong.Substring(0, att.FileNameLong.LastIndexOf('.'));
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }

                                // There are three kinds of attachment: embedded items, hidden
                                // (inline) parts added as related data, and ordinary files.
                                if (att.IsEmbeded)
                                {
                                    // An embedded Mail is recognised by its lower-cased full type
                                    // name; other embedded types go to the raw-bytes branch.
                                    if (att.EmbeddedMessage != null && att.EmbeddedMessage.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail"))
                                    {
                                        int i = 1;
                                        string directory = Path.GetDirectoryName(p_emlFilePath);
                                        if (string.IsNullOrEmpty(extension))
                                        {
                                            extension = ".eml";
                                        }
                                        if (string.IsNullOrEmpty(attName))
                                            attName = "Untitled";

                                        // The temporary file sits next to the output EML and gets
                                        // a counter when the name is taken: "Untitled.eml", then
                                        // "Untitled1.eml", "Untitled2.eml".
                                        strNewPath = directory + @"\" + attName + extension;
                                        while (File.Exists(strNewPath))
                                        {
                                            strNewPath = directory + @"\" + attName + (i++) + extension;
                                        }

                                        Mail tempitem = (Mail)att.EmbeddedMessage;
                                        // A ".msg" extension sends the nested item to
                                        // convertEmailItemToMsg; any other extension converts it
                                        // recursively to EML.
                                        if (string.Equals(extension, ".msg", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // The flag 1 marks the call as nested.
                                            if (convertEmailItemToMsg(ref tempitem, strNewPath, p_tempFolderPath, 1))
                                            {

                                                FileInfo f = new FileInfo(strNewPath);

                                                m_objLogFile.Error("File Size => " + f.Length.ToString());

                                                // Files above 30,000,000 bytes are logged and left
                                                // out of the email, but they are still tracked for
                                                // deletion and counted as added.
                                                if (f.Length <= (30 * 1000 * 1000))
                                                {
                                                    // The part name is the cleaned FileName plus
                                                    // Extension, with Extension defaulting to ".eml"
                                                    // when it is null; this changes the attachment
                                                    // object.
                                                    if (att.Extension == null)
                                                        att.Extension = ".eml";
                                                    email.AddDataAttachment(removeInvalidChar(att.FileName) + att.Extension, File.ReadAllBytes(strNewPath));
                                                }
                                                else
                                                {
                                                    m_objLogFile.Error("File Size greater than 30MB" + f.Length.ToString());
                                                    m_objLogFile.Error("Attachment name => " + att.FileName);
                                                }

                                                m_objLogFile.Error("Created Successfully =>" + strNewPath);
                                                // Recorded so that the outermost call's finally
                                                // block deletes the temporary file.
                                                m_tempPathAttachment.Add(strNewPath);

                                                attachCnt++;
                                            }
                                        }
                                        else
                                        {
                                            // The nested call passes 1, so its finally block
                                            // leaves the shared list alone and the outer call
                                            // cleans it up.
                                            if (convertEmailItemToEml(ref tempitem, strNewPath, p_tempFolderPath, 1))
                                            {
                                                FileInfo f = new FileInfo(strNewPath);

                                                m_objLogFile.Error("File Size => " + f.Length.ToString());

                                                if (f.Length <= (30 * 1000 * 1000))
                                                {
                                                    if (att.Extension == null)
                                                        att.Extension = ".eml";
                                                    email.AddDataAttachment(removeInvalidChar(att.FileName) + att.Extension, File.ReadAllBytes(strNewPath));
                                                }
                                                else
                                                {
                                                    m_objLogFile.Error("File Size greater than 30MB" + f.Length.ToString());
                                                    m_objLogFile.Error("Attachment name => " + att.FileName);
                                                }

                                                m_objLogFile.Error("Created Successfully =>" + strNewPath);
                                                m_tempPathAttachment.Add(strNewPath);

                                                attachCnt++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Non-Mail embedded items with in-memory bytes are
                                            // attached as they are; a FileName without an
                                            // extension gets ".eml" appended, which changes the
                                            // attachment.
                                            if (att.AsArray != null)
                                            {
                                                extension = GetFileExtension(removeInvalidChar(att.FileName));
                                                if (string.IsNullOrEmpty(extension))
                                                {
                                                    extension = ".eml";
                                                    att.FileName = att.FileName + extension;
                                                }
                                                email.AddDataAttachment(removeInvalidChar(att.FileName), att.AsArray);
                                            }
                                            else
                                            {
                                                // With no bytes, the file at Attachment_Path is read
                                                // from disk; if it is absent, only diagnostics are
                                                // logged and the missing count goes up.
                                                if (File.Exists(att.Attachment_Path))
                                                {
                                                    extension = Path.GetExtension(removeInvalidChar(att.FileName));
                                                    if (string.IsNullOrEmpty(extension))
                                                        email.AddDataAttachment(removeInvalidChar(att.FileName) + att.Extension, File.ReadAllBytes(att.Attachment_Path));
                                                    else
                                                        email.AddDataAttachment(removeInvalidChar(att.FileName), File.ReadAllBytes(att.Attachment_Path));

                                                    attachCnt++;
                                                }
                                                else
                                                {
                                                    m_objLogFile.Debug("################### Attachment Object Got Skipped in EML");
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        m_objLogFile.Debug("File Name =>" + att.FileName);
                                                    }
                                                    else
                                                        m_objLogFile.Debug("File Name Not Present !!!!!!!!!!!");
                                                    if (!string.IsNullOrEmpty(att.DisplayName))
                                                    {
                                                        m_objLogFile.Debug("Display Name =>" + att.DisplayName);
                                                    }
                                                    else
                                                        m_objLogFile.Debug("Display Name Not Present !!!!!!!!!!!");
                                                    if (att.EmbeddedMessage != null)
                                                    {
                                                        if (!string.IsNullOrEmpty(att.EmbeddedMessage.GetType().ToString()))
                                                        {
                                                            m_objLogFile.Debug("This item is currently not supported for Export");
                                                            m_objLogFile.Debug("Item type =>" + att.EmbeddedMessage.GetType().ToString());
                                                        }
                                                    }

                                                    // Only this counter marks an attachment that could
                                                    // not be exported; it is reported after the loop.
                                                    attachCntMissingData++;
                                                }

                                                m_objLogFile.Error("Created Successfully !!");
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                                        }
                                    }
                                }
                                else if (att.Hidden == true)
                                {
                                    // Hidden parts become related data; Chilkat returns the
                                    // content id it assigned, and every occurrence of the item's
                                    // ContentID in the HTML is replaced with it, so image
                                    // references point at the new part.
                                    String cID = email.AddRelatedData(removeInvalidChar(att.FileName), att.AsArray);

                                    if (!string.IsNullOrEmpty(htmlStr) && !string.IsNullOrEmpty(att.ContentID))
                                        htmlStr = htmlStr.Replace(att.ContentID, cID);

                                    inlineAttachmentCount++;
                                }
                                else
                                {
                                    // Ordinary attachments keep FileName when it has an extension;
                                    // otherwise att.Extension is appended.
                                    extension = Path.GetExtension(att.FileName);
                                    if (string.IsNullOrEmpty(extension))
                                    {
                                        email.AddDataAttachment(removeInvalidChar(att.FileName) + att.Extension, att.AsArray);
                                        attachCnt++;
                                    }
                                    else
                                    {
                                        email.AddDataAttachment(removeInvalidChar(att.FileName), att.AsArray);
                                        attachCnt++;
                                    }
                                }

                            }
                            catch (Exception e)
                            {
                                m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                            }
                        }
                    }

                    // Logs the missing, added and inline totals for this item.
                    m_objLogFile.Debug("XXXXXX Attachment in Eml NOT added XXXXXXX  => " + attachCntMissingData);
                    m_objLogFile.Debug("!!!!!!!! Attachment in Eml ADDED !!!!!!!!!  =>  " + attachCnt);
                    m_objLogFile.Debug("###########Inline body Image attachment   =>  " + inlineAttachmentCount.ToString());
                }

                // Body choice order: HTML (possibly with rewritten content ids), then the item's
                // Body, then the text extracted from RTF, then BodyPrefix; if all are empty, no
                // body is set.
                if (!string.IsNullOrEmpty(htmlStr))
                {
                    email.AddHtmlAlternativeBody(htmlStr);
                }
                else if (!string.IsNullOrEmpty(p_emailItem.Body))
                {
                    email.Body = p_emailItem.Body;
                }
                else if (!string.IsNullOrEmpty(body))
                {
                    email.Body = body;
                }
                else if (!string.IsNullOrEmpty(p_emailItem.BodyPrefix))
                {
                    email.Body = p_emailItem.BodyPrefix;
                }

                // The charset found earlier wins; otherwise "utf-8" is used.
                if (!string.IsNullOrEmpty(charSet))
                    email.Charset = charSet;
                else
                    email.Charset = "utf-8";

                // A value containing "CN=" is split on commas, or on semicolons when there are no
                // commas; each piece loses its quotes, gets a trailing ";" and is used as both
                // name and address, so "CN=A,CN=B" adds "CN=A;" and "CN=B;". A "CN=" value with
                // neither separator adds no recipient here.
                if (!string.IsNullOrEmpty(p_emailItem.BCC))
                {
                    if (p_emailItem.BCC.Contains("CN="))
                    {
                        if (p_emailItem.BCC.Contains(","))
                        {
                            string[] sSplit = p_emailItem.BCC.Split(new char[] { ',' });
                            for (int i = 0; i < sSplit.Length; i++)
                            {
                                string Str = sSplit[i];
                                if (!string.IsNullOrEmpty(Str))
                                {
                                    string strSpl = Str.Replace("\"", "") + ";";
                                    email.AddBcc(strSpl, strSpl);
                                }
                            }
                        }
                        else if (p_emailItem.BCC.Contains(";"))
                        {
                            string[] sSplit = p_emailItem.BCC.Split(new char[] { ';' });
                            for (int i = 0; i < sSplit.Length; i++)
                            {
                                string Str = sSplit[i];
                                if (!string.IsNullOrEmpty(Str))
                                {
                                    string strSpl = Str.Replace("\"", "") + ";";
                                    email.AddBcc(strSpl, strSpl);
                                }
                            }
                        }

                    }
                    else if (p_emailItem.BCC.Contains(";") || p_emailItem.BCC.Contains(","))
                    {
                        // Several plain BCC addresses are written verbatim as a BCC header, and
                        // the flag stops the Bcc line from being inserted again after saving.
                        email.AddHeaderField("BCC", p_emailItem.BCC);
                        fNeedToAddBcc = true;
                    }
                    else
                        email.AddMultipleBcc(p_emailItem.BCC);
                }
                // CC follows the same three-way split as BCC, but the raw-header case sets no
                // flag.
                if (!string.IsNullOrEmpty(p_emailItem.CC))
                {
                    if (p_emailItem.CC.Contains("CN="))
                    {
                        if (p_emailItem.CC.Contains(","))
                        {
                            string[] sSplit = p_emailItem.CC.Split(new char[] { ',' });
                            for (int i = 0; i < sSplit.Length; i++)
                            {
                                string Str = sSplit[i];
                                if (!string.IsNullOrEmpty(Str))
                                {
                                    string strSpl = Str.Replace("\"", "") + ";";
                                    email.AddCC(strSpl, strSpl);
                                }
                            }
                        }
                        else if (p_emailItem.CC.Contains(";"))
                        {
                            string[] sSplit = p_emailItem.CC.Split(new char[] { ';' });
                            for (int i = 0; i < sSplit.Length; i++)
                            {
                                string Str = sSplit[i];
                                if (!string.IsNullOrEmpty(Str))
                                {
                                    string strSpl = Str.Replace("\"", "") + ";";
                                    email.AddCC(strSpl, strSpl);
                                }
                            }
                        }

                    }
                    else if (p_emailItem.CC.Contains(";") || p_emailItem.CC.Contains(","))
                    {
                        email.AddHeaderField("CC", p_emailItem.CC);
                    }
                    else
                        email.AddMultipleCC(p_emailItem.CC);
                }
                // To follows the same pattern, except that the raw-header case trims the value
                // first.
                if (!string.IsNullOrEmpty(p_emailItem.To))
                {
                    if (p_emailItem.To.Contains("CN="))
                    {
                        if (p_emailItem.To.Contains(","))
                        {
                            string[] sSplit = p_emailItem.To.Split(new char[] { ',' });
                            for (int i = 0; i < sSplit.Length; i++)
                            {
                                string Str = sSplit[i];
                                if (!string.IsNullOrEmpty(Str))
                                {
                                    string strSpl = Str.Replace("\"", "") + ";";
                                    email.AddTo(strSpl, strSpl);
                                }
                            }
                        }
                        else if (p_emailItem.To.Contains(";"))
                        {
                            string[] sSplit = p_emailItem.To.Split(new char[] { ';' });
                            for (int i = 0; i < sSplit.Length; i++)
                            {
                                string Str = sSplit[i];
                                if (!string.IsNullOrEmpty(Str))
                                {
                                    string strSpl = Str.Replace("\"", "") + ";";
                                    email.AddTo(strSpl, strSpl);
                                }
                            }
                        }

                    }
                    else if (p_emailItem.To.Contains(";") || p_emailItem.To.Contains(","))
                    {
                        p_emailItem.To = p_emailItem.To.TrimEnd();
                        p_emailItem.To = p_emailItem.To.Trim(';');
                        email.AddHeaderField("TO", p_emailItem.To);
                    }
                    else
                    {
                        email.AddMultipleTo(p_emailItem.To);
                    }
                }

                // With no SMTP sender address, the display name is used as both address and name.
                if (!string.IsNullOrEmpty(p_emailItem.SenderEmailAddress))
                {
                    email.From = p_emailItem.SenderEmailAddress;
                    email.FromName = p_emailItem.SenderName;
                }
                else
                {
                    email.From = p_emailItem.SenderName;
                    email.FromName = p_emailItem.SenderName;
                }
                if (!string.IsNullOrEmpty(p_emailItem.Subject))
                    email.Subject = p_emailItem.Subject;

                try
                {
                    // Importance 0, 1 and 2 map to X-Priority 5, 3 and 1; any other value adds no
                    // priority header.
                    switch (p_emailItem.Importance)
                    {
                        case 0:
                            email.AddHeaderField(priority, "5");
                            break;
                        case 1:
                            email.AddHeaderField(priority, "3");
                            break;
                        case 2:
                            email.AddHeaderField(priority, "1");
                            break;
                    }
                }
                catch (Exception e)
                {
                }

                if (email.SaveEml(p_emlFilePath))
                {
                    if (!string.IsNullOrEmpty(p_emailItem.BCC))
                    {
                        if (!fNeedToAddBcc)
                        {
                            // The whole file is read back as lines, and the new line is joined in
                            // front of the first one before the file is rewritten.
                            string[] read = File.ReadAllLines(p_emlFilePath);
                            p_emailItem.BCC = p_emailItem.BCC.Replace(" ", "");
                            read[0] = "Bcc : " + p_emailItem.BCC.Trim() + Environment.NewLine + read[0];
                            System.IO.File.WriteAllLines(p_emlFilePath, read);
                        }
                    }
                    isConverted = true;
                }
                else
                    isConverted = false;

            }
            catch (Exception e)
            {
                m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
            }
            finally
            {
                // Dispose runs on every exit; only the outermost call (isRecursive 0) deletes the
                // collected temporary files, ignores delete failures and clears the list for the
                // next conversion.
                if (email != null)
                    email.Dispose();
                if (isRecursive == 0)
                {
                    if (m_tempPathAttachment != null)
                    {
                        foreach (string path in m_tempPathAttachment)
                        {
                            try
                            {
                                File.Delete(path);
                            }
                            catch (Exception e)
                            {

                            }
                        }
                    }
                    m_tempPathAttachment = null;
                }
            }
            return isConverted;
        }//end convertEmailItemToEml

        #region ussing aspose for eml to msg conversion
        /// <summary>
        /// Convert EML Mail message file to MSG Mail message file via Aspose Email
        /// </summary>
        /// <param name="MSGFileName"></param>
        /// <param name="EMLFileName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void convertMailToMSG_2(string MSGFileName, string EMLFileName)
        {
            // Kept outside the try so that the finally block can dispose it after a load or save
            // failure.
            Aspose.Email.MailMessage message = null;

            try
            {
                // Validation runs once, and IsValidated is set only if ValidatePSTAspose returns
                // without throwing.
                if (!IsValidated)
                {
                    ValidatePSTAspose();
                    IsValidated = true;
                }

                // The EML is parsed and saved as a Unicode MSG; failures are only logged and
                // nothing is returned, so callers learn the outcome only by checking for the file.
                message = Aspose.Email.MailMessage.Load(EMLFileName, new Aspose.Email.EmlLoadOptions());
                message.Save(MSGFileName, Aspose.Email.SaveOptions.DefaultMsgUnicode);
            }
            catch (Exception e)
            {
                m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
            }
            finally
            {
                if (message != null)
                    message.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Returns the text from the last dot on, including the dot, after cleaning the name:
        /// "report.final.pdf" gives ".pdf" and "archive." gives "."; it returns null for an empty
        /// name or a name with no dot.
        /// </summary>
        private string GetFileExtension(string pFile)
        {
            string lStrExtension = null;
            int lIndex = 0;

            try
            {
                if (string.IsNullOrEmpty(pFile))
                    return lStrExtension;

                // Cleaning comes before the dot search, so characters removed by removeInvalidChar
                // cannot affect where the extension starts.
                pFile = removeInvalidChar(pFile);

                if (pFile.Contains("."))
                {
                    lIndex = pFile.LastIndexOf('.');
                    lStrExtension = pFile.Substring(lIndex);

                }

            }
            catch (Exception e)
            {
                m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
            }

            return lStrExtension;
        }
        #endregion


        #region Year 2038 Issue Fix


        /// <summary>
        /// To Save(int Date and Time) into File System Date-Time
        /// </summary>
        /// <param name="dateTime"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Byte[] convertDateTime(DateTime dateTime)
        {

            // ToFileTime gives a 64-bit count of 100-nanosecond ticks in Windows file-time form,
            // and it throws ArgumentOutOfRangeException for times before the file-time epoch.
            Int64 hnsTime = dateTime.ToFileTime();
            // The bytes come out least-significant first (little-endian); for example, a tick
            // count of 0x0102 becomes 02, 01 followed by six zero bytes.
            return new Byte[]{            
            (byte)(hnsTime & 0xFF),
            (byte)((hnsTime >> 8) & 0xFF),
            (byte)((hnsTime >> 16) & 0xFF),
            (byte)((hnsTime >> 24) & 0xFF),
            (byte)((hnsTime >> 32) & 0xFF),
            (byte)((hnsTime >> 40) & 0xFF),
            (byte)((hnsTime >> 48) & 0xFF),
            (byte)((hnsTime >> 56) & 0xFF)
             };
        }

        #endregion

    }// end class MailManipulator
}// end namespace TORTEZA.MessagingHelper
