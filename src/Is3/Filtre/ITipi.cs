/*
 * Contract for an object that exposes its element type and list, builds a TekFiltreModeli for a
 * given PropertyInfo, and runs filtering or sorting by such a model.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Is3.Filtre
{

    public interface ITipi
    {
        System.Type Tipi { get; }
        IList SourceCollection { get; }

        TekFiltreModeli VerFiltreyi(PropertyInfo nfo);

        void DoFilter();
        void DoSort(TekFiltreModeli bununla);
    }
}
