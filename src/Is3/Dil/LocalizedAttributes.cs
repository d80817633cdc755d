/*
 * Two of these attributes give a property grid or similar UI a display name, and the third gives a
 * category, all looked up from enYazilar keys through klYazi whenever the text is read rather than
 * fixed at compile time. The single-key display name can append a free-text hint in brackets. The
 * combined variant joins two or three translated parts with a separator symbol. The category
 * attribute ignores the category string the base class hands it and upper-cases its own translated
 * text.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Is3.Dil
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// Translation key; the displayed text is resolved from it on each read of DisplayName, so
        /// it reflects whichever language klYazi is using at that moment.
        /// </summary>
        public enYazilar _hangiYazi { get; private set; } = enYazilar.common_label_name;
        public String _hint { get; private set; } = Obnero.Ortak.OrtElz.BOSH;

        public LocalizedDisplayNameAttribute(enYazilar hangiYazi)
        {
            _hangiYazi = hangiYazi;
        }

        public LocalizedDisplayNameAttribute(enYazilar hangiYazi, String hint)
        {
            _hangiYazi = hangiYazi;
            // The hint is stored after passing through SafeString; an empty result makes
            // DisplayName fall back to the plain translated text.
            _hint = Obnero.Ortak.Uzantilar_String.SafeString(hint);
        }

        public override string DisplayName
        {
            get
            {
                if (Obnero.Ortak.Uzantilar_String.isBosh(_hint))
                {
                    return klYazi.ToYazi(_hangiYazi);
                }
                else
                {
                    // With a hint the text goes through Anx_SPC and is followed by the bracketed
                    // hint, e.g. key text "Name" and hint "x" give the name text, a space, then
                    // the bracket-wrapped x.
                    return klYazi.Anx_SPC(_hangiYazi) + Obnero.Ortak.OrtElz.inSqBrackets(_hint);
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class LocalizedCategoryAttribute : CategoryAttribute
    {
        private enYazilar _hangiYazi = enYazilar.common_label_name;

        public LocalizedCategoryAttribute(enYazilar hangiYazi)
        {
            _hangiYazi = hangiYazi;
        }

        /// <summary>
        /// The base CategoryAttribute calls this when its category is read; the value argument is
        /// not used, and the translated text is upper-cased with the current culture's rules.
        /// </summary>
        protected override string GetLocalizedString(string value)
        {
            return klYazi.ToYazi(_hangiYazi).ToUpper();
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute_Combined : DisplayNameAttribute
    {
        public enYazilar _parca1 { get; private set; } = enYazilar.common_label_name;
        public enYazilar _parca2 { get; private set; } = enYazilar.common_label_name;
        /// <summary>
        /// other_category_qstMarksUnknown acts as the "no third part" marker: while _parca3 holds
        /// it, DisplayName shows only two parts.
        /// </summary>
        public enYazilar _parca3 { get; private set; } = enYazilar.other_category_qstMarksUnknown;

        /// <summary>
        /// Optional string piece
        /// </summary>
        public String _hint { get; private set; } = Obnero.Ortak.OrtElz.BOSH;

        public LocalizedDisplayNameAttribute_Combined(enYazilar parca1, enYazilar parca2)
        {
            _parca1 = parca1;
            _parca2 = parca2;
        }

        public LocalizedDisplayNameAttribute_Combined(enYazilar parca1, enYazilar parca2, enYazilar parca3)
        {
            _parca1 = parca1;
            _parca2 = parca2;
            _parca3 = parca3;
        }

        public LocalizedDisplayNameAttribute_Combined(enYazilar parca1, enYazilar parca2, String hint)
        {
            _parca1 = parca1;
            _parca2 = parca2;
            _hint = Obnero.Ortak.Uzantilar_String.SafeString(hint);
        }

        public LocalizedDisplayNameAttribute_Combined(enYazilar parca1, enYazilar parca2, enYazilar parca3, String hint)
        {
            _parca1 = parca1;
            _parca2 = parca2;
            _parca3 = parca3;
            _hint = Obnero.Ortak.Uzantilar_String.SafeString(hint);
        }

        public LocalizedDisplayNameAttribute_Combined(enYazilar parca1, enYazilar parca2, enYazilar parca3, enYazilar hint)
        {
            _parca1 = parca1;
            _parca2 = parca2;
            _parca3 = parca3;
            // Unlike the parts, this enum hint is translated once here at construction, so it
            // keeps the language that was active when the attribute was created.
            _hint = Obnero.Ortak.Uzantilar_String.SafeString(klYazi.ToYazi(hint));
        }

        public override string DisplayName
        {
            get
            {
                if (Obnero.Ortak.Uzantilar_String.isBosh(_hint))
                {
                    // Parts are joined with SIMGE_SAGA padded by inProbel; the third part is
                    // appended only when it is not the marker value.
                    if (_parca3 == enYazilar.other_category_qstMarksUnknown)
                    {
                        return klYazi.ToYazi(_parca1) + Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.SIMGE_SAGA) + klYazi.ToYazi(_parca2);
                    }
                    else
                    {
                        return klYazi.ToYazi(_parca1) + Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.SIMGE_SAGA) + klYazi.ToYazi(_parca2) + Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.SIMGE_SAGA) + klYazi.ToYazi(_parca3);
                    }
                }
                else
                {
                    if (_parca3 == enYazilar.other_category_qstMarksUnknown)
                    {
                        // With a hint, the last shown part goes through Anx_SPC and the bracketed
                        // hint follows it.
                        return klYazi.ToYazi(_parca1) + Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.SIMGE_SAGA) + klYazi.Anx_SPC(_parca2) + Obnero.Ortak.OrtElz.inSqBrackets(_hint);
                    }
                    else
                    {
                        return klYazi.ToYazi(_parca1) + Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.SIMGE_SAGA) + klYazi.ToYazi(_parca2) + Obnero.Ortak.OrtElz.inProbel(Obnero.Ortak.OrtElz.SIMGE_SAGA) + klYazi.Anx_SPC(_parca3) + Obnero.Ortak.OrtElz.inSqBrackets(_hint);
                    }
                }
            }
        }
    }
}
