/*
 * Converts product, counterparty and name-only domain records to and from the JSON shapes of an
 * HTTP API. Each class has a constructor that fills the API fields from a record, and a static
 * fnParse that rebuilds a record from a request body. fnParse finds an existing record by _id, or
 * builds a new one when _id is empty. It then applies the incoming fields, calls the base class
 * fnParse(bu, ekle) for shared fields, and returns a success result tagged with the record.
 * Throughout fnParse, a record whose Id is a no-id value is treated as a create; any other record
 * is an edit, and some fields may only be set on create.
 */
using Is3;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;


namespace Obnero.toHTTPendpoint
{
    public class httpUrun : _innerHttpClass
    {
        /// <summary>
        /// Maps numeric product type values to API strings. The constructor reads it forward.
        /// fnParse scans its values to go back to the number. Any type not listed is sent as
        /// "product", and any string not listed is parsed as the Normal type.
        /// </summary>
        static Dictionary<long, string> type2type = new Dictionary<long, string>() { { YrdStrFormat.Degeri(enUrunTipi.Hizmet), "service" }, { YrdStrFormat.Degeri(enUrunTipi.Normal), "product" }, { YrdStrFormat.Degeri(enUrunTipi.Uretilen), "manufactured" }, { YrdStrFormat.Degeri(enUrunTipi.UrunGrubu), "sku_group" } };


        public decimal price_base_for_sale { get; set; }
        public decimal price_base_for_buying { get; set; }
        public decimal price_minimum_for_sale { get; set; }
        /// <summary>
        /// Stored and sent as an absolute value in both directions, so -3.5 becomes 3.5.
        /// </summary>
        public decimal price_4th { get; set; }


        /// <summary>
        /// Carries the record's toparFakturaSiraNo. fnParse stores its absolute value.
        /// </summary>
        public long row_number_for_custom_sort { get; set; }

        public bool can_be_promotional { get; set; }

        public bool has_expiry_date { get; set; }

        public decimal instock_mainmeasure { get; set; }

        public string product_type { get; set; } = OrtElz.BOSH;

        public string name { get; set; } = OrtElz.BOSH;
        public string measure { get; set; } = OrtElz.BOSH;
        /// <summary>
        /// Built from a record, each entry is a pair of the measure's HTTP id and its temeleOrani
        /// ratio, boxed as object. On input, entries are whatever the JSON deserializes to. fnParse
        /// compares the two forms only through their JSON text.
        /// </summary>
        public List<object> lstAdditionalMeasures { get; set; } = new List<object>();

        public string property_1 { get; set; } = OrtElz.BOSH;

        public string property_2 { get; set; } = OrtElz.BOSH;

        public string property_3 { get; set; } = OrtElz.BOSH;

        public string property_4 { get; set; } = OrtElz.BOSH;

        public string property_5 { get; set; } = OrtElz.BOSH;

        public List<string> lstBarcodes { get; set; } = new List<string>();

        /// <summary>
        /// HTTP id of the price currency. It starts as the service default currency and is replaced
        /// only when the record names a currency present in the cache.
        /// </summary>
        public string currency { get; set; } = OrtElz.BOSH;

        /// <summary>
        /// Parameterless constructor, also used by ToObject in fnParse, so properties missing from
        /// a request keep the initial values declared above.
        /// </summary>
        public httpUrun() : base()
        {
            doInitialize<Is3.Islemler.Urun>();
        }


        public httpUrun(Is3.Islemler.Urun bundan) : this()
        {
            doCopyFrom(bundan);

            this.code = bundan.KoduTxt.SafeString();
            currency = OrtElz.IdSluj.Walyuta.toHttpId();

            // A currency id that is set but absent from the cache is ignored, and the default
            // currency is sent instead.
            if (OrtElz.notNoId( bundan.idFiyatWalyutasy ) && Is3.Islemler.Kesh.Get.IsVar< Is3.Islemler.Walyuta>(bundan.idFiyatWalyutasy))
            {
                currency = bundan.idFiyatWalyutasy.toHttpId();
            }

            // A type value missing from type2type falls back to the "product" string, so
            // product_type is never left empty here.
            if (type2type.ContainsKey(bundan.gornusi))
            {
                product_type = type2type[bundan.gornusi];
            }
            else
            {
                product_type = type2type[YrdStrFormat.Degeri(enUrunTipi.Normal)];
            }


            this.name = bundan.Adi.SafeString();
            this.measure = toHttpId<Is3.Islemler.Olcu_Birimi>(bundan.OlcuBirimi, OrtElz.IdSluj.Olcu);

            // Additional measures are converted by toAdditionalMeasures, the same routine fnParse
            // uses for its equality check.
            if ( bundan.lst_EkOlculer.isVarElemanBunda())
            {
                OrtElz.DoForEach(toAdditionalMeasures(bundan), (bir) => { this.lstAdditionalMeasures.Add(bir); });
            }

            //pricing
            if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinEsasyAlysBahasy)
            {
                this.price_base_for_buying = bundan.temelAlisFiyati;
            }

