/*
 * Shared state and helpers of MailManipulator. It sets the Aspose licence, finds a charset name in
 * HTML text and turns it into an Encoding, and makes text usable as a file name. It also turns raw
 * transport header text into a name -> values dictionary and writes such a dictionary onto a
 * Chilkat.Email. getInternetHeaderProps and addDictValuesToEmlHeader share the CONTENT_TYPE
 * constant and use the same kind of flag to keep or drop that header. getEncodingOrUtf8 resolves a
 * charset name, falling back to utf-8, and rewrites the caller's name when it falls back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using log4net;

namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
    {
        private const string CONTENT_TYPE = "Content-Type";
        private readonly string CLASS_NAME = "MailManipulator";
        /// <summary>
        /// One logger serves all the helpers: getCharSet logs caught exceptions at Info level,
        /// addDictValuesToEmlHeader at Error level.
        /// </summary>
        private ILog m_objLogFile = LogManager.GetLogger(typeof(MailManipulator));

        /// <summary>temporary files written while converting, deleted afterwards</summary>
        private List<string> m_tempPathAttachment;

        private bool IsValidated;

        /// <summary>The fields that fingerprint an item; unset or empty: the default fields.</summary>
        public List<string> MD5PropertyList { get; set; }

        /// <summary>
        /// Sets the Aspose licence; throws when it is refused.
        /// </summary>
        private void ValidatePSTAspose()
        {
            Aspose.Email.License license = new Aspose.Email.License();
            license.SetLicense("Aspose.Email.lic");
        }

        /// <summary>
        /// The encoding of the given charset; a charset unknown to the runtime is read as utf-8, and the charset becomes "utf-8".
        /// </summary>
        private Encoding getEncodingOrUtf8(ref string p_charSet)
        {
            try
            {
                // An unknown name makes GetEncoding throw ArgumentException. A null name throws
                // ArgumentNullException, which derives from it, so null also falls back:
                // "x-unknown" gives UTF8 and p_charSet becomes "utf-8".
                return Encoding.GetEncoding(p_charSet);
            }
            catch (ArgumentException)
            {
                // p_charSet is ref so the caller sees the name that matches the Encoding it gets
                // back.
                p_charSet = "utf-8";
                return Encoding.GetEncoding("utf-8");
            }
        }

        /// <summary>
        /// Get character set from html
        /// </summary>
        /// <param name="p_strHtmlBody"> string containing Html body</param>
        /// <returns></returns>
        private string getCharSet(string p_strHtmlBody)
        {
            // Stays empty when nothing is found, and the blank check further down turns that into
            // "utf-8".
            string strCharSet = "";
            string strPattern = "charset=";

            try
            {
                if (p_strHtmlBody != null)
                {
                    // Case-insensitive, and only the first "charset=" in the whole text counts.
                    int iindx1 = p_strHtmlBody.IndexOf(strPattern, StringComparison.OrdinalIgnoreCase);
                    int iindx2 = -1;
                    int len = 0;

                    if (iindx1 != -1)
                    {
                        iindx1 += strPattern.Length;
                        // The terminator search starts one character past the value, which skips
                        // an opening quote. For charset="utf-8" the value start is the quote, the
                        // closing quote is found, the substring is "utf-8 with a leading quote,
                        // and the Trim below strips it.
                        iindx2 = p_strHtmlBody.IndexOf("\"", iindx1 + 1);
                        // A quote is looked for first, then ';', then a space. For
                        // content="text/html; charset=iso-8859-1" the closing quote ends the value
                        // and yields iso-8859-1.
                        if (iindx2 == -1)
                            iindx2 = p_strHtmlBody.IndexOf(";", iindx1 + 1);
                        if (iindx2 == -1)
                            iindx2 = p_strHtmlBody.IndexOf(" ", iindx1 + 1);

                        // With no terminator, len stays 0 and strCharSet stays empty, so the
                        // result becomes "utf-8".
                        if (iindx2 != -1 && iindx2 > iindx1)
                            len = iindx2 - iindx1;

                        if (len > 0)
                            strCharSet = p_strHtmlBody.Substring(iindx1, len).Trim('"', '\'');
                    }
                }
                // Names containing "utf-8" or "unicode", and blank names, are all normalised to
                // "utf-8".
                if (strCharSet.Contains("utf-8") || strCharSet.Contains("unicode") || strCharSet.Trim() == "")
                    strCharSet = "utf-8";
                else if (strCharSet.IndexOf("\">") != -1)
                {
                    // Removes a leftover "> that was cut out together with the value at the end of
                    // a tag.
                    strCharSet = strCharSet.Replace("\">", "").Trim();
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, and whatever strCharSet held at that moment is
                // returned.
                m_objLogFile.Info(ex.Message);
                m_objLogFile.Info(ex.StackTrace);
            }
            return strCharSet;
        }

        /// <summary>
        /// Replaces the characters not allowed in a file name by '_'.
        /// </summary>
        private string removeInvalidChar(string fileName)
        {
            try
            {
                char[] invalidChas = Path.GetInvalidFileNameChars();
                // Null or empty input returns null, as does any exception below, so callers must
                // handle a null name.
                if (string.IsNullOrEmpty(fileName)) return null;
                // Each invalid character is replaced with '_'. On Windows "a:b?.txt" becomes
                // "a_b_.txt"; the set of invalid characters depends on the platform.
                foreach (char cha in invalidChas)
                    fileName = fileName.Replace(cha, '_');
                return fileName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Splits transport header text into header name -> values (folded lines joined; Content-Type only if asked).
        /// </summary>
        private void getInternetHeaderProps(string p_strHeader, out Dictionary<string, ArrayList> p_dictInternetHeadProps, bool p_bAddContenTypeToHeader)
        {
            // Case-insensitive keys, so "Received" and "received" lines collect under one entry.
            p_dictInternetHeadProps = new Dictionary<string, ArrayList>(StringComparer.OrdinalIgnoreCase);
            List<string> fields = new List<string>();
            foreach (string line in p_strHeader.Replace("\r\n", "\n").Split('\n'))
            {
                // A blank line ends the header block once a field has been read; blank lines
                // before the first field are skipped. Lines starting with a space or tab are
                // folded onto the previous field with one space.
                if (line.Trim().Length == 0)
                {
                    if (fields.Count > 0)
                        break;
                }
                else if ((line[0] == ' ' || line[0] == '\t') && fields.Count > 0)
                    fields[fields.Count - 1] += " " + line.Trim();
                else
                    fields.Add(line);
            }

            foreach (string field in fields)
            {
                int colon = field.IndexOf(':');
                // A line without a colon, or starting with one, is not a field and is skipped.
                if (colon <= 0)
                    continue;
                string name = field.Substring(0, colon).Trim();
                if (!p_bAddContenTypeToHeader && string.Equals(name, CONTENT_TYPE, StringComparison.OrdinalIgnoreCase))
                    continue;
                // Repeated names append to the same list in their order, so two Received lines
                // give one key with two values.
                if (!p_dictInternetHeadProps.TryGetValue(name, out ArrayList values))
                    p_dictInternetHeadProps.Add(name, values = new ArrayList());
                // Only the first colon splits the line, so "Date: Mon, 1 Jan 10:00" keeps the
                // later colons in the value.
                values.Add(field.Substring(colon + 1).Trim());
            }
        }

        /// <summary>
        /// Add the internet header values of the dictionary to the header of the EML mail
        /// </summary>
        /// <returns>true if a header value was found</returns>
        private bool addDictValuesToEmlHeader(Dictionary<string, ArrayList> p_dictInternetHeadProps, ref Chilkat.Email p_email, bool p_bAddContenTypeToHeader)
        {
            // These are compared lower-cased and never written.
            string[] notApplicableHeaders = { "to", "from", "cc", "bcc", "subject" };
            bool headerFound = false;
            try
            {
                // Null email or null dictionary returns false and leaves the email untouched.
                if (p_email == null || p_dictInternetHeadProps == null)
                    return false;
                foreach (KeyValuePair<string, ArrayList> entry in p_dictInternetHeadProps)
                {
                    if ((!p_bAddContenTypeToHeader && string.Equals(entry.Key, CONTENT_TYPE, StringComparison.OrdinalIgnoreCase))
                        || notApplicableHeaders.Contains(entry.Key.ToLower()) || entry.Value == null || entry.Value.Count == 0)
                        continue;

                    // Each value becomes its own header field, so repeated headers stay repeated.
                    // A value that is not a string makes the cast throw; this is logged and stops
                    // the loop with the result so far.
                    foreach (object value in entry.Value)
                        p_email.AddHeaderField(entry.Key, (string)value);
                    // True as soon as any one entry wrote at least one field.
                    headerFound = true;
                }
            }
            catch (Exception e)
            {
                m_objLogFile.Error(CLASS_NAME + " ===> addDictValuesToEmlHeader", e);
            }
            return headerFound;
        }
    }
}
