/*
 * Holds two observable lists of YekeGulp entries, lstGulplar_Acyk and lstGulplar_Yapyk. Both are
 * serialized and tagged as object parts through _attrib_ObjeParcasi. Each getter passes its
 * backing field by ref to OrtElz.IfNull_New, which lets that call replace a null field.
 * fnHangiTarihSonunaKadarKapali reads only lstGulplar_Yapyk and returns the latest end date among
 * its entries. The display name depends on whether Id passes isSlujId. Otherwise it uses Kesh and
 * the counteragent id that BazDbInfo derives from Id.
 */
#pragma warning disable

using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using Newtonsoft.Json;

namespace Is3.Islemler
{
    #region 01_Temel

    #region vb001_swerka_gulp

    [JsonObject(MemberSerialization.OptIn)] // [Serializable] changed to [JsonObject] keeps not serialized things not serialized
    [OptInSerialize]                       // [DataContract] keeps serialized things serialized
    public class Swerka_Gulp : _TemelObje_02_Id, _I_IdAdi<string>
    {
        #region Class Props

        private ObservableCollection<YekeGulp> _lstGulplar_Acyk;

        [JsonProperty()]
        [_attrib_ObjeParcasi(_enParca_Objenin.swerka_gulplar_acyk, enYazilar.reviseLock_ones_unlockedLowercase, true, false)]
        public ObservableCollection<YekeGulp> lstGulplar_Acyk
        {
            get { return OrtElz.IfNull_New(ref _lstGulplar_Acyk); }
            set
            {
                _lstGulplar_Acyk = value;
                OnPropertyChanged("lstGulplar_Acyk");
            }
        }

        private ObservableCollection<YekeGulp> _lstGulplar_Yapyk;

        [JsonProperty()]
        [_attrib_ObjeParcasi(_enParca_Objenin.swerka_gulplar_yapyk, enYazilar.reviseLock_ones_lockedLowercase, true, false)]
        public ObservableCollection<YekeGulp> lstGulplar_Yapyk
        {
            get { return OrtElz.IfNull_New(ref _lstGulplar_Yapyk); }
            set
            {
                _lstGulplar_Yapyk = value;
                OnPropertyChanged("lstGulplar_Yapyk");
            }
        }

        #endregion

        public Swerka_Gulp() : base(true)
        {
            // These assignments go through the setters, so each one raises OnPropertyChanged for
            // its list.
            lstGulplar_Acyk = null;
            lstGulplar_Yapyk = null;
        }

        #region FUNCTIONS


        public DateTime fnHangiTarihSonunaKadarKapali()
        {
            // First throws on an empty sequence, so the query runs only when isVarElemanBunda
            // passes.
            if (lstGulplar_Yapyk.isVarElemanBunda())
            {
                // Each entry's HangiTarihVeSaateInclusiveEtkili is turned into an end date by
                // toTarihSon. The dates are sorted descending and the first is taken, which is the
                // maximum: end dates on day 3 and day 10 yield day 10.
                DateTime nEaryat = lstGulplar_Yapyk
                    .Select(bir => bir.HangiTarihVeSaateInclusiveEtkili.toTarihSon())
                    .OrderByDescending(bir => bir)
                    .First();

                return nEaryat;
            }

            return DateTimeOffset.MinValue.UtcDateTime;
        }
        #endregion

        #region IMPLEMENTATIONS

        // ReSharper disable once InconsistentNaming
        public new string I_sluj_Id
        {
            get { return Id; }
        }

        public string I_sluj_Adi
        {
            get
            {
                // An Id that passes isSlujId gets the global-lock text and skips the cache and the
                // counteragent lookup entirely.
                if (Id.isSlujId())
                {
                    return klYazi.ToYazi(enYazilar.reviseLock_globalLockOfTheDb);
                }

                string sonE = klYazi.ToYazi(enYazilar.reviseLock_ofTheCounteragent);

                // Before the cache is initialized, only the generic counteragent label is
                // returned, without the name.
                if (!Kesh.sluj_WasCacheInitialized)
                {
                    return sonE;
                }

                string nO = Kesh.Get._iSlujKAg(sluj_MustKimeDegisli);
                return klYazi.Anx_SPC(sonE) + nO;
            }
        }

        public string sluj_MustKimeDegisli
        {
            get
            {
                return BazDbInfo.Id_KAgent_From_SwerkaGulp(Id);
            }
        }
        #endregion
    }

    #endregion

    #endregion
}
