/*
 * Two property attributes describe how object properties are shown. One carries one to three
 * application parts as a read-only list. The other records which object part a property is, its
 * text key, an optional group text key and flags. Its display name is derived from the text keys,
 * and certain parts can be flagged as skippable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler {
    [AttributeUsage(AttributeTargets.Property)]
    public class _attrib_GUI_GorunebilirlikEnUst : Attribute {
        public ReadOnlyCollection<enAppPart> parcalar { get; private set; }

        public _attrib_GUI_GorunebilirlikEnUst(enAppPart parca) {
            olusturParcalari(new List<enAppPart>() { parca });
        }

        public _attrib_GUI_GorunebilirlikEnUst(enAppPart parca1, enAppPart parca2) {
            olusturParcalari(new List<enAppPart>() { parca1, parca2 });
        }

        public _attrib_GUI_GorunebilirlikEnUst(enAppPart parca1, enAppPart parca2, enAppPart parca3) {
            olusturParcalari(new List<enAppPart>() { parca1, parca2, parca3 });
        }

        /// <summary>
        /// Wrapping the list stops callers from changing the parts after construction; only the
        /// three constructors fill it.
        /// </summary>
        private void olusturParcalari(List<enAppPart> liste) {
            parcalar = new ReadOnlyCollection<enAppPart>(liste);
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class _attrib_ObjeParcasi : Attribute {
        public string slujParcaAdi {
            get {
                // With a group set, the name is the group text, a padded separator and the field
                // text; otherwise only the field text.
                if(yaziGrupEnumi != enYazilar.other_category_qstMarksUnknown) {
                    return klYazi.ToYazi(yaziGrupEnumi, false) + OrtElz.inProbel(OrtElz.SIMGE_SAGA) + klYazi.ToYazi(yaziEnumi, false);
                }
                return klYazi.ToYazi(yaziEnumi, false);
            }
        }
        public _enParca_Objenin parca { get; private set; }
        public bool isPrimaryField { get; private set; }

        /// <summary>
        /// Text-only constructors mark the property as the generic part and as a primary field.
        /// </summary>
        public _attrib_ObjeParcasi(enYazilar yazi, bool canBeDisplayedWithoutConversion = true)
            : this(_enParca_Objenin._jenerikParca, yazi, true, canBeDisplayedWithoutConversion) {
        }

        public _attrib_ObjeParcasi(enYazilar yazi, enYazilar yaziGrup, bool canBeDisplayedWithoutConversion = true)
            : this(_enParca_Objenin._jenerikParca, yazi, true, canBeDisplayedWithoutConversion) {
            // Runs after the chained constructor, so the group key overrides the initializer's
            // unknown default.
            yaziGrupEnumi = yaziGrup;
        }

        public bool canDisplayWithoutConversion { get; private set; } = true;
        public enYazilar yaziEnumi { get; private set; } = enYazilar.other_category_qstMarksUnknown;
        public enYazilar yaziGrupEnumi { get; private set; } = enYazilar.other_category_qstMarksUnknown;

        /// <summary>
        /// Property initializers run before this body, so every explicit argument here replaces its
        /// default.
        /// </summary>
        public _attrib_ObjeParcasi(_enParca_Objenin _parca, enYazilar _yazi, bool _isPrimaryField = true, bool canBeDisplayedWithoutConversion = true) {
            parca = _parca;
            isPrimaryField = _isPrimaryField;
            canDisplayWithoutConversion = canBeDisplayedWithoutConversion;
            yaziEnumi = _yazi;
        }

        public bool canBeSkipped {
            get {
                // Only these four ortak_uytgeme parts are reported as skippable; every other part,
                // the generic one included, returns false.
                if(parca == _enParca_Objenin.ortak_uytgeme_baza || parca == _enParca_Objenin.ortak_uytgeme_device || parca == _enParca_Objenin.ortak_uytgeme_tarih || parca == _enParca_Objenin.ortak_uytgeme_terminal) {
                    return true;
                }
                return false;
            }
        }
    }
}
