/*
 * View model for the Kontragent card. It holds one Kontragent, whose IsMust and isIsgar flags
 * decide which card permission an insert needs, and it routes commands to search, clear, insert
 * and update. Selecting a record clears the form and runs the terminal's restriction check. In
 * standalone mode it then loads the balance through fnOkuTransactions, which attaches the report
 * to the object and sets wasBalanceCalculated. Assigning a new object resets that flag, so the
 * flag only describes the record currently shown. The static fn_yeni_kod builds the next code for
 * a given record from settings and the next free number.
 */
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Dil;
using Raporlar = Is3.Islemler.Raporlar;
namespace Is3.VMler;

public class vmKAgent : vmBase
{
    #region Alanlar
    /// <summary>
    /// The balance and address panels are exclusive: each of the two setters below sets its own
    /// flag and the opposite value on the other. The balance panel starts visible.
    /// </summary>
    private bool _isVisibleTotalBalance = true;

    private bool _isVisibleAddress;
    #endregion

    #region Özellikler
    private bool _wasBalanceCalculated;
    private Islemler.Kontragent _gecerliObje;

    public Islemler.Kontragent gecerliObje
    {
        get => _gecerliObje;
        set
        {
            // The flag is cleared before the swap, so a balance computed for the previous record
            // is never reported as belonging to the new one.
            wasBalanceCalculated = false;

            _gecerliObje = value;

            OnPropertyChanged(nameof(gecerliObje));
        }
    }

    public bool isVisibleTotalBalance
    {
        get => _isVisibleTotalBalance;
        set
        {
            _isVisibleTotalBalance = value;
            _isVisibleAddress = !value;

            OnPropertyChanged(nameof(isVisibleTotalBalance));
            OnPropertyChanged(nameof(isVisibleAddress));
        }
    }

    public bool isVisibleAddress
    {
        get => _isVisibleAddress;
        set
        {
            _isVisibleAddress = value;
            _isVisibleTotalBalance = !value;

            OnPropertyChanged(nameof(isVisibleAddress));
            OnPropertyChanged(nameof(isVisibleTotalBalance));
        }
    }

    public bool wasBalanceCalculated
    {
        get => _wasBalanceCalculated;
        set
        {
            _wasBalanceCalculated = value;

            OnPropertyChanged(nameof(wasBalanceCalculated));
        }
    }

    /// <summary>
    /// Shortcut to the current terminal's general permissions, read again on every access.
    /// </summary>
    public Izin_Ana izAna
    {
        get => OrtElz.terminalCur.izinler_Genel;
    }

    public BazDbInfo.descParcaProgramin descMust
    {
        get => BazDbInfo.descParcaProgramin.verDesc(enAppPart.Kart_Musderi);
    }

    public BazDbInfo.descParcaProgramin descIsci
    {
        get => BazDbInfo.descParcaProgramin.verDesc(enAppPart.Kart_Isgar);
    }
    #endregion

    #region Oluşturucular
    public vmKAgent() => fnTemizle();
    #endregion

    #region Yordamlar
    private void fnTemizle()
    => gecerliObje = new();

    private async Task fnEkle()
    {
        #region Evləmələr
        // The method proceeds only when OrtElz.isGectiSaniyeler returns true for Ekle with 2;
        // otherwise the insert is dropped silently.
        if (!OrtElz.isGectiSaniyeler(neAraniyor.Musteri, Tipler.enDbIslemi.Ekle, 2))
            return;

        // A record with both flags set needs both permissions; each missing permission stops the
        // insert with a message naming that card's title.
        if (gecerliObje.IsMust && !izAna.Kart_Musteriler)
        {
            await _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(descMust.Title)).isHaltProcessingNeeded(true);
            return;
        }

