using DeviceId;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Platform.Storage;
using Obnero.Ortak;
using UtilsTorrizo;

namespace Obnero;

/// <summary>
/// The desktop host's services. What a desktop has no device for (SMS, camera, GPS, the mobile
/// generic receipt printer) answers with an error result; printing goes to the system's print
/// command, files and links open with the system launcher.
/// </summary>
public class GlobalFnsDesktop : I_MyGlobalFns
{
    /// <summary>
    /// Shuts down through the desktop lifetime when there is one; otherwise the process exits with
    /// code 0.
    /// </summary>
    public Action fnForceCloseTheApp { get; set; } = () =>
    {
        if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
            desktop.Shutdown();
        else
            Environment.Exit(0);
    };

    static _IslemSonucu _yok(string neyi) => _IslemSonucu.fnCiktiHata(neyi + " is not available on this computer");

    /// <summary>
    /// Hands the file to the system "lp" command and waits for it to finish. A copy count below 1
    /// is raised to 1; for example, 3 gives: -n 3 "file". Only exit code 0 counts as success. A
    /// missing command or a failed start gives an error result.
    /// </summary>
    static _IslemSonucu _lp(string dosya, long kopya = 1)
    {
        try
        {
            using var p = Process.Start(new ProcessStartInfo("lp", $"-n {Math.Max(1, kopya)} \"{dosya}\"") { UseShellExecute = false });
            p?.WaitForExit();
            return p != null && p.ExitCode == 0 ? _IslemSonucu.verOlumluCevap() : _IslemSonucu.fnCiktiHata("lp: " + dosya);
        }
        catch (Exception ex)
        {
            return _IslemSonucu.fnCiktiHata(ex);
        }
    }

    public _IslemSonucu fnNetOffice_print_excel_file(string file_name, long copies) => _lp(file_name, copies);
    public _IslemSonucu fnPrintPdfOnMacAndLinux(string pdf_file_path) => _lp(pdf_file_path);

    /// <summary>
    /// The SQLite native provider has to be set before any connection is opened.
    /// </summary>
    public void fnSetUpSqliteProvider() => SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_e_sqlite3());

    /// <summary>Write-ahead logging, so the local server can read while the app writes.</summary>
    public void fnSetUpSqlitePragmas(SQLite.SQLiteConnection dcon) => dcon.ExecuteScalar<string>("PRAGMA journal_mode=WAL");

    public Task fnToggleAppMode_FullOrDraft()
    {
        OrtElz.IsAppMode_Full = !OrtElz.IsAppMode_Full;
        return Task.CompletedTask;
    }

    public Task<_IslemSonucu> fnSendSms(string mesaj, string recipient) => Task.FromResult(_yok("SMS"));
    /// <summary>
    /// No Bluetooth search on desktop: an empty list, not an error.
    /// </summary>
    public Task<List<IdToString<string>>> fnFindBluetoothDevices() => Task.FromResult(new List<IdToString<string>>());

    /// <summary>The USB printers the system shows as /dev/usb/lp*.</summary>
    public Task<List<IdToString<string>>> fnFindUsbDevices()
    {
        // Without /dev/usb (for example, on Windows) the list is empty. Each id is the full device
        // path, and the text is its file name.
        var liste = Directory.Exists("/dev/usb")
            ? Directory.GetFiles("/dev/usb", "lp*").Select(bir => new IdToString<string>(bir, Path.GetFileName(bir))).ToList()
            : new List<IdToString<string>>();
        return Task.FromResult(liste);
    }

    public Task<_IslemSonucu> SendToGenericReceiptPrinter(Is3.POS.Ayar_ReceiptPrinter ayr, List<byte[]> lstGonderIcinBytes) => Task.FromResult(_yok("A generic receipt printer"));

    /// <summary>
    /// Built from the machine name and the user name, so the id changes when either of them
    /// changes.
    /// </summary>
    public string fnGetUniqueId() => new DeviceId.DeviceIdBuilder().AddMachineName().AddUserName().ToString();

    public Task<_IslemSonucu> fnReadGpsCoordinatesFromDevice(bool doShowPleaseWait = true) => Task.FromResult(_yok("GPS"));
    public object fnCreateWebView(string html) => null;

    public Task fnPlayAudio(string file_path)
    {
        // Started without waiting, and any failure, such as a missing aplay, is ignored.
        try { Process.Start(new ProcessStartInfo("aplay", $"-q \"{file_path}\"") { UseShellExecute = false }); }
        catch (Exception) { }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Null outside a classic desktop lifetime or before a main window exists; the launcher methods
    /// then do nothing.
    /// </summary>
    static TopLevel _topLevel => (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.MainWindow;

    public async Task OpenFileUsingLauncher(string file)
    {
        if (_topLevel != null) await _topLevel.Launcher.LaunchFileInfoAsync(new FileInfo(file));
    }

    public Task<string> fnTakePhoto() => Task.FromResult<string>(null);
    public string fnPhotoCacheDirectory() => Path.GetTempPath();

    public async Task fnOpenUrlNative(string uri)
    {
        if (_topLevel != null) await _topLevel.Launcher.LaunchUriAsync(new Uri(uri));
    }

    /// <summary>
    /// The key is used as the file name, under LocalApplicationData/APP_NAME/secure.
    /// </summary>
    static string _secureDosya(string key) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), OrtElz.APP_NAME, "secure", key);

    /// <summary>The desktop keeps these values in files only the user can read.</summary>
    public async Task<string> fnSecureStorage_Get(string key)
    {
        var dosya = _secureDosya(key);
        // A key that was never set gives null.
        return File.Exists(dosya) ? await File.ReadAllTextAsync(dosya) : null;
    }

    public async Task fnSecureStorage_Set(string key, string value)
    {
        var dosya = _secureDosya(key);
        Directory.CreateDirectory(Path.GetDirectoryName(dosya));
        // A null value is stored as an empty text, so a later Get gives "" rather than null.
        await File.WriteAllTextAsync(dosya, value ?? string.Empty);
        // Unix modes are applied only off Windows, after the text has been written.
        if (!OperatingSystem.IsWindows()) File.SetUnixFileMode(dosya, UnixFileMode.UserRead | UnixFileMode.UserWrite);
    }

    public Task<_IslemSonucu> fnPrintImages(List<string> lst_files, bool deleteFilesAfterJob)
    {
        // A null list succeeds with nothing printed. Every file is still tried after a failure,
        // and the last failure is what is returned.
        _IslemSonucu netije = _IslemSonucu.verOlumluCevap();
        foreach (var dosya in lst_files ?? new List<string>())
        {
            var bir = _lp(dosya);
            if (bir.IsFailure) netije = bir;
            // The file is deleted even when printing it failed.
            if (deleteFilesAfterJob) File.Delete(dosya);
        }
        return Task.FromResult(netije);
    }

    public Task<bool> fnDisplayImageWithDownloadOption(string file_name) => Task.FromResult(false);
}
