/*
 * Converts an in-memory Mail item into an Outlook MSG file on disk. It first builds an Aspose
 * MailMessage with the date, headers, body text, attachments, recipients, sender, subject,
 * encoding and priority, then converts it to a MapiMessage, sets MAPI-only properties and saves
 * it. Attachments are written as files into the output file's folder and attached from there; an
 * embedded Mail attachment is first converted into its own MSG or EML file. Each such file is
 * recorded in the shared field m_tempPathAttachment: nested calls (isRecursive not 0) add to it,
 * and only the outermost call deletes the listed files and resets the field in its finally block,
 * after its own save. Most steps have their own try block, so a failing part is logged or skipped
 * and the conversion goes on; the method returns true only when the MSG was saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

using log4net;

using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
    {
        #region Various Message Types To Eml/Msg
        //convert mailmessageitem Mail to Msg
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool convertEmailItemToMsg(ref Mail p_emailItem, string p_msgFilePath, string p_tempFolderPath, int isRecursive = 0)
        {
            // Result flag, set to true only right after msg.Save succeeds. Failures in headers,
            // attachments, recipients or properties are caught on their own and do not stop the
            // save, so true does not mean every part was copied.
            bool bRet = false;
            // Holds the HTML text, or the RTF text when only RTF exists, that is later passed as
            // the Html body; it stays null when the item has none of the three body sources.
            string strBody = null;//for EML forMat i.e. with charset and encoding
            // Charset name found in or derived for the HTML body; when it is not empty after the
            // body step, it is applied as BodyEncoding near the end and replaces any encoding set
            // while decoding.
            string sCharSet = string.Empty;
            // Full path of the file written for the current attachment; reused across loop
            // iterations.
            string strValidAttPath = "";
            // Intermediate message that collects everything before the MAPI conversion; disposed
            // in finally.
            Aspose.Email.MailMessage newMsgItem = null;
            // MAPI form produced from newMsgItem; a non-null value is the only condition for
            // saving at the end, and it is disposed in finally.
            Aspose.Email.Mapi.MapiMessage msg = null;
            Aspose.Email.Mapi.MapiProperty property = null;
            // Reused for every attachment; each one is added to newMsgItem.Attachments, and only
            // the object from the last iteration is disposed in finally.
            Aspose.Email.Attachment objNewTempAttachment = null;
            Aspose.Email.MailAddress aemaMail = null;
            // Receives each caught exception; most catch blocks only store it here, some also log
            // it.
            Exception exErr;
            try
            {
                // A nested call finds the list already created by the outermost call and appends
                // to it, so temporary files from every nesting level end up in one list.
                if (m_tempPathAttachment == null)
                    m_tempPathAttachment = new List<string>();
                newMsgItem = new Aspose.Email.MailMessage();
                // Clears any id the fresh message carries, so the Message-ID comes only from the
                // header values added below.
                if (newMsgItem.MessageId != null)
                    newMsgItem.MessageId = null;
                // The message date comes from SentOn, else from ReceivedDateTime, both tagged as
                // Local kind; when both are DateTime.MinValue the library default date is kept.
                // Local dates in year 1 or 9999 are handled by the retry in the conversion catch
                // further down.
                if (p_emailItem.SentOn != DateTime.MinValue)
                {
                    newMsgItem.Date = DateTime.SpecifyKind(p_emailItem.SentOn, DateTimeKind.Local);
                }
                else
                {
                    if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                    {
                        newMsgItem.Date = DateTime.SpecifyKind(p_emailItem.ReceivedDateTime, DateTimeKind.Local);
                    }
                }

                //add header values
                if (p_emailItem.m_dictInternetHeaderProps != null && p_emailItem.m_dictInternetHeaderProps.Count > 0)
                {
                    // Copies the item's internet headers onto the message; skipped for a null or
                    // empty dictionary.
                    addDictValuesToMsgHeader(p_emailItem.m_dictInternetHeaderProps, ref newMsgItem, false);
                }
                // Creating the dictionary here changes the caller's Mail item, and the Message-ID
                // added below is stored into it as well, so the item leaves this method with a
                // Message-ID entry.
                if (null == p_emailItem.m_dictInternetHeaderProps)
                    p_emailItem.m_dictInternetHeaderProps = new Dictionary<string, System.Collections.ArrayList>();

                string msgID = "Message-ID";

                // Runs only when the header set has no Message-ID key. A value is built from
                // InternetMessageID, or from an empty string when that is null or empty. It goes
                // through the same header helper and is recorded in the item's dictionary, so a
                // second conversion of the same item skips this block.
                if (!p_emailItem.m_dictInternetHeaderProps.ContainsKey(msgID))
                {
                    Dictionary<string, System.Collections.ArrayList> dictHeaders = new Dictionary<string, System.Collections.ArrayList>();
                    System.Collections.ArrayList arrMsgId = new System.Collections.ArrayList();

                    if (!string.IsNullOrEmpty(p_emailItem.InternetMessageID))
                        arrMsgId.Add(p_emailItem.InternetMessageID);
                    else
                    {
                        arrMsgId.Add("");
                    }
                    dictHeaders.Add(msgID, arrMsgId);

                    addDictValuesToMsgHeader(dictHeaders, ref newMsgItem, false);
                    p_emailItem.m_dictInternetHeaderProps.Add(msgID, arrMsgId);
                }

                //add the message body
                //every mail is treated as HTML or RTF which will be reset to plain body if body text is present
                if (!string.IsNullOrEmpty(p_emailItem.HTMLBody))
                {
                    // String HTML body: the charset is read from the markup and the text is used
                    // unchanged.
                    sCharSet = getCharSet(p_emailItem.HTMLBody);
                    strBody = p_emailItem.HTMLBody;

                }
                else if (p_emailItem.ByteArrHtmlBody != null && p_emailItem.ByteArrHtmlBody.Length > 0)
                {
                    // The bytes are first decoded as UTF-8 only to look for a charset name; the
                    // real decoding happens below with the chosen encoding.
                    string strTempOutput = new UTF8Encoding().GetString(p_emailItem.ByteArrHtmlBody);
                    sCharSet = getCharSet(strTempOutput);
                    System.Text.Encoding enc = null;
                    // An explicit InternetCodepage (any value but -1) wins, and its BodyName
                    // replaces sCharSet. Example: with code page 1252 the bytes are decoded with
                    // that code page whatever the markup declares. Otherwise a charset containing
                    // unicode, or a blank one, uses UTF-8. Any other name goes through
                    // getEncodingOrUtf8, which gets sCharSet by reference and whose result also
                    // becomes BodyEncoding.
                    if (p_emailItem.InternetCodepage != -1)
                    {
                        enc = Encoding.GetEncoding(p_emailItem.InternetCodepage);
                        sCharSet = enc.BodyName;
                    }
                    else
                    {
                        if (sCharSet.Contains("unicode") || sCharSet.Trim() == "")
                            enc = Encoding.GetEncoding("utf-8");
                        else
                        {
                            enc = getEncodingOrUtf8(ref sCharSet);
                            newMsgItem.BodyEncoding = enc;
                        }

                    }
                    // Decodes the whole byte array with the chosen encoding into the text later
                    // used as the HTML body.
                    strBody = enc.GetString(p_emailItem.ByteArrHtmlBody);
                }
                else if (!string.IsNullOrEmpty(p_emailItem.RTFBody))
                {
                    try
                    {
                        // The RTF text is also kept in strBody; the unspecified-format path below
                        // checks RTFBody before strBody, so there it is still set as RTF.
                        strBody = p_emailItem.RTFBody;
                    }
                    catch (Exception exHTML)
                    {
                        exErr = exHTML;
                    }
                }

                // If an exception escapes the per-attachment handler, it is logged and the
                // remaining attachments are skipped, while the rest of the message is still built.
                try
                {
                    //Adding attachments to mail item
                    if (p_emailItem.Attachments != null && p_emailItem.Attachments.Count > 0)
                    {
                        string strExtension = string.Empty;
                        string strFileName = string.Empty;
                        bool bEmbeddedMsgConversionRet = false;

                        // Each attachment becomes a file in the output file's folder and is
                        // attached from that path. Null entries are skipped, and a failure in one
                        // attachment is logged without stopping the loop.
                        foreach (TORTEZA.SysMessagingItems.Attachment atItem in p_emailItem.Attachments)
                        {
                            if (atItem == null)
                                continue;
                            // The extension is cleaned with removeInvalidChar unless it is null or
                            // empty; in that case it is kept as it is and may be taken from
                            // Attachment_Path below.
                            strExtension = string.IsNullOrEmpty(atItem.Extension) ? atItem.Extension : removeInvalidChar(atItem.Extension);

                            try
                            {
                                try
                                {

                                    // Builds a unique base name from a new GUID plus the first
                                    // extension found in Extension, FileName or DisplayName.
                                    // Example: Extension .pdf gives <guid>.pdf, so strFileName
                                    // becomes the GUID text, and the original name survives only
                                    // in the display Name set later. With no extension anywhere
                                    // the name stays empty and becomes Untitled further down.
                                    string sFNameWithExt = string.Empty;
                                    if (string.IsNullOrEmpty(strExtension) && !string.IsNullOrEmpty(atItem.Attachment_Path))
                                    {
                                        //if null try get it from our own attachment path if present
                                        strExtension = Path.GetExtension(atItem.Attachment_Path);
                                    }
                                    if (!string.IsNullOrEmpty(atItem.Extension))
                                    {
                                        sFNameWithExt = Guid.NewGuid() + atItem.Extension;
                                    }
                                    else if (!string.IsNullOrEmpty(Path.GetExtension(atItem.FileName)))
                                    {
                                        sFNameWithExt = Guid.NewGuid() + Path.GetExtension(atItem.FileName);
                                    }
                                    if (string.IsNullOrEmpty(sFNameWithExt))
                                    {
                                        if (!string.IsNullOrEmpty(atItem.Extension))
                                        {
                                            sFNameWithExt = Guid.NewGuid().ToString() + atItem.Extension;
                                        }
                                        else if (!string.IsNullOrEmpty(Path.GetExtension(atItem.DisplayName)))
                                        {
                                            sFNameWithExt = Guid.NewGuid() + Path.GetExtension(atItem.DisplayName);
                                        }
                                    }
                                    // Invalid characters are stripped before the last dot is used
                                    // to cut off the extension.
                                    sFNameWithExt = removeInvalidChar(sFNameWithExt);
                                    if (sFNameWithExt.Contains("."))
                                        strFileName = sFNameWithExt.Substring(0, sFNameWithExt.LastIndexOf("."));
                                    else
                                        strFileName = sFNameWithExt;
                                }
                                catch (Exception ex)
                                {
                                    // Fallback when naming fails: the base name is cut from
                                    // FileName, DisplayName or FileNameLong up to the last dot. A
                                    // name without a dot makes Substring throw; the empty catch
                                    // swallows that and leaves strFileName unchanged.
                                    exErr = ex;
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(atItem.FileName))
                                            strFileName = atItem.FileName.Substring(0, atItem.FileName.LastIndexOf('.'));
                                        else if (!string.IsNullOrEmpty(atItem.DisplayName))
                                            strFileName = atItem.DisplayName.Substring(0, atItem.DisplayName.LastIndexOf('.'));
                                        else if (!string.IsNullOrEmpty(atItem.FileNameLong))
                                            strFileName = atItem.FileNameLong.Substring(0, atItem.FileNameLong.LastIndexOf('.'));

                                    }
                                    catch (Exception)
                                    {
                                    }
                                }


                                // Embedded attachments whose payload is a Mail object are
                                // converted to their own file; other embedded items and normal
                                // attachments are written from their byte array.
                                if (atItem.IsEmbeded)
                                {
                                    // The check compares the runtime type name in lower case, so
                                    // only an object of exactly that Mail type matches; a derived
                                    // type takes the byte-array branch instead.
                                    if (atItem.EmbeddedMessage != null && atItem.EmbeddedMessage.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail"))
                                    {
                                        // Builds a path in the output folder that no file uses
                                        // yet: base name plus extension, then the base name with a
                                        // counter 1, 2 and so on before the extension. Example: if
                                        // Untitled.eml exists the next try is Untitled1.eml, then
                                        // Untitled2.eml.
                                        int iCntr = 1;
                                        string strPath = System.IO.Path.GetDirectoryName(p_msgFilePath);
                                        // An empty extension makes the embedded mail an .eml file.
                                        if (strExtension == "")
                                        {
                                            strExtension = ".eml";
                                        }
                                        if (string.IsNullOrEmpty(strFileName)) strFileName = "Untitled";
                                        strValidAttPath = strPath + "\\" + strFileName + strExtension;
                                        while (File.Exists(strValidAttPath))
                                        {
                                            strValidAttPath = strPath + "\\" + strFileName + (iCntr++) + strExtension;
                                        }
                                        Mail newEmbeddedMail = (Mail)atItem.EmbeddedMessage;
                                        // An extension of .msg in any letter case recurses into
                                        // this method; any other extension goes to
                                        // convertEmailItemToEml. Both get isRecursive 1, so the
                                        // nested call neither deletes the shared temporary files
                                        // nor resets the list, and the file it produces still
                                        // exists when it is attached here.
                                        if (string.Equals(strExtension, ".msg", StringComparison.OrdinalIgnoreCase))
                                        {
                                            bEmbeddedMsgConversionRet = convertEmailItemToMsg(ref newEmbeddedMail, strValidAttPath, p_tempFolderPath, 1);
                                        }
                                        else
                                        {
                                            bEmbeddedMsgConversionRet = convertEmailItemToEml(ref newEmbeddedMail, strValidAttPath, p_tempFolderPath, 1);
                                        }

                                        // If the nested conversion fails, this attachment is left
                                        // out of the message.
                                        if (bEmbeddedMsgConversionRet)
                                        {
                                            // A hidden attachment with a ContentID other than an
                                            // empty string is treated as inline content referenced
                                            // from the body: it keeps its content id and is marked
                                            // inline. Every other attachment is marked not inline
                                            // and gets no content id.
                                            if (atItem.Hidden && atItem.ContentID != "")
                                            {
                                                objNewTempAttachment = new Aspose.Email.Attachment(strValidAttPath);
                                                // Display name: FileName, with the extension
                                                // appended when FileName does not already end with
                                                // it (case-sensitive), else DisplayName plus the
                                                // extension. Example: FileName Report with .msg
                                                // gives Report.msg.
                                                if (!string.IsNullOrEmpty(atItem.FileName))
                                                {
                                                    if ((!string.IsNullOrEmpty(strExtension)) && (!atItem.FileName.EndsWith(strExtension)))
                                                    {
                                                        objNewTempAttachment.Name = atItem.FileName + strExtension;
                                                    }
                                                    else
                                                        objNewTempAttachment.Name = atItem.FileName;
                                                }
                                                else
                                                {
                                                    objNewTempAttachment.Name = atItem.DisplayName + strExtension;
                                                }
                                                objNewTempAttachment.ContentId = atItem.ContentID;
                                                // The disposition file name is the full temporary
                                                // path, not the display name.
                                                objNewTempAttachment.ContentDisposition.FileName = strValidAttPath;
                                                objNewTempAttachment.ContentDisposition.Inline = true;
                                                objNewTempAttachment.ContentDisposition.CreationDate = atItem.CreationTime;
                                                objNewTempAttachment.ContentDisposition.Size = atItem.FileSize;
                                                newMsgItem.Attachments.Add(objNewTempAttachment);

                                                // The produced file is listed for deletion by the
                                                // outermost call. The nested call may have listed it
                                                // already; File.Delete does not throw for a file
                                                // that no longer exists.
                                                m_tempPathAttachment.Add(strValidAttPath);
                                            }
                                            else
                                            {
                                                objNewTempAttachment = new Aspose.Email.Attachment(strValidAttPath);
                                                if (!string.IsNullOrEmpty(atItem.FileName))
                                                {
                                                    if ((!string.IsNullOrEmpty(strExtension)) && (!atItem.FileName.EndsWith(strExtension)))
                                                    {
                                                        objNewTempAttachment.Name = atItem.FileName + strExtension;
                                                    }
                                                    else
                                                        objNewTempAttachment.Name = atItem.FileName;
                                                }
                                                else
                                                {
                                                    objNewTempAttachment.Name = atItem.DisplayName + strExtension;
                                                }
                                                objNewTempAttachment.ContentDisposition.FileName = strValidAttPath;
                                                objNewTempAttachment.ContentDisposition.Inline = false;
                                                objNewTempAttachment.ContentDisposition.CreationDate = atItem.CreationTime;
                                                objNewTempAttachment.ContentDisposition.Size = atItem.FileSize;
                                                newMsgItem.Attachments.Add(objNewTempAttachment);

                                                m_tempPathAttachment.Add(strValidAttPath);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // An embedded item that is not a Mail has its raw
                                            // bytes saved under the same naming rules, again with
                                            // .eml for an empty extension, and is attached from
                                            // that file. Items with a null AsArray are skipped
                                            // without a message.
                                            if (atItem.AsArray != null)//temp path for all attachments
                                            {
                                                int iCntr = 1;
                                                string strPath = System.IO.Path.GetDirectoryName(p_msgFilePath);
                                                if (strExtension == "")
                                                {
                                                    strExtension = ".eml";
                                                }
                                                //removing invalid chars
                                                strFileName = removeInvalidChar(strFileName);
                                                if (string.IsNullOrEmpty(strFileName)) strFileName = "Untitled";
                                                strValidAttPath = strPath + "\\" + strFileName + strExtension;
                                                while (File.Exists(strValidAttPath))
                                                {
                                                    strValidAttPath = strPath + "\\" + strFileName + (iCntr++) + strExtension;
                                                }
                                                string strFNwithPath = strValidAttPath;
                                                // The bytes are written before the attachment object
                                                // is created, because the attachment is loaded from
                                                // this path.
                                                File.WriteAllBytes(strFNwithPath, atItem.AsArray);

                                                if (atItem.Hidden && atItem.ContentID != "")
                                                {
                                                    objNewTempAttachment = new Aspose.Email.Attachment(strFNwithPath);
                                                    if (!string.IsNullOrEmpty(atItem.FileName))
                                                    {
                                                        // For inline items the extension is appended only
                                                        // when FileName has none at all, while the
                                                        // non-inline branch appends it whenever FileName
                                                        // does not end with it. Example: report.pdf with
                                                        // extension .txt stays report.pdf here but becomes
                                                        // report.pdf.txt in the other branch.
                                                        if (string.IsNullOrEmpty(Path.GetExtension(atItem.FileName)))
                                                        {
                                                            objNewTempAttachment.Name = atItem.FileName + strExtension;
                                                        }
                                                        else
                                                            objNewTempAttachment.Name = atItem.FileName;
                                                    }
                                                    else
                                                    {
                                                        objNewTempAttachment.Name = atItem.DisplayName + strExtension;
                                                    }
                                                    objNewTempAttachment.ContentId = atItem.ContentID;
                                                    objNewTempAttachment.ContentDisposition.FileName = strFNwithPath;
                                                    objNewTempAttachment.ContentDisposition.Inline = true;
                                                    objNewTempAttachment.ContentDisposition.CreationDate = atItem.CreationTime;
                                                    objNewTempAttachment.ContentDisposition.Size = atItem.FileSize;
                                                    newMsgItem.Attachments.Add(objNewTempAttachment);
                                                }
                                                else
                                                {
                                                    objNewTempAttachment = new Aspose.Email.Attachment(strFNwithPath);
                                                    if (!string.IsNullOrEmpty(atItem.FileName))
                                                    {
                                                        if ((!string.IsNullOrEmpty(strExtension)) && (!atItem.FileName.EndsWith(strExtension)))
                                                        {
                                                            objNewTempAttachment.Name = atItem.FileName + strExtension;
                                                        }
                                                        else
                                                            objNewTempAttachment.Name = atItem.FileName;
                                                    }
                                                    else
                                                    {
                                                        objNewTempAttachment.Name = atItem.DisplayName + strExtension;
                                                    }
                                                    objNewTempAttachment.ContentDisposition.FileName = strFNwithPath;
                                                    objNewTempAttachment.ContentDisposition.Inline = false;
                                                    objNewTempAttachment.ContentDisposition.CreationDate = atItem.CreationTime;
                                                    objNewTempAttachment.ContentDisposition.Size = atItem.FileSize;
                                                    newMsgItem.Attachments.Add(objNewTempAttachment);
                                                }
                                                // Listed so that the outermost call deletes the
                                                // written file after saving.
                                                m_tempPathAttachment.Add(strFNwithPath);
                                            }
                                        }
                                        catch (Exception exEmbedd)
                                        {
                                            exErr = exEmbedd;
                                            m_objLogFile.Error(exErr.Message + "\n" + exErr.StackTrace);
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // A normal attachment is written from AsArray under a path
                                        // no file uses yet. Unlike embedded items there is no .eml
                                        // default, so an attachment without any extension is saved
                                        // and named without one. Attachments with a null AsArray
                                        // are skipped without a message.
                                        if (atItem.AsArray != null)//temp path for all attachments
                                        {
                                            int iCntr = 1;
                                            string strPath = System.IO.Path.GetDirectoryName(p_msgFilePath);
                                            //removing invalid chars
                                            strFileName = removeInvalidChar(strFileName);
                                            if (string.IsNullOrEmpty(strFileName)) strFileName = "Untitled";
                                            strValidAttPath = strPath + "\\" + strFileName + strExtension;
                                            while (File.Exists(strValidAttPath))
                                            {
                                                strValidAttPath = strPath + "\\" + strFileName + (iCntr++) + strExtension;
                                            }
                                            string strFNwithPath = strValidAttPath;
                                            // The file must exist before the attachment object
                                            // below is created from this path.
                                            File.WriteAllBytes(strFNwithPath, atItem.AsArray);

                                            if (atItem.Hidden && atItem.ContentID != "")
                                            {
                                                objNewTempAttachment = new Aspose.Email.Attachment(strFNwithPath);
                                                if (!string.IsNullOrEmpty(atItem.FileName))
                                                {
                                                    if (string.IsNullOrEmpty(Path.GetExtension(atItem.FileName)))
                                                    {
                                                        objNewTempAttachment.Name = atItem.FileName + strExtension;
                                                    }
                                                    else
                                                        objNewTempAttachment.Name = atItem.FileName;
                                                }
                                                else
                                                {
                                                    objNewTempAttachment.Name = atItem.DisplayName + strExtension;
                                                }
                                                objNewTempAttachment.ContentId = atItem.ContentID;
                                                objNewTempAttachment.ContentDisposition.FileName = strFNwithPath;
                                                objNewTempAttachment.ContentDisposition.Inline = true;
                                                objNewTempAttachment.ContentDisposition.CreationDate = atItem.CreationTime;
                                                objNewTempAttachment.ContentDisposition.Size = atItem.FileSize;
                                                newMsgItem.Attachments.Add(objNewTempAttachment);
                                            }
                                            else
                                            {
                                                objNewTempAttachment = new Aspose.Email.Attachment(strFNwithPath);
                                                if (!string.IsNullOrEmpty(atItem.FileName))
                                                {
                                                    if ((!string.IsNullOrEmpty(strExtension)) && (!atItem.FileName.EndsWith(strExtension)))
                                                    {
                                                        objNewTempAttachment.Name = atItem.FileName + strExtension;
                                                    }
                                                    else
                                                        objNewTempAttachment.Name = atItem.FileName;
                                                }
                                                else
                                                {
                                                    objNewTempAttachment.Name = atItem.DisplayName + strExtension;
                                                }
                                                objNewTempAttachment.ContentDisposition.FileName = strFNwithPath;
                                                objNewTempAttachment.ContentDisposition.Inline = false;
                                                objNewTempAttachment.ContentDisposition.CreationDate = atItem.CreationTime;
                                                objNewTempAttachment.ContentDisposition.Size = atItem.FileSize;
                                                newMsgItem.Attachments.Add(objNewTempAttachment);
                                            }
                                            // Listed so that the outermost call deletes the
                                            // written file after saving.
                                            m_tempPathAttachment.Add(strFNwithPath);
                                        }
                                    }
                                    catch (Exception exNonEmbedd)
                                    {
                                        exErr = exNonEmbedd;
                                        m_objLogFile.Error(exErr.Message + "\n" + exErr.StackTrace);
                                    }
                                }
                            }
                            catch (Exception exAttItem)
                            {
                                exErr = exAttItem;
                                // Logged, and the loop moves on to the next attachment.
                                m_objLogFile.Error(exErr.Message + "\n" + exErr.StackTrace);
                            }

                        }//foreach

                    }//attachments
                }
                catch (Exception exAtt)
                {
                    exErr = exAtt;
                    m_objLogFile.Error(exErr.Message + "\n" + exErr.StackTrace);
                }


                //bcc
                try
                {
                    // Bcc, CC and To use the same parsing. A list containing ; is split on ; only,
                    // otherwise on the comma. Blank segments are dropped, but the kept segments
                    // are not trimmed. A segment without @ becomes a name-only address with an
                    // empty address part.
                    Aspose.Email.MailAddress aemaMailBcc = null;
                    if (!string.IsNullOrEmpty(p_emailItem.BCC))//it is only  address 
                    {
                        if (p_emailItem.BCC.Contains(";") || p_emailItem.BCC.Contains(","))
                        {
                            string[] sArrTemp = null;
                            List<string> sLstTemp = new System.Collections.Generic.List<string>();
                            if (p_emailItem.BCC.Contains(";"))
                            {
                                sArrTemp = p_emailItem.BCC.Trim().Split(';');
                            }
                            else if (p_emailItem.BCC.Contains(","))
                            {
                                sArrTemp = p_emailItem.BCC.Trim().Split(',');
                            }
                            if (sArrTemp != null && sArrTemp.Length > 0)
                            {
                                foreach (string arrSegment in sArrTemp)
                                {
                                    if (!string.IsNullOrEmpty(arrSegment.Trim()))
                                    {
                                        sLstTemp.Add(arrSegment);
                                    }
                                }
                            }
                            foreach (string arrSegment in sLstTemp)
                            {
                                if (!string.IsNullOrEmpty(arrSegment))
                                {
                                    if (arrSegment.Contains("@")) //email
                                    {
                                        // A segment with @ and angle brackets is added as a
                                        // string; if that add throws, control falls through and
                                        // the segment is added with itself as address and display
                                        // name.
                                        if (arrSegment.Contains("<") && arrSegment.Contains(">"))
                                        {
                                            try
                                            {
                                                newMsgItem.Bcc.Add(arrSegment);
                                                continue;
                                            }
                                            catch (Exception exx)
                                            {
                                                exErr = exx;
                                            }
                                        }
                                        aemaMailBcc = new Aspose.Email.MailAddress(arrSegment, arrSegment, true);
                                    }
                                    else
                                    {
                                        //name only
                                        aemaMailBcc = new Aspose.Email.MailAddress("", arrSegment, true);
                                    }
                                    newMsgItem.Bcc.Add(aemaMailBcc);
                                }
                            }
                        }
                        else
                        {
                            // A single value is parsed as an address when it has @ and no CN=;
                            // anything else, such as a plain name or a value containing CN=, goes
                            // through the constructor taking the value and true.
                            if (p_emailItem.BCC.Contains("@") && !p_emailItem.BCC.Contains("CN=")) //email
                            {
                                newMsgItem.Bcc.Add(new Aspose.Email.MailAddress(p_emailItem.BCC));
                            }
                            else
                            {
                                newMsgItem.Bcc.Add(new Aspose.Email.MailAddress(p_emailItem.BCC, true));
                            }
                        }
                        aemaMailBcc = null;
                    }
                }
                catch (Exception exBcc)
                {
                    // Any failure stops the rest of the Bcc list, keeping addresses already added,
                    // and is logged at Debug level; CC and To are still processed.
                    exErr = exBcc;
                    m_objLogFile.Debug(exErr + "Problem while setting bcc in Messaging Helper");
                }
                //cc
                try
                {
                    Aspose.Email.MailAddress aemaMailCc = null;
                    // Same parsing as Bcc; here a failed string add is dropped silently before the
                    // fallback constructor is used.
                    if (!string.IsNullOrEmpty(p_emailItem.CC))//it is only address
                    {
                        if (p_emailItem.CC.Contains(";") || p_emailItem.CC.Contains(","))
                        {
                            string[] sArrTemp = null;
                            List<string> sLstTemp = new System.Collections.Generic.List<string>();
                            if (p_emailItem.CC.Contains(";"))
                            {
                                sArrTemp = p_emailItem.CC.Trim().Split(';');
                            }
                            else if (p_emailItem.CC.Contains(","))
                            {
                                sArrTemp = p_emailItem.CC.Trim().Split(',');
                            }
                            if (sArrTemp != null && sArrTemp.Length > 0)
                            {
                                foreach (string arrSegment in sArrTemp)
                                {
                                    if (!string.IsNullOrEmpty(arrSegment.Trim()))
                                    {
                                        sLstTemp.Add(arrSegment);
                                    }
                                }
                            }
                            foreach (string arrSegment in sLstTemp)
                            {
                                if (!string.IsNullOrEmpty(arrSegment))
                                {
                                    if (arrSegment.Contains("@")) //email
                                    {
                                        if (arrSegment.Contains("<") && arrSegment.Contains(">"))
                                        {
                                            try
                                            {
                                                newMsgItem.CC.Add(arrSegment);
                                                continue;
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        aemaMailCc = new Aspose.Email.MailAddress(arrSegment, arrSegment, true);
                                    }
                                    else
                                    {
                                        //name only
                                        aemaMailCc = new Aspose.Email.MailAddress("", arrSegment, true);
                                    }
                                    newMsgItem.CC.Add(aemaMailCc);
                                }
                            }
                        }
                        else
                        {
                            if (p_emailItem.CC.Contains("@") && !p_emailItem.CC.Contains("CN=")) //email
                            {
                                newMsgItem.CC.Add(new Aspose.Email.MailAddress(p_emailItem.CC));
                            }
                            else
                            {
                                newMsgItem.CC.Add(new Aspose.Email.MailAddress(p_emailItem.CC, true));
                            }

                        }
                        aemaMailCc = null;
                    }
                }
                catch (Exception exBcc)
                {
                    exErr = exBcc;
                    // Logged at Debug level; CC entries added before the failure stay, and To is
                    // still processed.
                    m_objLogFile.Debug(exErr + "Problem while setting cc in Messaging Helper");
                }

                //to
                try
                {
                    Aspose.Email.MailAddress aemaMailTo = null;
                    // Same parsing as Bcc and CC, applied to the To list.
                    if (!string.IsNullOrEmpty(p_emailItem.To))
                    {
                        if (p_emailItem.To.Contains(";") || p_emailItem.To.Contains(","))
                        {
                            string[] sArrTemp = null;
                            List<string> sLstTemp = new System.Collections.Generic.List<string>();
                            if (p_emailItem.To.Contains(";"))
                            {
                                sArrTemp = p_emailItem.To.Trim().Split(';');
                            }
                            else if (p_emailItem.To.Contains(","))
                            {
                                sArrTemp = p_emailItem.To.Trim().Split(',');
                            }
                            if (sArrTemp != null && sArrTemp.Length > 0)
                            {
                                foreach (string arrSegment in sArrTemp)
                                {
                                    if (!string.IsNullOrEmpty(arrSegment.Trim()))
                                    {
                                        sLstTemp.Add(arrSegment);
                                    }
                                }
                            }
                            foreach (string arrSegment in sLstTemp)
                            {
                                if (!string.IsNullOrEmpty(arrSegment))
                                {
                                    if (arrSegment.Contains("@")) //email
                                    {
                                        if (arrSegment.Contains("<") && arrSegment.Contains(">"))
                                        {
                                            try
                                            {
                                                newMsgItem.To.Add(arrSegment);
                                                continue;
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                        aemaMailTo = new Aspose.Email.MailAddress(arrSegment, arrSegment, true);
                                    }
                                    else
                                    {
                                        //name only
                                        aemaMailTo = new Aspose.Email.MailAddress("", arrSegment, true);
                                    }
                                    newMsgItem.To.Add(aemaMailTo);
                                }
                            }
                        }
                        else
                        {
                            if (p_emailItem.To.Contains("@") && !p_emailItem.To.Contains("CN=")) //email
                            {
                                newMsgItem.To.Add(new Aspose.Email.MailAddress(p_emailItem.To));
                            }
                            else
                            {
                                newMsgItem.To.Add(new Aspose.Email.MailAddress(p_emailItem.To, true));
                            }
                        }
                        aemaMailTo = null;
                    }
                }
                catch (Exception exBcc)
                {
                    exErr = exBcc;
                    // Logged at Debug level; the sender, subject and the rest of the conversion
                    // still run.
                    m_objLogFile.Debug(exErr + "Problem while setting TO in Messaging Helper");
                }

                //from, display name
                try
                {
                    // An address containing @ is used, with SenderName as display name unless
                    // SenderName is an empty string. Otherwise a non-null SenderName alone becomes
                    // a name-only From. When neither applies, From is left unset.
                    if (!string.IsNullOrEmpty(p_emailItem.SenderEmailAddress) && p_emailItem.SenderEmailAddress.Contains("@"))
                    {
                        if (p_emailItem.SenderName != "" && p_emailItem.SenderEmailAddress != "")
                        {
                            aemaMail = new Aspose.Email.MailAddress(p_emailItem.SenderEmailAddress, p_emailItem.SenderName);
                        }
                        else
                            aemaMail = new Aspose.Email.MailAddress(p_emailItem.SenderEmailAddress);
                    }
                    else
                    {
                        if (p_emailItem.SenderName != null)//is name
                        {
                            aemaMail = new Aspose.Email.MailAddress(p_emailItem.SenderName, true);
                        }
                    }
                    if (aemaMail != null)
                    {
                        newMsgItem.From = aemaMail;
                    }
                }
                catch (Exception exBcc)
                {
                    exErr = exBcc;
                    m_objLogFile.Debug(exErr + "Problem while setting FROM in Messaging Helper");
                }
                // The subject is copied only when it is non-empty, so the library default stays
                // otherwise.
                if (!string.IsNullOrEmpty(p_emailItem.Subject))
                    newMsgItem.Subject = p_emailItem.Subject;
                try
                {
                    // Runs after the recipients so that the charset found for the body becomes
                    // BodyEncoding. An unknown name falls back to InternetCodepage; if that also
                    // fails, for example with the value -1, the earlier BodyEncoding stays.
                    if (sCharSet != "")
                    {
                        System.Text.Encoding enc = Encoding.GetEncoding(sCharSet);
                        newMsgItem.BodyEncoding = enc;
                    }
                }
                catch (Exception ex)
                {
                    exErr = ex;
                    try
                    {
                        System.Text.Encoding enc = Encoding.GetEncoding(p_emailItem.InternetCodepage);
                        sCharSet = enc.BodyName;
                        newMsgItem.BodyEncoding = enc;
                    }
                    catch (Exception ex2)
                    {
                        exErr = ex2;
                    }
                }

                try
                {
                    // Importance 0, 1 and 2 map to Low, Normal and High; any other value leaves
                    // the default priority.
                    switch (p_emailItem.Importance)
                    {
                        case 0:
                            newMsgItem.Priority = Aspose.Email.MailPriority.Low;
                            break;
                        case 1:
                            newMsgItem.Priority = Aspose.Email.MailPriority.Normal;
                            break;
                        case 2:
                            newMsgItem.Priority = Aspose.Email.MailPriority.High;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    exErr = ex;
                }

                try//try convert to MSG
                {
                    // Converts to MSG in Unicode format with a compressed body. PR_HTML is then
                    // removed from the converted properties, and the body is set explicitly
                    // further down.
                    Aspose.Email.Mapi.MapiConversionOptions options = new Aspose.Email.Mapi.MapiConversionOptions();
                    options.UseBodyCompression = true;
                    options.Format = Aspose.Email.Mapi.OutlookMessageFormat.Unicode;
                    msg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(newMsgItem, options);
                    msg.Properties.Remove(Aspose.Email.Mapi.MapiPropertyTag.PR_HTML);
                    m_objLogFile.Error("BEFORE HEADER");
                    try
                    {
                        if (!string.IsNullOrEmpty(p_emailItem.TransportMessageHeader))
                        {
                            // Transport headers are stored as UTF-16 bytes (Encoding.Unicode) in
                            // PR_TRANSPORT_MESSAGE_HEADERS; a failure skips only this property.
                            property = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_TRANSPORT_MESSAGE_HEADERS, Encoding.Unicode.GetBytes(p_emailItem.TransportMessageHeader));
                            msg.SetProperty(property);
                            property = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        exErr = ex;
                    }
                    try//set body at last
                    {
                        // When BodyFormat is specified it decides the body: plain uses Body, or
                        // BodyPrefix when Body is empty; HTML uses strBody; RTF uses RTFBody. When
                        // it is unspecified, the first non-empty value of RTFBody, strBody, Body
                        // and BodyPrefix wins, so an item with both RTF and HTML gets the RTF
                        // body.
                        if (p_emailItem.BodyFormat != BodyFormat.BODY_FORMAT_UNSPECIFIED)
                        {
                            switch (p_emailItem.BodyFormat)
                            {
                                case BodyFormat.BODY_FORMAT_PLAIN:
                                    if (!string.IsNullOrEmpty(p_emailItem.Body))
                                    {
                                        msg.SetBodyContent(p_emailItem.Body, Aspose.Email.Mapi.BodyContentType.PlainText);
                                    }
                                    else if (!string.IsNullOrEmpty(p_emailItem.BodyPrefix))
                                    {
                                        msg.SetBodyContent(p_emailItem.BodyPrefix, Aspose.Email.Mapi.BodyContentType.PlainText);
                                    }
                                    break;
                                case BodyFormat.BODY_FORMAT_HTML:
                                    msg.SetBodyContent(strBody, Aspose.Email.Mapi.BodyContentType.Html);
                                    break;
                                case BodyFormat.BODY_FORMAT_RTF:
                                    msg.SetBodyContent(p_emailItem.RTFBody, Aspose.Email.Mapi.BodyContentType.Rtf);
                                    break;
                            }
                        }
                        else//unspecified
                        {
                            if (!string.IsNullOrEmpty(p_emailItem.RTFBody))
                            {
                                msg.SetBodyContent(p_emailItem.RTFBody, Aspose.Email.Mapi.BodyContentType.Rtf);
                            }
                            else if (!string.IsNullOrEmpty(strBody))
                            {
                                msg.SetBodyContent(strBody, Aspose.Email.Mapi.BodyContentType.Html);
                            }
                            else if (!string.IsNullOrEmpty(p_emailItem.Body))
                            {
                                msg.SetBodyContent(p_emailItem.Body, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }
                            else if (!string.IsNullOrEmpty(p_emailItem.BodyPrefix))
                            {
                                msg.SetBodyContent(p_emailItem.BodyPrefix, Aspose.Email.Mapi.BodyContentType.PlainText);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exErr = ex;
                    }
                    // Sensitivity is written as the BitConverter bytes of the value. This step and
                    // the ones after it, apart from categories, have no inner try. An exception
                    // here skips the remaining ones, but msg already exists, so the message is
                    // still saved below without them.
                    property = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_SENSITIVITY, BitConverter.GetBytes(p_emailItem.Sensitivity));
                    msg.SetProperty(property);
                    property = null;
                    if (!string.IsNullOrEmpty(p_emailItem.Categories))
                    {
                        try
                        {
                            // Categories are split on ; with empty entries removed, and each one
                            // is trimmed. Example: 'Red; Blue;;' gives Red and Blue.
                            char[] splitter = { ';' };
                            List<string> arrCategories = new List<string>(p_emailItem.Categories.Split(splitter, StringSplitOptions.RemoveEmptyEntries));
                            msg.Categories = arrCategories.AsQueryable().Select(data => data.Trim()).ToArray();
                            arrCategories = null;
                        }
                        catch (Exception ex)
                        {
                            exErr = ex;
                        }

                    }
                    // The sent-on-behalf address and name are each copied only when non-empty.
                    if (!string.IsNullOrEmpty(p_emailItem.SentOnBehalfOfEmailAddress))
                    {
                        msg.SentRepresentingEmailAddress = p_emailItem.SentOnBehalfOfEmailAddress;

                    }
                    if (!string.IsNullOrEmpty(p_emailItem.SentOnBehalfOfName))
                    {
                        msg.SentRepresentingName = p_emailItem.SentOnBehalfOfName;
                    }
                    // SentOn becomes the client submit time and ReceivedDateTime the delivery
                    // time; each is skipped when it is DateTime.MinValue.
                    if (p_emailItem.SentOn != DateTime.MinValue)
                    {
                        msg.ClientSubmitTime = p_emailItem.SentOn;
                    }
                    if (p_emailItem.ReceivedDateTime != DateTime.MinValue )
                    {
                        msg.DeliveryTime = p_emailItem.ReceivedDateTime;
                    }
                    // Creation and modification times skip both DateTime.MinValue and
                    // DateTime.MaxValue and pass through convertDateTime before being stored.
                    if (p_emailItem.CreationTime != DateTime.MinValue && p_emailItem.CreationTime != DateTime.MaxValue)
                    {
                        msg.SetProperty(new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CREATION_TIME, convertDateTime(p_emailItem.CreationTime)));
                    }
                    if (p_emailItem.LastModificationTime != DateTime.MinValue && p_emailItem.LastModificationTime != DateTime.MaxValue)
                    {
                        msg.SetProperty(new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, convertDateTime(p_emailItem.LastModificationTime)));
                    }
                }
                catch (Exception ex)
                {
                    exErr = ex;
                    // Retry path: when conversion or a later property fails with the Win32
                    // FileTime message and the message date is a Local value in year 1 or 9999,
                    // the date is reset to DateTime.MinValue and the conversion is redone with the
                    // library's UnicodeFormat options. The new msg gets none of the changes made
                    // after the first conversion: PR_HTML removal, headers, body, sensitivity,
                    // categories or times.
                    if (exErr.Message.Contains("Not a valid Win32 FileTime"))
                    {
                        if ((newMsgItem.Date.Year == 1 || newMsgItem.Date.Year == 9999) && newMsgItem.Date.Kind == DateTimeKind.Local)
                        {
                            newMsgItem.Date = DateTime.MinValue;
                            msg = Aspose.Email.Mapi.MapiMessage.FromMailMessage(newMsgItem, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                        }
                    }
                }
                // Saving depends only on msg being non-null, so a message with some parts missing
                // is still written.
                if (msg != null)
                {
                    // Clears MSGFLAG_UNSENT so the saved MSG is not flagged as unsent; all other
                    // flags stay as they are.
                    msg.SetMessageFlags(msg.Flags & ~(Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_UNSENT));
                    msg.Save(p_msgFilePath);
                    // A nested call lists its own output file, because the parent attaches that
                    // file and the outermost call deletes it after its own save.
                    if (isRecursive != 0)
                        m_tempPathAttachment.Add(p_msgFilePath);
                    bRet = true;
                }
                else
                    bRet = false;
            }
            catch (Exception ex)
            {
                // Failures outside the inner handlers, such as Save throwing, are logged and leave
                // the result false.
                exErr = ex;
                m_objLogFile.Error(exErr.Message + "\n" + exErr.StackTrace);
            }
            finally
            {
                if (newMsgItem != null)
                {
                    newMsgItem.Dispose();
                    newMsgItem = null;
                }

                if (msg != null)
                {
                    msg.Dispose();
                    msg = null;
                }
                // Only the attachment object from the last iteration is still referenced here.
                if (objNewTempAttachment != null)
                {
                    objNewTempAttachment.Dispose();
                    objNewTempAttachment = null;
                }
                // Only the outermost call deletes the temporary attachment and nested message
                // files, which all sit in the output file's folder, and then resets the list so
                // the next top-level call starts with a new one. The saved output itself is never
                // listed at this level, so it is kept. Deletion errors are swallowed one file at a
                // time.
                if (isRecursive == 0)
                {
                    // delete all temp files created from attachments
                    if (m_tempPathAttachment != null)
                    {
                        foreach (string strDelTemp in m_tempPathAttachment)
                        {
                            try
                            {
                                File.Delete(strDelTemp);
                            }
                            catch (Exception ex)
                            {
                                exErr = ex;
                            }
                        }
                    }
                    m_tempPathAttachment = null;
                }
            }
            return bRet;
        }
        #endregion
    }
}
