/*
 * Two view models that edit cached records through Isl_Ortak. vmKilit shows a Swerka_Gulp with its
 * lstGulplar_Yapyk and lstGulplar_Acyk entries sorted newest first by
 * HangiTarihVeSaateInclusiveEtkili. fnKilit_Kapat appends a new YekeGulp to lstGulplar_Yapyk, and
 * fnKiliti_Ac moves one from lstGulplar_Yapyk to lstGulplar_Acyk after asking for a reason note.
 * Both work on deep JSON copies of gecerliObje and reload the record by Id afterwards. vmTerminal
 * edits a Terminal card directly, encrypting the typed password on save.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using static Obnero.Ortak.OrtElz;
using static Obnero.Ortak.UzantilarOrtak;
using static Obnero.Ortak.Uzantilar_String;
using static Obnero.Ortak.HelperJson;
using static Is3.Islemler.Kesh;
using static Is3.Islemler.HataBelirsiz;
using static Is3.Islemler.Isl_Ortak;
using static Obnero.Ortak.enAppPart;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Is3.VMler
{
    public class vmKilit : vmBase
    {
        Swerka_Gulp _gecerliObje;
        /// <summary>
        /// Replaced whole by onObjeSecilince; the save methods change only deep copies of it.
        /// </summary>
        public Swerka_Gulp gecerliObje { get { return _gecerliObje; } set { _gecerliObje = value; OnPropertyChanged("gecerliObje"); } }

        string _sluj_kilit_kapat_bellik = BOSH;
        /// <summary>
        /// Inputs for fnKilit_Kapat. fnKiliti_Ac resets both; fnKilit_Kapat resets only the date,
        /// keeping the note text.
        /// </summary>
        public string sluj_kilit_kapat_bellik { get { return _sluj_kilit_kapat_bellik; } set { _sluj_kilit_kapat_bellik = value; OnPropertyChanged("sluj_kilit_kapat_bellik"); } }

        DateTime _sluj_kilit_kapat_tarih = DateTime.Now;
        public DateTime sluj_kilit_kapat_tarih { get { return _sluj_kilit_kapat_tarih; } set { _sluj_kilit_kapat_tarih = value; OnPropertyChanged("sluj_kilit_kapat_tarih"); } }

        /// <summary>
        /// With no cached Swerka_Gulp for tam_id, an empty one carrying just that Id is shown; a
        /// cached one is deep-copied first.
        /// </summary>
        public override async Task onIdSecilince(string tam_id)
        {
            var secilen = new Swerka_Gulp() { Id = tam_id };
            if (Kesh.Get.IsVar<Swerka_Gulp>(tam_id)) { secilen = HelperJson.DerinKopyaJson(Kesh.Get.Tek<Swerka_Gulp>(tam_id)); }
            await onObjeSecilince(secilen);
        }

        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            Swerka_Gulp ysrk = obj as Swerka_Gulp;
            if (ysrk == null) { return; }
            // Copied before sorting so the cached object's lists keep their order; gecerliObje
            // then gets a further copy.
            ysrk = HelperJson.DerinKopyaJson(ysrk);
            ysrk.lstGulplar_Acyk = new ObservableCollection<YekeGulp>(ysrk.lstGulplar_Acyk.OrderByDescending(bir => bir.HangiTarihVeSaateInclusiveEtkili));
            ysrk.lstGulplar_Yapyk = new ObservableCollection<YekeGulp>(ysrk.lstGulplar_Yapyk.OrderByDescending(bir => bir.HangiTarihVeSaateInclusiveEtkili));
            gecerliObje = HelperJson.DerinKopyaJson(ysrk);
        }

        public async Task fnSecildiSwerka(string kagentId)
        {
            if (isPreviewMode) { return; }
            kagentId = SafeString(kagentId);
            string _sluj_swerka_id = kagentId;

            // A missing kagentId selects the fixed IdSluj.SwerkaGulp record; any other value is
            // mapped to its record Id by BazDbInfo.Id_For_SwerkaGulp.
            if (isNoId(kagentId)) { _sluj_swerka_id = IdSluj.SwerkaGulp; }
            else { _sluj_swerka_id = BazDbInfo.Id_For_SwerkaGulp(kagentId); }

            await onIdSecilince(_sluj_swerka_id);
        }

        public async Task<_IslemSonucu> fnKiliti_Ac(YekeGulp bunu)
        {
            if (isPreviewMode) { return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); }
            // The cache is refreshed before anything else; on failure its result is returned and
            // no prompt is shown.
            _IslemSonucu snc = await doRefreshCache(true);
            if (snc.IsFailure) { return snc; }

            YekeGulp toOpen = HelperJson.DerinKopyaJson(bunu);
            var yki = toOpen;

            string bekaSorulan = await OnAishPlatform.fn_PromptInput((enYazilar.UI_Frm_ReviseLock_pleaseProvideReasonNoteForUnlocking).ToYazi());
            toOpen.acma_bellik = yki.acma_bellik = bekaSorulan;

            // A null answer ends with a stop-processing result; an answer that SafeString turns
            // into BOSH is rejected as a missing note.
            if (toOpen.acma_bellik == null) { return _IslemSonucu.fnCiktiHata(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin); }
            if (toOpen.acma_bellik.SafeString() == BOSH) { return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ReviseLock_reasonNoteIsMandatory); }

            // The wait window opens only after all early returns, so none of them has to close it.
            await OnAishPlatform.fnBeklePenceresi_Start();
            // Stamped with Kesh.LastServerTimeRead rather than the local clock.
            toOpen.acma_tarih = Kesh.LastServerTimeRead;
            toOpen.acma_terminalId = terminalCur.Id;

            // bunu is looked up in gecerliObje, and the index is used on a deep copy with the same
            // order, so it removes the matching entry there.
            int hangi = gecerliObje.lstGulplar_Yapyk.IndexOf(bunu);
            Swerka_Gulp kopyasi = HelperJson.DerinKopyaJson(gecerliObje);
            kopyasi.lstGulplar_Yapyk.RemoveAt(hangi);
            kopyasi.lstGulplar_Acyk.Add(toOpen);

            // Only the copy is saved; DmlResultOf_Degistir gets the copy and the result, and the
            // wait window closes whatever the outcome.
            var netije = await Isl_Ortak.Degistir(Obnero.Ortak.enAppPart.Basga_Gulplar, kopyasi);
            HataBelirsiz.DmlResultOf_Degistir(kopyasi, netije);
            await OnAishPlatform.fnBeklePenceresi_Stop();

            // Inputs are reset and the record reloaded even when netije is a failure, which is
            // still returned to the caller.
            sluj_kilit_kapat_bellik = BOSH;
            sluj_kilit_kapat_tarih = DateTime.Now;
            await onIdSecilince(gecerliObje.Id);
            return netije;
        }

        public async Task<_IslemSonucu> fnKilit_Kapat()
        {
            if (isPreviewMode) { return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin(); }
            _IslemSonucu snc = await doRefreshCache(true);
            if (snc.IsFailure) { return snc; }

            if (gecerliObje == null) { return _IslemSonucu.fnCiktiHata(klYazi.ilkBilenSaylan(enYazilar.reviseLock_generally)); }
            // Only one lstGulplar_Yapyk entry per calendar day: dates compare by Date alone, so an
            // existing entry at any hour of the chosen day blocks a new one.
            if (gecerliObje.lstGulplar_Yapyk.Any(bir => bir.HangiTarihVeSaateInclusiveEtkili.Date == sluj_kilit_kapat_tarih.Date)) { return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ReviseLock_thisDateAlreadyHasAnActiveLock); }

            sluj_kilit_kapat_bellik = SafeString(sluj_kilit_kapat_bellik);
            if (sluj_kilit_kapat_bellik == BOSH) { return _IslemSonucu.fnCiktiHata(enYazilar.UI_Frm_ReviseLock_lockReasonNoteShouldNotBeEmpty); }

            YekeGulp yki = new YekeGulp();
            // The effective moment is toTarihSon of the chosen date, while kapama_tarih records
            // the cached server time of the action.
            yki.HangiTarihVeSaateInclusiveEtkili = sluj_kilit_kapat_tarih.toTarihSon();
            yki.kapama_tarih = Kesh.LastServerTimeRead;
            yki.kapama_bellik = SafeString(sluj_kilit_kapat_bellik);

            Swerka_Gulp kopyasi = HelperJson.DerinKopyaJson(gecerliObje);
            kopyasi.lstGulplar_Yapyk.Add(yki);

            // A record with no dokuman_rev is added with Ekle; one with a revision is changed with
            // Degistir. Either way the result is reported against gecerliObje, not the copy.
            if (SafeString(kopyasi.dokuman_rev) == BOSH)
            {
                snc = await Isl_Ortak.Ekle(Obnero.Ortak.enAppPart.Basga_Gulplar, kopyasi);
                HataBelirsiz.DmlResultOf_Ekle(gecerliObje, snc);
            }
            else
            {
                snc = await Isl_Ortak.Degistir(Obnero.Ortak.enAppPart.Basga_Gulplar, kopyasi);
                HataBelirsiz.DmlResultOf_Degistir(gecerliObje, snc);
            }

            await onIdSecilince(gecerliObje.Id);
            sluj_kilit_kapat_tarih = DateTime.Now;
            return snc;
        }
    }

    public class vmTerminal : vmBase
    {
        Terminal _gecerliObje;
        public Terminal gecerliObje
        {
            get { return _gecerliObje; }
            // Every Terminal assigned is normalized in place: null conditions are removed and
            // blank GaralamaShert added until there are three, e.g. one entry becomes three while
            // five stay five. Assigning also clears sluj_Sifre so a typed password never carries
            // over to another card.
            set
            {
                if (value.sluj_lstGaralamaShert.isYokElemanBunda()) { value.sluj_lstGaralamaShert = new List<GaralamaShert>(); }
                value.sluj_lstGaralamaShert.RemoveAll(uno => uno == null);
                for (int i = value.sluj_lstGaralamaShert.Count; i < 3; i++) { value.sluj_lstGaralamaShert.Add(new GaralamaShert()); }

                _gecerliObje = value;
                OnPropertyChanged("gecerliObje");
                sluj_Sifre = BOSH;
            }
        }

        /// <summary>
        /// The password as typed on the card. Terminal.Password holds only its encrypted form, so it
        /// is encrypted into it on save (as Isl_Ortak.fnSifreyiDegistir does); left empty on a
        /// change, the stored password stays.
        /// </summary>
        string _sluj_Sifre = BOSH;
        public string sluj_Sifre { get { return _sluj_Sifre; } set { _sluj_Sifre = value; OnPropertyChanged("sluj_Sifre"); } }

        async Task fnEkle()
        {
            await OnAishPlatform.fnBeklePenceresi_Start();
            // On insert the typed text is encrypted even when empty.
            gecerliObje.Password = Helper_Crypt.EncryptString(SafeString(sluj_Sifre));
            _IslemSonucu io = await Isl_Ortak.Ekle(Obnero.Ortak.enAppPart.Kart_Terminal, gecerliObje);
            HataBelirsiz.DmlResultOf_Ekle(gecerliObje, io);
            // When processing must halt, the typed card is kept but its Id is reset to CouchNoId;
            // on success the card is cleared for the next entry.
            if (await io.isHaltProcessingNeeded(true)) { gecerliObje.Id = CouchNoId; }
            else { fnTemizle(); }
            await OnAishPlatform.fnBeklePenceresi_Stop();
        }

        async Task fnDegistir()
        {
            await OnAishPlatform.fnBeklePenceresi_Start();
            if (SafeString(sluj_Sifre) != BOSH) { gecerliObje.Password = Helper_Crypt.EncryptString(sluj_Sifre); }
            _IslemSonucu io = await Isl_Ortak.Degistir(Obnero.Ortak.enAppPart.Kart_Terminal, gecerliObje);
            HataBelirsiz.DmlResultOf_Degistir(gecerliObje, io);
            // On halt the edited values stay on screen; on success the card is reloaded, which
            // also empties sluj_Sifre through the setter.
            if (await io.isHaltProcessingNeeded(true)) { await OnAishPlatform.fnBeklePenceresi_Stop(); return; }
            await onIdSecilince(gecerliObje.Id);
            await OnAishPlatform.fnBeklePenceresi_Stop();
        }

        private void fnTemizle()
        {
            gecerliObje=new Terminal();
        }

        public override async Task onIdSecilince(string _id)
        {
            // Whatever Kesh.Get.Kopyasi returns goes to onObjeSecilince, which clears the card
            // when it is not a Terminal.
            await onObjeSecilince(Kesh.Get.Kopyasi<Terminal>(_id));
        }

        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            Terminal yt = obj as Terminal;
            if (yt != null) { gecerliObje = HelperJson.DerinKopyaJson(yt); }
            else { fnTemizle(); }
        }

        public vmTerminal()
        {
            fnTemizle();
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case enKomutIslet.EKD_Degistir:
                case enKomutIslet.EKD_Sil:
                case enKomutIslet.EKD_Ekle:
                case enKomutIslet.Ara_Terminal:
                    {
                        I_Bulunanlar bulunanlar;
                        switch (hangiKomut)
                        {
                            case enKomutIslet.EKD_Degistir:
                                await fnDegistir();
                                break;
                            case enKomutIslet.EKD_Sil:
                                break;
                            case enKomutIslet.EKD_Ekle:
                                await fnEkle();
                                break;
                            case enKomutIslet.Ara_Terminal:
                                // A null search result ends the command without changing the card;
                                // otherwise its single result is loaded by Id.
                                bulunanlar = await Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal);
                                if (bulunanlar == null) { return; }
                                await onIdSecilince(bulunanlar.TekSonuc_Yen);
                                break;
                        }
                        break;
                    }
                case enKomutIslet.Baska_Temizle:
                    fnTemizle();
                    break;
                default:
                    break;
            }
        }
    }
}
