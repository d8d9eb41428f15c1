/*
 * Provides one process-wide logger; all of its static Log overloads funnel into LogTo(Level,
 * string, LogCategory, bool). Error and warning codes are first turned into text through REXErrors
 * and REXWarnings. Entries at NOTICE or more severe go to the Windows event log, which may also
 * open a dialog. An entry then goes to the text file named by fileRef when its level passes
 * LogLevel or when the event log write failed. Set reinitializes the shared instance before
 * applying its arguments, so it should run before logging whenever a file, format or level is
 * wanted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Diagnostics;

using Autodesk.REX.Framework;

namespace REX.Common
{
    public class REXLogger
    {
        /// <summary>
        /// Lower values are more severe. LogTo compares levels numerically, so an entry passes the
        /// file filter when its value is at most LogLevel. Critical and eFatal name CRITICAL; Error, ERR
        /// and Exception name ERROR; Warning names WARNING; Info names NOTICE.
        /// </summary>
        public enum Level
        {
            OFF     = 0,
            CRITICAL = 1, Critical = CRITICAL, eFatal = CRITICAL,
            ERROR   = 2, Error = ERROR, ERR = ERROR, Exception = ERROR,
            WARNING = 3, Warning = WARNING,
            NOTICE  = 4, Info = NOTICE,
            LOG     = 5,
            DEBUG   = 6
        }

        public enum LogCategory
        {
            NORMAL          = 0,
            CRITICAL        = 1
        }

        /// <summary>
        /// LOG_NAME is the event log every entry goes to, and LOG_REX is the source set on each
        /// write.
        /// </summary>
        public const string LOG_NAME    = "Autodesk REX";
        public const string LOG_REX     = "AREX";
        public const string LOG_REVIT   = "Revit";
        public const string LOG_ENGINE  = "Engine";

        /// <summary>
        /// Holds the path of the text log; empty means no file output. Init does not clear it, so a
        /// later Set(src) keeps the file chosen earlier.
        /// </summary>
        private string fileRef = "";
        private string srcName = "";

        private Level lev;
        private string fmt;
        private Dictionary<REXLogger.Level, string> levMap;

        private static REXLogger instance;
        private static bool created;

        /// <summary>
        /// Error codes log at ERROR, with the message and category taken from REXErrors. For
        /// example, eIO_EXCEPTION becomes "1 : Input/Output error" with the NORMAL category.
        /// </summary>
        private void LogTo(REXErrors.ErrorCode eCode)
        {
            LogTo(Level.ERROR, REXErrors.GetMessage(eCode), REXErrors.GetCategory(eCode));
        }

        private void LogTo(REXErrors.ErrorCode ecode, LogCategory cat)
        {
            LogTo(REXLogger.Level.ERROR, REXErrors.GetMessage(ecode), cat);
        }

        private void LogTo(REXErrors.ErrorCode eCode, string msg)
        {
            LogTo(Level.ERROR, REXErrors.GetMessage(eCode) + " : " + msg, REXErrors.GetCategory(eCode));
        }

        private void LogTo(REXErrors.ErrorCode eCode, string msg, LogCategory cat)
        {
            LogTo(Level.ERROR, REXErrors.GetMessage(eCode) + " : " + msg, cat);
        }

        public static void Log(REXErrors.ErrorCode err)
        {
            GetInstance().LogTo(err);
        }

        public static void Log(REXErrors.ErrorCode err, LogCategory cat)
        {
            GetInstance().LogTo(err, cat);
        }

        /// <summary>
        /// The exception's message and stack trace are appended after the code's text, separated by
        /// " : ".
        /// </summary>
        public static void Log(REXErrors.ErrorCode err, Exception ex)
        {
            GetInstance().LogTo(err, FormatException(ex));
        }

        public static void Log(REXErrors.ErrorCode err, string text, Exception ex)
        {
            GetInstance().LogTo(err, text + " : " + FormatException(ex));
        }

        public static void Log(REXErrors.ErrorCode err, Exception ex, LogCategory cat)
        {
            GetInstance().LogTo(err, FormatException(ex), cat);
        }

        public static void Log(REXErrors.ErrorCode err, string msg)
        {
            GetInstance().LogTo(err, msg);
        }

        public static void Log(REXErrors.ErrorCode err, string msg, LogCategory cat)
        {
            GetInstance().LogTo(err, msg, cat);
        }

        public REXLogger.Level LogLevel
        {
            get { return lev; }
            set { lev = value; }
        }

        public string Format
        {
            get { return fmt; }
            set { fmt = value; }
        }

        /// <summary>
        /// Resets the level to ERROR, rebuilds levMap and restores the default format. Every Set
        /// overload calls this first, so any setting a Set overload does not take reverts to these
        /// defaults.
        /// </summary>
        public void Init()
        {
            LogLevel = Level.ERROR;

            levMap = new Dictionary<REXLogger.Level, string>();
            levMap[Level.DEBUG] = "[D]";
            levMap[Level.LOG] = "[L]";
            levMap[Level.NOTICE] = "[N]";
            levMap[Level.WARNING] = "[W]";
            levMap[Level.ERROR] = "[E]";
            levMap[Level.CRITICAL] = "[C]";

            Format = "{date} {time} - {level} - {message}";
        }

        /// <summary>
        /// Creates the instance and runs Init on the first call only; later calls return the same
        /// object.
        /// </summary>
        public static REXLogger GetInstance()
        {
            if (!created)
            {
                instance = new REXLogger();
                instance.Init();
                created = true;
            }

            return instance;
        }

        /// <summary>
        /// Changes only the source name after resetting the level and format; any file path set
        /// earlier stays in effect.
        /// </summary>
        public static void Set(string src)
        {
            GetInstance().Init();
            GetInstance().setSource(src);
        }

        public static void Set(string src, string filename)
        {
            GetInstance().Init();
            GetInstance().fileRef = filename;
            GetInstance().setSource(src);
        }

        public static void Set(string src, string filename, string format)
        {
            GetInstance().Init();
            GetInstance().fileRef = filename;
            GetInstance().Format = format;
            GetInstance().setSource(src);
        }

        public static void Set(string src, string filename, string format, Level level)
        {
            GetInstance().Init();
            GetInstance().fileRef = filename;
            GetInstance().Format = format;
            GetInstance().LogLevel = level;
            GetInstance().setSource(src);
        }

        /// <summary>
        /// Joins the exception's message and stack trace. ex must not be null, because its members
        /// are read directly.
        /// </summary>
        public static string FormatException(Exception ex)
        {
            return ex.Message + "; StackTrace: " + ex.StackTrace;
        }

        /// <summary>
        /// Plain messages are logged at the current LogLevel, so they always pass the file filter.
        /// With the default ERROR level they also reach the event log as errors.
        /// </summary>
        public static void Log(string msg)
        {
            GetInstance().LogTo(msg);
        }

        public static void Log(string msg, bool onlyREX)
        {
            GetInstance().LogTo(msg, onlyREX);
        }
        
        public static void Log(string msg, Exception ex)
        {
            GetInstance().LogTo(msg + ": " + FormatException(ex));
        }

        public static void Log(string msg, Exception ex, bool onlyREX)
        {
            GetInstance().LogTo(msg + ": " + FormatException(ex), onlyREX);
        }

        public static void Log(Level l, string msg)
        {
            GetInstance().LogTo(l, msg, LogCategory.NORMAL);
        }
        
        public static void Log(Level l, string msg, bool onlyREX)
        {
            GetInstance().LogTo(l, msg, LogCategory.NORMAL, onlyREX);
        }

        public static void Log(Level l, string msg, LogCategory cat)
        {
            GetInstance().LogTo(l, msg, cat);
        }

        public static void Log(Level l, string msg, LogCategory cat, bool onlyREX)
        {
            GetInstance().LogTo(l, msg, cat, onlyREX);
        }

        public static void Log(Level l, string msg, Exception ex)
        {
            GetInstance().LogTo(l, msg + ": " + FormatException(ex), LogCategory.NORMAL);
        }

        public static void Log(Level l, string msg, Exception ex, bool onlyREX)
        {
            GetInstance().LogTo(l, msg + ": " + FormatException(ex), LogCategory.NORMAL, onlyREX);
        }

        public static void Log(Level l, string msg, Exception ex, LogCategory cat)
        {
            GetInstance().LogTo(l, msg + ": " + FormatException(ex), cat);
        }

        public static void Log(Level l, string msg, Exception ex, LogCategory cat, bool onlyREX)
        {
            GetInstance().LogTo(l, msg + ": " + FormatException(ex), cat, onlyREX);
        }

        public REXLogger() { }

        protected void LogTo(Level l, string msg, LogCategory cat)
        {
            LogTo(l, msg, cat, false);
        }

        /// <summary>
        /// Every public Log overload ends here. An entry goes first to the event log if it is
        /// severe enough, then to the text file.
        /// </summary>
        protected void LogTo(Level l, string msg, LogCategory cat, bool onlyREX)
        {
            // A null message is not filtered by onlyREX and is passed on.
            if( onlyREX && msg != null && ! msg.Contains("REX"))
            {
                return;
            }

            // Logging before any Set gives the source the executing assembly's name.
            if (srcName == "")
            {
                setSource("");
            }

            try
            {
                // skip stays true for LOG and DEBUG, so for those levels only LogLevel decides
                // whether they reach the file.
                bool skip = true;
                if( l <= REXLogger.Level.NOTICE )
                {
                    skip = LogToEventLog(l, msg, cat, onlyREX);
                }

                // skip is false here only when the event log write failed, and such an entry goes
                // to the file whatever LogLevel is. For example, with LogLevel at ERROR, a WARNING
                // is written to the file only if its event log write failed.
                if( skip && l > LogLevel )
                {
                    return;
                }

                if (fileRef != "")
                {
                    string format = Format;
                    string date = System.DateTime.Now.ToShortDateString();
                    string time = System.DateTime.Now.ToShortTimeString();

                    // The message is substituted last, so placeholder text inside a message stays
                    // literal. With the default format, a line is the short date, the short time,
                    // " - [E] - " and then the message, using the current culture's formats.
                    format = format.Replace("{date}", date);
                    format = format.Replace("{time}", time);
                    format = format.Replace("{level}", levMap[l]);
                    format = format.Replace("{message}", msg);

                    StreamWriter sw;
                    // The file is opened and closed for each entry: created when missing, appended
                    // to otherwise.
                    if( ! System.IO.File.Exists(fileRef))
                    {
                        sw = System.IO.File.CreateText(fileRef);
                    }
                    else 
                    {
                        sw = System.IO.File.AppendText(fileRef);
                    }

                    sw.WriteLine(format);
                    sw.Close();
                }
            }
            catch (Exception)
            {
                // Any failure in formatting or writing is reported to the event log instead of
                // being rethrown.
                LogToEventLog(Level.ERROR, "Write error to log file", LogCategory.NORMAL, false);
            }
        }

        protected bool LogToEventLog(Level l, string message, LogCategory cat)
        {
            return LogToEventLog(l, message, cat, false);
        }

        /// <summary>
        /// Returns true only when the entry was written and the dialog step finished. Any exception
        /// yields false, which LogTo treats as a reason to write the file.
        /// </summary>
        protected bool LogToEventLog(Level l, string message, LogCategory cat, bool onlyREX)
        {
            if( onlyREX && message != null && ! message.Contains("REX"))
            {
                return false;
            }

            EventLog e = null;
            try
            {
                e = new EventLog();
                // Registers srcName under LOG_NAME only when neither EventLog.Exists check finds a
                // log. Entries are still written with LOG_REX as their source and srcName as a
                // message prefix.
                if ( ! EventLog.Exists(LOG_NAME) && ! EventLog.Exists(srcName))
                {
                    EventLog.CreateEventSource(new EventSourceCreationData(srcName, LOG_NAME));
                    e.Log = LOG_NAME;
                    e.ModifyOverflowPolicy(OverflowAction.OverwriteOlder, 1);
                }

                e.Source = LOG_REX;
                e.Log = LOG_NAME;

                EventLogEntryType type = EventLogEntryType.Information;
                LogCategory _cat = cat;
                // WARNING maps to Warning, ERROR and CRITICAL map to Error, and all other levels
                // map to Information. CRITICAL also forces the CRITICAL category, whatever cat was
                // passed.
                switch (l)
                {
                    case REXLogger.Level.WARNING:
                        type = EventLogEntryType.Warning; break;
                    case REXLogger.Level.NOTICE:
                        type = EventLogEntryType.Information; break;
                    case REXLogger.Level.ERROR:
                        type = EventLogEntryType.Error; break;
                    case REXLogger.Level.CRITICAL:
                        type = EventLogEntryType.Error;
                        _cat = REXLogger.LogCategory.CRITICAL;
                        break;
                }
                
                e.WriteEntry(srcName + " - " + message, type, 0, (short)_cat);

                // Check, if should show or not dialog window
                bool showWarningDialog = false;
                if( REXEnvironment.Current != null )
                {
                    // A missing MonitorAllExceptions value is created as 0, which leaves the
                    // dialog off. Only an int value of 1 turns the dialog on for every entry
                    // written here.
                    object val = REXEnvironment.Current.GetRegistryData("MonitorAllExceptions");
                    if( val == null )
                    {
                        REXEnvironment.Current.SetRegistryData("MonitorAllExceptions", 0);
                    }
                    else if (val is int)
                    {
                        showWarningDialog = ((int)val == 1);
                    }
                }

                // Critical error! (always show dialog window)
                if (showWarningDialog || l == Level.CRITICAL)
                {
                    REXEnvironment.ShowLogDialog(message);
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (e != null)
                {
                    e.Dispose();
                }
            }
        }

        /// <summary>
        /// An empty src is replaced by the executing assembly's name, so srcName becomes "AREX."
        /// followed by that name.
        /// </summary>
        private void setSource(string src)
        {
            if (src == "")
            {
                src = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            }
            srcName = "AREX." + src;
        }

        private void LogTo(string msg)
        {
            LogTo(lev, msg, REXLogger.LogCategory.NORMAL);
        }
        
        private void LogTo(string msg, bool onlyREX)
        {
            LogTo(lev, msg, REXLogger.LogCategory.NORMAL, onlyREX);
        }

        /// <summary>
        /// Warning codes always log at WARNING with the NORMAL category. With the default ERROR
        /// LogLevel, they reach the file only when the event log write fails.
        /// </summary>
        private void LogTo(REXWarnings.WarningCode eCode)
        {
            LogTo(REXLogger.Level.WARNING, REXWarnings.GetMessage(eCode), REXLogger.LogCategory.NORMAL);
        }

        private void LogTo(REXWarnings.WarningCode eCode, string msg)
        {
            LogTo(REXLogger.Level.WARNING, REXWarnings.GetMessage(eCode) + " : " + msg, REXLogger.LogCategory.NORMAL);
        }

        public static void Log(REXWarnings.WarningCode wrn)
        {
            GetInstance().LogTo(wrn);
        }

        public static void Log(REXWarnings.WarningCode wrn, string msg)
        {
            GetInstance().LogTo(wrn, msg);
        }
    }
}
