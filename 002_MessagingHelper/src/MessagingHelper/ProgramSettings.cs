using System.Drawing;
using System.IO;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Settings of the RTF parsing and interpreting (ParseRtf, InterpretRtf): by default no logging and no image saving.
    /// </summary>
    public class ProgramSettings
    {
        public bool LogParser { get; set; }
        public string LogDirectory { get; set; } = Path.GetTempPath();
        public bool SaveImage { get; set; }
        public string DestinationDirectory { get; set; } = Path.GetTempPath();
        public Color? ImageBackgroundColor { get; set; }
        public bool ExtendedImageScale { get; set; }

        public string BuildDestinationFileName(string p_directory, string p_extension)
        {
            return Path.Combine(p_directory, "MailManipulator" + p_extension);
        }
    }
}
