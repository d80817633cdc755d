/*
 * Describes the ten columns of a list view. Slot 0 is the name column, visible and headed by the
 * localized name text from the start. Slots 1 to 9 begin hidden with empty headers. Callers chain
 * fnSetSutun calls to fill slots; headers are stored as functions, so the text is resolved each
 * time it is read.
 */
using System;
using System.Collections.Generic;
using Avalonia.Media;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;

namespace Is3.Islemler {
    public class _InfoTekSutun {
        public bool isVisible { get; set; }
        public _enAlign hiza { get; set; }
        public TextAlignment sluj_hiza {
            get {
                // Maps alignment to Avalonia text alignment: center to Center, end to Right, and
                // any other value, the _belirsiz default included, to Left.
                if(hiza == _enAlign.center) {
                    return TextAlignment.Center;
                }
                if(hiza == _enAlign.end) {
                    return TextAlignment.Right;
                }
                return TextAlignment.Left;
            }
        }
        public Func<string> header { get; set; } = () => OrtElz.BOSH;
    }

    public class _InfoSutunsAll {
        private List<_InfoTekSutun> lstSutuns;

        public _InfoTekSutun adi => this[0];
        public _InfoTekSutun ek1 => this[1];
        public _InfoTekSutun ek2 => this[2];
        public _InfoTekSutun ek3 => this[3];
        public _InfoTekSutun ek4 => this[4];
        public _InfoTekSutun ek5 => this[5];
        public _InfoTekSutun ek6 => this[6];
        public _InfoTekSutun ek7 => this[7];
        public _InfoTekSutun ek8 => this[8];
        public _InfoTekSutun ek9 => this[9];

        /// <summary>
        /// Only slot 1 is checked: with ek1 hidden this is true even if ek2 is visible.
        /// </summary>
        public bool isNameColumnOnly => ek1 == null || !ek1.isVisible;

        public _InfoTekSutun this[int sayac] {
            get {
                // Indexes outside 0 to 9 give null instead of throwing.
                if(sayac < 0 || sayac > 9) {
                    return null;
                }
                return lstSutuns[sayac];
            }
        }

        public _InfoSutunsAll() {
            lstSutuns = new List<_InfoTekSutun>();
            _InfoTekSutun adySutuny = new _InfoTekSutun() {
                header = () => klYazi.ToYazi(enYazilar.common_label_name, false),
                isVisible = true
            };
            lstSutuns.Add(adySutuny);
            for(int i = 1; i < 10; i++) {
                lstSutuns.Add(new _InfoTekSutun());
            }
        }

        public _InfoSutunsAll fnSetSutun(int siraNo, enYazilar header, bool isVisible = true, _enAlign hiza = _enAlign._belirsiz) {
            // Wrapping the key in a lambda defers lookup, so the header follows the current
            // language.
            return fnSetSutun(siraNo, () => klYazi.ToYazi(header, false), isVisible, hiza);
        }

        public _InfoSutunsAll fnSetSutun(int siraNo, Func<string> header, bool isVisible = true, _enAlign hiza = _enAlign._belirsiz) {
            // For the name column only the header changes; its visibility and alignment stay as
            // set in the constructor.
            if(siraNo == 0) {
                lstSutuns[0].header = header;
            } else if(siraNo > 0 && siraNo < 10) {
                lstSutuns[siraNo].header = header;
                lstSutuns[siraNo].isVisible = isVisible;
                lstSutuns[siraNo].hiza = hiza;
            }
            // Out-of-range slots are ignored silently, and this is returned so calls can be
            // chained.
            return this;
        }
    }
}
