/*
 * Carries the outcome of an operation as an enIslemSonucu code plus message text, with optional
 * untyped payloads. A new object starts as Ortak_BelirsizHata with an empty message, so it counts
 * as a failure until Result is set to Ortak_AllCorrect. Result can change only through
 * fnSetNetijani or the two-argument constructor. Static factories build successes and failures,
 * the fluent setters return the same object so calls chain, and both Newtonsoft and
 * System.Text.Json attributes keep Tag, TagHint and the computed flags out of JSON.
 */
using System;
using System.Collections.Generic;
using Is3;
using Is3.Dil;
using Is3.Serializers;
using Dil = Is3.Dil;

namespace Obnero.Ortak
{



    public class _IslemSonucu
    {

        public enIslemSonucu Result { get; private set; } = enIslemSonucu.Ortak_BelirsizHata;

        public string ErrorMessage { get; set; } = OrtElz.BOSH;



        public _IslemSonucu()
        {

        }



        public static _IslemSonucu fnCiktiHata_OzelDurumDevamEdilmesin(enYazilar mesaj)
        {
            return new _IslemSonucu(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin, Dil.klYazi.ToYazi(mesaj, false));
        }

        public static _IslemSonucu fnCiktiHata(enYazilar hokmanyMesaj, params string[] msj)
        {
            return fnCiktiHata(Dil.klYazi.ToYazi(hokmanyMesaj, false), msj);
        }

        public string fnVerHataMesajini(string ayirici = null)
        {
            if (ayirici == null) { ayirici = OrtElz.PROBEL; }

            if (ErrorMessage.SafeString() == OrtElz.BOSH)
            {
                // There are three cases. With no message, the text comes only from the Result
                // code; with an unspecified error, the message stands alone; otherwise the code
                // text, the separator and the message are joined through klYazi.Anx.
                return _klYazi_Inner.DB_Mesaji(Result);
            }
            else if (this.Result == enIslemSonucu.Ortak_BelirsizHata)
            {
                return ErrorMessage.SafeString();
            }

            return klYazi.Anx(klYazi.Anx(_klYazi_Inner.DB_Mesaji(Result), ayirici), ErrorMessage);
        }


        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool IsSuccess
        {
            get { return this.Result == enIslemSonucu.Ortak_AllCorrect; }
        }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool IsFailure
        {
            get { return this.IsSuccess == false; }
        }

        //**************************
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]



        public object Tag { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public object TagHint { get; set; }
        //==============


        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public bool sluj_isOzelDurumDevamEdilmesin
        {
            get
            {
                return IsFailure && Result == enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin;
            }
        }

        public _IslemSonucu fnSetHataMesajini(string hataMesaji)
        {
            this.ErrorMessage = hataMesaji;
            return this;
        }
        public _IslemSonucu fnSetNetijani(enIslemSonucu hata, string mesaj = null)
        {
            Result = hata;
            // A null mesaj keeps the current message, so the code can be changed without losing
            // its text.
            if (mesaj != null)
                ErrorMessage = mesaj;
            return this;
        }


        public _IslemSonucu(enIslemSonucu _netije, string HataMesaji) : this()
        {
            fnSetNetijani(_netije, HataMesaji);
        }


        public _IslemSonucu fnSetTag(object yeniTag)
        {
            Tag = yeniTag;
            return this;
        }

        public T fnGetTag<T>()
        {
            // A null Tag gives null for reference types. For a non-nullable value type a null Tag
            // is still unboxed and throws, and a Tag of another type throws InvalidCastException.
            if (Tag == null && typeof(T).IsClass) return default(T);
            return (T)Tag;
        }


        public static _IslemSonucu verOlumluCevap()
        {
            return new _IslemSonucu(enIslemSonucu.Ortak_AllCorrect, OrtElz.BOSH);
        }


        public static _IslemSonucu verOlumluCevap(string mesaj)
        {
            return new _IslemSonucu(enIslemSonucu.Ortak_AllCorrect, mesaj.SafeString());
        }

        public static _IslemSonucu fnCiktiHata(enIslemSonucu _netije)
        {
            return new _IslemSonucu(_netije, OrtElz.BOSH);
        }

        public static _IslemSonucu fnCiktiHata_OzelDurumDevamEdilmesin()
        {
            return fnCiktiHata(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin);
        }

        public static _IslemSonucu fnCiktiHata_OzelDurumDevamEdilmesin(string mesaj)
        {
            return new _IslemSonucu(enIslemSonucu.Ortak_OzelKomut_secildiDevamEdilmesin, mesaj);
        }

        public static _IslemSonucu fnCiktiHata(string hokmanyMesaj, params string[] msj)
        {
            var hd1 = new List<string>();
            if (msj != null) { hd1 = new List<string>(msj); }

            // The required message goes first and the extra parts follow, all joined with
            // OrtElz.PROBEL; Result stays Ortak_BelirsizHata from the default constructor.
            hd1.Insert(0, hokmanyMesaj);

            return new _IslemSonucu().fnSetHataMesajini(String.Join(OrtElz.PROBEL, hd1));
        }


        public static _IslemSonucu fnCiktiHata(Exception exc)
        {
            // exc must not be null. When there is an inner exception, the outer message,
            // OrtElz.NEWLINE_DOUBLE and the inner message become three parts joined by PROBEL.
            var icHata = exc.InnerException;
            var cevap = _IslemSonucu.fnCiktiHata(exc.Message);
            if (icHata != null)
            {
                cevap = _IslemSonucu.fnCiktiHata(exc.Message, OrtElz.NEWLINE_DOUBLE, icHata.Message.SafeString());
            }
            return cevap;
        }

        public _IslemSonucu fnEkleHataMesajina(string ekBu, string ayirici = null)
        {
            // Adding OrtElz.BOSH changes nothing. Otherwise the separator defaults to
            // OrtElz.NEWLINE and is added even when the current message is empty, so the result
            // then starts with it.
            if (!(ekBu == OrtElz.BOSH))
            {
                if (ayirici == null) ayirici = OrtElz.NEWLINE; ;
                this.ErrorMessage = ErrorMessage + ayirici + ekBu;
            }


            return this;
        }

        public _IslemSonucu fnSetTag_Hint(object yeniHint)
        {
            TagHint = yeniHint;
            return this;
        }
    }


}
