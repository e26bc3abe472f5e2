// Stands in for Itenso.Rtf (the Itenso RTF parser/interpreter library, not served), only the names that
// MailManipulator.ParseRtf and InterpretRtf use: the parser splits RTF into groups, tags and text, the interpreter
// reads the document text out of the groups, and the image converter writes \pict data to files.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace Itenso.Rtf
{
    /// <summary>A {...} group: its contents are groups, tags and text runs in order.</summary>
    public interface IRtfGroup
    {
        IList<object> Contents { get; }
    }

    /// <summary>A control word such as \par or \fs24 (Parameter null when it has none).</summary>
    public class RtfTag
    {
        public string Name { get; }
        public string Parameter { get; }
        public RtfTag(string name, string parameter) { Name = name; Parameter = parameter; }
    }

    public interface IRtfDocument
    {
        string Text { get; }
    }

    /// <summary>Names the file an image is written to.</summary>
    public interface IRtfVisualImageAdapter
    {
        string ResolveFileName(string imagesPath, int imageIndex);
    }

    public interface IRtfParserListener
    {
        void GroupBegin();
        void GroupEnd();
        void TagFound(RtfTag tag);
        void TextFound(string text);
    }
}

namespace Itenso.Rtf.Support
{
    public class RtfSource
    {
        public string Text { get; }
        public RtfSource(string rtf) { Text = rtf ?? ""; }
    }

    public static class RtfInterpreterTool
    {
        /// <summary>
        /// Unlike Itenso's BuildDoc, which builds a full document model with font and color tables,
        /// formatting and visuals, this stub yields only plain text. Here \par and \line become
        /// newlines and \tab becomes a tab, and the logger gets the whole text as one entry after
        /// reading.
        /// </summary>
        public static IRtfDocument BuildDoc(IRtfGroup root, Interpreter.RtfInterpreterListenerFileLogger logger, Converter.Image.RtfImageConverter imageConverter)
        {
            StringBuilder text = new StringBuilder();
            Interpreter.RtfInterpreter.Read(root, text, imageConverter);
            logger?.Log(text.ToString());
            return new Interpreter.RtfDocument(text.ToString());
        }
    }
}

namespace Itenso.Rtf.Parser
{
    public class RtfParser
    {
        private readonly List<IRtfParserListener> m_listeners = new List<IRtfParserListener>();

        public bool IgnoreContentAfterRootGroup { get; set; }

        public RtfParser(params IRtfParserListener[] listeners) { m_listeners.AddRange(listeners); }

        public void AddParserListener(IRtfParserListener listener) { m_listeners.Add(listener); }

        public void Parse(Support.RtfSource source)
        {
            string rtf = source.Text;
            StringBuilder text = new StringBuilder();
            int depth = 0;
            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{' || c == '}')
                {
                    Flush(text);
                    depth += c == '{' ? 1 : -1;
                    m_listeners.ForEach(l => { if (c == '{') l.GroupBegin(); else l.GroupEnd(); });
                    if (depth == 0 && IgnoreContentAfterRootGroup)
                        return;
                }
                else if (c == '\\' && i + 1 < rtf.Length)
                {
                    char next = rtf[++i];
                    if (next == '\\' || next == '{' || next == '}')
                        text.Append(next);
                    else if (next == '\'' && i + 2 < rtf.Length)
                    {
                        text.Append(Encoding.GetEncoding(1252).GetString(new[] { byte.Parse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber) }));
                        i += 2;
                    }
                    else if (char.IsLetter(next))
                    {
                        Flush(text);
                        int start = i;
                        while (i + 1 < rtf.Length && char.IsLetter(rtf[i + 1])) i++;
                        string name = rtf.Substring(start, i - start + 1);
                        int paramStart = i + 1;
                        while (i + 1 < rtf.Length && (char.IsDigit(rtf[i + 1]) || (rtf[i + 1] == '-' && i + 1 == paramStart))) i++;
                        string parameter = i + 1 > paramStart ? rtf.Substring(paramStart, i + 1 - paramStart) : null;
                        if (i + 1 < rtf.Length && rtf[i + 1] == ' ') i++;
                        RtfTag tag = new RtfTag(name, parameter);
                        m_listeners.ForEach(l => l.TagFound(tag));
                    }
                    else
                    {
                        Flush(text);
                        RtfTag symbol = new RtfTag(next.ToString(), null);
                        m_listeners.ForEach(l => l.TagFound(symbol));
                    }
                }
                else if (c != '\r' && c != '\n')
                    text.Append(c);
            }
            Flush(text);
        }

        private void Flush(StringBuilder text)
        {
            if (text.Length == 0) return;
            string run = text.ToString();
            text.Clear();
            m_listeners.ForEach(l => l.TextFound(run));
        }
    }

    public class RtfParserListenerStructureBuilder : IRtfParserListener
    {
        private class Group : IRtfGroup
        {
            public IList<object> Contents { get; } = new List<object>();
        }

        private readonly Stack<Group> m_open = new Stack<Group>();

        public IRtfGroup StructureRoot { get; private set; }

        public void GroupBegin()
        {
            Group group = new Group();
            if (m_open.Count > 0) m_open.Peek().Contents.Add(group);
            else if (StructureRoot == null) StructureRoot = group;
            m_open.Push(group);
        }

        public void GroupEnd() { if (m_open.Count > 0) m_open.Pop(); }
        public void TagFound(RtfTag tag) { if (m_open.Count > 0) m_open.Peek().Contents.Add(tag); }
        public void TextFound(string text) { if (m_open.Count > 0) m_open.Peek().Contents.Add(text); }
    }

    /// <summary>Writes each parser event as a line to a log file.</summary>
    public class RtfParserListenerFileLogger : IRtfParserListener
    {
        private readonly string m_fileName;
        public RtfParserListenerFileLogger(string fileName) { m_fileName = fileName; }
        public void GroupBegin() { File.AppendAllText(m_fileName, "{" + Environment.NewLine); }
        public void GroupEnd() { File.AppendAllText(m_fileName, "}" + Environment.NewLine); }
        public void TagFound(RtfTag tag) { File.AppendAllText(m_fileName, "\\" + tag.Name + tag.Parameter + Environment.NewLine); }
        public void TextFound(string text) { File.AppendAllText(m_fileName, text + Environment.NewLine); }
    }
}

