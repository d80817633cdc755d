/*
 * Decides whether status values pass a chosen status filter, either one value or a whole list. The
 * list version passes when any element meets the test, except for SifirOlanlar, which needs every
 * element to be zero. Each instance also gets its own random UniqueId.
 */
using Obnero.Ortak;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Is3.Islemler.Raporlar;

public class _rprBase : I_UniqueId
{
    /// <summary>
    /// Hepsi and any filter value not listed here pass. An empty list fails every filter except
    /// Hepsi and SifirOlanlar; SifirOlanlar accepts it. Example: {0, -3} passes
    /// KucukOlanlarSifirdan and FarkliOlanlarSifirdan, but fails BuyukOlanlarSifirdan and
    /// SifirOlanlar.
    /// </summary>
    public static bool fnIsDurumFiltreyeUyuyor(List<decimal> lstDrms, Tipler._enDurumTipiFiltre tipDurumFiltrenin)
    {
        switch (tipDurumFiltrenin)
        {
            case Tipler._enDurumTipiFiltre.Hepsi:
                return true;
            case Tipler._enDurumTipiFiltre.BuyukOlanlarSifirdan:
                return lstDrms.Where(bir => bir > 0m).Count() > 0;
            case Tipler._enDurumTipiFiltre.KucukOlanlarSifirdan:
                return lstDrms.Where(bir => bir < 0m).Count() > 0;
            case Tipler._enDurumTipiFiltre.SifirOlanlar:
                // Without this early return an empty list would also pass, because no element
                // would be non-zero; the return makes that case explicit.
                if (lstDrms.Count == 0) return true;
                return lstDrms.Where((bir) => bir != 0m).Count() == 0;
            case Tipler._enDurumTipiFiltre.FarkliOlanlarSifirdan:
                return lstDrms.Where((bir) => bir != 0m).Count() > 0;
            default:
                return true;
        }
    }

    /// <summary>
    /// A new Guid is set once per instance at construction, so two reports with the same data still
    /// have different ids.
    /// </summary>
    public Guid UniqueId { get; } = Guid.NewGuid();
    /// <summary>
    /// This is the single-value form of the list check. The result stays false unless the filter's
    /// test holds, so an unlisted filter value fails here, while the list version lets it pass.
    /// </summary>
    public static bool fnIsDurumFiltreyeUyuyor(decimal durum, Tipler._enDurumTipiFiltre tipDurumFiltrenin)
    {
        if (tipDurumFiltrenin == Tipler._enDurumTipiFiltre.Hepsi) return true;
        bool fretdessin = false;
        if (tipDurumFiltrenin == Tipler._enDurumTipiFiltre.BuyukOlanlarSifirdan)
        {
            if (durum > 0m) fretdessin = true;
        }
        else if (tipDurumFiltrenin == Tipler._enDurumTipiFiltre.FarkliOlanlarSifirdan)
        {
            if (durum != 0m) fretdessin = true;
        }
        else if (tipDurumFiltrenin == Tipler._enDurumTipiFiltre.KucukOlanlarSifirdan)
        {
            if (durum < 0m) fretdessin = true;
        }
        else if (tipDurumFiltrenin == Tipler._enDurumTipiFiltre.SifirOlanlar)
        {
            if (durum == 0m) fretdessin = true;
        }
        return fretdessin;
    }
}
