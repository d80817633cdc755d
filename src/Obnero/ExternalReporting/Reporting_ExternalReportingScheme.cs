/*
 * Defines sqlite-net row classes for a local reporting cache, one table each for currencies,
 * exchange rates, measure units, warehouses, books, general app settings and users. Each class is
 * filled from one source domain object by its converting constructor. That constructor first calls
 * Utils.fnCopyToBaseObject_Obj and then assigns its own fields, so those later assignments win for
 * any property both touch. Where a class has ismain, it marks the row whose source Id equals that
 * kind's OrtElz.IdSluj entry. Measure units, warehouses, books and users also replace that row's
 * name with a localized title.
 */
using Is3;
using Is3.Dil;
using Is3.Islemler;
using Obnero;
using Obnero.Ortak;
using System;
using System.Security.Cryptography;
using System.Xml.XPath;



using SQLite;

namespace Obnero.ExternalReporting
{
    [Table("cached_currency")]
    public class Currency : IBaseObj
    {
        /// <summary>
        /// auto_id is only the local row key. Because id has a plain, non-unique index, the table
        /// itself does not stop two rows from sharing one id.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }




        public string code { get; set; }
        public string name { get; set; }
        public string note { get; set; }
        public string nameofcents { get; set; }
        public long roundtonearestcent { get; set; }
        public bool ismain { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        /// <summary>
        /// sqlite-net needs this parameterless constructor to create objects when it reads rows
        /// back.
        /// </summary>
        public Currency()
        {
        }

        public Currency(Walyuta fromThis)
        {
            // Runs before the assignments below, so any field it sets that is also set here is
            // overwritten.
            Utils.fnCopyToBaseObject_Obj(fromThis, this);

            // True only for the currency whose Id equals OrtElz.IdSluj.Walyuta; every other
            // currency gets false.
            ismain = fromThis.Id == OrtElz.IdSluj.Walyuta;
            code = fromThis.KoduTxt.SafeString();
            name = fromThis.Adi.SafeString();
            note = fromThis.bellik.SafeString();
            nameofcents = fromThis.TenneAdi.SafeString();

            // Stored as an absolute value, so a source value of -5 is cached as 5.
            roundtonearestcent = Math.Abs(fromThis.roundToNearestTenne);


        }

    }


    /// <summary>
    /// Unlike the other classes, a rate row has no ismain flag and no name override; it only links
    /// two currencies by id and holds the rate.
    /// </summary>
    [Table("cached_exchange_rate")]
    public class ExchangeRate : IBaseObj
    {
        [PrimaryKey, AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }




        public string id_currency_from { get; set; }
        public string id_currency_to { get; set; }
        public string note { get; set; }

        public decimal exchange_rate { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public ExchangeRate()
        {
        }

        public ExchangeRate(Kurs_Walyuta fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);

            note = fromThis.bellik.SafeString();
            // Both currency ids go through toHttpId rather than being copied as raw source values,
            // the same conversion Book uses for id_currency.
            id_currency_from = fromThis.IdWalyuta_From.toHttpId();
            id_currency_to = fromThis.IdWalyuta_To.toHttpId();


            // RateCurrent is cached as its absolute value, so a negative rate such as -1.25
            // becomes 1.25.
            exchange_rate = Math.Abs(fromThis.RateCurrent);

        }

    }


    [Table("cached_measure_unit")]
    public class Measure : IBaseObj
    {
        [PrimaryKey, AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }




        public string code { get; set; }
        public string name { get; set; }
        public string note { get; set; }
        public bool ismain { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public Measure()
        {
        }

        public Measure(Olcu_Birimi fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);

            ismain = fromThis.Id == OrtElz.IdSluj.Olcu;
            code = fromThis.KoduTxt.SafeString();
            name = fromThis.Adi.SafeString();
            note = fromThis.Bellik.SafeString();

            // Only the service measure unit, the one flagged ismain above, has its name replaced.
            // The new name is OrtElz.PROBEL followed by the localized measure-unit title, and the
            // Adi value set just before is discarded for that row.
            if (fromThis.Id == OrtElz.IdSluj.Olcu)
            {
                name = OrtElz.PROBEL + enYazilar.serviceObjectTitle_measureUnit.ToYazi();

            }
        }

    }


    [Table("cached_warehouse")]
    public class Warehouse : IBaseObj
    {
        [PrimaryKey, AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }




