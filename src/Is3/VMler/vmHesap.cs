/*
 * View model for the Hesap card. It holds one Hesap being edited, plus the date and note used when
 * sweeping money into it, and it routes commands to search, clear, insert and update. A selection
 * passes from onIdSecilince, which fetches the account from Kesh, to onObjeSecilince, which runs
 * the terminal's restriction check before replacing gecerliObje. Two longer actions refresh the
 * cache from the server and run the _rpr_DepderinYagdayy report. One shows a single account's
 * balance; the other moves the whole positive balance of several chosen accounts into the current
 * one as a batch of cash transfers.
 */
using Is3.Islemler;
using Obnero.Ortak;
using Is3.Dil;
using Is3.Tipler;
using Raporlar = Is3.Islemler.Raporlar;
namespace Is3.VMler;

public class vmHesap : vmBase
{
    #region Alanlar
    #endregion

    #region Özellikler
    /// <summary>
    /// The edited account. Temizle and selection replace it as a whole, and the save, balance and
    /// transfer actions below all read it.
    /// </summary>
    Islemler.Hesap _gecerliObje;
    public Islemler.Hesap gecerliObje
    {
        get => _gecerliObje;
        set
        {
            _gecerliObje = value;

            OnPropertyChanged(nameof(gecerliObje));
        }
    }

    /// <summary>
    /// Date stamped on the transfers built by fnPullaryBirHasabaJemle, unless the terminal's
    /// oto_TarihOtomatik flag replaces it with the last server time read.
    /// </summary>
    private DateTime _tarihHangiTarihleJemlensinTekDeftere = DateTime.Now;
    public DateTime tarihHangiTarihleJemlensinTekDeftere
    {
        get => _tarihHangiTarihleJemlensinTekDeftere;
        set
        {
            _tarihHangiTarihleJemlensinTekDeftere = value;

            OnPropertyChanged(nameof(tarihHangiTarihleJemlensinTekDeftere));
        }
    }

    public string _bellikJemlemeginTekDeftere = OrtElz.BOSH;
    public string bellikJemlemeginTekDeftere
    {
        get => _bellikJemlemeginTekDeftere;
        set
        {
            // Incoming text passes through SafeString before it is stored; the stored value
            // becomes the Bellik of every transfer in the sweep.
            _bellikJemlemeginTekDeftere = value.SafeString();

            OnPropertyChanged(nameof(bellikJemlemeginTekDeftere));
        }
    }

    public string GUI_PullaryJemleSaylananDepdere
    {
        // Caption for the sweep action: the localized text, a line break added by Anx_NL, then
        // three SIMGE_SAGA symbols.
        get => $"{klYazi.Anx_NL(enYazilar.UI_Frm_Hesaplar_jemlePullarySaylananDepdere)}{OrtElz.SIMGE_SAGA}{OrtElz.SIMGE_SAGA}{OrtElz.SIMGE_SAGA}";
    }
    #endregion

    #region Oluşturucular

    #endregion