            this.price_base_for_sale = bundan.temelSatisFiyati;

            if (OrtElz.terminalCur.izinler_Genel.izin_Hyperlnik_Urun_GorunsinMinimumSatysBahasy)
            {
                this.price_minimum_for_sale = bundan.minimumSatisFiyati;
            }

            // Only the fourth price is made non-negative here; the other prices are sent as
            // stored.
            this.price_4th = Math.Abs(bundan.price4th);
            //pricing

            this.row_number_for_custom_sort = bundan.toparFakturaSiraNo;

            this.can_be_promotional = bundan.IsPromo;
            this.has_expiry_date = bundan.isYaramlylykBar;

            this.property_1 = bundan.OzelKod1.SafeString();
            this.property_2 = bundan.OzelKod2.SafeString();
            this.property_3 = bundan.OzelKod3.SafeString();
            this.property_4 = bundan.OzelKod4.SafeString();
            this.property_5 = bundan.OzelKod5.SafeString();

            if (bundan.lst_Barkodlar.isVarElemanBunda())
            {
                lstBarcodes = bundan.lst_Barkodlar.DerinKopyaJson_PagedListMethod(300);
            }
        }

        /// <summary>
        /// Projects each extra measure of the record into a pair of the measure's HTTP id and its
        /// ratio. The pairs are boxed to object to fit lstAdditionalMeasures. The output order
        /// follows lst_EkOlculer, which matters for the JSON comparison in fnParse.
        /// </summary>
        private static List<object> toAdditionalMeasures( Is3.Islemler.Urun bundan)
        {
            return bundan.lst_EkOlculer.Select((ek) => new Ikili<string, decimal>(  toHttpId<Is3.Islemler.Olcu_Birimi>(ek.olcuId, OrtElz.IdSluj.Olcu), ek.temeleOrani)).Select((bir) => (object)bir).ToList();
        }