namespace Itenso.Rtf.Interpreter
{
    internal class RtfDocument : IRtfDocument
    {
        public string Text { get; }
        public RtfDocument(string text) { Text = text; }
    }

    /// <summary>Writes the interpreted text to a log file.</summary>
    public class RtfInterpreterListenerFileLogger
    {
        private readonly string m_fileName;
        public RtfInterpreterListenerFileLogger(string fileName) { m_fileName = fileName; }
        internal void Log(string text) { File.AppendAllText(m_fileName, text + Environment.NewLine); }
    }

    internal static class RtfInterpreter
    {
        // groups that hold no document text
        private static readonly string[] s_destinations = { "*", "fonttbl", "colortbl", "stylesheet", "info", "pict" };

        internal static void Read(IRtfGroup group, StringBuilder text, Converter.Image.RtfImageConverter imageConverter)
        {
            RtfTag first = group.Contents.Count > 0 ? group.Contents[0] as RtfTag : null;
            if (first != null && Array.IndexOf(s_destinations, first.Name) >= 0)
            {
                if (first.Name == "pict")
                    imageConverter?.Convert(group);
                return;
            }
            foreach (object element in group.Contents)
            {
                if (element is IRtfGroup child) Read(child, text, imageConverter);
                else if (element is string run) text.Append(run);
                else if (element is RtfTag tag && (tag.Name == "par" || tag.Name == "line")) text.Append('\n');
                else if (element is RtfTag tab && tab.Name == "tab") text.Append('\t');
            }
        }
    }
}

namespace Itenso.Rtf.Converter.Image
{
    public interface IRtfConvertedImageInfo
    {
        string FileName { get; }
    }

    public class RtfImageConvertSettings
    {
        public IRtfVisualImageAdapter ImageAdapter { get; }
        public string ImagesPath { get; set; }
        public Color? BackgroundColor { get; set; }
        public float ScaleExtension { get; set; }
        public RtfImageConvertSettings(IRtfVisualImageAdapter imageAdapter) { ImageAdapter = imageAdapter; }
    }

    /// <summary>Writes the data of each \pict group to a file named by the image adapter.</summary>
    public class RtfImageConverter
    {
        private class ConvertedImage : IRtfConvertedImageInfo
        {
            public string FileName { get; set; }
        }

        private readonly RtfImageConvertSettings m_settings;
        private readonly List<IRtfConvertedImageInfo> m_images = new List<IRtfConvertedImageInfo>();

        public RtfImageConverter(RtfImageConvertSettings settings) { m_settings = settings; }

        public IList<IRtfConvertedImageInfo> ConvertedImages { get { return m_images; } }

        internal void Convert(IRtfGroup pict)
        {
            StringBuilder hex = new StringBuilder();
            foreach (object element in pict.Contents)
                if (element is string run) hex.Append(run.Trim());
            // Itenso's converter decodes the picture format and renders it through System.Drawing
            // using BackgroundColor and ScaleExtension. This stub ignores both settings and the
            // \pict format tags, and writes the hex-decoded bytes as they stand, dropping an odd
            // trailing hex digit.
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = byte.Parse(hex.ToString(i * 2, 2), NumberStyles.HexNumber);
            string fileName = m_settings.ImageAdapter.ResolveFileName(m_settings.ImagesPath, m_images.Count);
            File.WriteAllBytes(fileName, data);
            m_images.Add(new ConvertedImage { FileName = fileName });
        }
    }
}

namespace Itenso.Rtf.Converter.Html
{
    // ManipulateMail.cs imports this namespace without using a name from it
    internal static class NamespaceHolder { }
}
