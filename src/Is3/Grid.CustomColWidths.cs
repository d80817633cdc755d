/*
 * Saves and restores DataGrid column layouts (display position, width and visibility) under a
 * string key, keeping them in a static cache and persisting them through Helper_File. Columns are
 * matched by the id from AttachedOzellikler.GetIdOzel, and columns with an empty id take no part.
 * Restoring by key reads the file only the first time that key is seen, then applies the cached
 * list. Saving builds a fresh snapshot of the grid, compares it by id with the cached one, and
 * writes only when something differs.
 */
using Avalonia.Controls;
using Is3.Islemler;
using System.Linq;
using System;
using System.Collections.Generic;
using Avalonia.Input;
using Is3.Filtre;
using Obnero.Ortak;
using Avalonia.Threading;

namespace Is3
{
    public static class CustomColumnWidths
    {
        /// <summary>
        /// Shared by both key-based methods and created on first use. A key's entry comes from the
        /// file on its first restore, or starts as an empty list on its first save, and is replaced
        /// whenever a save finds a change.
        /// </summary>
        static Dictionary<string, List<ColumnTek>>? enlerDic;

        static Dictionary<string, DataGridColumn> _ver_idli_sutunleri(DataGrid grd)
        {
            Dictionary<string, DataGridColumn> ret = new Dictionary<string, DataGridColumn>();
            foreach (DataGridColumn grdKolon in grd.Columns)
            {
                string kolonId = AttachedOzellikler.GetIdOzel(grdKolon).SafeString();
                if (kolonId != OrtElz.BOSH)
                    ret.YoksaEkle(kolonId, grdKolon);
            }
            return ret;
        }

		public static void fnRestoreColumnWidths(DataGrid grd, List<ColumnTek> lstSutuns)
		{
			if (lstSutuns.isYokElemanBunda())
				return;

			Dictionary<string, DataGridColumn> dicColums = _ver_idli_sutunleri(grd);
			foreach (ColumnTek col in lstSutuns)
			{
				if (dicColums.ContainsKey(col.IdOfColumn))
				{
					DataGridColumn grdKolon = dicColums[col.IdOfColumn];
					// A saved position outside the current column count is skipped, but width and
					// visibility are still applied; with 5 columns, a saved index of 7 moves
					// nothing.
					if (grd.Columns.Count > col.ColumnIndex && col.ColumnIndex >= 0)
					{
						if (grd.FrozenColumnCount > 0)
						{
							//dondurulmustan sonra ise
							if (col.ColumnIndex + 1 > grd.FrozenColumnCount)
								grdKolon.DisplayIndex = col.ColumnIndex;
						}
						else
						{
							grdKolon.DisplayIndex = col.ColumnIndex;
						}
					}
					// Star-sized columns and columns marked to ignore width serialization keep
					// their current width; the others get the saved width as a fixed pixel length.
					if (!grdKolon.Width.IsStar && !AttachedOzellikler.GetIgnoreColumnWidthSerialization(grdKolon))
						grdKolon.Width = new DataGridLength(col.Width);

					if (AttachedOzellikler.GetAllowHideShow(grdKolon))
						grdKolon.IsVisible = col.isVisible;
				}
			}
		}

        /// <summary>
        /// An empty key does nothing. Once a key is cached, later calls reuse that list and never
        /// read the file again.
        /// </summary>
        public static void fnRestoreColumnWidths(string neyinEni, DataGrid grd)
        {
            if (neyinEni.SafeString() == OrtElz.BOSH)
                return;

            OrtElz.IfNull_New(ref enlerDic);
            if (!enlerDic.ContainsKey(neyinEni))
                enlerDic.Add(neyinEni, Helper_File.fnRead_ColumnWidths(neyinEni));

            fnRestoreColumnWidths(grd, enlerDic[neyinEni]);
        }
        
        public static void fnSaveColumnWidths(string neyinEni, DataGrid grd)
        {
            if (neyinEni.SafeString() == OrtElz.BOSH)
                return;

            OrtElz.IfNull_New(ref enlerDic);
            if (!enlerDic.ContainsKey(neyinEni))
                enlerDic.Add(neyinEni, new List<ColumnTek>());

            List<ColumnTek>? enlerListesi = enlerDic[neyinEni];
            OrtElz.IfNull_New(ref enlerListesi);

            List<ColumnTek> lstColumnProps = new List<ColumnTek>() { };
            bool degistirmeliMi = false;
            foreach (var dd in _ver_idli_sutunleri(grd))
            {
                string idOfColumn = dd.Key;
                DataGridColumn column = dd.Value;
                ColumnTek bu = new ColumnTek
                {
                    IdOfColumn = idOfColumn,
                    ColumnIndex = column.DisplayIndex
                };
                // A column with no measured width keeps ColumnTek's default of 150.
                if (column.ActualWidth > 0)
                    bu.Width = column.ActualWidth;

                // A column is recorded as hidden only when hide/show is allowed, the same flag the
                // restore path checks.
                if (!column.IsVisible && AttachedOzellikler.GetAllowHideShow(column))
                    bu.isVisible = false;
                else bu.isVisible = true;

                lstColumnProps.Add(bu);
            }
            // Both lists are sorted by id so that position i pairs the same column; a different
            // count, id, index, width or visibility marks the layout as changed.
            enlerListesi = enlerListesi.OrderBy(bir => bir.IdOfColumn).ToList();
            lstColumnProps = lstColumnProps.OrderBy(bir => bir.IdOfColumn).ToList();
            if (enlerListesi.Count != lstColumnProps.Count)
                degistirmeliMi = true;
            else
            {
                for (int i = 0; i < enlerListesi.Count; i++)
                {
                    ColumnTek eskisidenEli = enlerListesi[i];
                    ColumnTek yeni = lstColumnProps[i];
                    if (eskisidenEli.IdOfColumn != yeni.IdOfColumn)
                    {
                        degistirmeliMi = true;
                        break;
                    }
                    if (eskisidenEli.ColumnIndex != yeni.ColumnIndex)
                    {
                        degistirmeliMi = true;
                        break;
                    }
                    if (eskisidenEli.Width != yeni.Width)
                    {
                        degistirmeliMi = true;
                        break;
                    }
                    if (eskisidenEli.isVisible != yeni.isVisible)
                    {
                        degistirmeliMi = true;
                        break;
                    }
                }
            }
            if (degistirmeliMi)
            {
                try
                {
                    // The cache is replaced before the write, so an exception from the write is
                    // swallowed and leaves the new layout cached but not stored.
                    enlerDic[neyinEni] = lstColumnProps;
                    Islemler.Helper_File.fnWrite_ColumnWidths(neyinEni, lstColumnProps);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// One saved column entry; it defaults to a width of 150 and visible.
        /// </summary>
        public class ColumnTek
        {
            public string IdOfColumn { get; set; } = OrtElz.BOSH;

            public double Width { get; set; } = 150;

            public int ColumnIndex { get; set; }

            public bool isVisible { get; set; } = true;
        }
    }
}