        /// <summary>
        /// An empty _id means create. A non-empty _id must resolve to a local id and to a cached
        /// record, or the "No object with this _id was found" result is returned. Every check
        /// failure returns at once, without calling the base fnParse.
        /// </summary>
        public static _IslemSonucu fnParse(string _id, JObject bundan)
        {
            _id = _id.SafeString();

            // Resolved even for an empty _id, but the result is only read when _id is non-empty.
            string localId = Is3.Islemler.Kesh.Get.fn_HttpId_to_Id(_id);
            Is3.Islemler.Urun ekle = null;

            if (_id != OrtElz.BOSH)
            {
                var sonuc = _IslemSonucu.fnCiktiHata("No object with this _id was found");

                if (OrtElz.isNoId(localId))
                {
                    return sonuc;
                }

                ekle = Is3.Islemler.Kesh.Get.Kopyasi<Is3.Islemler.Urun>(localId);

                if (ekle == null)
                {
                    return sonuc;
                }
            }

            var bu = bundan.ToObject<httpUrun>();

            if (bu == null)
            {
                return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
            }

            // Create path: product_type is matched against type2type values. For example,
            // "service" gives the Hizmet value, while "" or "widget" keep Normal. The default
            // measure and currency set here are replaced below once the request values are
            // validated.
            if (ekle == null)
            {
                long tipid = YrdStrFormat.Degeri(enUrunTipi.Normal);

                bu.product_type = bu.product_type.SafeString();

                foreach (var kvp in type2type)
                {
                    if (kvp.Value == bu.product_type)
                    {
                        tipid = kvp.Key;
                        break;
                    }
                }

                ekle = new Urun()
                {
                    Id = OrtElz.CouchNoId,
                    gornusi = tipid,
                    OlcuBirimi = OrtElz.IdSluj.Olcu,
                    idFiyatWalyutasy = OrtElz.IdSluj.Walyuta,
                    lst_EkOlculer = new ObservableCollection<EkOlcu>()
                };
            };

            // Code and name are overwritten on both create and edit.
            ekle.KoduTxt = bu.code.SafeString();
            ekle.Adi = bu.name.SafeString();

            // The request must name a resolvable currency even on edit, or the call fails.
            string intCurId = Is3.Islemler.Kesh.Get.fn_HttpId_to_Id(bu.currency);

            if (OrtElz.isNoId(intCurId))
            {
                return _IslemSonucu.fnCiktiHata("Currency can't be empty or invalid");
            }

            if (OrtElz.isNoId(ekle.Id))
            {
                //ilkremde prize walyutasyny belgilemek
                ekle.idFiyatWalyutasy = intCurId;
            }
            else // if edit
            {
                // On edit with a different currency, localCurId is the default currency on every
                // branch. So the request passes only when it names the default currency, and even
                // then idFiyatWalyutasy keeps its stored value.
                if ( intCurId != ekle.idFiyatWalyutasy)
                {
                    string localCurId = OrtElz.IdSluj.Walyuta;

                    if ( OrtElz.isNoId(ekle.idFiyatWalyutasy) ||  Is3.Islemler.Kesh.Get.IsYok<Walyuta>(ekle.idFiyatWalyutasy) )
                    {
                        localCurId = OrtElz.IdSluj.Walyuta;
                    }

                    if ( intCurId != localCurId)
                    {
                        return _IslemSonucu.fnCiktiHata("Changing of product's price currency is not allowed");
                    }
                }
            }

           
            // The main measure must resolve as well. It is set on create and must match the stored
            // one on edit.
            string intMainMeasure = Is3.Islemler.Kesh.Get.fn_HttpId_to_Id(bu.measure.SafeString());

            if (OrtElz.isNoId( intMainMeasure))
            {
                return _IslemSonucu.fnCiktiHata("Main measure can't be empty or invalid");
            }

            if (OrtElz.isNoId(ekle.Id))
            {
                ekle.OlcuBirimi = intMainMeasure;
            }
            else
            {
                if (intMainMeasure != ekle.OlcuBirimi)
                {
                    return _IslemSonucu.fnCiktiHata("Changing of main measure is not allowed");
                }
            }

            // Both lists are made non-null and empty when they hold no elements, so the Count and
            // serialization comparison below always has lists to work on.
            if (ekle.lst_EkOlculer.isYokElemanBunda() )
            {
                ekle.lst_EkOlculer = new ObservableCollection<EkOlcu>();
            }

            if (bu.lstAdditionalMeasures.isYokElemanBunda() )
            {
                bu.lstAdditionalMeasures = new List<object>();
            }

            // Additional measures can't be set or changed through this API. On edit, the request
            // must echo the list exactly as the constructor emits it: the same count, order and
            // JSON text. For example, a record with one measure pair needs the identical one-entry
            // list back.
            if (OrtElz.isNoId(ekle.Id))
            {
                if ( bu.lstAdditionalMeasures.isVarElemanBunda() )
                {
                    return _IslemSonucu.fnCiktiHata("It is not allowed to set additional measures from the API");
                }
            }
            else if (ekle.lst_EkOlculer.Count != bu.lstAdditionalMeasures.Count || toAdditionalMeasures(ekle).JsonSerialize(true) != bu.lstAdditionalMeasures.JsonSerialize(true))
            {
                return _IslemSonucu.fnCiktiHata("It is not allowed to modify additional measures from the API");
            }

            // The fourth price is always updatable, without a permission check.
            ekle.price4th = Math.Abs(bu.price_4th);

            // On create, all three base prices are taken as absolute values. On edit, each
            // absolute value is compared with the stored price, and a change needs its own
            // terminal permission.
            if ( OrtElz.isNoId( ekle.Id))
            {
                ekle.temelSatisFiyati = Math.Abs(bu.price_base_for_sale);
                ekle.temelAlisFiyati = Math.Abs(bu.price_base_for_buying);
                ekle.minimumSatisFiyati = Math.Abs(bu.price_minimum_for_sale);
            }
            else
            {
                if (Math.Abs(bu.price_base_for_sale) != ekle.temelSatisFiyati)
                {
                    if ( ! OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_urun_update_mainSalePrice)
                    {
                        return _IslemSonucu.fnCiktiHata("You have no permission to change price_base_for_sale from the API");
                    }

                    ekle.temelSatisFiyati = Math.Abs(bu.price_base_for_sale);
                }

                if (Math.Abs(bu.price_base_for_buying) != ekle.temelAlisFiyati)
                {
                    if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_urun_update_mainPurchasePrice)
                    {
                        return _IslemSonucu.fnCiktiHata("You have no permission to change price_base_for_buying from the API");
                    }

                    ekle.temelAlisFiyati = Math.Abs(bu.price_base_for_buying);
                }

                if (Math.Abs(bu.price_minimum_for_sale) != ekle.minimumSatisFiyati)
                {
                    if (!OrtElz.terminalCur.izinler_Genel.izin_HttpServer_Crud_urun_update_minimumSalePrice)
                    {
                        return _IslemSonucu.fnCiktiHata("You have no permission to change price_minimum_for_sale from the API");
                    }

                    ekle.minimumSatisFiyati = Math.Abs(bu.price_minimum_for_sale);
                }
            }

