using System.IO.Compression;
using static Obnero.ExternalReporting.Utils;
using Obnero.Ortak;

using Urun = Is3.Islemler.Urun;
using Depo = Is3.Islemler.Depo;
using Kagent = Is3.Islemler.Kontragent;
namespace Obnero.toHTTPendpoint
{
}
