/*
 * Keeps a decimal rate between the ids IdWalyuta_From and IdWalyuta_To for a date, plus a note and
 * a list of other records of the same type. Each setter stores its value and then raises
 * OnPropertyChanged with its own name, so listeners see every assignment.
 */
using System;
using System.Collections.Generic;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    [JsonObject(MemberSerialization.OptIn)]
    [OptInSerialize]
    public class Kurs_Walyuta : _TemelObje_02_Id, _I_IdAdi<string>
    {
        #region [ + ] DbField

        [JsonProperty]
        public string IdWalyuta_From
        {
            get => _IdWalyuta_From;
            set
            {
                _IdWalyuta_From = value;
                OnPropertyChanged(nameof(IdWalyuta_From));
            }
        }

        [JsonProperty]
        public string IdWalyuta_To
        {
            get => _IdWalyuta_To;
            set
            {
                _IdWalyuta_To = value;
                OnPropertyChanged(nameof(IdWalyuta_To));
            }
        }

        [JsonProperty]
        public decimal RateCurrent
        {
            get => _RateCurrent;
            set
            {
                _RateCurrent = value;
                OnPropertyChanged(nameof(RateCurrent));
            }
        }

        [JsonProperty]
        public DateTime hangiTarihte
        {
            get => _hangiTarihte;
            set
            {
                _hangiTarihte = value;
                OnPropertyChanged(nameof(hangiTarihte));
            }
        }

        [JsonProperty]
        public string bellik
        {
            get => _bellik;
            set
            {
                _bellik = value;
                OnPropertyChanged(nameof(bellik));
            }
        }
        #endregion

        /// <summary>
        /// Defaults are both ids OrtElz.CouchNoId, rate 1 and the date of construction, so an
        /// unfilled record has rate and inverse both 1.
        /// </summary>
        private string _IdWalyuta_From = OrtElz.CouchNoId;
        private string _IdWalyuta_To = OrtElz.CouchNoId;
        private decimal _RateCurrent = 1;
        private DateTime _hangiTarihte = DateTime.Today;
        private string _bellik = OrtElz.BOSH;

        /// <summary>
        /// With ItemReferenceLoopHandling.Ignore, Newtonsoft skips list items that would loop back
        /// to an object already being serialized, such as this record itself.
        /// </summary>
        [JsonProperty(ItemReferenceLoopHandling = ReferenceLoopHandling.Ignore)]
        public List<Kurs_Walyuta> lst_tarih_bunun { get; set; }

        public Kurs_Walyuta() : base(true)
        {
        }


        /// <summary>
        /// Computes 1 / RateCurrent and hands it to fnRoundTheNumber with 12, so a rate of 4 gives
        /// 0.25; a zero rate makes decimal division throw DivideByZeroException.
        /// </summary>
        public decimal slujFn_verRateTersini()
        {
            return YrdStrFormat.fnRoundTheNumber(1 / RateCurrent, 12);
        }

        #region _I_IdAdi

        public string I_sluj_Id
        {
            get
            {
                return Id;
            }
        }

        public string I_sluj_Adi
        {
            get
            {
                return _fnISlujAdi(Kesh.From_To_Walyuta(_IdWalyuta_From, _IdWalyuta_To));
            }
        }
        #endregion

        /// <summary>
        /// Both ends are set to OrtElz.IdSluj.Walyuta with rate 1, so the new record maps that id
        /// onto itself.
        /// </summary>
        public static Kurs_Walyuta _fnYenisi()
        {
            return new Kurs_Walyuta()
            {
                IdWalyuta_From = OrtElz.IdSluj.Walyuta,
                IdWalyuta_To = OrtElz.IdSluj.Walyuta,
                RateCurrent = 1
            };
        }

        /// <summary>
        /// The id is built from the From and To pair only, so records for one pair on different
        /// dates get the same id.
        /// </summary>
        public string slujFn_virtual_id()
        {
            return BazDbInfo.Id_For_KursWalyuta(IdWalyuta_From, IdWalyuta_To);
        }
    }
}
