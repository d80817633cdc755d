/*
 * Builds Waka event records and turns stored ones into parsed, readable summaries. The two
 * creation helpers set the event type and fill change info. fnParseWakany_FromWaka copies the raw
 * fields and picks a search category from the entity descriptor and, for some entities, from the
 * JSON payload. fnWakaParsed_HesaplaUytganZatlary then turns the before/after JSON into objects
 * through sluj_desc and, when both exist, compares them. fnOzetWakanyn runs that step itself and
 * asks a descriptor for a one-line summary.
 */
using Obnero.Ortak;
using Is3.Tipler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Is3.Islemler
{
    public static class Isl_Waka
    {
        /// <summary>
        /// Returns null for empty text, an unsuccessful parse, a missing tag or any exception.
        /// Envelope-part descriptors take the envelope object from the change feed. Others convert
        /// the decrypted document to the descriptor's result type, and a result that is not a
        /// _TemelObje_02_Id also gives null through the as cast.
        /// </summary>
        private static _TemelObje_02_Id _fnParseObjeBeforeOrAfter(BazDbInfo.neAraniyorDesc _desc, string jsonhali)
        {
            _TemelObje_02_Id ret = null;
            jsonhali = jsonhali.SafeString();
            if (jsonhali.notBosh())
            {
                try
                {
                    var elle = _YekeChangeFeed.fromDocumentStringItself(jsonhali);
                    if (elle.IsSuccess == true)
                    {
                        var yezedu = elle.fnGetTag<_YekeChangeFeed>();
                        if (yezedu != null)
                        {
                            if (_desc.IsZarfParcasi == true)
                            {
                                ret = yezedu.slujReel_Zarf;
                            }
                            else
                            {
                                ret = yezedu.docDecrypto.ToObject(_desc.NetijeTipAramanin) as _TemelObje_02_Id;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return ret;
        }

        /// <summary>
        /// Stores the enum's value as the event type, and fills change info using the terminal.
        /// </summary>
        public static Waka fnOlusturWaka_SessionOpenClose(this Terminal bundan, enWakaTipi tipWaka)
        {
            Waka yendi = new Waka();
            yendi.olay_tipi = tipWaka.Degeri();
            BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(yendi, bundan);
            return yendi;
        }
        public static Waka fnOlusturuWaka_ImHereNowOnMap(GpsLocationObnero bundan)
        {
            Waka yendi = new Waka();
            yendi.olay_tipi = enWakaTipi.imherenow.Degeri();
            // The same serialized location goes into both snapshots, so before and after hold
            // identical text.
            yendi.obje_before = bundan.JsonSerialize(true);
            yendi.obje_after = bundan.JsonSerialize(true);
            BazDbInfo.EntityInfo._Atamalar_UytgemeInfo(yendi);
            return yendi;
        }

        public static void fnParseWakany_FromWaka(this Waka_Parsed toThis, Waka fromThis)
        {
            //right here we must parse this one
            toThis.oziWakanin = fromThis;
            toThis.tip_olayin = (enWakaTipi)fromThis.olay_tipi;
            toThis.tip_cloud_waka_objesinin = fromThis.tip_cloud_waka_objesinin;
            toThis.id_objenin = fromThis.id_objenin;
            toThis.bellik = fromThis.bellik.SafeString();
            BazDbInfo.verEntityInfo(toThis.tip_cloud_waka_objesinin).DoIfNotNull(yenDesc =>
            {
                // The first listed category is the default; First throws if the descriptor lists
                // none. The branches below run in order, so a later matching branch overwrites an
                // earlier choice.
                toThis.aramasi_neyin = yenDesc.lstWakaNelerAranabilir.First();
                if (yenDesc.Is_Zarf == true)
                {
                    var jorey = fromThis.obje_after.parse_to_JObject();
                    var fatlar = jorey["lst_fatura"] as JArray;
                    // A non-empty lst_kasa gives Kasa. Otherwise the result is Fatura, which
                    // becomes Fatura_Topar when the first lst_fatura entry has isGrupParcasi true.
                    // That path needs at least one invoice entry in the after JSON.
                    if ((jorey["lst_kasa"] as JArray).isVarElemanBunda())
                    {
                        toThis.aramasi_neyin = neAraniyor.Kasa;
                    }
                    else
                    {
                        toThis.aramasi_neyin = neAraniyor.Fatura;
                        if ((bool)fatlar[0]["isGrupParcasi"])
                        {
                            toThis.aramasi_neyin = neAraniyor.Fatura_Topar;
                        }
                    }
                }
                if (yenDesc.Is_Swerka == true)
                {
                    if (fromThis.id_objenin == OrtElz.IdSluj.SwerkaGulp)
                    {
                        toThis.aramasi_neyin = neAraniyor.swerka_Genel;
                    }
                    else
                    {
                        toThis.aramasi_neyin = neAraniyor.swerka_Must;
                    }
                }
                if (yenDesc.RealType == typeof(Kontragent))
                {
                    JObject jorey = fromThis.obje_after.parse_to_JObject();
                    // For example, isIsgar true gives Isci, and the return skips the Musteri
                    // assignment; false falls through to Musteri.
                    var isIsgar = jorey["isIsgar"].ToObject<bool>();
                    if (isIsgar == true)
                    {
                        toThis.aramasi_neyin = neAraniyor.Isci;
                        return;
                    }
                    toThis.aramasi_neyin = neAraniyor.Musteri;
                }
            });
        }
        /// <summary>
        /// With onlyParseBeforeAndAfterObjects true, only the two snapshots are rebuilt and the
        /// difference list is left null.
        /// </summary>
        public static void fnWakaParsed_HesaplaUytganZatlary(this Waka_Parsed bunu, bool onlyParseBeforeAndAfterObjects = false)
        {
            if (bunu.aramasi_neyin == neAraniyor.Belirsiz) //means that this one is not found! even the Kasa and Fatura!
            {
                return;
            }
            // Both snapshots are parsed through this descriptor, so without it there is nothing to
            // parse against.
            if (bunu.sluj_desc == null)
            {
                return;
            }
            bunu.obje_before = _fnParseObjeBeforeOrAfter(bunu.sluj_desc, bunu.oziWakanin.obje_before);
            bunu.obje_after = _fnParseObjeBeforeOrAfter(bunu.sluj_desc, bunu.oziWakanin.obje_after);            
            // Cleared on every run, so an earlier result never survives. It stays null when a
            // snapshot is missing, the type cannot be compared, or the comparison throws.
            bunu.sluj_lst_farklar = null;
            if (false == onlyParseBeforeAndAfterObjects)
            {
                if (bunu.obje_before != null && bunu.obje_after != null)
                {
                    // The runtime type of the before object is used to compare both snapshots.
                    var tipurk = bunu.obje_before.GetType();
                    try
                    {
                        if (FarkWakanin.TekFark._fnCanCompare(tipurk) == true)
                        {
                            bunu.sluj_lst_farklar = FarkWakanin.TekFark.fnCompare(tipurk, bunu.obje_before, bunu.obje_after);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Returns the summary line of the matching search result, or OrtElz.BOSH for a null input
        /// or when no result is found.
        /// </summary>
        public static string fnOzetWakanyn(Waka_Parsed _parsedWaka)
        {
            if (_parsedWaka == null)
            {
                return OrtElz.BOSH;
            }
            // Rebuilds the snapshots and differences on every call, so fields left by earlier
            // calls are replaced.
            _parsedWaka.fnWakaParsed_HesaplaUytganZatlary(false);
            Obnero.Ortak.Arama.AramaNetije_TekSatir sonuc = null;
            BazDbInfo.neAraniyorDesc _normalDesc;
            //for table sessions!
            if (_parsedWaka.tip_olayin == enWakaTipi.masa_acildi || _parsedWaka.tip_olayin == enWakaTipi.masa_kapandi)
            {
                _normalDesc = BazDbInfo.verDescNeAraniyor(neAraniyor.Musteri);
                sonuc = _normalDesc.fnAramaNetije_fromId(_parsedWaka.oziWakanin.id_objenin);
            }
            if (_parsedWaka.obje_after != null && _parsedWaka.sluj_desc.fnAramaNetije_fromObje != null)
            {
                if (_parsedWaka.sluj_desc.IsZarfParcasi == true)
                {
                    // The after object is cast to an envelope. Only Fatura, Fatura_Topar and Kasa
                    // get a summary here, each from its own category descriptor; other categories
                    // keep any earlier result.
                    var jnuv = (y_Zarf)(object)_parsedWaka.obje_after;
                    if (_parsedWaka.aramasi_neyin == neAraniyor.Fatura ||
                        _parsedWaka.aramasi_neyin == neAraniyor.Fatura_Topar ||
                        _parsedWaka.aramasi_neyin == neAraniyor.Kasa
                        )
                    {
                        _normalDesc = BazDbInfo.verDescNeAraniyor(_parsedWaka.aramasi_neyin);
                        sonuc = _normalDesc.fnAramaNetije_fromObje(jnuv);
                    }
                }
                else
                {
                    _normalDesc = _parsedWaka.sluj_desc;
                    sonuc = _normalDesc.fnAramaNetije_fromObje(_parsedWaka.obje_after);
                }
            }
            if (sonuc != null)
            {
                return sonuc.sluj_ozet_satirin;
            }
            return OrtElz.BOSH;
        }
    }
}
