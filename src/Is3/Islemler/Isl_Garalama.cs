/*
 * Turns saved drafts (GaralamaFaktura) back into live invoice or cash-movement objects, and
 * soft-deletes drafts. verFromId loads a draft from the local database and hands it to
 * verFromGaralama. That method reads the embedded JSON as either a Fatura with its lines or a
 * KassaHerekedi, resets ids and swaps references the cache does not know for placeholder ids. For
 * an invoice it also drops unknown products and recomputes totals. verFaturayiFromKayitliGaralama
 * wraps this for a stored JSON document and adds a GPS check comparing the invoice location with
 * the customer card's coordinates.
 */
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Is3.Islemler
{
    public static class Isl_Garalama
    {

        /// <summary>
        /// Only an active draft is changed. Its status becomes Deleted and it is saved through
        /// Isl_Ortak.Degistir with a mark-as-invalid hint, so the record is updated rather than
        /// removed, and the cache is refreshed after the save. A draft in any other status returns
        /// a positive result with no write.
        /// </summary>
        public async static Task<_IslemSonucu> fnSilGaralamany(enAppPart command_origin, GaralamaFaktura gf)
        {
            if (gf.StatusIsAktif == YrdStrFormat.Degeri(enObjeStatusu.Aktif))
            {
                List<string> hints = new List<string>();
                hints.Add(LorvoZo.Cmds.Hint.Other_doMarkAsInvalid);

                gf.StatusIsAktif = YrdStrFormat.Degeri(enObjeStatusu.Deleted);
                var retIdsMarked = await Isl_Ortak.Degistir<GaralamaFaktura>(command_origin, gf, true, hints);

                await Kesh.doRefreshCache();
                return retIdsMarked;
            }
            else
                return _IslemSonucu.verOlumluCevap();
        }



        /// <summary>
        /// The flag is passed straight to the database lookup. Conversion uses the defaults, so ids
        /// are cleared, and a draft that is not found gives null because verFromGaralama returns
        /// null for a null draft.
        /// </summary>
        public async static Task<T> verFromId<T>(string idObjenin, bool isSilinmedenAlinsin)
            where T : _TemelObje_02_Id
        {
            var oGaralama = await YerliDb.GetBy.Id_Garalamany(idObjenin, isSilinmedenAlinsin);
            return verFromGaralama<T>(oGaralama);
        }

        /// <summary>
        /// Any exception from parsing, conversion or the GPS step is caught and returned as a
        /// failed result. On success the prepared invoice travels in the result's tag.
        /// </summary>
        public static _IslemSonucu verFaturayiFromKayitliGaralama(string IdInCouchdb, string objeJson)
        {
            try
            {
                var oGaralamaFatura = HelperJson.Deserialize<GaralamaFaktura>(objeJson, true);

                // The draft is converted as a non-file source with ids cleared. The stored
                // document id is then set on the draft object that stays attached to the invoice.
                var oFatDeserial = verFromGaralama<Fatura>(oGaralamaFatura, false);
                oGaralamaFatura.Id = IdInCouchdb;
                oFatDeserial.slujLocation_garalamaFaktura = oGaralamaFatura;

                ////////////////////////////////////////////////
                oFatDeserial.slujLocation_must = null;
                // These defaults (unknown-distance text, empty colour, date and explanation)
                // remain when the invoice has no real customer id or the customer is not in the
                // cache.
                oFatDeserial.slujLocation_distanceDiffInMeters_str = Dil.klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false);
                oFatDeserial.slujLocation_distanceDiffInMeters_fonRengi = OrtElz.BOSH;
                oFatDeserial.slujLocation_date = OrtElz.BOSH;
                oFatDeserial.slujLocation_explanation = OrtElz.BOSH;

                if (!OrtElz._isSlujOrNoId(oFatDeserial.id_must1))
                {
                    var oMust1 = Kesh.Get.Tek<Kontragent>(oFatDeserial.id_must1);
                    if (oMust1 != null)
                    {
                        // Customer coordinates are used only when both longitude and latitude are
                        // above zero; a zero or negative value leaves the customer location null.
                        if (oMust1.gps_longitude > 0 && oMust1.gps_latitude > 0)
                            oFatDeserial.slujLocation_must = new GpsLocationObnero { Longitude = (double)oMust1.gps_longitude, Latitude = (double)oMust1.gps_latitude };

                        // No invoice GPS point gives grey plus an explanation; otherwise the
                        // point's timestamp is shown as a local date.
                        if (oFatDeserial.GpsLocation == null)
                        {
                            oFatDeserial.slujLocation_distanceDiffInMeters_fonRengi = OrtElz.renk_gri;
                            oFatDeserial.slujLocation_explanation = Dil.klYazi.ToYazi(enYazilar.gps_explain_draftInvoiceHasNoGpsCoordinates, false);
                        }
                        else
                            oFatDeserial.slujLocation_date = oFatDeserial.GpsLocation.Timestamp.DateTime.ToLocalTime().FormatlaTarihi(true);

                        // This check runs after the invoice check, so when both locations are
                        // missing the yellow colour and customer-card explanation overwrite the
                        // grey ones.
                        if (oFatDeserial.slujLocation_must == null)
                        {
                            oFatDeserial.slujLocation_distanceDiffInMeters_fonRengi = OrtElz.renk_sari;
                            oFatDeserial.slujLocation_explanation = Dil.klYazi.ToYazi(enYazilar.gps_explain_customerDefinitionCardHasNoGpsCoordinates, false);
                        }

                        if (oFatDeserial.GpsLocation != null && oFatDeserial.slujLocation_must != null)
                        {
                            oFatDeserial.slujLocation_distanceDiffInMeters = oFatDeserial.slujLocation_must.DistanceTo_InMeters(oFatDeserial.GpsLocation);

                            // The text is truncated by the int cast, while the comparison below
                            // uses the full value: 99.8 m shows "99" and is green.
                            oFatDeserial.slujLocation_distanceDiffInMeters_str = ((int)oFatDeserial.slujLocation_distanceDiffInMeters).ToString();

                            // The limit is inclusive: exactly 100 m is green, 100.1 m is red.
                            if (oFatDeserial.slujLocation_distanceDiffInMeters <= 100)
                            {
                                oFatDeserial.slujLocation_distanceDiffInMeters_fonRengi = OrtElz.renk_yeshil;
                                oFatDeserial.slujLocation_explanation = Dil.klYazi.ToYazi(enYazilar.gps_explain_within100metersRange, false);
                            }
                            else
                            {
                                oFatDeserial.slujLocation_distanceDiffInMeters_fonRengi = OrtElz.renk_kirmizi;
                                oFatDeserial.slujLocation_explanation = Dil.klYazi.ToYazi(enYazilar.gps_explain_outside100metersRange, false);
                            }
                        }
                    }
                }
                ////////////////////////////////////////////////

                return _IslemSonucu.verOlumluCevap().fnSetTag(oFatDeserial);
            }
            catch (Exception exc)
            {
                return _IslemSonucu.fnCiktiHata(exc);
            }
        }

        /// <summary>
        /// The target type is chosen by T: Fatura takes the invoice path, and any other T is read
        /// as a KassaHerekedi and cast, giving null if incompatible. A null draft or any exception
        /// (logged through HataBelirsiz) returns null, and an invoice whose line list the helper
        /// reports as empty returns default(T).
        /// </summary>
        public static T verFromGaralama<T>(GaralamaFaktura gf, bool sourceIsJsonFile = false, bool doClearIdFields = true)
            where T : _TemelObje_02_Id
        {
            if (gf == null)
                return null;

            try
            {

                if (typeof(T) == typeof(Fatura))
                {
                    var oFatDeserial = JsonConvert.DeserializeObject<Fatura>(gf.fakturaJson);
                    if (doClearIdFields)
                    {
                        oFatDeserial.Id = OrtElz.CouchNoId;
                        oFatDeserial.sluj_babaZarfId = OrtElz.CouchNoId;

                        // JSON-file sources skip this here because their customer id is first
                        // translated from HTTP form and then checked in the file branch below. The
                        // test applies only when the cache was initialized.
                        if (!sourceIsJsonFile && Kesh.sluj_WasCacheInitialized && Kesh.Get.IsYok<Kontragent>(oFatDeserial.id_must1))
                            oFatDeserial.id_must1 = OrtElz.IdSluj.Kontragent; //mahsus bakiye devir icin
                    }

                    oFatDeserial.lstKalems = new ObservableCollection<FaturaKalemi>();
                    var harytlar = JsonConvert.DeserializeObject<List<FaturaKalemi>>(gf.harytlarJson);
                    if (Uzantilar_String.isYokElemanBunda(harytlar))
                        return default(T);

                    // Drafts from JSON files carry HTTP-form ids, so every header and line
                    // reference is mapped through the cache before the product filter below looks
                    // ids up.
                    if (sourceIsJsonFile)
                    {
                        oFatDeserial.id_defter = Kesh.Get.fn_HttpId_to_Id(oFatDeserial.id_defter).SafeString();
                        oFatDeserial.id_depo1 = Kesh.Get.fn_HttpId_to_Id(oFatDeserial.id_depo1).SafeString();
                        oFatDeserial.id_depo2 = Kesh.Get.fn_HttpId_to_Id(oFatDeserial.id_depo2).SafeString();
                        oFatDeserial.id_depoPromo = Kesh.Get.fn_HttpId_to_Id(oFatDeserial.id_depoPromo).SafeString();
                        oFatDeserial.id_must1 = Kesh.Get.fn_HttpId_to_Id(oFatDeserial.id_must1).SafeString();
                        if (doClearIdFields && Kesh.sluj_WasCacheInitialized && Kesh.Get.IsYok<Kontragent>(oFatDeserial.id_must1))
                            oFatDeserial.id_must1 = OrtElz.IdSluj.Kontragent; //mahsus bakiye devir icin
                        oFatDeserial.id_must2 = Kesh.Get.fn_HttpId_to_Id(oFatDeserial.id_must2).SafeString();

                        foreach (var oKalem in harytlar)
                        {
                            oKalem.Id_Urun = Kesh.Get.fn_HttpId_to_Id(oKalem.Id_Urun).SafeString();
                            oKalem.Id_ekOlcu = Kesh.Get.fn_HttpId_to_Id(oKalem.Id_ekOlcu).SafeString();
                            oKalem.IdPromo = Kesh.Get.fn_HttpId_to_Id(oKalem.IdPromo).SafeString();
                            oKalem.parentUrun = Kesh.Get.fn_HttpId_to_Id(oKalem.parentUrun);
                        }
                    }

                    // Lines whose product is missing from an initialized cache are dropped; if the
                    // cache was never initialized every line is kept.
                    var lstKalemlersDcloneFiltrelenen = new List<FaturaKalemi>();
                    foreach (var oKalem in harytlar)
                    {
                        if (Kesh.sluj_WasCacheInitialized && Kesh.Get.IsYok<Urun>(oKalem.Id_Urun))
                            continue;

                        // Cascade suppression is switched off before the self-assignment below,
                        // whose own note gives its purpose.
                        oKalem.sluj_fSuppressCascadingChanges = false;
                        oKalem.ekOlcu_Sayisi = oKalem.ekOlcu_Sayisi; //en son explicit yapma (distance falan calissin da)
                        // Promo-flow lines lose their promo link, and their discount and
                        // undiscounted base price are set to zero.
                        if (oKalem.AkisTipi == YrdStrFormat.Degeri(enAkisTipiFatKalemi.PromoAkisi))
                        {
                            oKalem.IdPromo = OrtElz.CouchNoId;
                            oKalem.iskonto = 0;
                            oKalem.esasOlc_FiyatBiri_Iskosuz = 0;
                        }

                        lstKalemlersDcloneFiltrelenen.Add(oKalem);
                    }
                    oFatDeserial.lstKalems = new ObservableCollection<FaturaKalemi>(lstKalemlersDcloneFiltrelenen);


                    // The invoice filter and the total calculation run only after the line list is
                    // rebuilt, so the totals cover only the lines that were kept.
                    Isl_Fatura._fnKalemUrunleriYukledenSonraFiltrele(oFatDeserial);
                    clsCalcZarf.fnInvoiceSum(oFatDeserial);

                    return oFatDeserial as T;
                }
                else
                {
                    var oKasaHerekedi = JsonConvert.DeserializeObject<KassaHerekedi>(gf.fakturaJson);
                    if (doClearIdFields)
                    {
                        oKasaHerekedi.Id = OrtElz.CouchNoId;
                        oKasaHerekedi.sluj_babaZarfId = OrtElz.CouchNoId;
                    }
                    fnKasa_DoMakeSafe_AfterDeserialize(oKasaHerekedi);

                    return oKasaHerekedi as T;
                }
            }
            catch (Exception exc)
            {
                HataBelirsiz.fnMesajEkle(exc);
                return null;
            }
        }//verFromGaralama

        /// <summary>
        /// Id is reset and the date set to now even when the caller kept ids. Status is set to
        /// Dogry. When the cache was initialized, unknown customer and ledger references are
        /// replaced with placeholder ids.
        /// </summary>
        public static void fnKasa_DoMakeSafe_AfterDeserialize(KassaHerekedi cevap)
        {
            cevap.Id = OrtElz.CouchNoId;
            cevap.Tarihi = DateTime.Now;
            cevap.isYanlis = YrdStrFormat.Degeri(enStatusFatKasa.Dogry);

            if (Kesh.sluj_WasCacheInitialized && Kesh.Get.IsYok<Kontragent>(cevap.id_must1))
                cevap.id_must1 = OrtElz.IdSluj.Kontragent;
            if (Kesh.sluj_WasCacheInitialized && Kesh.Get.IsYok<Kontragent>(cevap.id_must2))
                cevap.id_must2 = OrtElz.IdSluj.Kontragent;
            if (Kesh.sluj_WasCacheInitialized && Kesh.Get.IsYok<Hesap>(cevap.id_defter1))
                cevap.id_defter1 = OrtElz.IdSluj.Defter;
            if (Kesh.sluj_WasCacheInitialized && Kesh.Get.IsYok<Hesap>(cevap.id_defter2))
                cevap.id_defter2 = OrtElz.IdSluj.Defter;
        }
    }
}//ns
