/*
 * Maps each invoice type enFatTipi to a fixed descriptor. It records which of account, customer,
 * source warehouse and target warehouse the invoice uses and how each is affected, along with
 * stock flow direction, base price kind, promotion and cash flags, and display and tutorial texts.
 * The constructor fills these in passes: defaults, then role and flag switches, then names.
 * _KontrolEtFaturayi_hspBirIki_mustBirIki_dpoBirIki first calls fnSanitize to overwrite the IDs of
 * unused roles and then validates the rest in a fixed order. Static properties build lists of type
 * values on first read, and sluj_getHelp renders a descriptor as help text.
 */
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using System.Collections.ObjectModel;
using Is3.Dil;

namespace Is3.Desc
{
    public class descFatura
    {
        #region general
        /// <summary>
        /// Every member is first set to a default, so a type not named in the later branches still
        /// ends in a complete, known state; the branches below only overwrite. Tracing
        /// CIKAN_SATILAN: cash payment and the negative-count flag turn on and the price stays
        /// temel_satis_fiyati. Account, customer (Subtract) and source warehouse (Subtract) are
        /// then created, price checking turns on, flow is outbound, and both promotion flags end up
        /// true.
        /// </summary>
        public descFatura(enFatTipi tipFaturanin)
        {
            FaturaTipi = tipFaturanin;

            // A null role means the invoice type does not use that entity; fnSanitize, the checks
            // and sluj_getHelp all branch on this.
            hesap = null;

            musteri = null;

            depoDan = null;
            depoYa = null;

            isSonKTelzem = false;
            isSonKTelzem_UrunSayisiEksiIkenFaturada = false;

            isNakitOdenebilir = false;

            // No branch below changes this or isSilinebilir, so every type ends with true and
            // false respectively.
            isYanlisOlarakIsaretlenebilir = true;

            isSilinebilir = false;

            isOlusturulabilenTip = true;

            isHepsiTipi = false;

            isUrunFiyatiKontroluYapiliyor = false;

            isDepoyuEtkileyenTip = true;

            isPromo_NormalOlabilir = false;

            isPromo_OtomatikOlabilir = false;

            SkuLineItemsFlowDirection = enDirection.none;

            HangiTemelFiyat = enUrunHangiFiyati.temel_satis_fiyati;

            NAME = enYazilar.other_category_qstMarksUnknown;
            NAME_SHORT = enYazilar.other_category_qstMarksUnknown;

            // Tutorial_Sample_Note is never overwritten, so it stays at the unknown text for every
            // type.
            Tutorial_Sample_Itself = enYazilar.other_category_qstMarksUnknown;
            Tutorial_Sample_Note = enYazilar.other_category_qstMarksUnknown;

            // Only CIKAN_SATILAN becomes cash-payable and gets the flag for a negative product
            // count on the invoice.
            if (FaturaTipi == enFatTipi.CIKAN_SATILAN)
            {
                isNakitOdenebilir = true;
                isSonKTelzem_UrunSayisiEksiIkenFaturada = true;

            }
            else if (FaturaTipi == enFatTipi.CIKAN_IADEEDILEN || FaturaTipi == enFatTipi.GIREN_BASKA ||
                FaturaTipi == enFatTipi.GIREN_HEPSI || FaturaTipi == enFatTipi.GIREN_SATINALINAN)
            {
                // The four types tested in this branch use the purchase base price; every other
                // type, including GIREN_IADEEDILEN and DEPOLARARASI, keeps the sale-price default.
                HangiTemelFiyat = enUrunHangiFiyati.temel_alis_fiyati;
            }

            // Decides which entity roles exist, with a requirement level and an effect for each; a
            // type with no case here keeps all four roles null.
            switch (FaturaTipi)
            {
                // The combined HEPSI types have no entities, cannot be created and do not affect
                // stock, so tipler_Olusturulabilen and tipler_DepoyuEtkileyen leave them out.
                case enFatTipi.CIKAN_HEPSI:
                case enFatTipi.GIREN_HEPSI:
                    {
                        isHepsiTipi = true;
                        isOlusturulabilenTip = false;
                        isDepoyuEtkileyenTip = false;
                        break;
                    }
                case enFatTipi.CIKAN_BASKA:
                case enFatTipi.CIKAN_SATILAN:
                case enFatTipi.CIKAN_IADEEDILEN:
                    {
                        // Outgoing types subtract from the customer and the source warehouse,
                        // while the account is required but unchanged.
                        hesap = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                        musteri = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                        depoDan = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                        isUrunFiyatiKontroluYapiliyor = true;

                        SkuLineItemsFlowDirection = enDirection.outbound;
                        break;
                    }
                // An expense invoice takes stock out of the source warehouse but makes the
                // customer optional and unchanged; price checking stays off.
                case enFatTipi.CIKAN_MASRAF:
                    {
                        hesap = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                        musteri = new EntityDescription(enGrk.Optional, enEtki.NoChange);
                        depoDan = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                        SkuLineItemsFlowDirection = enDirection.outbound;
                        break;
                    }
                // A warehouse transfer has no account: stock leaves depoDan and enters depoYa, and
                // flow direction stays none.
                case enFatTipi.DEPOLARARASI:
                    {
                        depoDan = new EntityDescription(enGrk.Hokmany, enEtki.Subtract);
                        depoYa = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                        musteri = new EntityDescription(enGrk.Optional, enEtki.NoChange);
                        break;
                    }
                // Incoming types mirror the outgoing ones with Add instead of Subtract, and they
                // also turn on isSonKTelzem.
                case enFatTipi.GIREN_SATINALINAN:
                case enFatTipi.GIREN_IADEEDILEN:
                case enFatTipi.GIREN_BASKA:
                    {
                        hesap = new EntityDescription(enGrk.Hokmany, enEtki.NoChange);
                        musteri = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                        depoDan = new EntityDescription(enGrk.Hokmany, enEtki.Add);
                        isSonKTelzem = true;

                        isUrunFiyatiKontroluYapiliyor = true;

                        SkuLineItemsFlowDirection = enDirection.inbound;
                        break;
                    }
            }

            // Normal promotions apply to sales, purchases and both return types; automatic
            // promotions apply only to CIKAN_SATILAN.
            if (FaturaTipi == enFatTipi.CIKAN_SATILAN || FaturaTipi == enFatTipi.GIREN_SATINALINAN ||
                FaturaTipi == enFatTipi.CIKAN_IADEEDILEN || FaturaTipi == enFatTipi.GIREN_IADEEDILEN)
            {
                isPromo_NormalOlabilir = true;
                if (FaturaTipi == enFatTipi.CIKAN_SATILAN)
                {
                    isPromo_OtomatikOlabilir = true;
                }
            }


            // Sets the display texts. The HEPSI types reuse the long name as the short one and get
            // no tutorial sample, which stays at the unknown text.
            switch (FaturaTipi)
            {
                case enFatTipi.CIKAN_BASKA:
                    {
                        NAME = enYazilar.tipfat_cikan_baska;
                        NAME_SHORT = enYazilar.tipfat_cikan_baska_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_CIKAN_BASKA;
                        break;
                    }

                case enFatTipi.CIKAN_IADEEDILEN:
                    {
                        NAME = enYazilar.tipfat_cikan_iadeye;
                        NAME_SHORT = enYazilar.tipfat_cikan_iadeye_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_CIKAN_IADEEDILEN;
                        break;
                    }

                case enFatTipi.CIKAN_HEPSI:
                    {
                        NAME = enYazilar.tipfat_cikan_hepsi;
                        NAME_SHORT = NAME;
                        break;
                    }

                case enFatTipi.CIKAN_MASRAF:
                    {
                        NAME = enYazilar.tipfat_cikan_masraf;
                        NAME_SHORT = enYazilar.tipfat_cikan_masraf_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_CIKAN_MASRAF;
                        break;
                    }

                case enFatTipi.CIKAN_SATILAN:
                    {
                        NAME = enYazilar.tipfat_cikan_satilan;
                        NAME_SHORT = enYazilar.tipfat_cikan_satilan_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_CIKAN_SATILAN;
                        break;
                    }

                case enFatTipi.DEPOLARARASI:
                    {
                        NAME = enYazilar.tipfat_depolararasi;
                        NAME_SHORT = enYazilar.tipfat_depolararasi_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_DEPOLARARASI;
                        break;
                    }

                case enFatTipi.GIREN_BASKA:
                    {
                        NAME = enYazilar.tipfat_giren_baska;
                        NAME_SHORT = enYazilar.tipfat_giren_baska_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_GIREN_BASKA;
                        break;
                    }

                case enFatTipi.GIREN_HEPSI:
                    {
                        NAME = enYazilar.tipfat_giren_hepsi;
                        NAME_SHORT = NAME;
                        break;
                    }

                case enFatTipi.GIREN_IADEEDILEN:
                    {
                        NAME = enYazilar.tipfat_giren_iadeden;
                        NAME_SHORT = enYazilar.tipfat_giren_iadeden_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_GIREN_IADEEDILEN;
                        break;
                    }

                case enFatTipi.GIREN_SATINALINAN:
                    {
                        NAME = enYazilar.tipfat_giren_satinalinan;
                        NAME_SHORT = enYazilar.tipfat_giren_satinalinan_kisa;
                        Tutorial_Sample_Itself = enYazilar.tutorial_txTypeInvoice_GIREN_SATINALINAN;
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns the first failing check result, or a positive result when all checks pass. It
        /// mutates toEkle: fnSanitize overwrites unused role IDs first, so a type without depoYa,
        /// for example, never fails on id_depo2. Checks run in this order: customer, account,
        /// source warehouse, target warehouse, then the same-warehouse rule.
        /// </summary>
        public Obnero.Ortak._IslemSonucu _KontrolEtFaturayi_hspBirIki_mustBirIki_dpoBirIki(Fatura toEkle, bool doCheckTerminalIzinlerini)
        {
            fnSanitize(toEkle);

            if (musteri != null)
            {
                // Passes the descriptor's FieldGerekliligi for the customer together with id_must1
                // and the terminal-permission flag.
                var tmpIzinKontrol = Isl_Zrf._OrtakKontrol_KAg(toEkle.id_must1, doCheckTerminalIzinlerini, musteri.FieldGerekliligi, null);
                if (tmpIzinKontrol.IsFailure) return tmpIzinKontrol;
            }

            // The second customer is not validated here; an ID that Kesh reports as absent is
            // replaced with the service Kontragent ID, whatever the invoice type.
            if (Kesh.Get.IsYok<Kontragent>(toEkle.id_must2))
                toEkle.id_must2 = OrtElz.IdSluj.Kontragent;

            if (hesap != null)
            {
                var tmpIzinKontrol = Isl_Zrf._OrtakKontrol_Hsp(toEkle.id_defter, doCheckTerminalIzinlerini, null);
                if (tmpIzinKontrol.IsFailure) return tmpIzinKontrol;
            }


            if (depoDan != null)
            {
                // The last argument is 1 for the source warehouse check and 2 for the target one.
                var tmpIzinKontrol = Isl_Zrf._OrtakKontrol_Depo(toEkle.id_depo1, doCheckTerminalIzinlerini, 1);
                if (tmpIzinKontrol.IsFailure) return tmpIzinKontrol;
            }

            if (depoYa != null)
            {
                var tmpIzinKontrol = Isl_Zrf._OrtakKontrol_Depo(toEkle.id_depo2, doCheckTerminalIzinlerini, 2);
                if (tmpIzinKontrol.IsFailure) return tmpIzinKontrol;
            }


            // Only types with both warehouses can reach this error. For example, DEPOLARARASI with
            // id_depo1 = id_depo2 = 5 returns the error built from the two warehouse labels.
            if (depoDan != null && depoYa != null && toEkle.id_depo1 == toEkle.id_depo2)
                return _IslemSonucu.fnCiktiHata(klYazi.ayniOlmamali(enYazilar.common_warehouse_1, enYazilar.common_warehouse_2, false));

            return _IslemSonucu.verOlumluCevap();
        }

        /// <summary>
        /// Overwrites the ID of each role this type does not use with the matching service ID, so
        /// later code sees a uniform value instead of whatever was set before. It changes the
        /// passed Fatura in place and leaves the IDs of roles that exist untouched.
        /// </summary>
        public void fnSanitize(Fatura toEkle)
        {
            if (musteri == null)
            {
                toEkle.id_must1 = OrtElz.IdSluj.Kontragent;
            }
            if (hesap == null)
            {
                toEkle.id_defter = OrtElz.IdSluj.Defter;
            }
            if (depoDan == null)
            {
                toEkle.id_depo1 = OrtElz.IdSluj.Depo;
            }
            if (depoYa == null)
            {
                toEkle.id_depo2 = OrtElz.IdSluj.Depo;
            }
        }
        #endregion

        #region lists
        /// <summary>
        /// State below is set once in the constructor and kept fixed by private setters, except
        /// NAME and NAME_SHORT, which have public setters.
        /// </summary>
        public enFatTipi FaturaTipi { get; private set; }
        public EntityDescription hesap { get; private set; }

        public EntityDescription musteri { get; private set; }

        public EntityDescription depoDan { get; private set; }
        public EntityDescription depoYa { get; private set; }

        public enYazilar NAME { get; set; }
        public enYazilar NAME_SHORT { get; set; }

        public enYazilar Tutorial_Sample_Itself { get; private set; }
        public enYazilar Tutorial_Sample_Note { get; private set; }

        /// <summary>
        /// Ends as none for the HEPSI types and DEPOLARARASI, outbound for the outgoing types and
        /// inbound for the incoming ones.
        /// </summary>
        public enDirection SkuLineItemsFlowDirection { get; private set; }

        public bool isSonKTelzem { get; private set; }
        public bool isSonKTelzem_UrunSayisiEksiIkenFaturada { get; private set; }
        public bool isNakitOdenebilir { get; private set; }
        public bool isYanlisOlarakIsaretlenebilir { get; private set; }
        public bool isSilinebilir { get; private set; }
        public bool isOlusturulabilenTip { get; private set; }
        public bool isHepsiTipi { get; private set; }
        public bool isUrunFiyatiKontroluYapiliyor { get; private set; }
        public bool isDepoyuEtkileyenTip { get; private set; }
        public bool isPromo_OtomatikOlabilir { get; private set; }
        public bool isPromo_NormalOlabilir { get; private set; }

        public enUrunHangiFiyati HangiTemelFiyat { get; private set; }
        #endregion

        #region statics...
        /// <summary>
        /// Each static list is built on first read and then returned from its backing field on
        /// later reads.
        /// </summary>
        static ReadOnlyCollection<long> _tipler_Hepsi;
        /// <summary>
        /// Holds every enFatTipi value converted to long by YrdStrFormat.Degeri and sorted
        /// ascending.
        /// </summary>
        public static ReadOnlyCollection<long> tipler_Hepsi
        {
            get
            {
                if (_tipler_Hepsi == null)
                {
                    var lstTemp = new System.Collections.Generic.List<long>();
                    foreach (var enOne in System.Enum.GetValues(typeof(enFatTipi)))
                    {
                        lstTemp.Add(YrdStrFormat.Degeri(enOne));
                    }
                    lstTemp.Sort();

                    _tipler_Hepsi = new ReadOnlyCollection<long>(lstTemp);
                }
                return _tipler_Hepsi;
            }
        }

        static ReadOnlyCollection<long> _tipler_Olusturulabilen;
        /// <summary>
        /// Keeps the order of tipler_Hepsi and filters by isOlusturulabilenTip; with the
        /// constructor cases above, this omits the two HEPSI types.
        /// </summary>
        public static ReadOnlyCollection<long> tipler_Olusturulabilen
        {
            get
            {
                if (_tipler_Olusturulabilen == null)
                {
                    var lstTemp = new System.Collections.Generic.List<long>();
                    foreach (var enOne in tipler_Hepsi)
                    {
                        var desc1 = GiveDescription.fnDescFat((enFatTipi)enOne);
                        if (desc1.isOlusturulabilenTip)
                            lstTemp.Add(enOne);
                    }

                    _tipler_Olusturulabilen = new ReadOnlyCollection<long>(lstTemp);
                }
                return _tipler_Olusturulabilen;
            }
        }

        static ReadOnlyCollection<long> _tipler_DepoyuEtkileyen;
        /// <summary>
        /// Unlike tipler_Olusturulabilen, it walks Enum.GetValues directly and does not sort, so
        /// its order is whatever GetValues returns; the HEPSI types are excluded.
        /// </summary>
        public static ReadOnlyCollection<long> tipler_DepoyuEtkileyen
        {
            get
            {
                if (_tipler_DepoyuEtkileyen == null)
                {
                    var lstTemp = new System.Collections.Generic.List<long>();
                    foreach (var enOne in System.Enum.GetValues(typeof(enFatTipi)))
                    {
                        var desc1 = GiveDescription.fnDescFat((enFatTipi)enOne);
                        if (desc1.isDepoyuEtkileyenTip)
                            lstTemp.Add(YrdStrFormat.Degeri(enOne));
                    }

                    _tipler_DepoyuEtkileyen = new ReadOnlyCollection<long>(lstTemp);
                }
                return _tipler_DepoyuEtkileyen;
            }
        }

        /// <summary>
        /// Builds a multi-line help text for one descriptor. It adds an account line, a customer
        /// line with its effect when the type has a customer, a second-customer line always
        /// described as optional and unchanged, and one line with its effect for each warehouse.
        /// Entries are joined with NEWLINE, and the unknown text is returned if the joined result
        /// is empty.
        /// </summary>
        public static string sluj_getHelp(descFatura fromThis)
        {
            var lstInfos = new System.Collections.Generic.List<string>();
            var strCustomerSingular = klYazi.ToYazi(enYazilar.common_customerSingular);
            var strCustomerSecondSingular = klYazi.ToYazi(enYazilar.common_customerSecondSingular);

            var strDepoDan = klYazi.ToYazi(enYazilar.common_warehouse_1);
            var strDepoYa = klYazi.ToYazi(enYazilar.common_warehouse_2);

            var strHesap = klYazi.ToYazi(enYazilar.common_bookSingular);

            // Without a target warehouse, the source is labelled with common_warehouseSingular
            // rather than common_warehouse_1.
            if (fromThis.depoYa == null)
                strDepoDan = klYazi.ToYazi(enYazilar.common_warehouseSingular);

            // The account line is added even when hesap is null; in that case the null descriptor
            // is passed on to sluj_getHelp_isNecessary.
            lstInfos.Add(klYazi.Anx_SPC(strHesap) + OrtElz.inSqBrackets(descKasaIslemi.sluj_getHelp_isNecessary(fromThis.hesap)));
            lstInfos.Add(OrtElz.NEWLINE_DOUBLE);

            if (fromThis.musteri != null)
            {
                lstInfos.Add(klYazi.Anx_SPC(strCustomerSingular) + OrtElz.inSqBrackets(descKasaIslemi.sluj_getHelp_isNecessary(fromThis.musteri)));
                lstInfos.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) + descKasaIslemi.sluj_getHelp_Effect(neAraniyor.Musteri, fromThis.musteri));
                lstInfos.Add(OrtElz.NEWLINE);
            }
            // The second customer has no field on the descriptor, so a fresh Optional, NoChange
            // description is built just for its help line.
            var descTMP = new EntityDescription(enGrk.Optional, enEtki.NoChange);
            lstInfos.Add(klYazi.Anx_SPC(strCustomerSecondSingular) + OrtElz.inSqBrackets(descKasaIslemi.sluj_getHelp_isNecessary(descTMP)));
            lstInfos.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) + descKasaIslemi.sluj_getHelp_Effect(neAraniyor.Musteri, descTMP));