            // Math.Abs throws OverflowException when given long.MinValue.
            ekle.toparFakturaSiraNo = Math.Abs(bu.row_number_for_custom_sort);


            // The promotional and expiry flags are set on create; on edit they must match the
            // stored values.
            if (OrtElz.isNoId(ekle.Id))
            {
                ekle.IsPromo = bu.can_be_promotional;
            }
            else if (ekle.IsPromo != bu.can_be_promotional)
            {
                return _IslemSonucu.fnCiktiHata("It is not allowed to change can_be_promotional from the API");
            }

            if (OrtElz.isNoId(ekle.Id))
            {
                ekle.isYaramlylykBar = bu.has_expiry_date;
            }
            else if (ekle.isYaramlylykBar != bu.has_expiry_date)
            {
                return _IslemSonucu.fnCiktiHata("It is not allowed to change has_expiry_date from the API");
            }

            // The five property codes are overwritten on both create and edit.
            ekle.OzelKod1 = bu.property_1.SafeString();
            ekle.OzelKod2 = bu.property_2.SafeString();
            ekle.OzelKod3 = bu.property_3.SafeString();
            ekle.OzelKod4 = bu.property_4.SafeString();
            ekle.OzelKod5 = bu.property_5.SafeString();

            if ( ekle.lst_Barkodlar.isYokElemanBunda())
            {
                ekle.lst_Barkodlar = new ObservableCollection<string>();
            }

            // Barcodes are replaced only when the request has at least one. Each barcode goes
            // through SafeString and duplicates are removed, so ["A","A","B"] becomes ["A","B"].
            // An empty or missing list keeps the record's barcodes.
            if ( bu.lstBarcodes.isVarElemanBunda() )
            {
                var uniqueBarcodes = bu.lstBarcodes.Select((bir) => bir.SafeString()).Distinct().ToList();

                if ( uniqueBarcodes.isVarElemanBunda() )
                {
                    ekle.lst_Barkodlar = new ObservableCollection<string>( uniqueBarcodes );
                }
            }

            // The base class applies the shared fields; a failure there is returned unchanged.
            _IslemSonucu sonuc3 = fnParse(bu, ekle);

            if (sonuc3.IsFailure)
            {
                return sonuc3;
            }

