// Stand-in for SimpleLog, the outside file logger the start-up sets up (LANTAFEN/Startup.Initialize):
// SetLogFile picks the folder and file name parts and writes a start line into that file;
// Extension sets the file's extension (and starts the file under it).

public static class SimpleLog
{
    static string _dir = AppContext.BaseDirectory;
    static string _prefix = "";
    static string _dateFormat = "yyyy_MM_dd";
    static string _extension = "log";
    static readonly object _kilit = new object();
    static bool _set;

    public static string Extension
    {
        get { return _extension; }
        set
        {
            _extension = string.IsNullOrEmpty(value) ? "log" : value.TrimStart('.');
            // once a log file is set, the file under the new extension gets its own start line
            if (_set) Write("Logging started");
        }
    }

    public static string FileName =>
        Path.Combine(_dir, _prefix + DateTime.Now.ToString(_dateFormat) + "." + _extension);

    public static void SetLogFile(string logDir = null, string prefix = null, string writeText = null, string dateFormat = null,
        string extension = null, string startText = null, string suffix = null, bool check = true)
    {
        if (!string.IsNullOrEmpty(logDir)) _dir = logDir;
        if (prefix != null) _prefix = prefix;
        if (!string.IsNullOrEmpty(dateFormat)) _dateFormat = dateFormat;
        if (extension != null) Extension = extension;
        if (check) Directory.CreateDirectory(_dir);
        _set = true;
        Write(writeText ?? startText ?? "Logging started");
    }

    static void Write(string text)
    {
        lock (_kilit)
        {
            File.AppendAllText(FileName, DateTime.Now.ToString("o") + " " + text + Environment.NewLine);
        }
    }
}
