// Stand-in for Swan.Logging: registered loggers receive every message logged through Logger.
namespace Swan.Logging
{
    public enum LogLevel
    {
        None,
        Trace,
        Debug,
        Info,
        Warning,
        Error,
        Fatal
    }

    public class LogMessageReceivedEventArgs : EventArgs
    {
        public LogMessageReceivedEventArgs(ulong sequence, LogLevel messageType, DateTime utcDate, string source, string message)
        {
            Sequence = sequence;
            MessageType = messageType;
            UtcDate = utcDate;
            Source = source;
            Message = message;
        }

        public ulong Sequence { get; }
        public LogLevel MessageType { get; }
        public DateTime UtcDate { get; }
        public string Source { get; }
        public string Message { get; }
    }

    public interface ILogger : IDisposable
    {
        LogLevel LogLevel { get; }

        void Log(LogMessageReceivedEventArgs logEvent);
    }

    /// <summary>Base of text loggers: formats a message as one line of output.</summary>
    public abstract class TextLogger
    {
        protected (string outputMessage, ConsoleColor color) GetOutputAndColor(LogMessageReceivedEventArgs logEvent)
        {
            var prefix = logEvent.MessageType switch
            {
                LogLevel.Trace => "TRC",
                LogLevel.Debug => "DBG",
                LogLevel.Info => "INF",
                LogLevel.Warning => "WRN",
                LogLevel.Error => "ERR",
                LogLevel.Fatal => "FAT",
                _ => "   "
            };
            var color = logEvent.MessageType switch
            {
                LogLevel.Error or LogLevel.Fatal => ConsoleColor.Red,
                LogLevel.Warning => ConsoleColor.Yellow,
                LogLevel.Debug or LogLevel.Trace => ConsoleColor.Gray,
                _ => ConsoleColor.Cyan
            };
            var source = string.IsNullOrEmpty(logEvent.Source) ? string.Empty : "[" + logEvent.Source + "] ";
            var output = $" {logEvent.UtcDate.ToLocalTime():HH:mm:ss.fff} {prefix} >> {source}{logEvent.Message}";
            return (output, color);
        }
    }

    public static class Logger
    {
        static readonly List<ILogger> loggers = new List<ILogger>();
        static ulong sequence;

        public static void RegisterLogger<T>() where T : ILogger, new()
        {
            lock (loggers)
            {
                if (loggers.Any(l => l.GetType() == typeof(T)))
                    throw new InvalidOperationException("There is already a logger with the same type registered");
                loggers.Add(new T());
            }
        }

        public static void UnregisterLogger<T>() where T : ILogger
        {
            lock (loggers)
            {
                var found = loggers.FirstOrDefault(l => l.GetType() == typeof(T));
                if (found == null)
                    throw new ArgumentOutOfRangeException(nameof(T), "Logger type not registered");
                loggers.Remove(found);
                found.Dispose();
            }
        }

        /// <summary>
        /// The stub takes only the message and a source. Swan's Info also takes extended data and
        /// the caller's member, file and line.
        /// </summary>
        public static void Info(this string message, string source = null) => Write(LogLevel.Info, message, source);

        public static void Error(this string message, string source = null) => Write(LogLevel.Error, message, source);

        static void Write(LogLevel level, string message, string source)
        {
            ILogger[] targets;
            LogMessageReceivedEventArgs args;
            lock (loggers)
            {
                targets = loggers.Where(l => l.LogLevel != LogLevel.None && level >= l.LogLevel).ToArray();
                args = new LogMessageReceivedEventArgs(++sequence, level, DateTime.UtcNow, source, message);
            }
            foreach (var target in targets)
                target.Log(args);
        }
    }
}
