/*
 * Holds the fields of one message for preview: sent time, subject, To, From, CC, plain, RTF and
 * HTML bodies, raw HTML bytes and a list of attachments. Each string property reads and writes its
 * own private field, and every setter skips null, so a field stays null until first given a value
 * and then keeps its last non-null value. The byte array and the attachment list are public fields
 * with no such guard. The constructor does not create the attachment list, so callers must assign
 * it before adding to it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PrinoVex.UIFramework
{
    public class PreviewDetails
    {
        /// <summary>
        /// SentOn is kept as text exactly as supplied; nothing here parses or checks it as a date.
        /// </summary>
        private string m_strSentOn;

        private string m_strSubject;

        private string m_strTo;

        private string m_strFrom;

        private string m_strCc;

        private string m_strBody;

        private string m_strRtfBody;

        private string m_strHtmlBody;

        public string SentOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strSentOn;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning null is ignored rather than clearing the field: after Subject = "A"
                // and then Subject = null, Subject still returns "A". There is no way through
                // these properties to reset a value to null.
                if (value != null)
                {
                    this.m_strSentOn = value;
                }
            }
        }
        public string Subject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strSubject;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    this.m_strSubject = value;
                }
            }
        }
        public string To
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strTo;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    this.m_strTo = value;
                }
            }
        }
        public string From
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strFrom;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    this.m_strFrom = value;
                }
            }
        }
        public string CC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strCc;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    this.m_strCc = value;
                }
            }
        }
        public string Body
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strBody;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    this.m_strBody = value;
                }
            }
        }
        /// <summary>
        /// RTFBody and HTMLBody are stored apart from Body; setting one never fills or changes the
        /// others.
        /// </summary>
        public string RTFBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strRtfBody;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    this.m_strRtfBody = value;
                }
            }
        }
        public string HTMLBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_strHtmlBody;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != null)
                {
                    this.m_strHtmlBody = value;
                }
            }
        }

        /// <summary>
        /// Being a plain field, this array takes null or any value directly, unlike the string
        /// properties whose setters skip null.
        /// </summary>
        public byte[] m_byteArrHtmlBody;

        /// <summary>
        /// Stays null after construction, so code reading it must handle null as well as an empty
        /// list.
        /// </summary>
        public List<attachmentData> Attachments;

        /// <summary>
        /// One attachment entry, holding its file name, its contents as bytes, a content id and a
        /// Hidden flag; all four are public fields with no checks.
        /// </summary>
        public class attachmentData
        {
            public string FileName;

            public byte[] AsArray;

            public string ContentId;

            public bool Hidden;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PreviewDetails()
        {
            // Sets the array to null, the same value it would hold by default.
            this.m_byteArrHtmlBody = null;
        }
    }
}
