/*
 * Builds localized result messages for database operations, printing, file saves and errors, and
 * keeps them in two static in-memory logs: a message list kept newest first and a list of global
 * warnings paired with actions. The operation reporters resolve a control object for the entity
 * type, turn the operation and its outcome into text, and pass it to JenerikDmlResul, which joins
 * it with type and instance identifiers and posts it. Each posting goes through fnMesajEkle, which
 * timestamps on the calling thread and changes the list and shared UI state only inside a
 * main-thread callback. Global warnings follow the same main-thread rule.
 */
using Obnero.Ortak;
using System.Data.Common;
using Is3.Tipler;
using Is3.Dil;
using Is3.EkObjeler;
using System;
using System.Collections.Generic;
using LANTAFEN;

namespace Is3.Islemler {

    public static class HataBelirsiz {
        private static List<string> _mesajlar;
        private static List<Ikili<string, Action>> _lstGlobalUyarilar;

        /// <summary>
        /// Success is read only from islemSonucu.IsSuccess; the returned text has also already been
        /// posted to the message list as a side effect.
        /// </summary>
        public static string DmlResultOf_Ekle<T>(this T buObje, _IslemSonucu islemSonucu) where T : _TemelObje_02_Id
        { return DmlResultOf__TEMEL((buObje), enDbIslemi.Ekle, islemSonucu.IsSuccess); }

        public static string DmlResultOf_Degistir<T>(this T buObje, _IslemSonucu islemSonucu) where T : _TemelObje_02_Id
            => DmlResultOf__TEMEL(buObje, enDbIslemi.Degistir, islemSonucu.IsSuccess); 

        public static string DmlResultOf_Sil<T>(this T buObje, _IslemSonucu islemSonucu) where T : _TemelObje_02_Id
            => DmlResultOf__TEMEL(buObje, enDbIslemi.Sil, islemSonucu.IsSuccess);

        
        /// <summary>
        /// netije picks the success or failure text; a supplied exception adds its message to the
        /// object text, so one line can carry both the failure and its cause.
        /// </summary>
        public static void onPrintResult(bool netije, string objeStringHali, Exception? exc = null) {
           var mesaj = klYazi.ToYazi(enYazilar.action_msg_printedSuccessfully);          
            if (!netije) {
                mesaj = klYazi.ToYazi(enYazilar.action_error_failedToPrint);
            }

            if (exc != null) {             
                objeStringHali = klYazi.Anx_CLN(objeStringHali) + exc.Message.SafeString();
            }

            fnMesajEkle(klYazi.Anx(klYazi.Anx(mesaj, OrtElz.VIRGUL), objeStringHali));
        }


        /// <summary>
        /// Maps the operation and outcome to text, then takes the type and instance identifiers
        /// from the pre-DML control object registered for T, so what is shown depends on that
        /// control object and not on buObje itself.
        /// </summary>
        public static string DmlResultOf__TEMEL<T>(this T buObje, enDbIslemi tipIslemin, bool isBasarili) where T : _TemelObje_02_Id
        {

            var vonMes = _Ortak_enDbIslemi_ToString(tipIslemin, isBasarili);
            var ctrlObj = BazDbInfo.verPreDmlControlObject<T>();
            return JenerikDmlResul(
                _Ortak_enDbIslemi_ToString(tipIslemin, isBasarili),
                ctrlObj.FriendlyTypeName(buObje),
                ctrlObj.ADI_ForDml_HataBelirsizde(buObje));
        }

        /// <summary>
        /// Has its own success/failure message pair from _klYazi_Inner.DB_Mesaji because
        /// _Ortak_enDbIslemi_ToString covers only insert, update and delete; only IsFailure selects
        /// the failure text.
        /// </summary>
        public static string DmlResultOf_YanlisOlarakIsaretle<T>(this T buObje, _IslemSonucu islemSonucu) where T : _TemelObje_02_Id
        {
            string vonMes = _klYazi_Inner.DB_Mesaji(enIslemSonucu.EKD_YanlisOlarakIsaretle_Basarili);
            if (islemSonucu.IsFailure)
            {
                vonMes = _klYazi_Inner.DB_Mesaji(enIslemSonucu.EKD_YanlisOlarakIsaretle_Basarisiz);
            }
            var ctrlObj = BazDbInfo.verPreDmlControlObject<T>();

            return JenerikDmlResul(
                vonMes,
                ctrlObj.FriendlyTypeName(buObje),
                ctrlObj.ADI_ForDml_HataBelirsizde(buObje));
        }

        public static string JenerikDmlResul(enDbIslemi islemTipi, bool isBasarili, string objectTypeIdentifier, string objectInstanceIdentifier)
        {
            return JenerikDmlResul(
                _Ortak_enDbIslemi_ToString(islemTipi, isBasarili),
                objectTypeIdentifier,
                objectInstanceIdentifier);
        }

