/*
 * Describes one readable property of an entity type T as a column: its name, a getter that pulls
 * the value from an instance, a static field name used for Excel export, a GUI label and a
 * preferred cell format. The static _ekle helpers build a descriptor, append it to a list the
 * caller supplies and return it, so the fluent setters can be chained onto the result.
 */
using Is3.Islemler;
using Obnero.Ortak;
using System.Collections.Generic;
using Is3.Dil;

namespace Is3.Desc
{
    public class _DescParcaObjeninTemel<T> where T : _TemelObje_02_Id, _I_IdVeAdiVeKoduTxt
    {
        /// <summary>
        /// Because these fields are static in a generic class, each closed type T gets its own pair
        /// of lists.
        /// </summary>
        internal static List<_DescParcaObjeninTemel<T>> _lstInfos;
        internal static List<_DescParcaObjeninTemel<T>> _lstInfos2;

        public string propertyName { get; set; } = OrtElz.BOSH;
        public System.Func<T, object> propertyValueGetter { get; set; }
        public string excelExportStatikFieldName { get; set; } = OrtElz.BOSH;

        /// <summary>
        /// The label is a delegate, so the text is looked up each time it is read rather than fixed
        /// when the descriptor is built.
        /// </summary>
        public System.Func<string> guiLabel { get; set; } = delegate { return klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown); };
        public Is3.Tipler._enCellDataFormat preferredNumericDataFormat { get; set; } = Tipler._enCellDataFormat.Text;

        public _DescParcaObjeninTemel() { }

        public _DescParcaObjeninTemel(string propName, string statikField, System.Func<T, object> valueGetter)
        {
            propertyName = propName;
            excelExportStatikFieldName = statikField;
            propertyValueGetter = valueGetter;
        }

        /// <summary>
        /// A null argument leaves the current label unchanged. Otherwise the supplied text is
        /// passed through klYazi._guiLabel&lt;T&gt; on every read.
        /// </summary>
        public _DescParcaObjeninTemel<T> _setGuiLabel(System.Func<string> yazi)
        {
            if (yazi != null)
                guiLabel = delegate { return klYazi._guiLabel<T>(yazi.Invoke()); };
            return this;
        }
        public _DescParcaObjeninTemel<T> _setDataFormat(Is3.Tipler._enCellDataFormat format)
        {
            preferredNumericDataFormat = format;
            return this;
        }


        internal static _DescParcaObjeninTemel<T> _ekle(List<_DescParcaObjeninTemel<T>> buna, string propName, string exportStatikFieldName, System.Func<T, object> getter)
        {
            var r = new _DescParcaObjeninTemel<T>(propName, exportStatikFieldName, getter);
            buna.Add(r);
            return r;
        }

        internal static _DescParcaObjeninTemel<T> _ekle(List<_DescParcaObjeninTemel<T>> buna, string propName, string exportStatikFieldName, System.Func<T, object> getter, System.Func<string> uiLabel)
        {
            var r0 = _ekle(buna, propName, exportStatikFieldName, getter);
            r0._setGuiLabel(uiLabel);
            return r0;
        }
    }
}