    #region Yordamlar
    public vmHesap() => Temizle();

    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        // Commands not listed here fall through and are ignored.
        switch (hangiKomut)
        {
            case enKomutIslet._Ara_Generic:
                {
                    I_Bulunanlar mustBul = await Helper_Arama.fnBasitAramaYap(neAraniyor.Hesap);

                    // A null result means nothing was picked, so the current account stays as it
                    // is.
                    if (mustBul != null)
                        await onIdSecilince(mustBul.TekSonuc_Yen);
                }
                break;
            case enKomutIslet.Baska_Temizle:
                {
                    Temizle();
                }
                break;
            case enKomutIslet.EKD_Ekle:
                {
                    await Ekd_Ekle();
                }
                break;
            case enKomutIslet.EKD_Degistir:
                {
                    await Ekd_Degistir();
                }
                break;
        }
    }

    public override async Task onIdSecilince(string _id)
        => await onObjeSecilince(Kesh.Get.Kopyasi<Hesap>(_id));

    public override async Task onObjeSecilince(_TemelObje_02_Id obj)
    {
        // Null, or an object of another type, falls out here without touching the form.
        if (obj is not Hesap __objem)
            return;

        // When the terminal is barred from this account, a message is queued and the previously
        // shown account is kept.
        if (OrtElz.terminalCur.sluj_isYasak(__objem.Id, neAraniyor.Hesap))
            HataBelirsiz.fnMesajEkle(klYazi.izinTermYok(neAraniyor.Hesap));
        else
            gecerliObje = __objem.DerinKopyaJson<Hesap>();
    }

    public async Task fnGosterHesapDurumunu()
    {
        #region Evləmələr 
        // Preview mode, and an account missing from the cache, both end the method silently.
        if (isPreviewMode)
            return;

        if (Kesh.Get.IsYok<Hesap>(gecerliObje.Id))
            return;

        if (!OrtElz.terminalCur.izinler_Kasa.izin_DurumlariniGorebilirHesaplarin)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Hesaplar_defterDurumunuGormeyeIzninizYok).isHaltProcessingNeeded(true);
            return;
        }
        #endregion

        // This wait window is open while the cache refresh and the report run.
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

        #region Anlıq məlumat billələri Serverdən yenilə
        {
            _IslemSonucu barlag = await Kesh.doRefreshCache(false);
            if (await barlag.isHaltProcessingNeeded())
                return;
        }
        #endregion

        // DateTime.MaxValue as the cutoff takes every movement into account, and the report is
        // given only this account's Id.
        _IslemSonucu sonuc = Raporlar._rpr_DepderinYagdayy.fnHesapla(DateTime.MaxValue, gecerliObje.Id);
        if (await sonuc.isHaltProcessingNeeded(true))
            return;

        // The report's tag maps account Id to balance; decimal.Zero is supplied as the fallback
        // for an account with no entry.
        decimal bakiye = sonuc.fnGetTag<Dictionary<string, decimal>>().YoksaEkle(gecerliObje.Id, decimal.Zero);

        await OrtElz.OnZalsafenPlatform.MsgBox_Basit($"{klYazi.Anx_NL(klYazi.Anx_CLN(Kesh.Get._iSlujAdi<Islemler.Hesap>(gecerliObje.Id)))}{OrtElz.TAB}{bakiye.ParayiFormatla(gecerliObje.Id)}");
    }

    public async Task Ekd_Ekle()
    {
        // The form is cleared only when the save does not halt, so a failed insert leaves the
        // user's input in place.
        if (await (await _fnBaseEKD_Ekle(enAppPart.Kart_Defter, gecerliObje)).isHaltProcessingNeeded(true))
            return;

        Temizle();
    }

    private async Task Ekd_Degistir()
    {
        #region Evləmələr
        // Ids for which OrtElz.isSlujId is true are never sent for update.
        if (OrtElz.isSlujId(gecerliObje.Id))
            return;
        #endregion

        if (await (await _fnBaseEKD_Degistir(enAppPart.Kart_Defter, gecerliObje)).isHaltProcessingNeeded(true))
            return;

        // Reloading from the cache shows the account as saved and reruns the restriction check.
        await onIdSecilince(gecerliObje.Id);
    }

    public void Temizle()
    {
        // Resets all three user inputs; the constructor relies on this for the initial state.
        gecerliObje = new();
        tarihHangiTarihleJemlensinTekDeftere = DateTime.Now;
        bellikJemlemeginTekDeftere = OrtElz.BOSH;
    }

    public async Task fnPullaryBirHasabaJemle()
    {
        #region Evləmələr
        if (isPreviewMode)
            return;
        #endregion

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

        #region Anlıq məlumat billələri Serverdən yenilə
        {
            _IslemSonucu barlagKesh = await Kesh.doRefreshCache(false);
            if (await barlagKesh.isHaltProcessingNeeded())
                return;
        }
        #endregion

        // The wait window is closed here and reopened only after the picker and the checks that
        // follow it.
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

        #region İcazə yoxlayısı
        // Both the status permission and the general Kasa permission are required; if either is
        // missing the sweep stops.
        if (!OrtElz.terminalCur.izinler_Kasa.izin_DurumlariniGorebilirHesaplarin || !OrtElz.terminalCur.izinler_Genel.Kasa)
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Hesaplar_buIshIcinBuIkiIzinGerekli).isHaltProcessingNeeded(true);
            return;
        }
        #endregion

        #region Kimə toplanacağım defter görə bilmirəm
        // The target must be set, have an Id and exist in the cache before any sources are picked.
        if (gecerliObje == null || gecerliObje.Id.isNoId() || Kesh.Get.IsYok<Hesap>(gecerliObje.Id))
        {
            await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Hesaplar_onceParaNereyeToplanacakDepderSaylan).isHaltProcessingNeeded(true);
            return;
        }
        #endregion

        string _idToHesap = gecerliObje.Id!;
        List<string> lstHesaplar = null!;
        // The search called with true fills lstHesaplar from GenelSonucListesi; when NetijeyleDo
        // reports false, the sweep ends.
        if (!await Helper_Arama.fnBasitAramaYap(neAraniyor.Hesap, true).NetijeyleDo(gzl => { lstHesaplar = gzl.GenelSonucListesi; }))
            return;

        // Removing the target keeps it from being transferred into itself.
        if (lstHesaplar.Contains(gecerliObje.Id)) lstHesaplar.Remove(gecerliObje.Id); // Dübl kod qarşısını almaq üçün

        #region Defter sayı baxışı
        {
            if (lstHesaplar.isYokElemanBunda())
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Hesaplar_paraHangiDefterlerdenGececekBelirtin).isHaltProcessingNeeded(true);
                return;
            }
        }
        #endregion

        #region Walyuta baxışı
        {
            // The list starts with the target's currency and appends each source's currency. With
            // target USD and sources USD and EUR, Distinct yields two values and the sweep is
            // refused, so all accounts must share one currency.
            List<string> lst_walyutalar = Kesh.Get.Tek<Hesap>(_idToHesap).IdWalyuta.fnTekObjeListeHalinde();
            lstHesaplar.ForEach(bir =>
            {
                lst_walyutalar.Add(Kesh.Get.Tek<Hesap>(bir).IdWalyuta);
            });

            if (lst_walyutalar.Distinct().Count() != 1)
            {
                await _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Hesaplar_depderlerinWalyutalaryBirBolmaly).isHaltProcessingNeeded(true);
                return;
            }
        }
        #endregion

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();

        #region Anlıq məlumat billələri Serverdən yenilə
        // A second refresh, so the balances below are read after the picker and the checks rather
        // than before them.
        _IslemSonucu barlag = await Kesh.doRefreshCache(false);
        if (await barlag.isHaltProcessingNeeded())
            return;
        #endregion

        #region Evvəlki alım-satım əməliyyatları üzrə Bütün Defterin Yağdayı
        // Unlike the single-account call, CouchNoId is passed here, and the resulting dictionary
        // is looked up for each source below.
        barlag = Raporlar._rpr_DepderinYagdayy.fnHesapla(DateTime.MaxValue, OrtElz.CouchNoId);
        if (await barlag.isHaltProcessingNeeded())
            return;

        Dictionary<string, decimal> drmHesaplar = barlag.fnGetTag<Dictionary<string, decimal>>();
        #region Boş 0 pullu hesablar çıxartma 
        {
            // Keeps only sources with a strictly positive balance: with A=150, B=0, C=-20 and D
            // absent, only A remains.
            lstHesaplar = lstHesaplar.Where(bir => drmHesaplar.ContainsKey(bir) && drmHesaplar[bir] > decimal.Zero).ToList();

            if (lstHesaplar.isYokElemanBunda())
            {
                // When no source with money is left, an error result is produced, and halting on
                // it ends the sweep.
                barlag = _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_Hesaplar_buDefterlerdeParaYok);
                if (await barlag.isHaltProcessingNeeded()) return;
            }
        }
        #endregion
        #endregion

        #region Sessiya Yoxlayısı
        barlag = await clSessionControl.fnSessionCheck();
        if (await barlag.isHaltProcessingNeeded())
            return;
        #endregion

        #region Tarix alıram
        DateTime tarihIslemin = tarihHangiTarihleJemlensinTekDeftere;
        // With automatic dates enabled, the last server time read replaces the user's chosen date
        // on every transfer.
        if (OrtElz.terminalCur.izinler_Kasa.oto_TarihOtomatik)
            tarihIslemin = Kesh.LastServerTimeRead;
        #endregion

        List<KassaHerekedi> _ocIslemler = new();
        // Start time for the timeout check made after all transfers are built.
        DateTime tarih_beginning = DateTime.Now;

        foreach (string k in lstHesaplar)
        {
            #region Prezintasion
            {
                // One transfer per source: the source's whole balance moves from id_defter1 to the
                // target in id_defter2, with the same date and note on each.
                KassaHerekedi toEkle = Isl_KasaIslemi._fnYeniIslem();
                toEkle.Tarihi = tarihIslemin;
                toEkle.Bellik = bellikJemlemeginTekDeftere;
                toEkle.id_defter1 = k;
                toEkle.id_defter2 = _idToHesap;
                toEkle.Miktari = drmHesaplar[k];
                toEkle.id_must1 = OrtElz.IdSluj.Kontragent;
                toEkle.Tipi = enKasIslTipi.hesaplarArasi.Degeri();

                // Each transfer is validated before any is saved; one failing check abandons the
                // whole batch before anything reaches fnEkle_Inner.
                barlag = Isl_Zrf.fnKasa_EkleOncesiKontrol(toEkle, true);
                if (await barlag.isHaltProcessingNeeded(true))
                    return;

                barlag = await Isl_KasaIslemi._fnMustDurumuKontrolu(toEkle.fnTekObjeListeHalinde(), toEkle.Tipi, new List<string>());
                if (await barlag.isHaltProcessingNeeded())
                    return;

                _ocIslemler.Add(toEkle);
            }
            #endregion
        }

        #region Timeout Control
        DateTime tarih_ending = DateTime.Now;
        // fnTimeoutOldumu judges the time spent building and checking the batch; a halt here stops
        // before saving.
        barlag = Isl_Zrf.fnTimeoutOldumu(tarih_beginning, tarih_ending);
        if (await barlag.isHaltProcessingNeeded())
            return;
        #endregion

        // All transfers are saved together through vmKasa.fnEkle_Inner under the Kart_Defter part.
        barlag = await vmKasa.fnEkle_Inner(enAppPart.Kart_Defter, _ocIslemler, OrtElz.terminalCur);

        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

        if (barlag.IsSuccess)
        {
            await OrtElz.OnZalsafenPlatform.MsgBox_Basit(klYazi.ToYazi(enYazilar.UI_Frm_Hesaplar_pullarGecirildi));
            return;
        }
        else
        {
            // On failure, the tag lists the transfers that were not saved.
            List<KassaHerekedi> lst_notOk = barlag.fnGetTag<List<KassaHerekedi>>();
            string sonucMesaj = barlag.fnVerHataMesajini();

            if (lst_notOk.isVarElemanBunda())
            {
                // Iterating a ToList copy lets items be removed from _ocIslemler; afterwards it
                // holds only transfers also found in lst_notOk, and that count goes into the
                // message.
                _ocIslemler.ToList().ForEach(bir =>
                {
                    if (!lst_notOk.Contains(bir))
                    _ocIslemler.Remove(bir);
                });

                sonucMesaj = klYazi.Anx(klYazi.Anx_CLN(enYazilar.UI_Frm_Hesaplar_buncaDefterinParasiGecmedi), _ocIslemler.Count);
                // Adds one line per failed transfer: a tab, the source account's name, a spaced
                // separator and that transfer's ylnBellik.
                foreach (var k in lst_notOk)
                    sonucMesaj = $"{sonucMesaj.Anx_NL()}{OrtElz.TAB}{Kesh.Get._iSlujAdi<Islemler.Hesap>(k.id_defter1)}{OrtElz.MINUS.inProbel()}{k.ylnBellik}";
            }

            // The Ids of the transfers still in _ocIslemler are reset to CouchNoId.
            _ocIslemler.DoForEach(bir => bir.Id = OrtElz.CouchNoId);

            await _IslemSonucu.fnCiktiHata(sonucMesaj).isHaltProcessingNeeded(true);
        }
    }
    #endregion
}
