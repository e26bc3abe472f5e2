using System;

namespace TORTEZA.PSTWriter
{
    /// <summary>
    /// Reasons a PST writer gives up an operation.
    /// </summary>
    public enum PSTErrorCode
    {
        PathNull,
        SessionNull,
        ObjectNull
    }

    public class PSTWriterException : Exception
    {
        public PSTErrorCode ErrorCode { get; private set; }

        public PSTWriterException(PSTErrorCode p_errorCode)
            : base("PST writer error: " + p_errorCode)
        {
            ErrorCode = p_errorCode;
        }
    }

    public static class CommonMessageLiterals
    {
        /// <summary>
        /// Default maximum size of one PST file in bytes (50 GB, the limit of a Unicode PST).
        /// </summary>
        public const long PSTMaxFileSizeLimit = 50L * 1024 * 1024 * 1024;
    }

    /// <summary>
    /// Formats in which an RFC822 (.eml) file is imported into a PST item: through Redemption's own converter,
    /// the default one, or Outlook's.
    /// </summary>
    public enum PSTFormatsType
    {
        olRFC822 = 1024,
        olRFC822_Redemption = 1025,
        olRFC822_Outlook = 1026
    }
}
