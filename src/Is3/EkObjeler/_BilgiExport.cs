using System;
using System.Collections.Generic;

namespace Is3.EkObjeler
{
    /// <summary>
    /// Sistemdeki bazı objelerin excele export ediliyor ve excelde dışarıdan editlenip geri tekrar import edilmek isteniyor. İmport edilirken bazı veri değişiklikleri yapıp db'ye veya json dosyalarını kaydetmek gerekiyor.
    /// Çünkü excele export ederken ya da tam tersi import ederken özellikle bi bilgiyi bazı işlemlerden geçirmek gerekiyor. Örneğin, Prosto_plu'dur, kdv'dir, kdvsiz satış fiyatı'dır vs.
    /// İşte bunların o anki db ile uyum sağlamak icin düzenlenmesi gerekiyor.
    /// </summary>
    public class _BilgiExport<T>
         where T : class
    {

        /// <summary>
        /// Kept in step with lstColumnNames: index i of each list describes the same column.
        /// </summary>
        public List<Func<int, T, object>> _lstDataConverters { get; private set; }


        public List<string> lstColumnNames { get; set; }
        

        public _BilgiExport() { 
            _lstDataConverters = new List<Func<int, T, object>>();
            lstColumnNames = new List<string>();
        }

        /// <summary>
        /// The converter gets an int along with the row. Returns this so calls can be chained.
        /// </summary>
        public _BilgiExport<T> EkleConverter(string columnName , Func<int,T,object> converter) {
            _lstDataConverters.Add(converter);
            lstColumnNames.Add(columnName);
            return this;
        }

        public _BilgiExport<T> EkleConverter(string columnName, Func<T, object> converter)
        {
            // Wrapped to the two-argument form so every column is stored the same way; the int is
            // ignored.
            _lstDataConverters.Add((syc,setirBir) => converter.Invoke(setirBir));
            lstColumnNames.Add(columnName);
            return this;
        }




    }
}