            // The success result carries the filled record as its tag.
            return _IslemSonucu.verOlumluCevap().fnSetTag(ekle);
        }
    }

    /// <summary>
    /// Exposes only the shared base fields plus the record's name; no parse method is declared in
    /// this class.
    /// </summary>
    public class httpEdara : _innerHttpClass
    {
        public string name { get; set; }

        public httpEdara() : base()
        {
            doInitialize<Is3.Islemler.Edara>();
        }


        public httpEdara(Is3.Islemler.Edara bundan) : this()
        {
            doCopyFrom(bundan);
            name = bundan.Adi.SafeString();

        }


    }

    public class httpKAgent : _innerHttpClass
    {
        public string name { get; set; }


        public string address { get; set; }

        public string phone_number { get; set; }

        public string phone_number_mobile { get; set; }

        public string email { get; set; }

        public string position { get; set; }

        public string property_1 { get; set; } = OrtElz.BOSH;

        public string property_2 { get; set; } = OrtElz.BOSH;

        public string property_3 { get; set; } = OrtElz.BOSH;

        public string property_4 { get; set; } = OrtElz.BOSH;

        public string property_5 { get; set; } = OrtElz.BOSH;

        public bool isemployee { get; set; }
        public decimal salary { get; set; }

        /// <summary>
        /// The constructor always sets this to the default currency, and fnParse does not read it.
        /// </summary>
        public string currency { get; set; }

        public decimal creditlimit { get; set; }

        public string address_street { get; set; }

        public string address_home { get; set; }

        public string address_corpus { get; set; }

        public string address_flat { get; set; }

        public string address_province { get; set; }

        public string address_city { get; set; }

        public string address_village { get; set; }

        public string customer_class { get; set; }

        public string region { get; set; }

        public long row_number_for_custom_sort { get; set; }
        public long region_sequenceontheroute { get; set; }

        /// <summary>
        /// Filled in the constructor in sorted order with duplicates removed.
        /// </summary>
        public List<string> barcodes { get; set; }

        public decimal gps_longitude { get; set; }
        public decimal gps_latitude { get; set; }

        public httpKAgent() : base()
        {
            doInitialize<Is3.Islemler.Kontragent>();
        }


        public httpKAgent(Is3.Islemler.Kontragent bundan) : this()
        {
            this.doCopyFrom(bundan);
            // Currency is always the default currency, whatever the record holds.
            this.currency = OrtElz.IdSluj.Walyuta.toHttpId();

            this.code = bundan.KoduTxt.SafeString();
            this.name = bundan.Adi.SafeString();
            this.address = bundan.Adres.SafeString();
            this.phone_number = bundan.Tel.SafeString();
            this.phone_number_mobile = bundan.CepTel.SafeString();
            this.email = bundan.EMail.SafeString();
            // note is a member not declared in this class; fnParse copies it back without
            // SafeString.
            this.note = bundan.Bellik.SafeString();
            this.position = bundan.Vazifesi.SafeString();

            this.isemployee = bundan.isIsgar;
            this.salary = bundan.Maasi;
            this.creditlimit = bundan.KrediLimiti;

            this.address_home = bundan.Adres_Jay.SafeString();
            this.address_street = bundan.Adres_Koce.SafeString();
            this.address_corpus = bundan.Adres_Korpus.SafeString();
            this.address_flat = bundan.Adres_Kwartira.SafeString();

            this.address_province = bundan.zenvelix_adres_welayat.SafeString();
            this.address_city = bundan.zenvelix_adres_shaher.SafeString();
            this.address_village = bundan.zenvelix_adres_oba.SafeString();

            this.customer_class = bundan.customer_class.SafeString();

            this.property_1 = bundan.OzelKod1.SafeString();
            this.property_2 = bundan.OzelKod2.SafeString();
            this.property_3 = bundan.OzelKod3.SafeString();
            this.property_4 = bundan.OzelKod4.SafeString();
            this.property_5 = bundan.OzelKod5.SafeString();

            this.region = bundan.rayon_ozi.SafeString();

            this.region_sequenceontheroute = bundan.rayon_marsrutno;

            this.row_number_for_custom_sort = bundan.toparFakturaSiraNo;

            if (bundan.lst_Barkodlar.isVarElemanBunda())
            {
                // Sorted ascending and then deduplicated, so ["b","a","b"] becomes ["a","b"].
                this.barcodes = bundan.lst_Barkodlar.OrderBy(bir=>bir).Distinct().ToList();
            }
            else
            {
                this.barcodes = new List<string>();
            }

            gps_longitude = bundan.gps_longitude;
            gps_latitude = bundan.gps_latitude;
        }

        /// <summary>
        /// Same create-or-edit flow as the product parser. The default counterparty is refused
        /// before the cache lookup, and the new record is built before the body is deserialized.
        /// </summary>
        public static _IslemSonucu fnParse(string _id, JObject bundan)
        {
            _id = _id.SafeString();

            string localId = Is3.Islemler.Kesh.Get.fn_HttpId_to_Id(_id);
            Is3.Islemler.Kontragent ekle = null;

            if (_id != OrtElz.BOSH)
            {
                var sonuc = _IslemSonucu.fnCiktiHata("No object with this _id was found");

                if (OrtElz.isNoId(localId))
                {
                    return sonuc;
                }

                // The default counterparty named in IdSluj is rejected even if it exists in the
                // cache.
                if ( localId == OrtElz.IdSluj.Kontragent)
                {
                    return _IslemSonucu.fnCiktiHata("Default customer can't be edited");
                }

                ekle = Is3.Islemler.Kesh.Get.Kopyasi<Is3.Islemler.Kontragent>(localId);

                if (ekle == null)
                {
                    return sonuc;
                }
            }


            if ( ekle == null )
            {
                ekle = new Kontragent()
                {
                    Id = OrtElz.CouchNoId
                };
            };

            var bu = bundan.ToObject<httpKAgent>();

            if (bu == null)
            {
                return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
            }

            ekle.KoduTxt = bu.code.SafeString();
            ekle.Adi = bu.name.SafeString();
            ekle.Bellik = bu.note;

            ekle.Adres = bu.address.SafeString();

            ekle.Tel = bu.phone_number.SafeString();
            ekle.CepTel = bu.phone_number_mobile.SafeString();
            ekle.EMail = bu.email.SafeString();
            ekle.Vazifesi = bu.position.SafeString();
            ekle.Adres_Jay = bu.address_home.SafeString();
            ekle.Adres_Koce = bu.address_street.SafeString();
            ekle.Adres_Korpus = bu.address_corpus.SafeString();
            ekle.Adres_Kwartira = bu.address_flat.SafeString();

            ekle.zenvelix_adres_welayat = bu.address_province.SafeString();
            ekle.zenvelix_adres_shaher = bu.address_city.SafeString();
            ekle.zenvelix_adres_oba = bu.address_village.SafeString();

            ekle.OzelKod1 = bu.property_1.SafeString();
            ekle.OzelKod2 = bu.property_2.SafeString();
            ekle.OzelKod3 = bu.property_3.SafeString();
            ekle.OzelKod4 = bu.property_4.SafeString();
            ekle.OzelKod5 = bu.property_5.SafeString();

            // Math.Abs throws OverflowException when given long.MinValue.
            ekle.toparFakturaSiraNo = Math.Abs(bu.row_number_for_custom_sort);

            // On edit, these fields must equal the stored values exactly, compared without
            // Math.Abs. On create, salary, credit limit and route number are stored as absolute
            // values and GPS values as given. For example, a credit limit of -100 fails an edit of
            // a record holding 100, but on create it is stored as 100.
            if (OrtElz.notNoId(ekle.Id))
            {
                if (ekle.isIsgar != bu.isemployee)
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify isemployee field of the customer");
                }

                if (ekle.KrediLimiti != bu.creditlimit)
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify creditlimit field of the customer");
                }

                if (ekle.customer_class.SafeString() != bu.customer_class.SafeString())
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify customer_class field of the customer");
                }

                if (ekle.rayon_ozi.SafeString() != bu.region.SafeString())
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify region field of the customer");
                }

                if (ekle.rayon_marsrutno != bu.region_sequenceontheroute)
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify region_sequenceontheroute field of the customer");
                }

                if (ekle.gps_latitude != bu.gps_latitude)
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify gps_latitude field of the customer");
                }

                if (ekle.gps_longitude != bu.gps_longitude)
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify gps_longitude field of the customer");
                }

                if (ekle.Maasi != bu.salary)
                {
                    return _IslemSonucu.fnCiktiHata("Not allowed to modify salary field of the customer");
                }
            }
            else
            {
                ekle.Maasi = Math.Abs(bu.salary);
                ekle.isIsgar = bu.isemployee;
                ekle.KrediLimiti = Math.Abs(bu.creditlimit);
                ekle.customer_class = bu.customer_class.SafeString();
                ekle.rayon_ozi = bu.region.SafeString();
                ekle.rayon_marsrutno = Math.Abs(bu.region_sequenceontheroute);
                ekle.gps_latitude = bu.gps_latitude;
                ekle.gps_longitude = bu.gps_longitude;
            }

            // As with products, barcodes are replaced only by a non-empty, deduplicated list;
            // otherwise the existing ones stay.
            if ( bu.barcodes.isVarElemanBunda())
            {
                var uniqueBarcodes = bu.barcodes.Select((bir) => bir.SafeString()).Distinct().ToList();

                if (uniqueBarcodes.isVarElemanBunda())
                {
                    ekle.lst_Barkodlar = new ObservableCollection<string>(uniqueBarcodes);
                }
            }

            // Shared fields are applied by the base class, and any failure is returned as is.
            _IslemSonucu sonuc3 = fnParse(bu, ekle);

            if (sonuc3.IsFailure)
            {
                return sonuc3;
            }

            return _IslemSonucu.verOlumluCevap().fnSetTag(ekle);
        }
    }
}
