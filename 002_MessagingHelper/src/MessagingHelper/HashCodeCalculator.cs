/*
 * Builds hexadecimal digest strings for mail, appointment and document items and for files on
 * disk, and plain comma-separated key strings for contact, calendar, journal, task and note items.
 * The item methods work in one of two ways. Some concatenate a caller-supplied list of property
 * names, reading each through reflection and treating attachment names, attachment count and body
 * specially. Others build a fixed comma-separated key from fields such as subject, sender or
 * location, normalized date text and attachment names. That text goes through createMD5Hash,
 * CreateSHA1Hash or CreateSHA256Hash, each of which returns uppercase hex or an empty string. File
 * digests stream the file in ChunkSize pieces through one .NET hash algorithm, or through all
 * three in a single pass. Each hashing and formatting method catches its own exceptions and writes
 * them to the shared static logger, so failures show up as empty strings, null or missing
 * dictionary entries.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Collections.Generic;
using System.Security.Cryptography;

using TORTEZA.Logger;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Instances hold only the read-chunk size; the logger is static and shared by every instance,
    /// so instances carry no other state and a single instance can serve any of the methods.
    /// </summary>
    class HashCodeCalculator
    {
        /// <summary>
        /// Passed as the first argument of every LogError call here, so log entries from all
        /// methods carry the same source name.
        /// </summary>
        private const string CLASS_NAME = "HashCodeCalculator";
        /// <summary>
        /// Shared by all instances and assigned once by the static constructor; because it is
        /// public and not readonly, any code can replace it, and every method here logs through
        /// whatever it currently holds.
        /// </summary>
        public static ExceptionLogger m_objLogFile = null;
        /// <summary>
        /// Byte size of each buffer used by the file-hashing methods; set only by the constructor
        /// and read when ComputeHashForFile and ComputeAllHashForFile allocate buffers.
        /// </summary>
        private int ChunkSize;

        /// <summary>
        /// Runs once, before the first use of the class, so m_objLogFile is already set when any
        /// catch block here calls LogError.
        /// </summary>
        static HashCodeCalculator()
        {
            m_objLogFile = new ExceptionLogger("");
        }

        #region Constructors

        /// <summary>
        /// 10 * 1024 * 1000 gives 10,240,000 bytes per read, so a 25,000,000-byte file is read in
        /// three chunks: 10,240,000, 10,240,000 and 4,520,000 bytes.
        /// </summary>
        public HashCodeCalculator()
        {
            ChunkSize = (10 * 1024 * 1000);
        }

        #endregion

        #region Member Functions

        /// <summary>
        /// Concatenates the string form of each named public property of pObj, in list order, and
        /// hashes the result with the algorithm chosen by pHash. A property that is missing or
        /// reads as null or empty adds nothing. A failure on one property is logged and the loop
        /// moves on. A null list is caught by the outer catch, and the method then returns an empty
        /// string.
        /// </summary>
        internal string getHash(object pObj, List<string> pHashPropertiesList, enum_hash pHash)
        {
            string l_Hash = string.Empty;
            try
            {

                // Order matters: the same values in a different list order give a different
                // concatenation and therefore a different digest.
                for (int i = 0; i < pHashPropertiesList.Count; i++)
                {

                    try
                    {
                        // A null pObj throws here, inside the inner try, so the error is logged
                        // once for each listed property and the result ends up with no property
                        // text at all.
                        Type type = pObj.GetType();
                        // Type.GetProperty without binding flags matches only public properties
                        // and compares the name case-sensitively, so a name whose letter case
                        // differs from the property name is silently skipped.
                        if (type.GetProperty(pHashPropertiesList[i]) != null)
                        {
                            string pPropertyValue = Convert.ToString(type.GetProperty(pHashPropertiesList[i]).GetValue(pObj, null));
                            // Values are joined with no separator, so properties A="x", B="yz" and
                            // A="xy", B="z" both produce "xyz" and the same digest.
                            if (!string.IsNullOrEmpty(pPropertyValue))
                                l_Hash += pPropertyValue;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getMailHashCode: While reading property in default case : property is :" + pHashPropertiesList[i], ex);
                    }
                }
                // Any enum_hash value other than the three handled here falls to the default
                // branch, which returns the raw concatenated property text rather than a digest.
                switch (pHash)
                {
                    case enum_hash.MD5:
                        {
                            l_Hash = createMD5Hash(l_Hash);
                            break;
                        }
                    case enum_hash.SHA1:
                        {
                            l_Hash = CreateSHA1Hash(l_Hash);
                            break;
                        }
                    case enum_hash.SHA256:
                        {
                            l_Hash = CreateSHA256Hash(l_Hash);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

            }
            catch (Exception ex)
            {
                // Reached when pHashPropertiesList is null or the hash helper fails unexpectedly;
                // l_Hash still holds its last value and is returned as is.
                m_objLogFile.LogError(CLASS_NAME, " == getMD5Hash ", ex);
            }
            return l_Hash;
        }

        /// <summary>
        /// Returns the file digest as uppercase hex with no dashes, or an empty string. The result
        /// is empty when the file does not exist, when pHash is not one of the three algorithms, or
        /// when hashing fails.
        /// </summary>
        internal string getHash(string pFilePath, enum_hash pHash)
        {
            string l_Hash = string.Empty;
            try
            {


                // A missing file is logged and returns an empty string rather than throwing;
                // File.Exists also reports false for a null or empty path, so such paths take the
                // same route.
                if (System.IO.File.Exists(pFilePath))
                {
                    switch (pHash)
                    {
                        case enum_hash.MD5:
                            try
                            {
                                // BitConverter.ToString writes bytes as uppercase pairs joined by
                                // '-', such as "0A-FF"; removing the dashes gives "0AFF", the same
                                // format createMD5Hash produces for strings. When
                                // ComputeHashForFile returns null, BitConverter throws, and the
                                // catch below logs it and leaves l_Hash empty.
                                l_Hash = BitConverter.ToString(ComputeHashForFile(pFilePath, pHash)).Replace("-", "");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, " ==> getHash ", ex);
                            }
                            break;
                        case enum_hash.SHA1:
                            try
                            {
                                l_Hash = BitConverter.ToString(ComputeHashForFile(pFilePath, pHash)).Replace("-", "");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, " ==> getHash ", ex);
                            }
                            break;
                        case enum_hash.SHA256:
                            try
                            {
                                l_Hash = BitConverter.ToString(ComputeHashForFile(pFilePath, pHash)).Replace("-", "");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, " ==> getHash256 ", ex);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else
                    m_objLogFile.LogError(CLASS_NAME, " == getMD5Hash : File hash :- Hash is empty since file not present.", "");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " == getMD5Hash : File hash :- ", ex);
            }
            return l_Hash;
        }

        /// <summary>
        /// Streams the file through the chosen algorithm and returns the raw digest bytes: 16 for
        /// MD5, 20 for SHA-1 and 32 for SHA-256. It returns null when pHash matches none of them or
        /// when anything throws, including a missing or locked file. The file is opened read-only
        /// and shared for reading, and it is closed in finally on every path.
        /// </summary>
        public byte[] ComputeHashForFile(string pPath, enum_hash pHash)
        {
            int bytesRead = 0;
            int bytesReadLast = 0;
            MD5 md5Obj = null;
            SHA1 shaObj = null;//1 for SHA1
            SHA256 sha256Obj = null;//2 for SHA256
            byte[] dataBuffer = null;
            byte[] dataBufferLast = null;
            Stream inputStream = null;
            try
            {
                // Only the matching algorithm object is created; the other two stay null, and
                // every later switch relies on pHash being unchanged so that it touches only the
                // object created here.
                switch (pHash)
                {
                    case enum_hash.MD5:
                        md5Obj = MD5.Create();
                        break;
                    case enum_hash.SHA1:
                        shaObj = SHA1.Create();//1 for SHA1
                        break;
                    case enum_hash.SHA256:
                        sha256Obj = SHA256.Create();//2 for SHA256
                        break;
                    default:
                        break;
                }

                // One full-size buffer is allocated up front, and a new one is allocated for every
                // further read, so hashing a large file allocates about 10 MB per chunk.
                dataBuffer = new byte[ChunkSize];//Allocate memory of chunk size

                inputStream = new FileStream(pPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                // This first read primes the loop: the loop always holds one chunk back so it can
                // tell whether a chunk is the last one before hashing it.
                bytesRead = inputStream.Read(dataBuffer, 0, dataBuffer.Length);
                bytesReadLast += bytesRead;

                // Each pass hashes the chunk read on the previous pass. Trace for a
                // 25,000,000-byte file: pass 1 reads 10,240,000 more and sends the first chunk to
                // TransformBlock; pass 2 reads 4,520,000 and sends the second chunk; pass 3 reads
                // 0 and sends the held 4,520,000 bytes to TransformFinalBlock. An empty file reads
                // 0 twice and finalizes with a zero-length block, which yields the digest of empty
                // input.
                do
                {
                    bytesRead = bytesReadLast;
                    dataBufferLast = dataBuffer;

                    dataBuffer = new byte[ChunkSize];//Allocate memory of chunk size
                    // Stream.Read may return fewer bytes than requested before the end of the
                    // file; this is fine because only the returned count is hashed, and only a
                    // return of 0 ends the loop.
                    bytesReadLast = inputStream.Read(dataBuffer, 0, dataBuffer.Length);

                    //this is for the last read
                    if (bytesReadLast == 0)
                    {
                        switch (pHash)
                        {
                            case enum_hash.MD5:
                                // TransformFinalBlock must be called exactly once, and only after
                                // it is the Hash property readable, so the final chunk goes here
                                // rather than through TransformBlock.
                                md5Obj.TransformFinalBlock(dataBufferLast, 0, bytesRead);
                                break;
                            case enum_hash.SHA1:
                                shaObj.TransformFinalBlock(dataBufferLast, 0, bytesRead);
                                break;
                            case enum_hash.SHA256:
                                sha256Obj.TransformFinalBlock(dataBufferLast, 0, bytesRead);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (pHash)
                        {
                            case enum_hash.MD5:
                                // The output arguments point back at the input buffer;
                                // TransformBlock copies the input into them, so the buffer content
                                // is unchanged and only the hash state advances.
                                md5Obj.TransformBlock(dataBufferLast, 0, bytesRead, dataBufferLast, 0);
                                break;
                            case enum_hash.SHA1:
                                shaObj.TransformBlock(dataBufferLast, 0, bytesRead, dataBufferLast, 0);
                                break;
                            case enum_hash.SHA256:
                                sha256Obj.TransformBlock(dataBufferLast, 0, bytesRead, dataBufferLast, 0);
                                break;
                            default:
                                break;
                        }
                    }
                } while (bytesReadLast != 0);
                byte[] result;

                // This reads the Hash produced by the final block; reading Hash before
                // TransformFinalBlock would throw, which the catch below turns into a null return.
                switch (pHash)
                {
                    case enum_hash.MD5:
                        result = md5Obj.Hash;
                        break;
                    case enum_hash.SHA1:
                        result = shaObj.Hash;
                        break;
                    case enum_hash.SHA256:
                        result = sha256Obj.Hash;
                        break;
                    default:
                        result = null;
                        break;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing file, a denied open or an unmatched algorithm
                // object, is logged and control falls through to the null return after finally.
                m_objLogFile.LogError(CLASS_NAME, " ==> ComputeHashForFile ", ex);
            }
            finally
            {
                // The stream is closed whether the method returns a digest, returns null or
                // throws, so the file is not left open; the hash objects are not disposed here.
                if (inputStream != null)
                    inputStream.Close();
            }
            return null;
        }

        /// <summary>
        /// Reads the file once and feeds each chunk to MD5, SHA-1 and SHA-256 together, returning a
        /// dictionary keyed by enum_hash with uppercase dash-free hex values. If opening or reading
        /// fails, the dictionary comes back empty; if one digest cannot be read, only that key is
        /// missing.
        /// </summary>
        public Dictionary<enum_hash, string> ComputeAllHashForFile(string pPath)
        {
            int bytesRead = 0;
            int bytesReadLast = 0;
            MD5 md5Obj = null;
            SHA1 shaObj = null;//1 for SHA1
            SHA256 sha256Obj = null;//2 for SHA256
            byte[] dataBuffer = null;
            byte[] dataBufferLast = null;
            Stream inputStream = null;

            Dictionary<enum_hash, string> l_dHash = new Dictionary<enum_hash, string>();
            try
            {
                // All three algorithm objects are created before the file is opened, so every
                // chunk below can be fed to each of them in the same order.
                md5Obj = MD5.Create();
                shaObj = SHA1.Create();
                sha256Obj = SHA256.Create();
                dataBuffer = new byte[ChunkSize];//Allocate memory of chunk size
                inputStream = new FileStream(pPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                bytesRead = inputStream.Read(dataBuffer, 0, dataBuffer.Length);
                bytesReadLast += bytesRead;

                // Uses the same hold-one-chunk-back walk as ComputeHashForFile, so each algorithm
                // receives identical bytes and is finalized on the same last chunk; for an empty
                // file all three finalize on a zero-length block.
                do
                {
                    bytesRead = bytesReadLast;
                    dataBufferLast = dataBuffer;

                    dataBuffer = new byte[ChunkSize];//Allocate memory of chunk size
                    bytesReadLast = inputStream.Read(dataBuffer, 0, dataBuffer.Length);

                    //this is for the last read
                    if (bytesReadLast == 0)
                    {
                        md5Obj.TransformFinalBlock(dataBufferLast, 0, bytesRead);
                        shaObj.TransformFinalBlock(dataBufferLast, 0, bytesRead);
                        sha256Obj.TransformFinalBlock(dataBufferLast, 0, bytesRead);
                    }
                    else
                    {
                        md5Obj.TransformBlock(dataBufferLast, 0, bytesRead, dataBufferLast, 0);
                        shaObj.TransformBlock(dataBufferLast, 0, bytesRead, dataBufferLast, 0);
                        sha256Obj.TransformBlock(dataBufferLast, 0, bytesRead, dataBufferLast, 0);
                    }
                } while (bytesReadLast != 0);
                // Each Add has its own try, so a failure reading one digest still lets the other
                // two entries be added.
                try
                {
                    l_dHash.Add(enum_hash.MD5, BitConverter.ToString(md5Obj.Hash).Replace("-", ""));
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, " ==> ComputeAllHashForFile ", ex);
                }
                try
                {
                    l_dHash.Add(enum_hash.SHA1, BitConverter.ToString(shaObj.Hash).Replace("-", ""));
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, " ==> ComputeAllHashForFile ", ex);
                }
                try
                {
                    l_dHash.Add(enum_hash.SHA256, BitConverter.ToString(sha256Obj.Hash).Replace("-", ""));
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, " ==> ComputeAllHashForFile ", ex);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " ==> ComputeAllHashForFile ", ex);
            }
            finally
            {
                if (inputStream != null)
                    inputStream.Close();
            }
            // The dictionary is returned on every path, possibly empty, and never null, so callers
            // should test for the key they need instead of testing for null.
            return l_dHash;
        }

        /// <summary>
        /// Concatenates mail fields named in MD5PropertyList, in list order and with no separators,
        /// and returns the MD5 of the result as 32 uppercase hex characters. Nothing added gives an
        /// empty string. A null list is logged, then the foreach throws into the outer catch, and
        /// null is returned. Each entry is handled in its own try, so one bad entry is logged and
        /// skipped.
        /// </summary>
        internal string getMailHashCode(Mail p_objMail, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;
            string attachmentsFilename = string.Empty;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "getMailHashCode: MD5PropertyList is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        // The special names attachmentsfilename, attachmentcount and body match in
                        // any letter case; every other name goes to reflection, where GetProperty
                        // compares the original name case-sensitively. A null list entry throws on
                        // ToLower and is logged by the per-entry catch.
                        switch (property.ToLower())
                        {
                            // Attachment file names are appended back to back with no separator;
                            // two attachments named "a.txt" and "b.pdf" contribute "a.txtb.pdf".
                            case "attachmentsfilename":
                                if (p_objMail.Attachments != null)
                                {
                                    for (int iSubCnt = 0; iSubCnt < p_objMail.Attachments.Count; iSubCnt++)
                                        attachmentsFilename += p_objMail.Attachments[iSubCnt].FileName;
                                }
                                if (!string.IsNullOrEmpty(attachmentsFilename))
                                {
                                    l_MD5Property += attachmentsFilename;
                                    // After use the accumulator is set to null, so if the name
                                    // appears twice in the list, the second occurrence
                                    // concatenates onto null and contributes the same file names
                                    // again rather than a doubled string.
                                    attachmentsFilename = null;
                                }
                                break;
                            // A count of zero, or a null Attachments collection, contributes
                            // nothing rather than "0"; three attachments contribute "3".
                            case "attachmentcount":
                                if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                                    l_MD5Property += p_objMail.Attachments.Count;
                                break;
                            // Exactly one body form is used, in this priority: HTMLBody, then the
                            // HTML byte array, then RTFBody, then Body, then BodyPrefix. Each form
                            // is tested with IsNullOrEmpty, so an empty string falls through to
                            // the next form.
                            case "body":
                                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                                {
                                    l_MD5Property += p_objMail.HTMLBody;
                                }
                                else
                                {
                                    if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
                                    {
                                        // The byte-array HTML body is decoded as UTF-8 before it
                                        // is concatenated, so the hashed text depends on that
                                        // encoding matching how the bytes were stored.
                                        l_MD5Property += System.Text.Encoding.UTF8.GetString(p_objMail.ByteArrHtmlBody);
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                                    {
                                        l_MD5Property += p_objMail.RTFBody;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.Body))
                                    {
                                        l_MD5Property += p_objMail.Body;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.BodyPrefix))
                                    {
                                        l_MD5Property += p_objMail.BodyPrefix;
                                    }
                                }
                                break;
                            // Any other name is read by reflection from the runtime type of
                            // p_objMail, and Convert.ToString formats the value; failures are
                            // logged with the property name and the entry is skipped.
                            default:
                                try
                                {
                                    Type type = p_objMail.GetType();
                                    if (type.GetProperty(property) != null)
                                    {
                                        string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objMail, null));
                                        if (!string.IsNullOrEmpty(pPropertyValue))
                                            l_MD5Property += pPropertyValue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "getMailHashCode: While reading property in default case : property is :" + property, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getMailHashCode in For each ", ex);
                    }
                }

                // Runs once, after all entries; when l_MD5Property is still null because nothing
                // was added, createMD5Hash returns an empty string rather than a digest of empty
                // input.
                l_MD5Property = createMD5Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHashCode in main", ex);
            }
            attachmentsFilename = null;

            return l_MD5Property;
        }

        /// <summary>
        /// Uses the same list-driven concatenation as the list-based getMailHashCode, applied to an
        /// appointment item, and returns the MD5 as 32 uppercase hex characters. Its body fallback
        /// has no byte-array or BodyPrefix step. A null list ends in the outer catch with a null
        /// result.
        /// </summary>
        internal string GetCalendarHashCode(AppointmentItem p_objAppointmentItem, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;
            string attachmentsFilename = string.Empty;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "GetCalendarHashCode: MD5PropertyList is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        switch (property.ToLower())
                        {
                            case "attachmentsfilename":
                                if (p_objAppointmentItem.Attachments != null)
                                {
                                    for (int iSubCnt = 0; iSubCnt < p_objAppointmentItem.Attachments.Count; iSubCnt++)
                                        attachmentsFilename += p_objAppointmentItem.Attachments[iSubCnt].FileName;
                                }
                                if (!string.IsNullOrEmpty(attachmentsFilename))
                                {
                                    l_MD5Property += attachmentsFilename;
                                    attachmentsFilename = null;
                                }
                                break;
                            case "attachmentcount":
                                if (p_objAppointmentItem.Attachments != null && p_objAppointmentItem.Attachments.Count > 0)
                                    l_MD5Property += p_objAppointmentItem.Attachments.Count;
                                break;
                            // Appointment bodies fall back from HTMLBody to RTFBody to Body, each
                            // skipped when null or empty; when all three are empty the body entry
                            // adds nothing.
                            case "body":
                                if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                                {
                                    l_MD5Property += p_objAppointmentItem.HTMLBody;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(p_objAppointmentItem.RTFBody))
                                    {
                                        l_MD5Property += p_objAppointmentItem.RTFBody;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objAppointmentItem.Body))
                                    {
                                        l_MD5Property += p_objAppointmentItem.Body;
                                    }
                                }
                                break;
                            default:
                                try
                                {
                                    Type type = p_objAppointmentItem.GetType();
                                    if (type.GetProperty(property) != null)
                                    {
                                        string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objAppointmentItem, null));
                                        if (!string.IsNullOrEmpty(pPropertyValue))
                                            l_MD5Property += pPropertyValue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "getCalendarHashCode: While reading property in default case : property is :" + property, ex);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getCalendarHashCode in For each ", ex);
                    }
                }

                l_MD5Property = createMD5Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getCalendarHashCode in main", ex);
            }
            attachmentsFilename = null;

            return l_MD5Property;
        }



        /// <summary>
        /// Same field handling and ordering as GetCalendarHashCode; only the final digest differs,
        /// SHA-1 giving 40 uppercase hex characters, so its results cannot be compared with the MD5
        /// variant's.
        /// </summary>
        internal string GetCalendarSHA1HashCode(AppointmentItem p_objAppointmentItem, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;
            string attachmentsFilename = string.Empty;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "GetCalendarHashCode: MD5PropertyList is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        switch (property.ToLower())
                        {
                            case "attachmentsfilename":
                                if (p_objAppointmentItem.Attachments != null)
                                {
                                    for (int iSubCnt = 0; iSubCnt < p_objAppointmentItem.Attachments.Count; iSubCnt++)
                                        attachmentsFilename += p_objAppointmentItem.Attachments[iSubCnt].FileName;
                                }
                                if (!string.IsNullOrEmpty(attachmentsFilename))
                                {
                                    l_MD5Property += attachmentsFilename;
                                    attachmentsFilename = null;
                                }
                                break;
                            case "attachmentcount":
                                if (p_objAppointmentItem.Attachments != null && p_objAppointmentItem.Attachments.Count > 0)
                                    l_MD5Property += p_objAppointmentItem.Attachments.Count;
                                break;
                            case "body":
                                if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                                {
                                    l_MD5Property += p_objAppointmentItem.HTMLBody;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(p_objAppointmentItem.RTFBody))
                                    {
                                        l_MD5Property += p_objAppointmentItem.RTFBody;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objAppointmentItem.Body))
                                    {
                                        l_MD5Property += p_objAppointmentItem.Body;
                                    }
                                }
                                break;
                            default:
                                try
                                {
                                    Type type = p_objAppointmentItem.GetType();
                                    if (type.GetProperty(property) != null)
                                    {
                                        string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objAppointmentItem, null));
                                        if (!string.IsNullOrEmpty(pPropertyValue))
                                            l_MD5Property += pPropertyValue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "getCalendarHashCode: While reading property in default case : property is :" + property, ex);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getCalendarHashCode in For each ", ex);
                    }
                }

                // With no fields added, l_MD5Property is still null and CreateSHA1Hash returns an
                // empty string.
                l_MD5Property = CreateSHA1Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getCalendarHashCode in main", ex);
            }
            attachmentsFilename = null;

            return l_MD5Property;
        }


        /// <summary>
        /// Same field handling as GetCalendarHashCode, finished with SHA-256, which gives 64
        /// uppercase hex characters; an empty concatenation still yields an empty string.
        /// </summary>
        internal string GetCalendarSHA256HashCode(AppointmentItem p_objAppointmentItem, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;
            string attachmentsFilename = string.Empty;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "GetCalendarHashCode: MD5PropertyList is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        switch (property.ToLower())
                        {
                            case "attachmentsfilename":
                                if (p_objAppointmentItem.Attachments != null)
                                {
                                    for (int iSubCnt = 0; iSubCnt < p_objAppointmentItem.Attachments.Count; iSubCnt++)
                                        attachmentsFilename += p_objAppointmentItem.Attachments[iSubCnt].FileName;
                                }
                                if (!string.IsNullOrEmpty(attachmentsFilename))
                                {
                                    l_MD5Property += attachmentsFilename;
                                    attachmentsFilename = null;
                                }
                                break;
                            case "attachmentcount":
                                if (p_objAppointmentItem.Attachments != null && p_objAppointmentItem.Attachments.Count > 0)
                                    l_MD5Property += p_objAppointmentItem.Attachments.Count;
                                break;
                            case "body":
                                if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                                {
                                    l_MD5Property += p_objAppointmentItem.HTMLBody;
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(p_objAppointmentItem.RTFBody))
                                    {
                                        l_MD5Property += p_objAppointmentItem.RTFBody;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objAppointmentItem.Body))
                                    {
                                        l_MD5Property += p_objAppointmentItem.Body;
                                    }
                                }
                                break;
                            default:
                                try
                                {
                                    Type type = p_objAppointmentItem.GetType();
                                    if (type.GetProperty(property) != null)
                                    {
                                        string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objAppointmentItem, null));
                                        if (!string.IsNullOrEmpty(pPropertyValue))
                                            l_MD5Property += pPropertyValue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "getCalendarHash256Code: While reading property in default case : property is :" + property, ex);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getCalendarHash256Code in For each ", ex);
                    }
                }

                l_MD5Property = CreateSHA256Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getCalendarHash256Code in main", ex);
            }
            attachmentsFilename = null;

            return l_MD5Property;
        }


        /// <summary>
        /// Concatenates the named public properties of the metadata object by reflection only, with
        /// no special names, in list order and without separators, and returns the MD5 hex. A name
        /// must match a property exactly, including letter case, or it is skipped.
        /// </summary>
        internal string GetDocumentHashCode(MetaDataProperties p_objMetaDataProperties, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "getDocumentHashCode: MD5PropertyList is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        try
                        {
                            Type type = p_objMetaDataProperties.GetType();
                            if (type.GetProperty(property) != null)
                            {
                                // Convert.ToString formats values with the current culture, so
                                // dates or numbers read here can hash differently on machines with
                                // different regional settings.
                                string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objMetaDataProperties, null));
                                if (!string.IsNullOrEmpty(pPropertyValue))
                                    l_MD5Property += pPropertyValue;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "getDocumentHashCode : While reading property in default case : property is :" + property, ex);
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getDocumentHashCode  in For each ", ex);
                    }
                }

                l_MD5Property = createMD5Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getDocumentHashCode in main", ex);
            }

            return l_MD5Property;
        }


        /// <summary>
        /// Builds a fixed key of sender, subject, received date text, the AttachmentCount property
        /// and dash-joined attachment names, appends an MD5 of one body form, and returns the MD5
        /// of the whole as 32 uppercase hex characters. It does not depend on any property list.
        /// When something throws, the partial key built so far is returned unhashed.
        /// </summary>
        internal string getMailHashCode(Mail p_objMail)
        {
            string l_Subject = string.Empty;
            string l_From = string.Empty;
            string l_ReceivedDate = null;
            string l_Attachments = string.Empty;
            string l_strMailDuplication = string.Empty;
            string l_Body = string.Empty;

            try
            {
                // For Subject
                if (string.IsNullOrEmpty(p_objMail.Subject))
                {
                    l_Subject = "";
                }
                else
                {
                    l_Subject = p_objMail.Subject;
                    l_Subject = l_Subject.Trim();
                    // Single quotes are doubled before hashing, so a subject such as It's is
                    // hashed as It''s; any code that rebuilds this key must apply the same
                    // replacement to get a matching digest.
                    l_Subject = l_Subject.Replace("'", "''");
                }

                //For From

                if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                {
                    l_From = "";
                }
                else
                {
                    l_From = p_objMail.SenderEmailAddress;
                    // The sender address is not trimmed here; the .Trim() applied while assembling
                    // the key removes only outer whitespace, so the result is the same either way.
                    l_From = l_From.Replace("'", "''");
                }

                //For Date


                l_ReceivedDate = p_objMail.ReceivedDateTime.ToString();
                // createDateTime takes its arguments in the order day, month, second, minute,
                // hour, year. It formats the value as year-month-day hour:minute:second and lowers
                // the minute by one when the second is zero, so both the argument order and that
                // adjustment shape the digest.
                l_ReceivedDate = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month, p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute, p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);

                //For Attachment
                if (p_objMail.Attachments != null)
                {
                    // Each file name is followed by '-', and the trailing dash is removed just
                    // below; names "a.txt" and "b.pdf" become "a.txt-b.pdf", and no attachments
                    // leaves an empty field.
                    for (int i = 0; i < p_objMail.Attachments.Count; i++)
                        l_Attachments = l_Attachments + p_objMail.Attachments[i].FileName + "-";
                }
                // TrimEnd removes every trailing dash, including any dash that ends the last file
                // name itself, so "c-" as the last name becomes "c".
                l_Attachments = l_Attachments.TrimEnd(new char[] { '-' });
                // Produces a key such as "S,It''s,<date>,2,a.txt-b.pdf". The count comes from
                // AttachmentCount and the names from Attachments, so the two fields can disagree
                // if those properties do.
                l_strMailDuplication = l_From.Trim() + "," + l_Subject.Trim() + "," + l_ReceivedDate.Trim() + "," + p_objMail.AttachmentCount.ToString() + "," + l_Attachments.Trim();
                // Only a null test decides the body form, in the order HTMLBody, Body, RTFBody,
                // BodyPrefix. An empty HTMLBody is still selected, and because createMD5Hash
                // returns an empty string for empty input, nothing is appended and the later forms
                // are not tried.
                if (p_objMail.HTMLBody != null)
                {
                    l_Body = p_objMail.HTMLBody.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.Body != null)
                {
                    l_Body = p_objMail.Body.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.RTFBody != null)
                {
                    l_Body = p_objMail.RTFBody.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.BodyPrefix != null)
                {
                    l_Body = p_objMail.BodyPrefix.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }

                // The MD5 of the body is embedded as text and then hashed again with the rest of
                // the key, so the body affects the result only through its 32-character digest.
                l_strMailDuplication = createMD5Hash(l_strMailDuplication);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHashCode", ex);
            }
            return l_strMailDuplication;
        }

        /// <summary>
        /// Builds a fixed appointment key of subject, location, start and end date text, the
        /// AttachmentCount property and dash-joined attachment names, appends an MD5 of one body
        /// form, and returns the MD5 of the whole string.
        /// </summary>
        internal string GetAppointmentHashCode(AppointmentItem p_objAppintmentItem)
        {
            string l_Body = string.Empty;
            string l_MailDuplication = string.Empty;
            string l_Subject = string.Empty;
            string l_Location = string.Empty;
            string l_StartDate = null;
            string l_EndDate = null;
            string l_Attachments = string.Empty;
            string l_MailDuplicationString = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(p_objAppintmentItem.Subject))
                {
                    l_Subject = "";
                }
                else
                {
                    l_Subject = p_objAppintmentItem.Subject;
                    l_Subject = l_Subject.Trim();
                    l_Subject = l_Subject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objAppintmentItem.Location))
                {
                    l_Location = "";
                }
                else
                {
                    l_Location = p_objAppintmentItem.Location;
                    l_Location = l_Location.Trim();
                    l_Location = l_Location.Replace("'", "''");
                }

                //For StartDate
                l_StartDate = p_objAppintmentItem.Start.ToString();
                // Start and end both go through createDateTime, so the same minute adjustment at
                // second zero applies to each of them.
                l_StartDate = createDateTime(p_objAppintmentItem.Start.Day, p_objAppintmentItem.Start.Month, p_objAppintmentItem.Start.Second, p_objAppintmentItem.Start.Minute, p_objAppintmentItem.Start.Hour, p_objAppintmentItem.Start.Year);

                //For EndDate
                l_EndDate = p_objAppintmentItem.End.ToString();
                l_EndDate = createDateTime(p_objAppintmentItem.End.Day, p_objAppintmentItem.End.Month, p_objAppintmentItem.End.Second, p_objAppintmentItem.End.Minute, p_objAppintmentItem.End.Hour, p_objAppintmentItem.End.Year);

                //For Attachment
                if (p_objAppintmentItem.Attachments != null)
                {
                    for (int i = 0; i < p_objAppintmentItem.Attachments.Count; i++)
                        l_Attachments = l_Attachments + p_objAppintmentItem.Attachments[i].FileName + "-";
                }
                l_Attachments = l_Attachments.TrimEnd(new char[] { '-' });
                // l_MailDuplicationString is never assigned before this line, so the key always
                // starts with an empty field and a leading comma, as in ",Meeting,Room
                // 1,<start>,<end>,0,".
                l_MailDuplication = l_MailDuplicationString.Trim() + "," + l_Subject.Trim() + "," + l_Location.Trim() + "," + l_StartDate.Trim() + "," + l_EndDate.Trim() + "," + p_objAppintmentItem.AttachmentCount.ToString() + "," + l_Attachments.Trim();
                // The body is chosen by null test in the order HTMLBody, Body, RTFBody; this order
                // differs from the list-based methods, which prefer RTFBody over Body.
                if (p_objAppintmentItem.HTMLBody != null)
                {
                    l_Body = p_objAppintmentItem.HTMLBody.Trim();
                    l_MailDuplication = l_MailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objAppintmentItem.Body != null)
                {
                    l_Body = p_objAppintmentItem.Body.Trim();
                    l_MailDuplication = l_MailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objAppintmentItem.RTFBody != null)
                {
                    l_Body = p_objAppintmentItem.RTFBody.Trim();
                    l_MailDuplication = l_MailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }

                l_MailDuplication = createMD5Hash(l_MailDuplication);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAppointmentHashCode", ex);
            }

            return l_MailDuplication;
        }



        /// <summary>
        /// Hashes the fixed metadata key from GetBasicProperty with MD5; when GetBasicProperty
        /// fails it returns an empty string, and createMD5Hash then returns an empty string too.
        /// </summary>
        internal string GetDocumentHashCode(MetaDataProperties p_objMetaDataProperties)
        {
            string l_MD5 = string.Empty;
            try
            {
                l_MD5 = GetBasicProperty(p_objMetaDataProperties);
                l_MD5 = createMD5Hash(l_MD5);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDocumentHashCode", ex);
            }

            return l_MD5;
        }

        /// <summary>
        /// Builds "FileName,Size,Creation,Modified,LastAccess" from the metadata, formatting each
        /// date through createDateTime and doubling single quotes in the name and size. It returns
        /// an empty string when anything throws, because l_MD5 is assigned only at the last step.
        /// </summary>
        private string GetBasicProperty(MetaDataProperties p_objMetaDataProperties)
        {
            string l_Filename = string.Empty;
            string l_Size = string.Empty;
            string l_CreationTime = null;
            string l_ModificationTime = null;
            string l_LastAccessTime = null;
            string l_MD5 = "";
            try
            {
                // For FileName
                if (string.IsNullOrEmpty(p_objMetaDataProperties.FileName))
                {
                    l_Filename = "";
                }
                else
                {
                    l_Filename = p_objMetaDataProperties.FileName;
                    l_Filename = l_Filename.Trim();
                    l_Filename = l_Filename.Replace("'", "''");
                }

                //For Size

                if (string.IsNullOrEmpty(p_objMetaDataProperties.Size.ToString()))
                {
                    l_Size = "";
                }
                else
                {
                    // The size is converted with ToString, so its text depends on the type of Size
                    // and the current culture.
                    l_Size = p_objMetaDataProperties.Size.ToString();
                    l_Size = l_Size.Trim();
                    l_Size = l_Size.Replace("'", "''");
                }

                //For CreationDate

                l_CreationTime = p_objMetaDataProperties.CreationDate.ToString();
                l_CreationTime = createDateTime(p_objMetaDataProperties.CreationDate.Day, p_objMetaDataProperties.CreationDate.Month, p_objMetaDataProperties.CreationDate.Second, p_objMetaDataProperties.CreationDate.Minute,
                    p_objMetaDataProperties.CreationDate.Hour, p_objMetaDataProperties.CreationDate.Year);

                //For ModificationTime

                l_ModificationTime = p_objMetaDataProperties.LastModifiedDate.ToString();
                l_ModificationTime = createDateTime(p_objMetaDataProperties.LastModifiedDate.Day, p_objMetaDataProperties.LastModifiedDate.Month, p_objMetaDataProperties.LastModifiedDate.Second, p_objMetaDataProperties.LastModifiedDate.Minute, p_objMetaDataProperties.LastModifiedDate.Hour, p_objMetaDataProperties.LastModifiedDate.Year);


                //For Last Access

                l_LastAccessTime = p_objMetaDataProperties.LastAccessTimeDate.ToString();
                l_LastAccessTime = createDateTime(p_objMetaDataProperties.LastAccessTimeDate.Day, p_objMetaDataProperties.LastAccessTimeDate.Month, p_objMetaDataProperties.LastAccessTimeDate.Second, p_objMetaDataProperties.LastAccessTimeDate.Minute, p_objMetaDataProperties.LastAccessTimeDate.Hour, p_objMetaDataProperties.LastAccessTimeDate.Year);

                // The last-access field is the only one not trimmed, which has no effect because
                // createDateTime output has no surrounding spaces; a change in last-access time
                // alone changes the document digest.
                l_MD5 = l_Filename.Trim() + "," + l_Size.Trim() + "," + l_CreationTime.Trim() + "," + l_ModificationTime.Trim() + "," + l_LastAccessTime;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBasicProperty", ex);
            }
            return l_MD5;
        }


        /// <summary>
        /// Builds the same fixed appointment key as GetAppointmentHashCode, but both the body
        /// digest and the final digest use SHA-1, so its 40-character result cannot be compared
        /// with the MD5 variant.
        /// </summary>
        internal string GetAppointmentSHA1HashCode(AppointmentItem p_objAppintmentItem)
        {
            string l_Body = string.Empty;
            string l_MailDuplication = string.Empty;
            string l_Subject = string.Empty;
            string l_Location = string.Empty;
            string l_StartDate = null;
            string l_EndDate = null;
            string l_Attachments = string.Empty;
            string l_MailDuplicationString = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(p_objAppintmentItem.Subject))
                {
                    l_Subject = "";
                }
                else
                {
                    l_Subject = p_objAppintmentItem.Subject;
                    l_Subject = l_Subject.Trim();
                    l_Subject = l_Subject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objAppintmentItem.Location))
                {
                    l_Location = "";
                }
                else
                {
                    l_Location = p_objAppintmentItem.Location;
                    l_Location = l_Location.Trim();
                    l_Location = l_Location.Replace("'", "''");
                }

                //For StartDate
                l_StartDate = p_objAppintmentItem.Start.ToString();
                l_StartDate = createDateTime(p_objAppintmentItem.Start.Day, p_objAppintmentItem.Start.Month, p_objAppintmentItem.Start.Second, p_objAppintmentItem.Start.Minute, p_objAppintmentItem.Start.Hour, p_objAppintmentItem.Start.Year);

                //For EndDate
                l_EndDate = p_objAppintmentItem.End.ToString();
                l_EndDate = createDateTime(p_objAppintmentItem.End.Day, p_objAppintmentItem.End.Month, p_objAppintmentItem.End.Second, p_objAppintmentItem.End.Minute, p_objAppintmentItem.End.Hour, p_objAppintmentItem.End.Year);

                //For Attachment
                if (p_objAppintmentItem.Attachments != null)
                {
                    for (int i = 0; i < p_objAppintmentItem.Attachments.Count; i++)
                        l_Attachments = l_Attachments + p_objAppintmentItem.Attachments[i].FileName + "-";
                }
                l_Attachments = l_Attachments.TrimEnd(new char[] { '-' });
                l_MailDuplication = l_MailDuplicationString.Trim() + "," + l_Subject.Trim() + "," + l_Location.Trim() + "," + l_StartDate.Trim() + "," + l_EndDate.Trim() + "," + p_objAppintmentItem.AttachmentCount.ToString() + "," + l_Attachments.Trim();
                if (p_objAppintmentItem.HTMLBody != null)
                {
                    l_Body = p_objAppintmentItem.HTMLBody.Trim();
                    l_MailDuplication = l_MailDuplication + CreateSHA1Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objAppintmentItem.Body != null)
                {
                    l_Body = p_objAppintmentItem.Body.Trim();
                    l_MailDuplication = l_MailDuplication + CreateSHA1Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objAppintmentItem.RTFBody != null)
                {
                    l_Body = p_objAppintmentItem.RTFBody.Trim();
                    l_MailDuplication = l_MailDuplication + CreateSHA1Hash(l_Body);
                    l_Body = null;
                }

                // An exception before this line leaves the unhashed partial key or an empty string
                // in l_MailDuplication, and that value is what gets returned.
                l_MailDuplication = CreateSHA1Hash(l_MailDuplication);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAppointmentSHA1HashCode", ex);
            }

            return l_MailDuplication;
        }

        /// <summary>
        /// Builds the same comma-separated appointment fields and the same body digest as
        /// GetAppointmentSHA1HashCode, and applies SHA-256 only as the final step, giving 64
        /// uppercase hex characters.
        /// </summary>
        internal string GetAppointmentSHA256HashCode(AppointmentItem p_objAppintmentItem)
        {
            string l_Body = string.Empty;
            string l_MailDuplication = string.Empty;
            string l_Subject = string.Empty;
            string l_Location = string.Empty;
            string l_StartDate = null;
            string l_EndDate = null;
            string l_Attachments = string.Empty;
            string l_MailDuplicationString = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(p_objAppintmentItem.Subject))
                {
                    l_Subject = "";
                }
                else
                {
                    l_Subject = p_objAppintmentItem.Subject;
                    l_Subject = l_Subject.Trim();
                    l_Subject = l_Subject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objAppintmentItem.Location))
                {
                    l_Location = "";
                }
                else
                {
                    l_Location = p_objAppintmentItem.Location;
                    l_Location = l_Location.Trim();
                    l_Location = l_Location.Replace("'", "''");
                }

                //For StartDate
                l_StartDate = p_objAppintmentItem.Start.ToString();
                l_StartDate = createDateTime(p_objAppintmentItem.Start.Day, p_objAppintmentItem.Start.Month, p_objAppintmentItem.Start.Second, p_objAppintmentItem.Start.Minute, p_objAppintmentItem.Start.Hour, p_objAppintmentItem.Start.Year);

                //For EndDate
                l_EndDate = p_objAppintmentItem.End.ToString();
                l_EndDate = createDateTime(p_objAppintmentItem.End.Day, p_objAppintmentItem.End.Month, p_objAppintmentItem.End.Second, p_objAppintmentItem.End.Minute, p_objAppintmentItem.End.Hour, p_objAppintmentItem.End.Year);

                //For Attachment
                if (p_objAppintmentItem.Attachments != null)
                {
                    for (int i = 0; i < p_objAppintmentItem.Attachments.Count; i++)
                        l_Attachments = l_Attachments + p_objAppintmentItem.Attachments[i].FileName + "-";
                }
                l_Attachments = l_Attachments.TrimEnd(new char[] { '-' });
                l_MailDuplication = l_MailDuplicationString.Trim() + "," + l_Subject.Trim() + "," + l_Location.Trim() + "," + l_StartDate.Trim() + "," + l_EndDate.Trim() + "," + p_objAppintmentItem.AttachmentCount.ToString() + "," + l_Attachments.Trim();
                if (p_objAppintmentItem.HTMLBody != null)
                {
                    l_Body = p_objAppintmentItem.HTMLBody.Trim();
                    l_MailDuplication = l_MailDuplication + CreateSHA1Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objAppintmentItem.Body != null)
                {
                    l_Body = p_objAppintmentItem.Body.Trim();
                    l_MailDuplication = l_MailDuplication + CreateSHA1Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objAppintmentItem.RTFBody != null)
                {
                    l_Body = p_objAppintmentItem.RTFBody.Trim();
                    l_MailDuplication = l_MailDuplication + CreateSHA1Hash(l_Body);
                    l_Body = null;
                }

                // An empty string is impossible here after a successful build, because the key
                // always contains its commas; the method returns an empty string only when the
                // hash itself fails.
                l_MailDuplication = CreateSHA256Hash(l_MailDuplication);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAppointmentSHA256HashCode", ex);
            }

            return l_MailDuplication;
        }

        /// <summary>
        /// Same list-driven mail concatenation as the list-based getMailHashCode, finished with
        /// SHA-1. It adds two guards: a null mail is logged, and null list entries are skipped
        /// instead of throwing.
        /// </summary>
        internal string getMailSHA1HashCode(Mail p_objMail, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;
            string attachmentsFilename = string.Empty;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "getMailHash256Code: MD5PropertyList is null", "");
                // A null mail is only logged; each entry then throws inside its own try and is
                // logged, no text is added, and the method returns an empty string.
                if (p_objMail == null)
                    m_objLogFile.LogError(CLASS_NAME, "getMailHash256Code: p_objMail is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        // Skipping null names avoids the NullReferenceException that the MD5
                        // variant logs for such entries; both variants end up adding nothing for
                        // them.
                        if (property == null)
                            continue;
                        switch (property.ToLower())
                        {
                            case "attachmentsfilename":
                                if (p_objMail.Attachments != null)
                                {
                                    for (int iSubCnt = 0; iSubCnt < p_objMail.Attachments.Count; iSubCnt++)
                                        attachmentsFilename += p_objMail.Attachments[iSubCnt].FileName;
                                }
                                if (!string.IsNullOrEmpty(attachmentsFilename))
                                {
                                    l_MD5Property += attachmentsFilename;
                                    attachmentsFilename = null;
                                }
                                break;
                            case "attachmentcount":
                                if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                                    l_MD5Property += p_objMail.Attachments.Count;
                                break;
                            case "body":
                                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                                {
                                    l_MD5Property += p_objMail.HTMLBody;
                                }
                                else
                                {
                                    if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
                                    {
                                        l_MD5Property += System.Text.Encoding.UTF8.GetString(p_objMail.ByteArrHtmlBody);
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                                    {
                                        l_MD5Property += p_objMail.RTFBody;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.Body))
                                    {
                                        l_MD5Property += p_objMail.Body;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.BodyPrefix))
                                    {
                                        l_MD5Property += p_objMail.BodyPrefix;
                                    }
                                }
                                break;
                            default:
                                try
                                {
                                    Type type = p_objMail.GetType();
                                    if (type.GetProperty(property) != null)
                                    {
                                        string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objMail, null));
                                        if (!string.IsNullOrEmpty(pPropertyValue))
                                            l_MD5Property += pPropertyValue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "getMailHashCode: While reading property in default case : property is :" + property, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getMailHashCode in For each ", ex);
                    }
                }

                l_MD5Property = CreateSHA1Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHash1Code in main", ex);
            }
            attachmentsFilename = null;

            return l_MD5Property;
        }

        /// <summary>
        /// Same list-driven mail concatenation and guards as the list-based getMailSHA1HashCode,
        /// finished with SHA-256, giving 64 uppercase hex characters or an empty string.
        /// </summary>
        internal string getMailSHA256HashCode(Mail p_objMail, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;
            string attachmentsFilename = string.Empty;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "getMailHash256Code: MD5PropertyList is null", "");
                if (p_objMail == null)
                    m_objLogFile.LogError(CLASS_NAME, "getMailHash256Code: p_objMail is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        if (property == null)
                            continue;
                        switch (property.ToLower())
                        {
                            case "attachmentsfilename":
                                if (p_objMail.Attachments != null)
                                {
                                    for (int iSubCnt = 0; iSubCnt < p_objMail.Attachments.Count; iSubCnt++)
                                        attachmentsFilename += p_objMail.Attachments[iSubCnt].FileName;
                                }
                                if (!string.IsNullOrEmpty(attachmentsFilename))
                                {
                                    l_MD5Property += attachmentsFilename;
                                    attachmentsFilename = null;
                                }
                                break;
                            case "attachmentcount":
                                if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                                    l_MD5Property += p_objMail.Attachments.Count;
                                break;
                            case "body":
                                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                                {
                                    l_MD5Property += p_objMail.HTMLBody;
                                }
                                else
                                {
                                    if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
                                    {
                                        l_MD5Property += System.Text.Encoding.UTF8.GetString(p_objMail.ByteArrHtmlBody);
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                                    {
                                        l_MD5Property += p_objMail.RTFBody;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.Body))
                                    {
                                        l_MD5Property += p_objMail.Body;
                                    }
                                    else if (!string.IsNullOrEmpty(p_objMail.BodyPrefix))
                                    {
                                        l_MD5Property += p_objMail.BodyPrefix;
                                    }
                                }
                                break;
                            default:
                                try
                                {
                                    Type type = p_objMail.GetType();
                                    if (type.GetProperty(property) != null)
                                    {
                                        string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objMail, null));
                                        if (!string.IsNullOrEmpty(pPropertyValue))
                                            l_MD5Property += pPropertyValue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "getMailHashCode: While reading property in default case : property is :" + property, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "getMailHashCode in For each ", ex);
                    }
                }

                l_MD5Property = CreateSHA256Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHash256Code in main", ex);
            }
            attachmentsFilename = null;

            return l_MD5Property;
        }

        /// <summary>
        /// Same reflection-only metadata concatenation as the list-based GetDocumentHashCode,
        /// finished with SHA-1; a null list is logged and then ends in the outer catch with a null
        /// result.
        /// </summary>
        internal string GetDocumentSHA1HashCode(MetaDataProperties p_objMetaDataProperties, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA1HashCode  : MD5PropertyList is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        try
                        {
                            Type type = p_objMetaDataProperties.GetType();
                            if (type.GetProperty(property) != null)
                            {
                                string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objMetaDataProperties, null));
                                if (!string.IsNullOrEmpty(pPropertyValue))
                                    l_MD5Property += pPropertyValue;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA1HashCode : While reading property in default case : property is :" + property, ex);
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA1HashCode in For each ", ex);
                    }
                }

                l_MD5Property = CreateSHA1Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA1HashCode in main", ex);
            }

            return l_MD5Property;
        }

        /// <summary>
        /// Same reflection-only metadata concatenation, finished with SHA-256; names must match
        /// public properties exactly, including letter case.
        /// </summary>
        internal string GetDocumentSHA256HashCode(MetaDataProperties p_objMetaDataProperties, List<string> MD5PropertyList)
        {
            string l_MD5Property = null;

            try
            {
                if (MD5PropertyList == null)
                    m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA256HashCode  : MD5PropertyList is null", "");

                foreach (string property in MD5PropertyList)
                {
                    try
                    {
                        try
                        {
                            Type type = p_objMetaDataProperties.GetType();
                            if (type.GetProperty(property) != null)
                            {
                                string pPropertyValue = Convert.ToString(type.GetProperty(property).GetValue(p_objMetaDataProperties, null));
                                if (!string.IsNullOrEmpty(pPropertyValue))
                                    l_MD5Property += pPropertyValue;
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA256HashCode : While reading property in default case : property is :" + property, ex);
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA256HashCode in For each ", ex);
                    }
                }

                l_MD5Property = CreateSHA256Hash(l_MD5Property);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA256HashCode in main", ex);
            }

            return l_MD5Property;
        }

        /// <summary>
        /// Builds the same fixed mail key as getMailHashCode(Mail), including the MD5 digest of the
        /// body, and applies SHA-1 only to the final string.
        /// </summary>
        internal string getMailSHA1HashCode(Mail p_objMail)
        {
            string l_Subject = string.Empty;
            string l_From = string.Empty;
            string l_ReceivedDate = null;
            string l_Attachments = string.Empty;
            string l_strMailDuplication = string.Empty;
            string l_Body = string.Empty;

            try
            {
                // For Subject
                if (string.IsNullOrEmpty(p_objMail.Subject))
                {
                    l_Subject = "";
                }
                else
                {
                    l_Subject = p_objMail.Subject;
                    l_Subject = l_Subject.Trim();
                    l_Subject = l_Subject.Replace("'", "''");
                }

                //For From

                if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                {
                    l_From = "";
                }
                else
                {
                    l_From = p_objMail.SenderEmailAddress;
                    l_From = l_From.Replace("'", "''");
                }

                //For Date


                l_ReceivedDate = p_objMail.ReceivedDateTime.ToString();
                l_ReceivedDate = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month, p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute, p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);

                //For Attachment
                if (p_objMail.Attachments != null)
                {
                    for (int i = 0; i < p_objMail.Attachments.Count; i++)
                        l_Attachments = l_Attachments + p_objMail.Attachments[i].FileName + "-";
                }
                l_Attachments = l_Attachments.TrimEnd(new char[] { '-' });
                l_strMailDuplication = l_From.Trim() + "," + l_Subject.Trim() + "," + l_ReceivedDate.Trim() + "," + p_objMail.AttachmentCount.ToString() + "," + l_Attachments.Trim();
                if (p_objMail.HTMLBody != null)
                {
                    l_Body = p_objMail.HTMLBody.Trim();
                    // The embedded body digest is MD5 here, as in the MD5 and SHA-256 mail
                    // variants, so all three fixed mail keys contain the same body text before
                    // their final hash.
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.Body != null)
                {
                    l_Body = p_objMail.Body.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.RTFBody != null)
                {
                    l_Body = p_objMail.RTFBody.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.BodyPrefix != null)
                {
                    l_Body = p_objMail.BodyPrefix.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }

                // A failure before this point returns the partial unhashed key, and that string
                // can contain subject and sender text.
                l_strMailDuplication = CreateSHA1Hash(l_strMailDuplication);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHashCode", ex);
            }
            return l_strMailDuplication;
        }

        /// <summary>
        /// Builds the same fixed mail key, with the same MD5 body digest, as getMailHashCode(Mail),
        /// and applies SHA-256 to the final string.
        /// </summary>
        internal string getMailSHA256HashCode(Mail p_objMail)
        {
            string l_Subject = string.Empty;
            string l_From = string.Empty;
            string l_ReceivedDate = null;
            string l_Attachments = string.Empty;
            string l_strMailDuplication = string.Empty;
            string l_Body = string.Empty;

            try
            {
                // For Subject
                if (string.IsNullOrEmpty(p_objMail.Subject))
                {
                    l_Subject = "";
                }
                else
                {
                    l_Subject = p_objMail.Subject;
                    l_Subject = l_Subject.Trim();
                    l_Subject = l_Subject.Replace("'", "''");
                }

                //For From

                if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                {
                    l_From = "";
                }
                else
                {
                    l_From = p_objMail.SenderEmailAddress;
                    l_From = l_From.Replace("'", "''");
                }

                //For Date


                l_ReceivedDate = p_objMail.ReceivedDateTime.ToString();
                l_ReceivedDate = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month, p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute, p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);

                //For Attachment
                if (p_objMail.Attachments != null)
                {
                    for (int i = 0; i < p_objMail.Attachments.Count; i++)
                        l_Attachments = l_Attachments + p_objMail.Attachments[i].FileName + "-";
                }
                l_Attachments = l_Attachments.TrimEnd(new char[] { '-' });
                l_strMailDuplication = l_From.Trim() + "," + l_Subject.Trim() + "," + l_ReceivedDate.Trim() + "," + p_objMail.AttachmentCount.ToString() + "," + l_Attachments.Trim();
                if (p_objMail.HTMLBody != null)
                {
                    l_Body = p_objMail.HTMLBody.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.Body != null)
                {
                    l_Body = p_objMail.Body.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.RTFBody != null)
                {
                    l_Body = p_objMail.RTFBody.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }
                else if (p_objMail.BodyPrefix != null)
                {
                    l_Body = p_objMail.BodyPrefix.Trim();
                    l_strMailDuplication = l_strMailDuplication + createMD5Hash(l_Body);
                    l_Body = null;
                }

                l_strMailDuplication = CreateSHA256Hash(l_strMailDuplication);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getMailHashCode", ex);
            }
            return l_strMailDuplication;
        }

        /// <summary>
        /// Hashes GetBasicProperty's key with SHA-1; the empty finally block has no effect.
        /// </summary>
        internal string GetDocumentSHA1HashCode(MetaDataProperties p_objMetaDataProperties)
        {
            string l_MD5 = string.Empty;
            try
            {
                l_MD5 = GetBasicProperty(p_objMetaDataProperties);
                l_MD5 = CreateSHA1Hash(l_MD5);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA1HashCode", ex);
            }
            finally
            {
            }

            return l_MD5;
        }

        /// <summary>
        /// Hashes GetBasicProperty's key with SHA-256; an empty key from a failed GetBasicProperty
        /// gives an empty result.
        /// </summary>
        internal string GetDocumentSHA256HashCode(MetaDataProperties p_objMetaDataProperties)
        {
            string l_MD5 = string.Empty;
            try
            {
                l_MD5 = GetBasicProperty(p_objMetaDataProperties);
                l_MD5 = CreateSHA256Hash(l_MD5);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDocumentSHA256HashCode", ex);
            }
            finally
            {
            }

            return l_MD5;
        }


        /// <summary>
        /// Returns "FullName,Email1Address,FileAs" with single quotes doubled and each field
        /// trimmed, and no digest is applied. On an exception, such as a null contact, it logs the
        /// error and returns an empty string.
        /// </summary>
        internal string getContactHashCode(ContactItem p_objContact)
        {
            string l_strFullName = "";
            string l_strEmail = "";
            string l_strFileAs = "";
            string l_strContactMD5 = "";

            try
            {

                // For Full Name
                if (string.IsNullOrEmpty(p_objContact.FullName))
                {
                    l_strFullName = "";
                }
                else
                {
                    l_strFullName = p_objContact.FullName;
                    l_strFullName = l_strFullName.Replace("'", "''");
                }

                //For Email

                if (string.IsNullOrEmpty(p_objContact.Email1Address))
                {
                    l_strEmail = "";
                }
                else
                {
                    l_strEmail = p_objContact.Email1Address;
                    l_strEmail = l_strEmail.Replace("'", "''");
                }

                //For File As

                if (string.IsNullOrEmpty(p_objContact.FileAs))
                {
                    l_strFileAs = "";
                }
                else
                {
                    l_strFileAs = p_objContact.FileAs;
                    l_strFileAs = l_strFileAs.Replace("'", "''");
                }

                // Commas inside a field are not escaped, so a name containing a comma can produce
                // the same key as a different split of the same fields.
                l_strContactMD5 = l_strFullName.Trim() + "," + l_strEmail.Trim() + "," + l_strFileAs.Trim();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getContactHashCode", ex);
            }
            return l_strContactMD5;
        }

        /// <summary>
        /// Returns "Location,Start,Subject" as plain text with quotes doubled. Only the subject is
        /// trimmed, and the start time is formatted by ANSIDateFormat without createDateTime's
        /// minute adjustment. On an exception it returns an empty string.
        /// </summary>
        internal string getCalenderHashCode(AppointmentItem p_objCalender)
        {
            string l_strSubject = null;
            string l_strLocation = null;
            string l_strSubjWithDate = "";

            try
            {
                if (string.IsNullOrEmpty(p_objCalender.Subject))
                {
                    l_strSubject = "";
                }
                else
                {
                    l_strSubject = p_objCalender.Subject;
                    l_strSubject = l_strSubject.Trim();
                    l_strSubject = l_strSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objCalender.Location))
                {
                    l_strLocation = "";
                }
                else
                {
                    l_strLocation = p_objCalender.Location;
                    l_strLocation = l_strLocation.Replace("'", "''");
                }

                //For StartTime
                DateTime dtStart = p_objCalender.Start;
                // Passing false requests the full year-month-day hour:minute:second form, with the
                // exact seconds kept.
                string l_StartDateTime = ANSIDateFormat(dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, dtStart.Second, false);
                // Location comes first in this key, unlike the subject-first keys of the journal
                // and task methods, so these formats cannot be mixed when comparing values.
                l_strSubjWithDate = l_strLocation + "," + l_StartDateTime + "," + l_strSubject.Trim();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getCalenderHashCode", ex);
            }

            return l_strSubjWithDate;
        }

        /// <summary>
        /// Returns "Subject,Type,Start" as plain text with quotes doubled in the subject only, and
        /// the start time is formatted exactly by ANSIDateFormat. On an exception it returns an
        /// empty string.
        /// </summary>
        internal string getJournalHashCode(JournalItem p_objJournal)
        {
            string l_strSubject = "";
            string l_strType = "";
            string l_strSubjWithDate = "";

            try
            {
                // For Subject
                if (string.IsNullOrEmpty(p_objJournal.Subject))
                {
                    l_strSubject = "";
                }
                else
                {
                    l_strSubject = p_objJournal.Subject;
                    l_strSubject = l_strSubject.Replace("'", "''");
                }

                //For Type

                if (string.IsNullOrEmpty(p_objJournal.Type))
                {
                    l_strType = "";
                }
                else
                {
                    l_strType = p_objJournal.Type;
                }
                DateTime dtStart= p_objJournal.Start;

                //For Date

                string l_StartDateTime = ANSIDateFormat(dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, dtStart.Second, false);
                // Both text fields are trimmed here, after the quote replacement, so leading or
                // trailing spaces do not change the key.
                l_strSubjWithDate = l_strSubject.Trim() + "," + l_strType.Trim() + "," + l_StartDateTime;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getJournalHashCode", ex);
            }

            return l_strSubjWithDate;
        }

        /// <summary>
        /// Returns "Subject,Categories,Owner,StartDate" as plain text; single quotes are doubled
        /// only in the subject. The start date is formatted by ANSIDateFormat, and an exception
        /// yields an empty string.
        /// </summary>
        internal string getTaskHashCode(TaskItem p_objTask)
        {
            string l_strSubject = "";
            string l_strCategories = "";
            string l_strOwner = "";
            string l_strSubjWithDate = "";
            try
            {
                // For Subject
                if (string.IsNullOrEmpty(p_objTask.Subject))
                {
                    l_strSubject = "";
                }
                else
                {
                    l_strSubject = p_objTask.Subject;
                    l_strSubject = l_strSubject.Replace("'", "''");
                }

                //For Categories

                if (string.IsNullOrEmpty(p_objTask.Categories))
                {
                    l_strCategories = "";
                }
                else
                {
                    l_strCategories = p_objTask.Categories;
                }

                if (string.IsNullOrEmpty(p_objTask.Owner))
                {
                    l_strOwner = "";
                }
                else
                {
                    l_strOwner = p_objTask.Owner;
                }

                DateTime dtStart = p_objTask.StartDate;
                string l_StartDateTime = ANSIDateFormat(dtStart.Year, dtStart.Month, dtStart.Day, dtStart.Hour, dtStart.Minute, dtStart.Second, false);
                // Categories are used exactly as the task reports them, so the same categories
                // listed in a different order give a different key.
                l_strSubjWithDate = l_strSubject.Trim() + "," + l_strCategories.Trim() + "," + l_strOwner.Trim() + "," + l_StartDateTime;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getTaskHashCode", ex);
            }

            return l_strSubjWithDate;
        }

        /// <summary>
        /// Returns "&lt;received time&gt;,Subject" as plain text. The received time is built by
        /// hand as year-month-day hour:minute:second with the seconds value taken from the
        /// second-plus-one branch below. On an exception it returns an empty string.
        /// </summary>
        internal string getNoteHashCode(NoteItem p_objNote)
        {
            int m_iDay = 0;
            int m_iMonth = 0;
            int m_iMin = 0;
            int m_iSec = 0;
            int m_iSecint = 0;
            int m_iSecInit = 0;
            int m_iHr = 0;
            string l_strEndDate = "";
            string l_strSubject = "";
            string l_strStartDate = "";
            string l_strEndTime = "";
            string l_strStartTime = "";
            string l_strStartDateTime = "";
            string l_strEndDateTime = "";
            string l_strSubjWithDate = "";

            try
            {
                // For Subject
                if (string.IsNullOrEmpty(p_objNote.Subject))
                {
                    l_strSubject = "";
                }
                else
                {
                    l_strSubject = p_objNote.Subject;
                    l_strSubject = l_strSubject.Replace("'", "''");
                }

                //For Date

                m_iDay = p_objNote.ReceivedTime.Day;
                m_iMonth = p_objNote.ReceivedTime.Month;
                m_iMin = p_objNote.ReceivedTime.Minute;
                m_iSec = p_objNote.ReceivedTime.Second;
                m_iHr = p_objNote.ReceivedTime.Hour;

                // Despite their names, l_strStartTime holds the padded hour and l_strEndTime the
                // padded minute; an hour of 9 becomes "09".
                if (m_iHr < 10)
                    l_strStartTime = "0" + m_iHr.ToString();
                else
                    l_strStartTime = m_iHr.ToString();

                if (m_iMin < 10)
                    l_strEndTime = "0" + m_iMin.ToString();
                else
                    l_strEndTime = m_iMin.ToString();

                // This branch builds the second-minus-one text in l_strEndDate; that value is used
                // only for sbStart, which the returned key does not include.
                if (m_iSec > 0)
                {
                    m_iSecint = m_iSec - 1;
                    if (m_iSecint < 10)
                        l_strEndDate = "0" + m_iSecint.ToString();
                    else
                        l_strEndDate = m_iSecint.ToString();
                }
                else
                {
                    m_iSecint = m_iSec;
                    l_strEndDate = "0" + m_iSecint.ToString();
                }
                // For seconds 0 to 58 the text is the next second, padded to two digits: 7 becomes
                // "08" and 30 becomes "31". This value goes into the returned key.
                if (m_iSec < 59)
                {
                    m_iSecInit = m_iSec + 1;
                    if (m_iSecInit < 10)
                        l_strStartDate = "0" + m_iSecInit.ToString();
                    else
                        l_strStartDate = m_iSecInit.ToString();
                }
                else
                {
                    m_iSecint = m_iSec;
                    l_strStartDate = "0" + m_iSecInit.ToString();
                }

                // Two variables are reused for date parts here: l_strStartDateTime first holds the
                // padded day and l_strEndDateTime the padded month; both are overwritten further
                // down with the full strings.
                if (m_iDay < 10)
                    l_strStartDateTime = "0" + m_iDay.ToString();
                else
                    l_strStartDateTime = m_iDay.ToString();

                if (m_iMonth < 10)
                    l_strEndDateTime = "0" + m_iMonth.ToString();
                else
                    l_strEndDateTime = m_iMonth.ToString();

                StringBuilder sbStart = new StringBuilder(100);
                StringBuilder sbEnd = new StringBuilder(100);

                //Start time
                sbStart.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", p_objNote.ReceivedTime.Year, l_strEndDateTime, l_strStartDateTime, l_strStartTime, l_strEndTime, l_strEndDate);
                // sbEnd uses the adjusted-up seconds from l_strStartDate; with hour 9, minute 5
                // and second 7, its time part reads "09:05:08".
                sbEnd.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", p_objNote.ReceivedTime.Year, l_strEndDateTime, l_strStartDateTime, l_strStartTime, l_strEndTime, l_strStartDate);
                l_strStartDateTime = sbStart.ToString();
                l_strEndDateTime = sbEnd.ToString();
                // Concatenating the StringBuilder calls its ToString, so the key is the sbEnd
                // text, a comma and the trimmed subject.
                l_strSubjWithDate = sbEnd + "," + l_strSubject.Trim();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getNoteHashCode", ex);
            }

            return l_strSubjWithDate;

        }

        /// <summary>
        /// Formats the parts as year-month-day hour:minute:second, padding month, day, hour, minute
        /// and second to two digits and leaving the year as is. When the second is 0 and the minute
        /// is above 0, the minute is lowered by one: 14:05:00 becomes "14:04:00", 14:05:07 stays
        /// "14:05:07" and 00:00:00 stays "00:00:00".
        /// </summary>
        private string createDateTime(int p_iDay, int p_iMonth, int p_iSec, int p_iMin, int p_iHr, int p_iYear)
        {
            int m_iDay = 0;
            int m_iMonth = 0;
            int m_iMin = 0;
            int m_iSec = 0;
            int m_iHr = 0;
            string l_strSec = "";
            string l_strDay = "";
            string l_strMonth = "";
            string l_strMin = "";
            string l_strHr = "";
            string l_year = "";
            string l_strFullDatetime = "";

            try
            {
                m_iDay = p_iDay;
                m_iMonth = p_iMonth;

                m_iSec = p_iSec;
                m_iMin = p_iMin;
                m_iHr = p_iHr;

                // The year is written unpadded, so a year below 1000 gives fewer than four digits;
                // the hour is never adjusted, even when the minute is lowered.
                l_year = p_iYear.ToString();

                //calculate seconds
                if (m_iSec > 0)
                {
                    if (m_iSec < 10)
                        l_strSec = "0" + m_iSec.ToString();
                    else
                        l_strSec = m_iSec.ToString();
                }
                else
                {
                    // This adjustment runs only when the second is exactly 0, and it never goes
                    // below minute 0 or borrows from the hour.
                    if (m_iMin > 0)
                    {
                        m_iMin = m_iMin - 1;
                    }
                    l_strSec = "0" + m_iSec.ToString();
                }

                //calculate minutes
                if (m_iMin < 10)
                    l_strMin = "0" + m_iMin.ToString();
                else
                    l_strMin = m_iMin.ToString();

                //calculate hours
                if (m_iHr < 10)
                    l_strHr = "0" + m_iHr.ToString();
                else
                    l_strHr = m_iHr.ToString();

                //calculate days
                if (m_iDay < 10)
                    l_strDay = "0" + m_iDay.ToString();
                else
                    l_strDay = m_iDay.ToString();

                //calculate months
                if (m_iMonth < 10)
                    l_strMonth = "0" + m_iMonth.ToString();
                else
                    l_strMonth = m_iMonth.ToString();

                // The pattern uses '-' between date parts and ':' between time parts, so the
                // output does not depend on culture settings.
                StringBuilder sbStart = new StringBuilder(100);
                
                //Format the date time
                sbStart.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", l_year, l_strMonth, l_strDay, l_strHr, l_strMin, l_strSec);
                l_strFullDatetime = sbStart.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "createDateTime", ex);
            }

            return l_strFullDatetime;
        }


        /// <summary>
        /// Returns the MD5 of the UTF-8 bytes of input as 32 uppercase hex characters, or an empty
        /// string when input is null or empty; because of that, callers cannot distinguish "no
        /// data" from a failure that was logged.
        /// </summary>
        public string createMD5Hash(string input)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    // Use input string to calculate MD5 hash 
                    MD5 md5 = MD5.Create();
                    byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
                    byte[] hash = md5.ComputeHash(inputBytes);

                    for (int i = 0; i < hash.Length; i++)
                    {
                        // "X2" writes each byte as two uppercase hex digits, so 0x0A becomes "0A";
                        // the 16 bytes of an MD5 digest therefore give 32 characters.
                        sb.Append(hash[i].ToString("X2"));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "createMD5Hash", ex);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same contract as createMD5Hash, using SHA-1: 20 bytes give 40 uppercase hex characters,
        /// and null or empty input gives an empty string.
        /// </summary>
        public string CreateSHA1Hash(string input)
        {

            StringBuilder sb = null;
            SHA1 sha1 = null;
            byte[] inputBytes = null;
            byte[] hash = null;
            sb = new StringBuilder();
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    sha1 = SHA1.Create();
                    inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
                    hash = sha1.ComputeHash(inputBytes);

                    for (int i = 0; i < hash.Length; i++)
                    {
                        sb.Append(hash[i].ToString("X2"));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateSHA1Hash", ex);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Same contract as createMD5Hash, using SHA-256: 32 bytes give 64 uppercase hex
        /// characters, and null or empty input gives an empty string.
        /// </summary>
        public string CreateSHA256Hash(string input)
        {
            StringBuilder sb = null;
            SHA256 sha256Hash = null;
            byte[] inputBytes = null;
            byte[] hash = null;
            sb = new StringBuilder();
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    sha256Hash = SHA256.Create();
                    inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
                    hash = sha256Hash.ComputeHash(inputBytes);

                    for (int i = 0; i < hash.Length; i++)
                    {
                        sb.Append(hash[i].ToString("X2"));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateSHA256Hash", ex);
            }
            return sb.ToString();
        }


        //Function to convert date to ANSI format
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec, bool OnlyDate)
        {
            // Pads month, day, hour, minute and second to two digits and returns year-month-day,
            // plus " hour:minute:second" when OnlyDate is false. Unlike createDateTime it keeps
            // the exact seconds: 14:05:00 stays "14:05:00". On an exception it returns an empty
            // string.
            int m_iDay = 0;
            int m_iMonth = 0;
            int m_iMin = 0;
            int m_iSec = 0;
            int m_iHr = 0;
            string l_strSec = "";
            string l_strDay = "";
            string l_strMonth = "";
            string l_strMin = "";
            string l_strYear = "";
            string l_strHr = "";
            string l_strANSIDate = "";
            try
            {

                m_iMonth = p_iMonth;
                m_iDay = p_iDay;
                m_iHr = p_iHr;
                m_iMin = p_iMin;
                m_iSec = p_iSec;

                l_strYear = p_iYear.ToString();
                //Month
                if (m_iMonth < 10)
                    l_strMonth = "0" + m_iMonth.ToString();
                else
                    l_strMonth = m_iMonth.ToString();

                //Day
                if (m_iDay < 10)
                    l_strDay = "0" + m_iDay.ToString();
                else
                    l_strDay = m_iDay.ToString();

                //Hours
                if (m_iHr < 10)
                    l_strHr = "0" + m_iHr.ToString();
                else
                    l_strHr = m_iHr.ToString();

                //Minutes
                if (m_iMin < 10)
                    l_strMin = "0" + m_iMin.ToString();
                else
                    l_strMin = m_iMin.ToString();

                //Seconds
                if (m_iSec < 10)
                    l_strSec = "0" + m_iSec.ToString();
                else
                    l_strSec = m_iSec.ToString();


                //Format to ANSI Date
                StringBuilder sbStart = new StringBuilder(100);
                // Every caller in this class passes false, so the date-only form is not used by
                // these hash keys.
                if (OnlyDate)
                {
                    sbStart.AppendFormat("{0}-{1}-{2}", l_strYear, l_strMonth, l_strDay);
                }
                else
                {
                    sbStart.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", l_strYear, l_strMonth, l_strDay, l_strHr, l_strMin, l_strSec);
                }
                l_strANSIDate = sbStart.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ANSIDateFormat", ex);
            }

            return l_strANSIDate;

        }

        #endregion
    }

}
