using System;
using System.Runtime.InteropServices;

namespace Is3.POS
{
    /// <summary>
    /// Sends text as a raw job to a printer queue of the Windows spooler (a pole display set up as
    /// a printer). Other systems have no such spooler: the call returns false.
    /// </summary>
    public static class RawPrinterHelper
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class DOCINFO
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);
        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool ClosePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool StartDocPrinter(IntPtr hPrinter, int level, [In] DOCINFO di);
        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool EndDocPrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool StartPagePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool EndPagePrinter(IntPtr hPrinter);
        [DllImport("winspool.drv", SetLastError = true)]
        static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, int dwCount, out int dwWritten);

        public static bool SendStringToPrinter(string szPrinterName, string szString)
        {
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }
            // The text is converted to ANSI here and freed in the finally block, even when the
            // printer cannot be opened.
            IntPtr pBytes = Marshal.StringToCoTaskMemAnsi(szString);
            try
            {
                // If opening fails there is no handle to close, so the method returns false at
                // once.
                if (!OpenPrinter(szPrinterName, out IntPtr hPrinter, IntPtr.Zero))
                {
                    return false;
                }
                bool ok = false;
                // Level 1 matches the DOCINFO layout. The RAW data type hands the bytes to the
                // device as they are.
                if (StartDocPrinter(hPrinter, 1, new DOCINFO() { pDocName = "POS", pDataType = "RAW" }))
                {
                    if (StartPagePrinter(hPrinter))
                    {
                        // ok reflects only the write. The page and the document are still ended
                        // and the printer closed, so a failed write does not leave the job open.
                        // Their own results are ignored.
                        ok = WritePrinter(hPrinter, pBytes, szString.Length, out _);
                        EndPagePrinter(hPrinter);
                    }
                    EndDocPrinter(hPrinter);
                }
                ClosePrinter(hPrinter);
                return ok;
            }
            finally
            {
                Marshal.FreeCoTaskMem(pBytes);
            }
        }
    }
}
