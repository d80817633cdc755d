/*
 * Converts cash transactions between their stored form and the JSON shape of the HTTP endpoint.
 * The data constructor copies the shared header through httpZarf.doCopyFrom, then amounts, rate,
 * customers, books and the parent invoice link. fnParse deserializes a JObject and matches the
 * transaction type by its display text. It resolves the customer and book ids, sets the conversion
 * rate and derives the second book's amount from the validated total. The result carries the new
 * KassaHerekedi as its tag, or holds the first error found.
 */
using Is3;
using Is3.Desc;
using Is3.Dil;
using Is3.Islemler;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Obnero.toHTTPendpoint;
    public class httpKassaHerekedi : _innerHttpClass
    {
        public DateTime transaction_date { get; set; }
        public string? parent_envelope { get; set; }
        public string? parent_invoice { get; set; }

        public string? aish_tag { get; set; }
        public long autoprint_copycount { get; set; }
        public string? markedasinvalid_note { get; set; }
        public DateTime? markedasinvalid_date { get; set; }
        public string? markedasinvalid_bywhom { get; set; }
        public string? transaction_type { get; set; } //Kirim,Cikim,Devir,..just text in Turkish
        public decimal total_sum { get; set; }
        public decimal total_sum_for_book2 { get; set; }
        public decimal sum_ofoperationalexpense { get; set; }
        public bool is_operationalexpense { get; set; }
        public string? customer_1 { get; set; }
        public string? customer_2 { get; set; }
        public string? book_1 { get; set; }
        public string? book_2 { get; set; }
        public decimal conversion_rate { get; set; }
        public string? subtype { get; set; }

        public httpKassaHerekedi()
        {
            doInitialize<KassaHerekedi>();
        }
        /// <summary>
        /// The parameterless constructor runs first, so doInitialize has already set up the object.
        /// </summary>
        public httpKassaHerekedi(KassaHerekedi bundan)
        :this()
        {
            httpZarf.doCopyFrom(this, bundan);
            transaction_date = bundan.Tarihi;
            parent_envelope = bundan.sluj_babaZarfId.toHttpId();
            aish_tag = bundan.aishTag.SafeString();
            autoprint_copycount = bundan.autoChekPrintSayisi;
            markedasinvalid_bywhom = bundan.yln_terminal.toHttpId();
            markedasinvalid_date =null;
            // markedasinvalid_date is filled only for records whose isYanlis is not Dogry.
            if(bundan.isYanlis != enStatusFatKasa.Dogry.Degeri())
            {
                markedasinvalid_date = bundan.ylnTarihi;
            }
            markedasinvalid_note = bundan.ylnBellik.SafeString();
            descKasaIslemi desc = GiveDescription.fnDescKasa(bundan.Tipi);
            transaction_type = klYazi.ToYazi(desc.NAME, true);
            subtype =bundan.subType.SafeString();
            // Cash transactions have no code of their own, so the field is always empty.
            code = OrtElz.BOSH;
            note = bundan.Bellik.SafeString();
            total_sum = bundan.Miktari;
            total_sum_for_book2 = bundan.Miktar_VaranHesabA;
            sum_ofoperationalexpense = bundan.Miktari_OperasyonelGiderin;
            conversion_rate = bundan.Conversion_Rate;
            is_operationalexpense = bundan.isOperasyonelGelirGider;
            customer_1 = toHttpId<Kontragent>(bundan.id_must1);
            customer_2 = toHttpId<Kontragent>(bundan.id_must2);
            book_1 = toHttpId<Hesap>(bundan.id_defter1);
            book_2 = toHttpId<Hesap>(bundan.id_defter2);
            // When the record belongs to no invoice, the CouchNoId marker is sent instead of an
            // empty value.
            parent_invoice = bundan.sluj_IdHangiFaturayaAit.toHttpId();
            if (bundan.sluj_IdHangiFaturayaAit.isBosh(true))
            {
                parent_invoice = OrtElz.CouchNoId;
            }
        }

        /// <summary>
        /// Incoming total_sum_for_book2, conversion_rate, operational-expense fields and
        /// parent_invoice are not read; they are fixed or derived below.
        /// </summary>
        public static _IslemSonucu fnParse(JObject bundan)
        {
            var kas = Isl_KasaIslemi._fnYeniIslem();
            // Set on the new record before any of its fields are assigned.
            kas.sluj_fSuppressCascadingChanges = true;
            var res = _IslemSonucu.verOlumluCevap();
            httpKassaHerekedi? okundu = bundan.ToObject<httpKassaHerekedi>();
            if (okundu == null)
            {
                return _IslemSonucu.fnCiktiHata("Couldn't parse this object");
            }

            kas.Tarihi = okundu.transaction_date;
            kas.sluj_babaZarfId = OrtElz.BOSH;
            kas.aishTag = OrtElz.BOSH;
            kas.autoChekPrintSayisi = 0;
            kas.ylnBellik = OrtElz.BOSH;
            kas.subType = okundu.subtype.SafeString();
            kas.Bellik = okundu.note.SafeString();
            // Operational-expense status, its amount and the invoice link are always cleared,
            // whatever the payload holds.
            kas.isOperasyonelGelirGider = false;
            kas.sluj_IdHangiFaturayaAit = OrtElz.BOSH;
            kas.Miktari_OperasyonelGiderin = 0;
            okundu.transaction_type = okundu.transaction_type.SafeString();
            // The first enKasIslTipi whose description text equals transaction_type exactly wins;
            // no match fails the parse.
            var en = Enum.GetValues<enKasIslTipi>().Select(uno => GiveDescription.fnDescKasa(uno)).FirstOrDefault(uno => klYazi.ToYazi(uno.NAME, true) == okundu.transaction_type);
            if (en == null)
            {
                return _IslemSonucu.fnCiktiHata("Couldn't recognize transaction_type");
            }
            kas.Tipi = en.IslemTipi.Degeri();

            res = _innerHttpClass.fromHttpId<Kontragent>(okundu.customer_1, "customer_1");
            if (res.IsFailure) return res;
            kas.id_must1 = res.fnGetTag<string>();

            if (okundu.customer_2.notBosh())
            {
                res = _innerHttpClass.fromHttpId<Kontragent>(okundu.customer_2, "customer_2");
                if (res.IsFailure) return res;
                kas.id_must2 = res.fnGetTag<string>();
            }

            res = _innerHttpClass.fromHttpId<Hesap>(okundu.book_1, "book_1");
            if (res.IsFailure) return res;
            kas.id_defter1 = res.fnGetTag<string>();

            // book_2 is optional; when it is empty, id_defter2 keeps the value from _fnYeniIslem.
            if (okundu.book_2.notBosh())
            {
                res = _innerHttpClass.fromHttpId<Hesap>(okundu.book_2, "book_2");
                if (res.IsFailure) return res;
                kas.id_defter2 = res.fnGetTag<string>();
            }

            // Checked only after both books are set. When the currencies differ, the rate is
            // reloaded from the cache; otherwise it is 1.
            if (kas.sluj_isFarkliWalyutalar)
            {
                kas._slujFn_yenidenAtaConversionRateFromKesh(true);
            }
            else
            {
                kas.Conversion_Rate = 1;
            }

            // Zero and negative totals are rejected, so only positive amounts reach the record.
            if (okundu.total_sum <= 0)
            {
                return _IslemSonucu.fnCiktiHata("total_sum can't be less than or equal to 0");
            }
            kas.Miktari = okundu.total_sum;
            // Second book amount is total times rate, rounded to 4 places: 10 at rate 0.123456
            // gives 1.23456, stored as 1.2346.
            kas.Miktar_VaranHesabA = kas.Miktar_VaranHesabA = (kas.Miktari * kas.Conversion_Rate).fnRoundTheNumber(4);

            return _IslemSonucu.verOlumluCevap().fnSetTag(kas);
        }
    }
