using System;
using System.Linq;
using System.Threading.Tasks;
using Is3;
using Is3.Dil;
using Is3.Islemler;

namespace Obnero.Ortak;

public static partial class OrtElz
{
    /// <summary>The serial of the system disk, read by fnGetInstanceId.</summary>
    public static string Id_Hdd { get; set; } = "";

    /// <summary>
    /// The identity of this install that a licence key is bound to: the system disk and its serial,
    /// the remote database's id and the synthetic id (16 characters) made from them.
    /// </summary>
    public static async Task<LisansYerli.KisaLisans> fnGetInstanceId()
    {
        var disk = await OnZalsafenPlatform.fnGetIdForSystemDisk();
        Id_Hdd = disk.Value.SafeString();

        var cevap = new LisansYerli.KisaLisans
        {
            SystemDiskLetter = disk.Key.SafeString(),
            Id_Local = Id_Hdd,
            Id_Remote = Kesh.nfoDbUniqueId?.dbIdentity.SafeString() ?? BOSH,
        };

        // Without a disk serial there is nothing to bind a key to, and the synthetic id stays blank.
        if (cevap.Id_Local != BOSH)
        {
            var hash = System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(cevap.Id_Local + DIKCYZYK + cevap.Id_Remote));
            cevap.Id_Sintetik = Convert.ToHexString(hash).Substring(0, 16);
        }

        return cevap;
    }

    /// <summary>Shows the ids of this install that a licence key is asked for.</summary>
    public static async Task fnShowIDs()
    {
        var grk = await fnGetInstanceId();
        string s = enYazilar.licensekey_uilabel_hddSerial.ToYazi().Anx_CLN() + grk.Id_Local.Anx_NL()
            + enYazilar.licensekey_uilabel_systemDisk.ToYazi().Anx_CLN() + grk.SystemDiskLetter.Anx_NL()
            + enYazilar.licensekey_uilabel_remoteDbID.ToYazi().Anx_CLN() + grk.Id_Remote.Anx_NL()
            + enYazilar.licensekey_uilabel_yourSyntheticIDtoBeSentUs.ToYazi().Anx_CLN() + grk.Id_Sintetik;
        await OnZalsafenPlatform.MsgBox_Basit(s);
    }

    /// <summary>
    /// The licence checks. A key is valid only with a signature that verifies against the maker's
    /// public key; that key is not part of this source, so no key verifies here and every check fails
    /// closed (the program runs unlicensed).
    /// </summary>
    public static class Lisans
    {
        /// <summary>The licence check is always required.</summary>
        public static bool isGerekliLisansKontrolu() => true;

        /// <summary>The id of the local record that tracks the last date a period key was seen.</summary>
        public static string Id_ForAylikLisansTakibat => TakibatForKisaLisans.fnVerId(Id_Sentetik);

        /// <summary>The hardware key: none is held, so the check fails.</summary>
        public static Task<_IslemSonucu> _CheckInner_Anahtari_HDD()
        {
            return Task.FromResult(_IslemSonucu.fnCiktiHata(enYazilar.licensekey_error_hddKeyNotFound));
        }

        /// <summary>A stored period key: its signature must verify, and none can without the maker's key.</summary>
        public static Task<bool> ValidateSignature(LisansYerli.KisaLisans lisans)
        {
            if (lisans == null || lisans.SignatureForLisans.SafeString() == BOSH)
                return Task.FromResult(false);

            return ValidateSignature(lisans.Tarih_Yil, lisans.Tarih_Ay, lisans.SignatureForLisans);
        }

        /// <summary>A key typed in for a year and month: no verifying key is held, so it never matches.</summary>
        public static Task<bool> ValidateSignature(long yil, long ay, string imza)
        {
            return Task.FromResult(false);
        }

        /// <summary>The window title: the program and its version.</summary>
        public static Task<string> fnGetTitle()
        {
            return Task.FromResult(APP_NAME + inProbel(MINUS) + "v" + _ProgramVersionNo);
        }
    }
}