            lstInfos.Add(OrtElz.NEWLINE);

            if (fromThis.depoDan != null)
            {
                lstInfos.Add(klYazi.Anx_SPC(strDepoDan) + OrtElz.inSqBrackets(descKasaIslemi.sluj_getHelp_isNecessary(fromThis.depoDan)));
                // Warehouse effects are described with neAraniyor.Urun, while customer effects use
                // neAraniyor.Musteri.
                lstInfos.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) + descKasaIslemi.sluj_getHelp_Effect(neAraniyor.Urun, fromThis.depoDan));
                lstInfos.Add(OrtElz.NEWLINE);
            }
            if (fromThis.depoYa != null)
            {
                lstInfos.Add(klYazi.Anx_SPC(strDepoYa) + OrtElz.inSqBrackets(descKasaIslemi.sluj_getHelp_isNecessary(fromThis.depoYa)));
                lstInfos.Add(klYazi.Anx_SPC(klYazi.Anx(OrtElz.TAB, OrtElz.YILDIZ)) + descKasaIslemi.sluj_getHelp_Effect(neAraniyor.Urun, fromThis.depoYa));
                lstInfos.Add(OrtElz.NEWLINE);
            }


            var strSonuc = OrtElz.BOSH;
            if (lstInfos.isVarElemanBunda())
            {
                strSonuc = lstInfos.BirlestirToString(OrtElz.NEWLINE);
            }

            if (strSonuc == OrtElz.BOSH)
                strSonuc = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);

            return strSonuc;
        }
        #endregion
    }
}
