using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Is3.VMler
{
    /// <summary>
    /// View model of one cash transaction (receipt, payment, transfer). Saving wraps each
    /// transaction in its own envelope, like the invoice screen does for an invoice.
    /// </summary>
    public class vmKasa : vmBase
    {
        private KassaHerekedi _gecerliObje;

        public KassaHerekedi gecerliObje
        {
            get => _gecerliObje;
            set
            {
                _gecerliObje = value;
                OnPropertyChanged(nameof(gecerliObje));
                OnPropertyChanged(nameof(CurrentItem));
            }
        }

        /// <summary>
        /// The name the code-built layout binds to.
        /// </summary>
        public KassaHerekedi CurrentItem => gecerliObje;

        public bool IsEditable => isEditMode;

        public vmKasa()
        {
            fnTemizle();
        }

        public override async Task _IsPreviewModeDegisti()
        {
            OnPropertyChanged(nameof(IsEditable));
        }

        void fnTemizle()
        {
            gecerliObje = Isl_KasaIslemi._fnYeniIslem();
        }

        public void Tiklandi_TarihShimdi()
        {
            gecerliObje.Tarihi = DateTime.Now;
        }

        /// <summary>
        /// Saves every transaction in its own envelope. Those that fail carry their error in
        /// ylnBellik and come back as the failed result's tag.
        /// </summary>
        public static async Task<_IslemSonucu> fnEkle_Inner(enAppPart command_origin, IEnumerable<KassaHerekedi> lstKasalar, Terminal ulanyjy, List<string> hints = null)
        {
            if (hints == null)
            {
                hints = new();
            }

            List<KassaHerekedi> lst_notOk = new List<KassaHerekedi>();
            _IslemSonucu barlag = _IslemSonucu.verOlumluCevap();

            await Isl_Zrf._semaphore.WaitAsync();
            try
            {
                foreach (var bir in lstKasalar.ToList())
                {
                    y_Zarf zrf = clsPreCheckZarf.fnConstructEnvelope(bir);
                    _IslemSonucu tekNetije = await Isl_Zrf.Ekle(command_origin, zrf, ulanyjy, hints);
                    HataBelirsiz.DmlResultOf_Ekle(bir, tekNetije);
                    if (tekNetije.IsFailure)
                    {
                        bir.ylnBellik = tekNetije.fnVerHataMesajini();
                        lst_notOk.Add(bir);
                        barlag = tekNetije;
                    }
                }
            }
            finally { Isl_Zrf._semaphore.Release(); }

            await _fnAzajykGarash_ForZarf();
            await Kesh.doRefreshCache();

            if (lst_notOk.isVarElemanBunda())
            {
                return _IslemSonucu.fnCiktiHata(barlag.fnVerHataMesajini()).fnSetTag(lst_notOk);
            }
            return barlag;
        }

        async Task fnEkle()
        {
            if (isPreviewMode) return;

            // A second add within 2 seconds is taken for a double click.
            if (!OrtElz.isGectiSaniyeler(neAraniyor.Kasa, enDbIslemi.Ekle, 2)) return;

            var barlag = await Kesh.doRefreshCache(true);
            if (await barlag.isHaltProcessingNeeded()) return;

            barlag = await clSessionControl.fnSessionCheck();
            if (await barlag.isHaltProcessingNeeded()) return;

            if (OrtElz.terminalCur.izinler_Kasa.oto_TarihOtomatik) gecerliObje.Tarihi = Kesh.LastServerTimeRead;

            var toEkle = HelperJson.DerinKopyaJson(gecerliObje);

            barlag = Isl_Zrf.fnKasa_EkleOncesiKontrol(toEkle, true);
            if (await barlag.isHaltProcessingNeeded(true)) return;

            if (OrtElz.terminalCur.izinler_Kasa.baska_kasaIslemiEkledenOnceTasdikIstenilsin)
            {
                if (!await OrtElz.OnZalsafenPlatform.MsgBox_WasYesClicked(klYazi.ToYazi(enYazilar.UI_Frm_Kasa_BuIslemEklensinmiSorusu)))
                    return;
            }

            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            barlag = await fnEkle_Inner(enAppPart.KassaHereketi_Normal, toEkle.fnTekObjeListeHalinde(), OrtElz.terminalCur);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

            if (!await barlag.isHaltProcessingNeeded(true))
            {
                await OrtElz.AfterEkdFatKasa_UpdateVmKagent();
                fnTemizle();
            }
        }

        public override async Task onIdSecilince(string _id)
        {
            KassaHerekedi bu = await YerliDb.GetBy.Id_Zarfdan_Kasayi(_id);
            if (bu != null)
            {
                await onObjeSecilince(bu);
            }
        }

        public override async Task onObjeSecilince(_TemelObje_02_Id obj)
        {
            if (!(obj is KassaHerekedi bu)) { return; }
            gecerliObje = bu;
        }

        /// <summary>
        /// Puts a draft or tucked-away cash transaction on the screen as a new one.
        /// </summary>
        public async Task fnGaralamaFaktura_Yansit_ById(string garalamaId, bool isSilmedenVerilsin = false)
        {
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
            KassaHerekedi bu = await Isl_Garalama.verFromId<KassaHerekedi>(garalamaId, isSilmedenVerilsin);
            await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();
            if (bu == null)
            {
                HataBelirsiz.fnMesajEkle(klYazi.dbDenOkunamadi(neAraniyor.Kasa));
                return;
            }
            gecerliObje = bu;
        }

        async Task fnGaralamaKasa_Upload(enAppPart command_origin, enTipGaralamanyn tipGaralama)
        {
            if (isPreviewMode) return;
            if (OrtElz.IsAppMode_Draft) return;

            string terminalId = OrtElz.terminalCur.Id;
            if (tipGaralama == enTipGaralamanyn.Kassa_Garalama)
            {
                I_Bulunanlar bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Terminal);
                if (bulunan == null) return;
                terminalId = bulunan.TekSonuc_Yen;
            }

            var sonuc = await Ekle_GaralamaKassa(HelperJson.DerinKopyaJson(gecerliObje), tipGaralama, terminalId, command_origin);
            HataBelirsiz.DmlResultOf_Ekle(sonuc.Tag as GaralamaFaktura, sonuc);
            if (!await sonuc.isHaltProcessingNeeded(true))
            {
                fnTemizle();
            }
        }

        async Task fnGaralamaKasa_Gozle(neAraniyor neGaralama)
        {
            if (isPreviewMode) return;
            await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neGaralama), async gzl =>
            {
                await fnGaralamaFaktura_Yansit_ById(gzl.TekSonuc_Yen);
            });
        }

        /// <summary>
        /// Stores a cash transaction as a draft (or tucked away) for the given terminal.
        /// </summary>
        public static async Task<_IslemSonucu> Ekle_GaralamaKassa(KassaHerekedi yen, enTipGaralamanyn tipGaralama, string destinationTerminal, enAppPart command_origin)
        {
            _IslemSonucu isSonuc = Isl_Zrf.fnKasa_EkleOncesiKontrol(yen, false);
            if (isSonuc.IsFailure) return isSonuc;

            GaralamaFaktura gf = new GaralamaFaktura()
            {
                tipGaralamanyn = tipGaralama.Degeri(),
                KabulEdici = destinationTerminal,
                fakturaJson = HelperJson.Serialize(yen, true),
            };
            var pra = await Isl_Ortak.Ekle(command_origin, gf, true, null);
            return pra.fnSetTag(gf);
        }

        public static async Task<string> fnGozleSubType(long tipAnaKasanin)
        {
            string jogap = null;
            List<string> lstSubtypes = Helper_Sqlite.Query_KassaSubtypes(tipAnaKasanin);
            if (lstSubtypes.isVarElemanBunda())
            {
                await OrtElz.NetijeyleDo(Helper_Arama.fnBasitArama_ValsString(lstSubtypes, null, null), (gzl) =>
                {
                    jogap = gzl.TekSonuc_Yen.SafeString();
                });
            }
            else
            {
                await OrtElz.OnZalsafenPlatform.MsgBox_Hata(enYazilar.search_common_nothingWasFound, null);
            }
            return jogap;
        }

        /// <summary>
        /// Ties the transaction to an invoice of its customer that has a date to close by, so it
        /// counts as that invoice's payment.
        /// </summary>
        public static async Task<_IslemSonucu> fnGozleFaktura_FakturaTolegiUcin(KassaHerekedi kasa)
        {
            I_Bulunanlar bulunan = await Helper_Arama.fnBasitAramaYap(neAraniyor.Fatura, false, fnModifyParams: (objPar) =>
            {
                var par = objPar as AraPar_Fatura;
                par.sadeceKapatilacakTarihiBelirtilenler = true;
                if (!OrtElz._isSlujOrNoId(kasa.id_must1)) par.lstMusteri_DEN = kasa.id_must1.fnTekObjeListeHalinde();
            });
            if (bulunan == null) return _IslemSonucu.fnCiktiHata_OzelDurumDevamEdilmesin();

            Fatura fat = await Isl_Fatura._fnDbdenYukle(bulunan.TekSonuc_Yen);
            if (fat == null) return _IslemSonucu.fnCiktiHata(klYazi.dbDenOkunamadi(neAraniyor.Fatura));

            kasa.sluj_IdHangiFaturayaAit = fat.specialCode.SafeString();
            kasa.zalsafenTag = kasa.sluj_IdHangiFaturayaAit;
            kasa.sluj_AitOlduguFaturaKoduTxt = fat.KoduTxt.SafeString();
            return _IslemSonucu.verOlumluCevap();
        }

        public static void fnDeleteFaktura_FakturaTolegiUcin(KassaHerekedi kasa)
        {
            kasa.sluj_IdHangiFaturayaAit = OrtElz.BOSH;
            kasa.zalsafenTag = OrtElz.BOSH;
            kasa.sluj_AitOlduguFaturaKoduTxt = OrtElz.BOSH;
        }

        public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
        {
            switch (hangiKomut)
            {
                case enKomutIslet.EKD_Ekle: await fnEkle(); break;
                case enKomutIslet.Baska_Temizle: fnTemizle(); break;
                case enKomutIslet.Fatura_BekleyenFatura_Upload: await fnGaralamaKasa_Upload(enAppPart.KassaHereketi_Normal, enTipGaralamanyn.Kassa_Bekleyen); break;
                case enKomutIslet.Fatura_BekleyenFatura_Download: await fnGaralamaKasa_Gozle(neAraniyor.Kasa_BekleyenKasa); break;
                case enKomutIslet.Fatura_GaralamaFatura_Upload: await fnGaralamaKasa_Upload(enAppPart.KassaHereketi_Normal, enTipGaralamanyn.Kassa_Garalama); break;
                case enKomutIslet.Fatura_GaralamaFatura_Download: await fnGaralamaKasa_Gozle(neAraniyor.Kasa_Garalama); break;
                case enKomutIslet._Ara_Generic:
                case enKomutIslet.Ara_KasaIslemi:
                    await OrtElz.NetijeyleDo(Helper_Arama.fnBasitAramaYap(neAraniyor.Kasa), async gzl =>
                    {
                        await onIdSecilince(gzl.TekSonuc_Yen);
                    });
                    break;
                default: break;
            }
        }
    }
}
