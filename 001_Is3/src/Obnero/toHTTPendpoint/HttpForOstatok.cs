using System.IO.Compression;
using Obnero.ExternalReporting.Utils;
using Obnero.Ortak;
using Is3.DbCache;
using Is3.VMler.VTPI.Fiscal;
using HereketTipleri = Is3.Tipler.enHereketTipi;
using StokOtoTipleri = Obnero.Ortak.StokOtomasyon_Secenek;

using Urun = Is3.Islemler.Urun;
using Depo = Is3.Islemler.Depo;
using Kagent = Is3.Islemler.Kontragent;
namespace Obnero.toHTTPendpoint
{
}
