// Stand-in for Syncfusion.Licensing: the program registers its key at start. The spreadsheet
// stand-in needs no licence, so the call takes the key and does nothing else: it checks, makes
// and passes no licence.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