        /// <summary>
        /// Both identifiers go through SafeString and are compared with OrtElz.BOSH, and the branch
        /// is picked from the non-empty ones: with both set the result is dmlResult, type and
        /// instance joined by OrtElz.VIRGUL; with one set only that one follows dmlResult.
        /// </summary>
        public static string JenerikDmlResul(string dmlResult, string objectTypeIdentifier, string objectInstanceIdentifier)
        {
            objectTypeIdentifier = objectTypeIdentifier.SafeString();
            objectInstanceIdentifier = objectInstanceIdentifier.SafeString();
            string buHamle = OrtElz.BOSH;
            if (objectInstanceIdentifier != OrtElz.BOSH && objectTypeIdentifier != OrtElz.BOSH)
            {
                buHamle = dmlResult + OrtElz.VIRGUL + objectTypeIdentifier + OrtElz.VIRGUL + objectInstanceIdentifier;
            } else if (objectTypeIdentifier != OrtElz.BOSH) {
                buHamle = dmlResult + OrtElz.VIRGUL + objectTypeIdentifier;
            } else if (objectInstanceIdentifier != OrtElz.BOSH) {
                buHamle = dmlResult + OrtElz.VIRGUL + objectInstanceIdentifier;
            } else {
                // With neither identifier present, two unknown markers stand in for them, so the
                // message still has its three-part shape.
                buHamle = dmlResult + OrtElz.VIRGUL + klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown) + OrtElz.VIRGUL + klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown);
            }
            // The text is posted here as well as returned, so callers must not post it again or it
            // appears twice.
            fnMesajEkle(buHamle);
            return buHamle;
        }

        public static bool HasGlobalUyari { get; set; }

        /// <summary>
        /// The wall-clock time-of-day prefix has no date, so messages from different days cannot be
        /// told apart by it.
        /// </summary>
        private static string _fnPreProssessTheMessage(string mesaj)
        { return DateTime.Now.ToString("HH:mm:ss") + OrtElz.inProbel(OrtElz.MINUS) + mesaj; }
        private static void _fnInnerMesajEkle(string mesaj)
        { mesajlar.Insert(0, mesaj); }

        public static List<string> mesajlar
        {
            // The backing field is passed by ref, which lets the helper assign the shared static
            // field.
            get { return OrtElz.IfNull_New(ref _mesajlar); }
        }

        public static List<Ikili<string, Action>> lstGlobalUyarilar
        {
            get { return OrtElz.IfNull_New(ref _lstGlobalUyarilar); }
        }

        public static void fnReportDosyaKayit_OK()
        {
            fnMesajEkle(enYazilar.common_msg_successfullySavedToFile);
        }


        public static void fnReportDosyaKayit_Failed()
        {
            fnMesajEkle(enYazilar.common_error_failedToSaveToFile);
        }

        public static void fnMesajEkle(string mesaj)
        {
            // The timestamp is taken on the calling thread, so it records when the message was
            // raised rather than when the main thread ran the callback.
            mesaj = _fnPreProssessTheMessage(mesaj);
            OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                _fnInnerMesajEkle(mesaj);
                OrtElzNonStatic.Instance.SonkyWaka = mesaj;
                // The null-conditional call means nothing happens here when no narrow-screen
                // handler has been set.
                UiUtils.fnNotifyOnNarrowScreen?.Invoke(mesaj);
            });
        }

        public static void fnUyariGlobalEkle(string mesaj, Action aksiyon)
        {
            OrtElz.OnZalsafenPlatform.InvokeOnMainThread(() =>
            {
                _fnGlobalUyariEkle(mesaj, aksiyon);
                OrtElzNonStatic.Instance.sluj_isActiveGlobalUyarilar = true;
            });
        }

        public static void fnMesajEkle(enYazilar mesaj)
        {
            fnMesajEkle(Is3.Dil.klYazi.ToYazi(mesaj));
        }

        public static void fnMesajEkle(Exception hata)
        {
            fnMesajEkle(_IslemSonucu.fnCiktiHata(hata).fnVerHataMesajini());
        }

        /// <summary>
        /// With varsaEkle true only failed results are posted; with false the result's message is
        /// posted whenever it is non-empty, whether or not the operation succeeded.
        /// </summary>
        public static void fnMesajEkle(_IslemSonucu hata, bool varsaEkle = true)
        {
            if (varsaEkle)
            {
                if (hata.IsFailure)
                {
                    fnMesajEkle(hata.fnVerHataMesajini());
                }
            } else {
                string mesaj = hata.fnVerHataMesajini();
                if (!mesaj.isBosh()) { fnMesajEkle(mesaj); }
            }
        }

        private static string _fnGlobalUyariEkle(string mesaj, Action aksiyon)
        {
            // Only the stored entry carries the date-and-time prefix; the returned string is the
            // original message.
            var sonuc = klYazi.Anx_CLN(UzantilarOrtak.FormatlaTarihi(DateTime.Now, saatIle:true)) + mesaj;
            lstGlobalUyarilar.Add(new Ikili<string, Action>(sonuc, aksiyon));
            HasGlobalUyari = true;
            return mesaj;
        }

        /// <summary>
        /// Covers exactly the insert, update and delete operations, each with a success and a
        /// failure text.
        /// </summary>
        private static string _Ortak_enDbIslemi_ToString(enDbIslemi tipIslemin, bool isBasarili) {
            string buHamle = OrtElz.BOSH;
            if (tipIslemin == enDbIslemi.Ekle) {
                if (isBasarili)
                {
                    buHamle = klYazi.ToYazi(enYazilar.action_msg_newItemSavedSuccessfully);
                } else {
                    buHamle = klYazi.ToYazi(enYazilar.action_error_failedToSaveNewItem);
                }
            } else if (tipIslemin == enDbIslemi.Degistir) {
                if (isBasarili)
                {
                    buHamle = klYazi.ToYazi(enYazilar.action_msg_modificationsSavedSuccessfully);
                } else {
                    buHamle = klYazi.ToYazi(enYazilar.action_error_failedToSaveModifications);
                }
            } else if (tipIslemin == enDbIslemi.Sil) {
                if (isBasarili)
                {
                    buHamle = klYazi.ToYazi(enYazilar.action_msg_deletedSuccessfully);
                } else {
                    buHamle = klYazi.ToYazi(enYazilar.action_error_failedToDelete);
                }
            } else
            {
                // Any other enDbIslemi value throws, which also aborts the DmlResultOf and
                // JenerikDmlResul callers before anything is posted.
                throw new Exception("HataBelirsiz.DbIslemiSonucu tipIslemin??");
            }
            return buHamle;
        }
    }
}