        if (gecerliObje.isIsgar && !izAna.Kart_Isciler)
        {
            await _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(descIsci.Title)).isHaltProcessingNeeded(true);
            return;
        }
        #endregion

        // The form is cleared only when the insert did not halt; records of both kinds are saved
        // under the Kart_Musderi part.
        if (!await (await _fnBaseEKD_Ekle(enAppPart.Kart_Musderi, gecerliObje)).isHaltProcessingNeeded(true))
            fnTemizle();
    }

    private async Task fnDegistir()
    {
        if (!await (await _fnBaseEKD_Degistir(enAppPart.Kart_Musderi, gecerliObje)).isHaltProcessingNeeded(true))
            await onIdSecilince(gecerliObje.Id);
    }

    public override async Task onIdSecilince(string _id)
        => await onObjeSecilince(Kesh.Get.Kopyasi<Kontragent>(_id));

    public override async Task onObjeSecilince(_TemelObje_02_Id obj)
    {
        // Clearing first means a wrong-typed or barred selection leaves an empty form rather than
        // the previous record.
        fnTemizle();
        if (obj is not Kontragent __objem)
            return;

        Kontragent selectedFromCache = __objem.DerinKopyaJson<Kontragent>();
        if (OrtElz.terminalCur.sluj_isYasak(selectedFromCache.Id, neAraniyor.Musteri))
        {
            HataBelirsiz.fnMesajEkle(klYazi.izinTermYok(neAraniyor.Musteri));
            return;
        }

        gecerliObje = selectedFromCache;
        if (OrtElz.isStandaloneVersion)  //Server verionda Nəzarətçilərin yükü az olsun deye
            await fnOkuTransactions();
    }

    public async Task<_IslemSonucu> fnOkuTransactions()
    {
        string id = gecerliObje.Id.SafeString();
        // An Id for which _isSlujOrNoId is true, an empty Id after SafeString, or an Id missing
        // from the cache each yield an error result instead of running the report.
        if (OrtElz._isSlujOrNoId(id) || Kesh.Get.IsYok<Kontragent>(id))
            return _IslemSonucu.fnCiktiHata(klYazi.belirtiniz(enYazilar.common_customerSingular));

        if (!OrtElz.izAna.izin_Gorebilir_MustDurumlarini)
            return _IslemSonucu.fnCiktiHata(klYazi.izinTermYok(enYazilar.userPermissions_general_permission_canSee_totalBalanceOfTheCounteragentInDirectory));

        // On success, the report object itself is stored on the record as sluj_durum_son. On
        // failure, the record is left unchanged and the result is still returned to the caller.
        _IslemSonucu sonuc = await Raporlar._rprMust_DurumForKartocka.fnHesapla(id);
        if (sonuc.IsSuccess)
        {
            gecerliObje.sluj_durum_son = sonuc.fnGetTag<Raporlar._rprMust_DurumForKartocka>();
            wasBalanceCalculated = true;
        }
        return sonuc;
    }

    public static async Task fn_yeni_kod(Kontragent buna)
    {
        #region Acace
        // The cache is refreshed first, so the next number is taken from current data.
        await Kesh.doRefreshCache(true);
        #endregion

        if (!buna.isIsgar)
        {
            string prefix = Kesh.AyarBu.sluj_codePrefixFor_musderi.SafeString();
            // The prefix is made to end with the first character of OrtElz.MINUS; when it does
            // not, MINUS is appended.
            if (!prefix.EndsWith(OrtElz.MINUS.First()))
                prefix += OrtElz.MINUS.SafeString();

            // Digit count passed to the number lookup: a three-character prefix gives 6 + 3 - 2 =
            // 7. The number itself is padded to five digits, so 42 becomes 00042.
            int diger_rakam_sayisi = 6 + prefix.Length - 2;
            long tnum = Isl_Kontr.fnGet_NextMusteriNoOtomatikIcin(prefix, diger_rakam_sayisi);
            string tam = prefix + tnum.ToString().PadLeft(5, '0');

            buna.KoduTxt = tam;
        }
        else //Isgar Kodu
        {
            // Codes for isIsgar records are the first character of a localized text, then MINUS,
            // then the number padded to diger_rakam_sayisi - 1 = 4 digits, so 7 becomes 0007.
            char prefix = klYazi.ToYazi(enYazilar.prefixFor_codeTxt_employee)[0];
            int diger_rakam_sayisi = 5;
            long tnum = Isl_Kontr.fnGet_NextIsciNoOtomatikIcin(prefix, diger_rakam_sayisi);
            string tam = prefix + OrtElz.MINUS + tnum.ToString().PadLeft(diger_rakam_sayisi - 1, '0');

            buna.KoduTxt = tam;
        }
    }

    /// <summary>
    /// A fresh list of localized class samples is built on every read.
    /// </summary>
    public static List<string> sluj_lstVarOlanSiniflar
        => new()
        {
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_Hypermarket),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_Supermarket),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_Market),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_Minimarket),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_azykDukany),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_dyncAlysMerkezi),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_myhmanhana),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_tizTagam),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_katering),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_restoranYaKafe),
            klYazi.ToYazi(enYazilar.UI_Frm_Agent_ClassSample_sportMerkezi),
        };

    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            // Both search commands open the same picker.
            case enKomutIslet.Ara_Musteri:
            case enKomutIslet._Ara_Generic:
                {
                    I_Bulunanlar bul = await Helper_Arama.fnBasitAramaYap(neAraniyor.Musteri);
                    if (bul != null)
                        await onIdSecilince(bul.TekSonuc_Yen);
                }
                break;
            case enKomutIslet.Baska_Temizle:
                {
                    fnTemizle();
                }
                break;
            case enKomutIslet.EKD_Ekle:
                {
                    await fnEkle();
                }
                break;
            case enKomutIslet.EKD_Degistir:
                {
                    await fnDegistir();
                }
                break;
        }
    }
    #endregion
}
