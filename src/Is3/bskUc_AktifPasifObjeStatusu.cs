/*
 * Popup selector over the statuses in TiplerCols.lst_ObjeStatuslari; it shows the chosen status's
 * text and paints the control's background with that status's color.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Is3.Converters;
using Is3.Desc;
using Is3.Dil;
using Is3.Tipler;
using Obnero.Ortak;
using System;
using System.Linq;

namespace Is3 {

	public class bskUc_AktifPasifObjeStatusu : bskUcGeneric_selectFromPopup {
		public bskUc_AktifPasifObjeStatusu() : base(TiplerCols.lst_ObjeStatuslari.Cast<_I_IdAdi<long>>().ToList())	{
		}
		public override void fnSetYazi_ASIL(long secilen, TextBlock _tb)
		{
			string yaziGt = klYazi.ToYazi(enYazilar.other_category_qstMarksUnknown, false);
			// If the status lookup fails, the unknown-marker text stays; if only the color
			// conversion fails, the status text stays; either failure paints the background white.
			try {
				var DAHA = desc_tip_objeStatusu.verStatusu((enObjeStatusu)secilen);
				var brString = DAHA.FonRengi;
				yaziGt = DAHA.Yazisi;
				Background = RenkCevirici.VerBrush(brString);

			} catch (Exception)
			{
				Background = RenkCevirici.BrWhite;
			}

			_tb.Text = yaziGt;
		}
	}
}