        public string id_promo_warehouse { get; set; }
        public string id_user_responsible { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string note { get; set; }
        public string group { get; set; }
        public bool ismain { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public Warehouse()
        {
        }

        public Warehouse(Depo fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);

            ismain = fromThis.Id == OrtElz.IdSluj.Depo;
            code = fromThis.KoduTxt.SafeString();
            name = fromThis.Adi.SafeString();
            note = fromThis.Bellik.SafeString();
            group = fromThis.Group.SafeString();

            // Both links are converted with toHttpId, as the currency links in ExchangeRate are.
            id_promo_warehouse = fromThis.idBununPromoDeposu.toHttpId();
            id_user_responsible = fromThis.sorumluTerminal.toHttpId();

            if (fromThis.Id == OrtElz.IdSluj.Depo)
            {
                name = OrtElz.PROBEL + enYazilar.serviceObjectTitle_warehouse.ToYazi();
            }
        }

    }


    [Table("cached_book")]
    public class Book : IBaseObj
    {
        [PrimaryKey, AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }




        public string id_currency { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public string note { get; set; }
        public string group { get; set; }
        public decimal creditlimit { get; set; }
        public bool ismain { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public Book()
        {
        }

        public Book(Hesap fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);

            ismain = fromThis.Id == OrtElz.IdSluj.Defter;

            code = fromThis.KoduTxt.SafeString();
            name = fromThis.Adi.SafeString();
            // group takes the source's Bellik, while note is always set to OrtElz.BOSH.
            group = fromThis.Bellik.SafeString();
            note = OrtElz.BOSH;

            // Stored as an absolute value, so a borrowing limit of -1000 is cached as 1000.
            creditlimit = Math.Abs(fromThis.LimitiBorcda);


            var crnCode = fromThis.IdWalyuta.SafeString();
            // A book whose currency is the OrtElz.CouchNoId marker falls back to the service
            // currency id. This way id_currency is never built from that marker.
            if (crnCode == OrtElz.CouchNoId)
            {
                crnCode = OrtElz.IdSluj.Walyuta;
            }




            id_currency = crnCode.toHttpId();

            // Same override as for measure units and warehouses: only the service book gets the
            // localized title, prefixed with OrtElz.PROBEL.
            if (fromThis.Id == OrtElz.IdSluj.Defter)
            {
                name = OrtElz.PROBEL + enYazilar.serviceObjectTitle_book.ToYazi();
            }

        }

    }


    /// <summary>
    /// Settings are flattened into one row of company fields with no ismain flag or name override.
    /// </summary>
    [Table("cached_appsettings")]
    public class AppSettings : IBaseObj
    {
        [PrimaryKey, AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }




        public string id_promo_warehouse { get; set; }
        public string company_title { get; set; }
        public string company_owner { get; set; }
        public string company_website { get; set; }
        public string company_phone { get; set; }
        public string company_fax { get; set; }
        public string company_address { get; set; }
        public string company_code { get; set; }
        public string main_currency_name { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public AppSettings()
        {
        }

        public AppSettings(AyarUmum fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);

            company_address = fromThis.adres.SafeString();
            company_code = fromThis.companyCode.SafeString();
            company_fax = fromThis.fax.SafeString();
            company_owner = fromThis.baslikAdi.SafeString();
            company_phone = fromThis.telefon.SafeString();
            company_title = fromThis.sirketAdi.SafeString();
            company_website = fromThis.website.SafeString();
            // The promo warehouse link is converted with toHttpId, matching id_promo_warehouse in
            // Warehouse.
            id_promo_warehouse = fromThis.promoAmbaryId.toHttpId();
            main_currency_name = fromThis.paraAdi.SafeString();





        }

    }
    [Table("cached_user")]
    public class AppUser : IBaseObj
    {

        [PrimaryKey, AutoIncrement]
        public long auto_id { get; set; }

        [Indexed]
        public string id { get; set; }




        public string code { get; set; }
        public string name { get; set; }
        public string user_type { get; set; }
        public string invc_code_prefix { get; set; }
        public bool ismain { get; set; }

        [Indexed]
        public string status { get; set; }
        public string revision { get; set; }
        public DateTime editedon { get; set; }

        [Indexed]
        public string id_editedby { get; set; }

        public AppUser()
        {
        }

        public AppUser(Terminal fromThis)
        {
            Utils.fnCopyToBaseObject_Obj(fromThis, this);

            ismain = fromThis.Id == OrtElz.IdSluj.Terminal;
            code = fromThis.KoduTxt.SafeString();
            name = fromThis.Adi.SafeString();
            // Tipi is turned into text by Utils.SttsUserType.toStrStatus rather than stored as is.
            user_type = Utils.SttsUserType.toStrStatus(fromThis.Tipi);
            invc_code_prefix = fromThis.FaturaIcinOnEk.SafeString();


            // Only the service user's name is swapped for the localized user title.
            if (fromThis.Id == OrtElz.IdSluj.Terminal)
            {
                name = OrtElz.PROBEL + enYazilar.serviceObjectTitle_user.ToYazi();
            }

        }

    }
}
