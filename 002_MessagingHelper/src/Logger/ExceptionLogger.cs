/*
 * Wraps a log4net logger fetched by name and passes messages to it at error, information or debug
 * level. The error forms put the class and method name in front of the message, joined by " : ",
 * and hand any exception to log4net as a separate argument.
 */
using System;
using log4net;

namespace TORTEZA.Logger
{
    /// <summary>Writes the product's error, information and debug messages through the log4net logger of the given name.</summary>
    public class ExceptionLogger
    {
        private readonly ILog m_objLog;

        public ExceptionLogger(string p_strLoggerName)
        {
            // log4net's LogManager.GetLogger returns the same logger for the same name, so every
            // ExceptionLogger built with one name writes through one shared logger and its
            // configuration.
            m_objLog = LogManager.GetLogger(p_strLoggerName);
        }

        public void LogError(string p_strClassName, string p_strMethodName, Exception p_objException)
        {
            m_objLog.Error(p_strClassName + " : " + p_strMethodName, p_objException);
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage)
        {
            // For class "Reader", method "Open" and message "no file", the logged text is "Reader
            // : Open : no file".
            m_objLog.Error(p_strClassName + " : " + p_strMethodName + " : " + p_strMessage);
        }

        public void LogError(string p_strClassName, string p_strMethodName, string p_strMessage, Exception p_objException)
        {
            m_objLog.Error(p_strClassName + " : " + p_strMethodName + " : " + p_strMessage, p_objException);
        }

        public void LogInformation(string p_strMessage)
        {
            m_objLog.Info(p_strMessage);
        }

        public void LogDebug(string p_strMessage)
        {
            m_objLog.Debug(p_strMessage);
        }
    }
}
