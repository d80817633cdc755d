/*
 * Builds the registry of stored types once. Each block registers a type through _GlobalOlustur
 * with a TipCloud code and a number, chains optional caching, search and cloud-type setup, then
 * asks OlusturPreDmlObjesini for a DML object and fills in its delegates. Those delegates supply
 * display names, declare uniqueness keys through fnEkleUniq, normalize the incoming object in
 * Pre_Dml_01_Process, and return success or failure from Pre_Dml_02_Check according to the
 * operation kind (Ekle, Degistir, Sil). Some types also get fnUpgradeObjectSchema, which rewrites
 * an incoming JObject according to its version number. The checks read stored copies through Kesh
 * and the current terminal's permissions through OrtElz.terminalCur.
 */
using Obnero.Ortak;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Is3.Dil;
using Is3.Islemler;
using Is3.POS;
using Is3.Tipler;
using Is3.Izinler;


namespace Is3.Islemler
{
    public static partial class BazDbInfo
    {
		public partial class EntityInfo
		{
			/// <summary>
			/// Only the first call does any work: it creates _dicTableIsimleri and runs every
			/// registration below. Later calls find the dictionary non-null and return at once, so
			/// the registrations are not built again.
			/// </summary>
			public static void _Initialize()
			{
				if (_dicTableIsimleri != null)
					return;
				// The dictionary is assigned before the first _GlobalOlustur call, so the guard
				// above already treats initialization as started while the registrations are still
				// running.
				_dicTableIsimleri = new Dictionary<Type, EntityInfo>( );
				// The waka type gets its cloud type and has hasWakaCounterpart switched off.
				// Unlike most types below, it gets no fnRuntimeCachedType or fnWakaArama call.
				EntityInfo entInfo_waka = _GlobalOlustur<Waka>( TipCloud.waka, 161 )
					.fnYeniCloudType( TipCloud.long_waka );
				entInfo_waka.hasWakaCounterpart = false;
				var dmlObject_waka = entInfo_waka.OlusturPreDmlObjesini<Waka>( );
				dmlObject_waka.FriendlyTypeName = ( waka ) => klYazi.ToYazi( enYazilar.common_eventSingular );
				// The error name starts from the generic event word. For three olay_tipi values
				// (imherenow, raporHesaplandi, tryToLoginIncorrectPassword) that word is joined
				// through Anx_CLN with the type's own text. Any other type yields the bare event
				// word.
				dmlObject_waka.ADI_ForDml_HataBelirsizde = ( waka ) =>
				{
					var Yazi = klYazi.ToYazi( enYazilar.common_eventSingular );
					if ( waka.olay_tipi == enWakaTipi.imherenow.Degeri() )
						Yazi = klYazi.Anx_CLN( Yazi ) + klYazi.ToYazi( enYazilar.wakatipi_imherenow);
					else
					if ( waka.olay_tipi == enWakaTipi.raporHesaplandi.Degeri() )
						Yazi = klYazi.Anx_CLN( Yazi ) + klYazi.ToYazi( enYazilar.wakaTipi_raporHesaplandi );
					else
					if ( waka.olay_tipi == enWakaTipi.tryToLoginIncorrectPassword.Degeri() )
						Yazi = klYazi.Anx_CLN( Yazi ) + klYazi.ToYazi( enYazilar.wakaTipi_tryToLoginIncorrectPassword );
					return Yazi;
				};
				// _Atamalar_UytgemeInfo is applied to the waka and bellik is passed through
				// SafeString. The delegate returns nothing, so this step cannot reject the object.
				dmlObject_waka.Pre_Dml_01_Process = ( islemTipi, waka ) =>
				{
					_Atamalar_UytgemeInfo( waka );
					waka.bellik = waka.bellik.SafeString( );
					return; 
				};
				// A null waka fails with waka_nullBolmalyDal. Otherwise olay_tipi must match a
				// member of enWakaTipi through Enum.IsDefined, so a numeric value with no named
				// member fails with waka_tipiniBelirtiniz. The operation kind is never consulted.
				dmlObject_waka.Pre_Dml_02_Check = ( islemTipi, waka ) =>
				{
					return waka != null
						? ( Enum.IsDefined( typeof( enWakaTipi ),
							waka.olay_tipi )
							? _IslemSonucu.verOlumluCevap( )
							: _IslemSonucu.fnCiktiHata( enYazilar.waka_tipiniBelirtiniz ) )
						: _IslemSonucu.fnCiktiHata( enYazilar.waka_nullBolmalyDal )
					;
				};


				// Measure units are runtime cached and searchable under neAraniyor.OlcuBirimi. The
				// objSluj_* settings that follow mark the OrtElz.IdSluj.Olcu record as essential
				// and give it a name built on demand from two localized strings.
				EntityInfo entInfo_olcu = _GlobalOlustur<Olcu_Birimi>( TipCloud.olcu, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.OlcuBirimi )
					.fnYeniCloudType( TipCloud.long_olcu );
				entInfo_olcu.objSluj_Id = OrtElz.IdSluj.Olcu;
				entInfo_olcu.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.common_measureUnitSingular ) + klYazi.ToYazi( enYazilar.serviceObjectTitle_measureUnit );
				entInfo_olcu.objSluj_IsEssential = true;
				var dmlObject_Olcu = entInfo_olcu.OlusturPreDmlObjesini<Olcu_Birimi>( );
				dmlObject_Olcu.FriendlyTypeName = ( olc ) => klYazi.ToYazi( enYazilar.common_measureUnitSingular );
				// The error name is the object's own Adi after SafeString, while the search and
				// hyperlink names are both resolved from the id through Kesh.Get._iSlujAdi.
				dmlObject_Olcu.ADI_ForDml_HataBelirsizde = ( olc ) => olc.Adi.SafeString( );
				dmlObject_Olcu.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<Olcu_Birimi>( idBu );
				dmlObject_Olcu.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Olcu_Birimi>( idBu );
				// Adi after SafeString is a uniqueness key reported with uniq_olmali_olcuAdi.
				dmlObject_Olcu.fnEkleUniq( enYazilar.uniq_olmali_olcuAdi,
					( olc ) => olc.Adi.SafeString( ), false );
				dmlObject_Olcu.Pre_Dml_01_Process = ( islemTipi, olc ) =>
				{
					olc.Adi = olc.Adi.SafeString( );
					olc.Bellik = olc.Bellik.SafeString( );
					return;
				};
				// For Sil and Degistir the unit must be one that Kesh.Get.IsYok does not report as
				// absent, and a Sil that passes returns success here without the name rule. For
				// Ekle and Degistir, an Adi equal to OrtElz.BOSH after SafeString fails.
				dmlObject_Olcu.Pre_Dml_02_Check = ( islemTipi, olc ) =>
				{
					if ( OrtElz.isSilDegistir( islemTipi ) )
					{
						if ( Kesh.Get.IsYok<Olcu_Birimi>( olc.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.OlcuBirimi ) );
						if ( islemTipi == enDbIslemi.Sil )
							return _IslemSonucu.verOlumluCevap( );
					}
					if ( OrtElz.isEkleDegistir( islemTipi ) )
						if ( olc.Adi.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_name ) );
					return _IslemSonucu.verOlumluCevap( );
				};




				// Printers follow the same registration chain as measure units, with their own
				// special record, OrtElz.IdSluj.UmumyPrinter.
				EntityInfo entInfo_printer = _GlobalOlustur<UmumyPrinter>( TipCloud.printer, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Printer )
					.fnYeniCloudType( TipCloud.long_printer );
				entInfo_printer.objSluj_Id = OrtElz.IdSluj.UmumyPrinter;
				entInfo_printer.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.common_printerSingular ) + klYazi.ToYazi( enYazilar.serviceObjectTitle_printer );
				entInfo_printer.objSluj_IsEssential = true;
				var dmlObject_Printer = entInfo_printer.OlusturPreDmlObjesini<UmumyPrinter>( );
				dmlObject_Printer.FriendlyTypeName = ( prn ) => klYazi.ToYazi( enYazilar.common_printerSingular );
				// The error name comes from I_sluj_Adi, not from a stored name field.
				dmlObject_Printer.ADI_ForDml_HataBelirsizde = ( prn ) => prn.I_sluj_Adi.SafeString( );
				dmlObject_Printer.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<UmumyPrinter>( idBu );
				dmlObject_Printer.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<UmumyPrinter>( idBu );
				// Name is copied from sluj_ForDml.printerNameOrIp rather than edited directly, and
				// the whole sluj_ForDml is serialized as Ayar_ReceiptPrinter into Settings. On
				// each save, both Name and Settings are rebuilt from that one settings object.
				dmlObject_Printer.Pre_Dml_01_Process = ( islemTipi, prn ) =>
				{
					prn.Name = prn.sluj_ForDml.printerNameOrIp.SafeString( );
					prn.Path = prn.Path.SafeString( );
					prn.Settings = HelperYAX.Serialize<Ayar_ReceiptPrinter>( prn.sluj_ForDml );

					return;
				};
				// Sil and Degistir fail for a sluj id, a missing id, or an id that Kesh.Get.IsYok
				// reports.
				dmlObject_Printer.Pre_Dml_02_Check = ( islemTipi, prn ) =>
				{
					if ( OrtElz.isSilDegistir( islemTipi ) )
						if ( OrtElz._isSlujOrNoId( prn.Id )
							|| Kesh.Get.IsYok<UmumyPrinter>( prn.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Printer ) );
						else
						if ( islemTipi == enDbIslemi.Sil )
						{
							// A printer cannot be deleted while any cached Urun names it in
							// printerToSendOrder. The scan stops at the first match, and a delete
							// with no match returns success before the field checks.
							var fst = Kesh.Core.ver_LST_yi<Urun>( ).Where( bir => bir.printerToSendOrder == prn.Id ).FirstOrDefault( );
							if ( fst != null )
								return _IslemSonucu.fnCiktiHata( enYazilar.receiptPrinter_buPrinterAzyndan1harytdaUlanylyar );
							return _IslemSonucu.verOlumluCevap( );
						}
					// For Ekle and Degistir the printer kind must not be NoneExists, and
					// printerNameOrIp is normalized in place and must not be empty. A Network
					// printer must also pass fnIsIPv4address: a host name is rejected for Network
					// but accepted for any other kind.
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						var ag = prn.sluj_ForDml;
						if ( ag.EnjamynGornusi == enTip_ReceiptPrinter.NoneExists.Degeri() )
							return _IslemSonucu.fnCiktiHata( String.Format(
								klYazi.ToYazi( enYazilar.receiptPrinter_printerTipiPrinterYokOlmamali ),
								klYazi.inSqBrackets( enYazilar.receiptPrinterType_none ) ) );
						ag.printerNameOrIp = ag.printerNameOrIp.SafeString( );
						if ( ag.printerNameOrIp == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_name ) );
						if ( ag.EnjamynGornusi == enTip_ReceiptPrinter.Network.Degeri()
							&& ( !(ag.printerNameOrIp.fnIsIPv4address( )) ) )
							return OrtElz.fnCiktiHata( enYazilar.common_error_shouldBeValidIPv4Format );
					}
					return _IslemSonucu.verOlumluCevap( );
				};




				// Currencies are cached, searchable and have the special record
				// OrtElz.IdSluj.Walyuta. Unlike the neighbouring types, they are not marked
				// objSluj_IsEssential.
				EntityInfo entInfo_walyuta = _GlobalOlustur<Walyuta>( TipCloud.walyuta, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Walyuta )
					.fnYeniCloudType( TipCloud.long_walyuta );
				entInfo_walyuta.objSluj_Id = OrtElz.IdSluj.Walyuta;
				entInfo_walyuta.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.common_currencySingular ) + klYazi.ToYazi( enYazilar.serviceObjectTitle_currency );
				var dmlObject_Walyuta = entInfo_walyuta.OlusturPreDmlObjesini<Walyuta>( );
				dmlObject_Walyuta.FriendlyTypeName = ( wl ) => klYazi.ToYazi( enYazilar.common_currencySingular );
				dmlObject_Walyuta.ADI_ForDml_HataBelirsizde = ( wl ) => wl.Adi.SafeString( );
				// The search name reads Adi straight from Kesh.Get.Tek, while the hyperlink name
				// goes through _iSlujAdi.
				dmlObject_Walyuta.ADI_For_Search = idBu => Kesh.Get.Tek<Walyuta>( idBu ).Adi;
				dmlObject_Walyuta.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Walyuta>( idBu );
				dmlObject_Walyuta.fnEkleUniq( enYazilar.uniq_olmali_walyutaAdy,
					( wl ) => wl.Adi.SafeString( ), false );
				dmlObject_Walyuta.Pre_Dml_01_Process = ( islemTipi, wl ) =>
				{
					wl.Adi = wl.Adi.SafeString( );
					wl.TenneAdi = wl.TenneAdi.SafeString( );
					wl.bellik = wl.bellik.SafeString( );
					return;
				};
				// There are two Sil/Degistir gates. A currency with no id or one Kesh reports as
				// absent fails first. Then any sluj id fails, so the special currency record
				// cannot be changed or deleted through this check.
				dmlObject_Walyuta.Pre_Dml_02_Check = ( islemTipi, wl ) =>
				{
					if ( OrtElz.isSilDegistir( islemTipi ) )
						if ( OrtElz.isNoId( wl.Id )
							|| Kesh.Get.IsYok<Walyuta>( wl.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Walyuta ) );
					if ( OrtElz.isSilDegistir( islemTipi ) )
						if ( OrtElz.isSlujId( wl.Id ) )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Walyuta_esasyWalyutaDineUmumySazlayyslardanUytgedilipBiliner );
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						// Adi was already passed through SafeString in the process step, so a
						// direct comparison with OrtElz.BOSH is enough here.
						if ( wl.Adi == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_name ) );
						// roundToNearestTenne must lie in 0..99 inclusive: 0 and 99 pass, -1 and
						// 100 fail. The matching setting in AyarUmum is reset to 0 instead of
						// rejected.
						if ( wl.roundToNearestTenne < 0 || wl.roundToNearestTenne > 99 )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Walyuta_rounding0we99arasyndaBolmaly );
					}
					return _IslemSonucu.verOlumluCevap( );
				};







				// Exchange rates set IsAutoId to false and give prefixForId the literal
				// kurs_walyuta.
				EntityInfo entInfo_kursWalyuta = _GlobalOlustur<Kurs_Walyuta>( TipCloud.kursWalyuta, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Kurs_Walyuta )
					.fnYeniCloudType( TipCloud.long_kursWalyuta );
				entInfo_kursWalyuta.IsAutoId = false;
				entInfo_kursWalyuta.prefixForId = "kurs_walyuta";
				var dmlObject_Kurs_Walyuta = entInfo_kursWalyuta.OlusturPreDmlObjesini<Kurs_Walyuta>( );
				dmlObject_Kurs_Walyuta.FriendlyTypeName = ( krs ) => klYazi.ToYazi( enYazilar.common_currency_exchangeRateSingular );
				// The error name is built by Kesh.From_To_Walyuta from the two currency ids rather
				// than from a field of the rate.
				dmlObject_Kurs_Walyuta.ADI_ForDml_HataBelirsizde = ( krs ) => Kesh.From_To_Walyuta( krs.IdWalyuta_From, krs.IdWalyuta_To );
				dmlObject_Kurs_Walyuta.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<Kurs_Walyuta>( idBu );
				dmlObject_Kurs_Walyuta.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Kurs_Walyuta>( idBu );
				dmlObject_Kurs_Walyuta.Pre_Dml_01_Process = ( islemTipi, krs ) =>
				{
					krs.bellik = krs.bellik.SafeString( );
					krs.IdWalyuta_From = krs.IdWalyuta_From.SafeString( );
					krs.IdWalyuta_To = krs.IdWalyuta_To.SafeString( );
					return;
				};
				// On Ekle, any incoming history in lst_tarih_bunun is discarded by setting it to
				// null.
				dmlObject_Kurs_Walyuta.Pre_Dml_02_Check = ( islemTipi, krs ) =>
				{
					if ( islemTipi == enDbIslemi.Ekle )
						krs.lst_tarih_bunun = null;

					if ( OrtElz.isSilDegistir( islemTipi ) )
						if ( OrtElz.isNoId( krs.Id )
							|| Kesh.Get.IsYok<Kurs_Walyuta>( krs.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Kurs_Walyuta ) );
					// Degistir takes a snapshot of the stored rate. The cached copy's own history
					// is detached so the snapshot does not nest it, the list is created if null,
					// and the snapshot is inserted at index 0. The incoming rate then receives
					// that list and the stored dokuman_rev. For example, stored history [A, B]
					// becomes [stored, A, B]. This runs before the currency checks below.
					if ( islemTipi == enDbIslemi.Degistir )
					{
						var bu = Kesh.Get.Kopyasi<Kurs_Walyuta>( krs.Id );
						var lst = bu.lst_tarih_bunun;
						bu.lst_tarih_bunun = null;
						OrtElz.IfNull_New( ref lst );
						lst.Insert( 0, bu );
						krs.lst_tarih_bunun = lst;
						krs.dokuman_rev = bu.dokuman_rev;
					}

					// Both currency ids must be known to Kesh and must differ, and RateCurrent
					// must be strictly positive: 0m fails, 0.0001m passes.
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						if ( Kesh.Get.IsYok<Walyuta>( krs.IdWalyuta_From ) )
							return _IslemSonucu.fnCiktiHata(
								klYazi.belirtiniz( klYazi.inSqBrackets( enYazilar.UI_Frm_KursWalyuta_haysyWalyutadan ) ) );
						if ( Kesh.Get.IsYok<Walyuta>( krs.IdWalyuta_To ) )
							return _IslemSonucu.fnCiktiHata(
								klYazi.belirtiniz( klYazi.inSqBrackets( enYazilar.UI_Frm_KursWalyuta_haysynaWalyuta ) ) );

						if ( krs.IdWalyuta_From == krs.IdWalyuta_To )
							return _IslemSonucu.fnCiktiHata(
								klYazi.ayniOlmamali( enYazilar.UI_Frm_KursWalyuta_haysyWalyutadan, enYazilar.UI_Frm_KursWalyuta_haysynaWalyuta ) );

						if ( krs.RateCurrent <= 0m )
							return _IslemSonucu.fnCiktiHata(
								klYazi.noldanUlyBolmaly( enYazilar.UI_Frm_KursWalyuta_Kurs_ExchangeRate, true ) );
					}
					return _IslemSonucu.verOlumluCevap( );
				};





				// Books (Hesap) are stored under TipCloud.defter with the special record
				// OrtElz.IdSluj.Defter marked essential.
				EntityInfo entInfo_Hesap = _GlobalOlustur<Hesap>( TipCloud.defter, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Hesap )
					.fnYeniCloudType( TipCloud.long_defter );
				entInfo_Hesap.objSluj_Id = OrtElz.IdSluj.Defter;
				entInfo_Hesap.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.common_bookSingular ) + klYazi.ToYazi( enYazilar.serviceObjectTitle_book );
				entInfo_Hesap.objSluj_IsEssential = true;
				var dmlObject_Defter = entInfo_Hesap.OlusturPreDmlObjesini<Hesap>( );
				dmlObject_Defter.FriendlyTypeName = ( hsp ) => klYazi.ToYazi( enYazilar.common_bookSingular );
				dmlObject_Defter.ADI_ForDml_HataBelirsizde = ( hsp ) => hsp.Adi;
				dmlObject_Defter.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<Hesap>( idBu );
				dmlObject_Defter.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Hesap>( idBu );

				// Both Adi and KoduTxt are uniqueness keys. The KoduTxt rule passes true as the
				// third argument, where every other fnEkleUniq call in this method passes false.
				dmlObject_Defter.fnEkleUniq( enYazilar.uniq_olmali_defterAdi,
					( hsp ) => hsp.Adi.SafeString( ), false );
				dmlObject_Defter.fnEkleUniq( enYazilar.uniq_olmali_defterKoduTxt,
					( hsp ) => hsp.KoduTxt.SafeString( ), true );
				dmlObject_Defter.Pre_Dml_01_Process = ( islemTipi, hsp ) =>
				{
					hsp.Adi = hsp.Adi.SafeString( );
					hsp.KoduTxt = hsp.KoduTxt.SafeString( );
					hsp.Bellik = hsp.Bellik.SafeString( );
					// LimitiBorcda is kept as an absolute value, so -500 is stored as 500.
					hsp.LimitiBorcda = Math.Abs( hsp.LimitiBorcda );
					return;
				};
				// Ekle and Degistir need a non-empty Adi and an IdWalyuta known to Kesh. Sil and
				// Degistir need the book to exist. Degistir also refuses an IdWalyuta that differs
				// from the stored one, so a book's currency cannot be changed through this check.
				dmlObject_Defter.Pre_Dml_02_Check = ( islemTipi, hsp ) =>
				{
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						if ( hsp.Adi.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_name ) );

						if ( Kesh.Get.IsYok<Walyuta>( hsp.IdWalyuta ) )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Hesaplar_depderinWalyutasynyGorkezin );
					}
					if ( OrtElz.isSilDegistir( islemTipi ) )
					{
						if ( Kesh.Get.IsYok<Hesap>( hsp.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Hesap ) );
					}
					if ( islemTipi == enDbIslemi.Degistir )
					{
						if ( Kesh.Get.Tek<Hesap>( hsp.Id ).IdWalyuta != hsp.IdWalyuta )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Hesaplar_depderWalyutasynyUytgetmekBolmayar );
					}
					return _IslemSonucu.verOlumluCevap( );
				};





				// Products are cached and searchable under neAraniyor.Urun, with no special
				// record.
				EntityInfo entInfo_Urun = _GlobalOlustur<Urun>( TipCloud.urun, 258 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Urun )
					.fnYeniCloudType( TipCloud.long_urun );
				var dmlObject_Urun = entInfo_Urun.OlusturPreDmlObjesini<Urun>( );
				dmlObject_Urun.FriendlyTypeName = ( urn ) => klYazi.ToYazi( enYazilar.common_skuProductSingular );
				dmlObject_Urun.ADI_ForDml_HataBelirsizde = ( urn ) => urn.Adi.SafeString( );
				// The search name reads Adi from Kesh.Get.Tek, while the hyperlink name goes
				// through _iSlujAdi.
				dmlObject_Urun.ADI_For_Search = idBu => Kesh.Get.Tek<Urun>( idBu ).Adi;
				dmlObject_Urun.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Urun>( idBu );
				// Product name and code are separate uniqueness keys.
				dmlObject_Urun.fnEkleUniq( enYazilar.uniq_olmali_urunAdi,
					( urn ) => urn.Adi.SafeString( ), false );
				dmlObject_Urun.fnEkleUniq( enYazilar.uniq_olmali_urunKoduTxt,
					( urn ) => urn.KoduTxt.SafeString( ), false );

				dmlObject_Urun.Pre_Dml_01_Process = ( islemTipi, urn ) =>
				{
					urn.Adi = urn.Adi.SafeString( );
					urn.KoduTxt = urn.KoduTxt.SafeString( );
					urn.OzelKod1 = urn.OzelKod1.SafeString( );
					urn.OzelKod2 = urn.OzelKod2.SafeString( );
					urn.OzelKod3 = urn.OzelKod3.SafeString( );
					urn.OzelKod4 = urn.OzelKod4.SafeString( );
					urn.OzelKod5 = urn.OzelKod5.SafeString( );
					urn.DepodakiYeri = urn.DepodakiYeri.SafeString( );
					urn.parentSku = urn.parentSku.SafeString( );
					// Negative minimumSatisFiyati and price4th are clamped to 0 rather than
					// rejected.
					if ( urn.minimumSatisFiyati < 0 )
						urn.minimumSatisFiyati = 0;
					if ( urn.price4th < 0 )
						urn.price4th = 0;
					// The negative-stock cap is cleared when negative stock is not allowed and
					// also when the cap itself is negative. Only a non-negative cap on a product
					// with isEksiyeGidebilir set survives; a cap of -3 on such a product ends as
					// null.
					if ( !(urn.isEksiyeGidebilir) )
						urn.sluj_maximumNegativeStockInMainMeasure = null;
					if ( urn.sluj_maximumNegativeStockInMainMeasure < 0 )
						urn.sluj_maximumNegativeStockInMainMeasure = null;

					return;
				};
				// The stored copy is fetched once up front and is null for a new product. It feeds
				// both the existence gate and the Degistir comparisons.
				dmlObject_Urun.Pre_Dml_02_Check = ( islemTipi, urn ) =>
				{
					var originalExisting = Kesh.Get.Kopyasi<Urun>( urn.Id );

					// Sil and Degistir fail when there is no stored copy, and a Sil that passes
					// returns success here.
					if ( OrtElz.isSilDegistir( islemTipi ) )
						if ( originalExisting == null )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Urun ) );
						else
							if ( islemTipi == enDbIslemi.Sil )
							return _IslemSonucu.verOlumluCevap( );
					// For Ekle and Degistir, any product carrying a non-empty parentSku is
					// refused. The SkuExtender check further down requires its parentSku to point
					// at an Urun of type UrunGrubu.
					if ( urn.parentSku.SafeString( ) != OrtElz.BOSH )
						return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Urun_skuSubUrunCantBeEkdHere );
					// On Degistir, OlcuBirimi and gornusi must equal the stored values. The name
					// may change only with izin_baska_Degistirebilir_UrunAdini, and the comparison
					// ignores case: abc to ABC passes without the permission, but abc to abd does
					// not.
					if ( islemTipi == enDbIslemi.Degistir )
					{
						if ( urn.OlcuBirimi != originalExisting.OlcuBirimi )
							return OrtElz.fnCiktiHata( enYazilar.urun_Degisemez_OlcuBirimi );
						if ( urn.gornusi != originalExisting.gornusi )
							return OrtElz.fnCiktiHata( enYazilar.urun_Degisemez_Tipi );
						if ( ( !OrtElz.terminalCur.izinler_Genel.izin_baska_Degistirebilir_UrunAdini )
							&& urn.Adi.SafeString( ).ToLowerInvariant( ) != originalExisting.Adi.SafeString( ).ToLowerInvariant( ) )
							return OrtElz.fnCiktiHata( enYazilar.urun_Degisemez_Adi );
					}
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						if ( urn.Adi.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_name ) );
						if ( urn.KoduTxt.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_codeOf ) );
						// Only the Normal and UrunGrubu types are accepted, and minimumSatisFiyati
						// may not exceed temelSatisFiyati (equal values pass).
						if ( urn.gornusi != enUrunTipi.Normal.Degeri() && urn.gornusi!=enUrunTipi.UrunGrubu.Degeri() )
							return OrtElz.fnCiktiHata( enYazilar.UI_Frm_Urun_hazirlikceDineAdatyWeHarytToparyGornusliHarytEmeleGetiripBolyar );

						if ( urn.minimumSatisFiyati > urn.temelSatisFiyati )
							return OrtElz.fnCiktiHata( enYazilar.UI_Frm_Urun_minimumSatisFiyatiBuyukOlamazTemelSatisFiyatindan );
						// Each barcode is looked up among its existing owners. On Ekle any owner
						// is a conflict; on Degistir only owners with a different id count, so a
						// product keeps its own barcodes. The first conflicting barcode is
						// appended to the message.
						if ( urn.lst_Barkodlar.isVarElemanBunda( ) )
							foreach ( var el in urn.lst_Barkodlar )
							{
								var uns = Isl_Urunler._fnBuBarkodHangiUrunlereAit( el );
								if ( !(uns.isYokElemanBunda()) )
								{
									if ( islemTipi == enDbIslemi.Ekle )
										return _IslemSonucu.fnCiktiHata( klYazi.Anx_NL( enYazilar.UI_Frm_Urun_ayniBarkodaSahipBaskaUrunVar ) + el );
									else
										if ( islemTipi == enDbIslemi.Degistir )
										if ( uns.Any( uno => uno != urn.Id ) )
										return _IslemSonucu.fnCiktiHata( klYazi.Anx_NL( enYazilar.UI_Frm_Urun_ayniBarkodaSahipBaskaUrunVar ) + el );
								}
							}

						// Composition entries are key/quantity pairs. Keys must pass
						// AreAllUrunsAdetiTipliUrun, appear only once, have a quantity above zero
						// and exist in Kesh, and on Degistir no key may be the product itself. For
						// example, [(A,1),(A,2)] has two entries but one distinct key, so it
						// fails.
						if ( urn.lst_Duzumi.isVarElemanBunda( ) )
						{
							if ( Isl_Urunler.AreAllUrunsAdetiTipliUrun( urn.lst_Duzumi.Select( uno => uno.Key ).Distinct( ).ToList( ) )
								.IsFailure )
								return _IslemSonucu.fnCiktiHata( klYazi.Anx( klYazi.Anx_CLN( enYazilar.UI_Frm_Urun_duzumi ), enYazilar.zarf_olamazFaturadaAdiUrundenBaskasi ) );
							if ( urn.lst_Duzumi.Count != urn.lst_Duzumi.Select( bir => bir.Key ).Distinct( ).Count( ) )
								return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Urun_duzumde1haryt1gezekBolupBilyar );
							if ( urn.lst_Duzumi.Any( bir => bir.Value <= 0m ) )
								return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Urun_duzumdeHarytSany0danUlyBolmaly );
							if ( urn.lst_Duzumi.Any( bir => !(Kesh.Get.IsVar<Urun>( bir.Key )) ) )
								return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Urun_duzumdeYokHarytlarBar );
							if ( islemTipi == enDbIslemi.Degistir )
								if ( urn.lst_Duzumi.Any( bir => bir.Key == urn.Id ) )
									return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Urun_duzumdeHarydynOziBolmalyDal );
						}

						// Weight per main unit may be zero but not negative.
						if ( urn.agramyGramda1esasyOlcegin < 0 )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Urun_gramdaAgramy0danUlyKiciBolmalyDal );

						// Negative conversion ratios are flipped to positive inside the check,
						// before the duplicate tests. Ratios 12 and -12 therefore both become 12
						// and fail as duplicates.
						var lstEk = urn.lst_EkOlculer;
						foreach ( var el in lstEk )
						{
							if ( el.temeleOrani < 0m )
							{
								el.temeleOrani = Math.Abs( el.temeleOrani );
							}
						}
						// Extra units need distinct olcuId values and distinct, non-zero ratios.
						if ( lstEk.Count != lstEk.Select( bir => bir.olcuId ).Distinct( ).Count( ) )
							return OrtElz.fnCiktiHata( enYazilar.UI_Frm_Urun_EkOlcu_DuplicateOlcuBirimi );
						if ( lstEk.Count != lstEk.Select( bir => bir.temeleOrani ).Distinct( ).Count( ) || lstEk.Any( bir => bir.temeleOrani == 0m ) )
							return OrtElz.fnCiktiHata( enYazilar.UI_Frm_Urun_EkOlcu_DuplicateOlcuBirimi_TemeleOrani );
						// An extra-unit entry that names the product's main unit is removed from
						// lst_EkOlculer instead of being reported.
						var eskiAna = lstEk.FirstOrDefault( bir => bir.olcuId == urn.OlcuBirimi );
						if ( eskiAna != null )
							lstEk.Remove( eskiAna );

						// dostawkaProsent must lie in 0..99.9999 inclusive, so 100 fails.
						if ( urn.dostawkaProsent < 0m || urn.dostawkaProsent > 99.9999m )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Urun_goterimProsent0we99arasyndaBolmaly );
					}
					return _IslemSonucu.verOlumluCevap( );
				};







				// SKU extenders share the neAraniyor.Urun search category with products.
				EntityInfo entInfo_urunExtender = _GlobalOlustur<SkuExtender>( TipCloud.skuExtender, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Urun )
					.fnYeniCloudType( TipCloud.long_skuExtender );
				var dmlObject_urunExtender = entInfo_urunExtender.OlusturPreDmlObjesini<SkuExtender>( );
				dmlObject_urunExtender.FriendlyTypeName = ( vrnt ) => klYazi.ToYazi( enYazilar.common_skuExtenderSingular );
				// The error name is built by from_to_strelka from the parent product's name and
				// the curly-bracketed suffix code and suffix name. An empty suffix is shown as the
				// other_category_qstMarksUnknown text.
				dmlObject_urunExtender.ADI_ForDml_HataBelirsizde = ( vrnt ) =>
				{
					var parent = Kesh.Get._iSlujAdi<Urun>( vrnt.parentSku.SafeString( ) );
					var codet = vrnt.suffixfor_codetxt.SafeString( );
					var adi = vrnt.suffixfor_name.SafeString( );
					if ( codet == OrtElz.BOSH )
						codet = klYazi.ToYazi( enYazilar.other_category_qstMarksUnknown );
					if ( adi == OrtElz.BOSH )
						adi = klYazi.ToYazi( enYazilar.other_category_qstMarksUnknown );
					return klYazi.from_to_strelka( parent, klYazi.Anx( klYazi.Anx_SPC( OrtElz.inCurlyBrackets( codet ) ), OrtElz.inCurlyBrackets( adi ) ) );
				};
				// Search and hyperlink resolve the id as an Urun, not as a SkuExtender.
				dmlObject_urunExtender.ADI_For_Search = idBu => Kesh.Get.Tek<Urun>( idBu ).Adi;
				dmlObject_urunExtender.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Urun>( idBu );
				// Sort order and all four price deltas are stored as absolute values, so a delta
				// of -5 becomes 5. A record being added is made active.
				dmlObject_urunExtender.Pre_Dml_01_Process = ( islemTipi, vrnt ) =>
				{
					vrnt.parentSku = vrnt.parentSku.SafeString( );
					vrnt.suffixfor_name = vrnt.suffixfor_name.SafeString( );
					vrnt.suffixfor_codetxt = vrnt.suffixfor_codetxt.SafeString( );
					vrnt.barcode = vrnt.barcode.SafeString( );
					vrnt.customSortOrder = Math.Abs( vrnt.customSortOrder );
					vrnt.delta_4thPrice = Math.Abs( vrnt.delta_4thPrice );
					vrnt.delta_basePurchasePrice = Math.Abs( vrnt.delta_basePurchasePrice );
					vrnt.delta_baseSalePrice = Math.Abs( vrnt.delta_baseSalePrice );
					vrnt.delta_minimumSalePrice = Math.Abs( vrnt.delta_minimumSalePrice );
					if ( islemTipi == enDbIslemi.Ekle )
						vrnt.fnStatus_MakeActive( );
					return;
				};
				// esk holds the stored copy. It is loaded only for Sil and Degistir, and only when
				// the id is set. If it stays null those operations fail, and a passing Sil returns
				// here, so esk is non-null on every Degistir path below.
				dmlObject_urunExtender.Pre_Dml_02_Check = ( islemTipi, vrnt ) =>
				{
					SkuExtender esk = null;
					if ( OrtElz.isSilDegistir( islemTipi ) )
					{
						if ( OrtElz.notNoId( vrnt.Id ) )
							esk = Kesh.Get.Kopyasi<SkuExtender>( vrnt.Id );
						if ( esk == null )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( enYazilar.common_skuExtenderSingular ) );
						if ( islemTipi == enDbIslemi.Sil )
							return _IslemSonucu.verOlumluCevap( );
					}
					// The parent must exist and be of type UrunGrubu, for Ekle and Degistir alike.
					var parent = Kesh.Get.Kopyasi<Urun>( vrnt.parentSku );
					if ( parent == null || parent.gornusi != enUrunTipi.UrunGrubu.Degeri() )
						return _IslemSonucu.fnCiktiHata( klYazi.Anx_CLN( enYazilar.skuExtender_parentSkuHasToBeOfThisType )
							+ klYazi.inSqBrackets( enYazilar.UI_Frm_Urun_tipi_skuGroup ) );
					// The suffix name and suffix code must both be non-empty; the barcode may be
					// empty.
					string adi = vrnt.suffixfor_name.SafeString( ), kodu = vrnt.suffixfor_codetxt.SafeString( ), ag = vrnt.barcode.SafeString( );
					if ( adi == OrtElz.BOSH )
						return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( klYazi.from_to_strelka( enYazilar.common_label_name, enYazilar.common_suffix ) ) );
					if ( kodu == OrtElz.BOSH )
						return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( klYazi.from_to_strelka( enYazilar.common_label_codeOf, enYazilar.common_suffix ) ) );
					// The sibling name and code queries cover only extenders with the same
					// parentSku and compare case-insensitively. They are deferred and only
					// evaluated by the Any calls below.
					var adiler = Kesh.Core.ver_LST_yi<SkuExtender>( )
						.Where( uno => uno.parentSku == vrnt.parentSku )
						.Where( uno => uno.suffixfor_name.SafeString( ).ToLowerInvariant( )
						== adi.ToLowerInvariant( ) );
					var kodular = Kesh.Core.ver_LST_yi<SkuExtender>( )
						.Where( uno => uno.parentSku == vrnt.parentSku )
						.Where( uno => uno.suffixfor_codetxt.SafeString( ).ToLowerInvariant( )
						== kodu.ToLowerInvariant( ) );
					// On Ekle any sibling match fails. On Degistir only matches other than esk.Id
					// fail. Two groups may reuse the same suffix, but one group may not hold it
					// twice.
					if ( islemTipi == enDbIslemi.Ekle )
					{
						if ( adiler.Any( ) )
							return _IslemSonucu.fnCiktiHata( enYazilar.uniq_olmali_urunAdi );
						if ( kodular.Any( ) )
							return _IslemSonucu.fnCiktiHata( enYazilar.uniq_olmali_urunKoduTxt );
					}
					else
						if ( islemTipi == enDbIslemi.Degistir )
					{
						if ( adiler.Where( uno => uno.Id != esk.Id ).Any( ) )
							return _IslemSonucu.fnCiktiHata( enYazilar.uniq_olmali_urunAdi );
						if ( kodular.Where( uno => uno.Id != esk.Id ).Any( ) )
							return _IslemSonucu.fnCiktiHata( enYazilar.uniq_olmali_urunKoduTxt );
					}
					// This follows the product barcode rule, except that on Degistir the own-id
					// test compares owners with vrnt.Id.
					if ( ag != OrtElz.BOSH )
					{
						var agURL = Isl_Urunler._fnBuBarkodHangiUrunlereAit( ag );
						if ( agURL.isVarElemanBunda( ) )
						{
							if ( islemTipi == enDbIslemi.Ekle )
								return _IslemSonucu.fnCiktiHata( klYazi.Anx_NL( enYazilar.UI_Frm_Urun_ayniBarkodaSahipBaskaUrunVar ) + ag );
							else
								if ( islemTipi == enDbIslemi.Degistir && agURL.Any( uno => uno != vrnt.Id ) )
								return _IslemSonucu.fnCiktiHata( klYazi.Anx_NL( enYazilar.UI_Frm_Urun_ayniBarkodaSahipBaskaUrunVar ) + ag );
						}
					}
					// On Degistir, a suffix-name change without
					// izin_baska_Degistirebilir_UrunAdini fails. The comparison with the stored
					// copy ignores case.
					if ( islemTipi == enDbIslemi.Degistir )
						if ( !(OrtElz.terminalCur.izinler_Genel.izin_baska_Degistirebilir_UrunAdini )
							&& esk.suffixfor_name.SafeString( ).ToLowerInvariant( ) != vrnt.suffixfor_name.SafeString( ).ToLowerInvariant( ) )
							return OrtElz.fnCiktiHata( enYazilar.urun_Degisemez_Adi );
					return _IslemSonucu.verOlumluCevap( );
				};






				// Warehouses are cached and searchable and have the essential special record
				// OrtElz.IdSluj.Depo.
				EntityInfo entInfo_depo = _GlobalOlustur<Depo>( TipCloud.ambar, 113 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Depo )
					.fnYeniCloudType( TipCloud.long_ambar );
				entInfo_depo.objSluj_Id = OrtElz.IdSluj.Depo;
				entInfo_depo.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.common_warehouseSingular ) + klYazi.ToYazi( enYazilar.serviceObjectTitle_warehouse );
				entInfo_depo.objSluj_IsEssential = true;
				// For version 1, hs_urunler is parsed as a JSON list of ids. A non-empty list
				// becomes an ayrIzin_Urun object whose hs_izinli holds those ids, e.g. ["a","b"]
				// gives hs_izinli {a, b}. Other versions and empty lists leave the JObject
				// unchanged.
				entInfo_depo.fnUpgradeObjectSchema = ( gelenObje, versiyonGelenin ) =>
				{
					if ( versiyonGelenin == 1 )
					{
						var lst_ritort = HelperJson.Deserialize<List<string>>(
							gelenObje[ "hs_urunler" ].SafeString( ), true );
						if ( lst_ritort.isVarElemanBunda( ) )
						{
							var yonTam = new clYasakli_ve_Izinli<string>
							{
								hs_izinli = new HashSet<string>( lst_ritort )
							};
							gelenObje[ "ayrIzin_Urun" ] = HelperJson.DerinKopyaToJObject<clYasakli_ve_Izinli<string>>( yonTam );
						}
					}

					return;
				};
				var dmlObject_Ambar = entInfo_depo.OlusturPreDmlObjesini<Depo>( );
				dmlObject_Ambar.FriendlyTypeName = ( dpo ) => klYazi.ToYazi( enYazilar.common_warehouseSingular );
				// Search and hyperlink names come from _iSlujAdi, while the error name is Adi as
				// stored.
				dmlObject_Ambar.ADI_ForDml_HataBelirsizde = ( dpo ) => dpo.Adi;
				dmlObject_Ambar.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<Depo>( idBu );
				dmlObject_Ambar.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Depo>( idBu );

				dmlObject_Ambar.fnEkleUniq( enYazilar.uniq_olmali_ambarAdy,
					( dpo ) => dpo.Adi.SafeString( ), false );
				dmlObject_Ambar.Pre_Dml_01_Process = ( islemTipi, dpo ) =>
				{
					dpo.Adi = dpo.Adi.SafeString( );
					dpo.Bellik = dpo.Bellik.SafeString( );
					dpo.Group = dpo.Group.SafeString( );
					dpo.Id = dpo.Id.SafeString( );
					dpo.idBununPromoDeposu = dpo.idBununPromoDeposu.SafeString( );
					// On Degistir of a sluj id, the typed name is replaced by OrtElz.PROBEL
					// followed by the cached Adi of OrtElz.IdSluj.Depo.
					if ( islemTipi == enDbIslemi.Degistir )
						if ( OrtElz.isSlujId( dpo.Id ) )
							dpo.Adi = OrtElz.PROBEL + Kesh.Get.Tek<Depo>( OrtElz.IdSluj.Depo ).Adi.SafeString( );
					// idBununPromoDeposu is reset to OrtElz.CouchNoId when it names a warehouse
					// Kesh does not have or the warehouse itself. Id is normalized first so that
					// the self-comparison sees both values in the same form.
					if ( dpo.idBununPromoDeposu != OrtElz.CouchNoId && !Kesh.Get.IsVar<Depo>( dpo.idBununPromoDeposu ) )
						dpo.idBununPromoDeposu = OrtElz.CouchNoId;
					if ( dpo.idBununPromoDeposu != OrtElz.CouchNoId && dpo.Id == dpo.idBununPromoDeposu )
						dpo.idBununPromoDeposu = OrtElz.CouchNoId;
					return;
				};
				// For Sil and Degistir the warehouse must be known to Kesh. For Ekle and Degistir
				// the name must be non-empty after SafeString.
				dmlObject_Ambar.Pre_Dml_02_Check = ( islemTipi, dpo ) =>
				{
					if ( OrtElz.isSilDegistir( islemTipi ) )
					{
						if ( Kesh.Get.IsYok<Depo>( dpo.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Depo ) );
						if ( islemTipi == enDbIslemi.Sil )
							_IslemSonucu.verOlumluCevap( );
					}
					if ( OrtElz.isEkleDegistir( islemTipi ) )
						if ( dpo.Adi.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.UI_Frm_Depo_DepoAdi ) );

					return _IslemSonucu.verOlumluCevap( );
				};






				// Counteragents are searchable under two categories, Musteri and Isci, and have
				// the essential special record OrtElz.IdSluj.Kontragent.
				EntityInfo entInfo_Kontragent = _GlobalOlustur<Kontragent>( TipCloud.kagent, 113 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Musteri, neAraniyor.Isci )
					.fnYeniCloudType( TipCloud.long_kagent );
				entInfo_Kontragent.objSluj_Id = OrtElz.IdSluj.Kontragent;
				entInfo_Kontragent.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.common_customerSingular ) + klYazi.ToYazi( enYazilar.common_noOneCounteragent );
				entInfo_Kontragent.objSluj_IsEssential = true;
				// The upgrade delegate is set but returns without changing the JObject for any
				// version.
				entInfo_Kontragent.fnUpgradeObjectSchema = ( gelenObje, versiyonGelenin ) =>
				{
					return;
				};
				var dmlObject_Kontragent = entInfo_Kontragent.OlusturPreDmlObjesini<Kontragent>( );
				// The display type is employee or customer depending on the incoming isIsgar flag.
				dmlObject_Kontragent.FriendlyTypeName =
					( kag ) => kag.isIsgar ? klYazi.ToYazi( enYazilar.common_employeeSingular ) : klYazi.ToYazi( enYazilar.common_customerSingular );
				dmlObject_Kontragent.ADI_ForDml_HataBelirsizde = ( kag ) => kag.Adi.SafeString( );
				dmlObject_Kontragent.ADI_For_Search = idBu => Kesh.Get.Tek<Kontragent>( idBu ).Adi;
				dmlObject_Kontragent.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Kontragent>( idBu );

				// Only KoduTxt is a uniqueness key for counteragents; the name is not.
				dmlObject_Kontragent.fnEkleUniq( enYazilar.uniq_olmali_kagKoduTxt,
					( kag ) => kag.KoduTxt.SafeString( ), false );
				dmlObject_Kontragent.Pre_Dml_01_Process = ( islemTipi, kag ) =>
				{
					kag.Adi = kag.Adi.SafeString( );
					kag.KoduTxt = kag.KoduTxt.SafeString( );
					kag.Adres = kag.Adres.SafeString( );
					kag.Adres_Jay = kag.Adres_Jay.SafeString( );
					kag.Adres_Koce = kag.Adres_Koce.SafeString( );
					kag.Adres_Korpus = kag.Adres_Korpus.SafeString( );
					kag.Adres_Kwartira = kag.Adres_Kwartira.SafeString( );
					kag.zenvelix_adres_welayat = kag.zenvelix_adres_welayat.SafeString( );
					kag.zenvelix_adres_shaher = kag.zenvelix_adres_shaher.SafeString( );
					kag.zenvelix_adres_oba = kag.zenvelix_adres_oba.SafeString( );
					kag.customer_class = kag.customer_class.SafeString( );
					kag.rayon_ozi = kag.rayon_ozi.SafeString( );
					kag.Bellik = kag.Bellik.SafeString( );
					kag.CepTel = kag.CepTel.SafeString( );
					kag.EMail = kag.EMail.SafeString( );
					kag.Tel = kag.Tel.SafeString( );
					kag.Vazifesi = kag.Vazifesi.SafeString( );
					kag.OzelKod1 = kag.OzelKod1.SafeString( );
					kag.OzelKod2 = kag.OzelKod2.SafeString( );
					kag.OzelKod3 = kag.OzelKod3.SafeString( );
					kag.OzelKod4 = kag.OzelKod4.SafeString( );
					kag.OzelKod5 = kag.OzelKod5.SafeString( );
					if ( !kag.sluj_birthday.HasValue )
						kag.sluj_birthday = null;
					if ( !kag.sluj_enddate.HasValue )
						kag.sluj_enddate = null;
					return;
				};
				// Sil and Degistir fail for a sluj id, a missing id, or an unknown id, with a
				// message chosen by the incoming isIsgar flag. A passing Sil returns success here.
				dmlObject_Kontragent.Pre_Dml_02_Check = ( islemTipi, kag ) =>
				{
					if ( OrtElz.isSilDegistir( islemTipi ) )
						if ( OrtElz._isSlujOrNoId( kag.Id )
							|| Kesh.Get.IsYok<Kontragent>( kag.Id ) )
						{
							if ( kag.isIsgar )
								return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Isci ) );
							else
								return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Musteri ) );
						}
						else
							if ( islemTipi == enDbIslemi.Sil )
							return _IslemSonucu.verOlumluCevap( );
					// Degistir compares with the stored copy. A name change needs
					// izin_baska_Degistirebilir_KAgentAdini and, unlike product names, the
					// comparison is case-sensitive, so abc to ABC counts as a change. Editing a
					// stored customer needs Kart_Musteriler and a stored employee needs
					// Kart_Isciler; both are decided by the stored flags, not the incoming ones.
					if ( islemTipi == enDbIslemi.Degistir )
					{
						var original = Kesh.Get.Kopyasi<Kontragent>( kag.Id );
						if ( ( !OrtElz.terminalCur.izinler_Genel.izin_baska_Degistirebilir_KAgentAdini )
							&& kag.Adi.SafeString( ) != original.Adi.SafeString( ) )
							return OrtElz.fnCiktiHata( enYazilar.counteragent_youAreNotAllowedToModifyCounteragentName );
						if ( original.IsMust
							&& ( !(OrtElz.terminalCur.izinler_Genel.Kart_Musteriler) ) )
							return _IslemSonucu.fnCiktiHata( klYazi.izinTermYok( enYazilar.common_customerSingular ) );
						if ( original.isIsgar
							&& ( !(OrtElz.terminalCur.izinler_Genel.Kart_Isciler) ) )
							return _IslemSonucu.fnCiktiHata( klYazi.izinTermYok( enYazilar.common_employeeSingular ) );
					}
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						if ( kag.Adi.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.UI_Frm_Agent_Adi ) );
						if ( kag.KoduTxt.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_codeOf ) );
						// GPS bounds are inclusive: a latitude of 90 passes and 90.1 fails, and
						// longitude is limited to -180..180 the same way.
						if ( ( kag.gps_latitude < -90m || kag.gps_latitude > 90m ) )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Agent_gps_coordinateLimitsAre );
						if ( kag.gps_longitude < -180m || kag.gps_longitude > 180m )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Agent_gps_coordinateLimitsAre );
					}
					return _IslemSonucu.verOlumluCevap( );
				};






				// Terminals are cached and searchable and have the essential special record
				// OrtElz.IdSluj.Terminal.
				EntityInfo entInfo_Terminal = _GlobalOlustur<Terminal>( TipCloud.terminal, 258 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Terminal )
					.fnYeniCloudType( TipCloud.long_terminal );
				entInfo_Terminal.objSluj_Id = OrtElz.IdSluj.Terminal;
				entInfo_Terminal.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.common_userSingular ) + klYazi.ToYazi( enYazilar.serviceObjectTitle_user );
				entInfo_Terminal.objSluj_IsEssential = true;
				// When the incoming object has no lst_printerler, the value of
				// izinler_Genel.Baska_PrinterlerBunun is copied up into lst_printerler. Without
				// izinler_Genel nothing changes. Unlike the warehouse upgrade, this ignores the
				// version number.
				entInfo_Terminal.fnUpgradeObjectSchema = ( gelenObje, versiyonGelenin ) =>
				{
					if ( gelenObje[ "lst_printerler" ] == null )
					{

						var zt = gelenObje[ "izinler_Genel" ];
						if(zt!=null)
						{

							var baskaPrinterler = zt[ "Baska_PrinterlerBunun" ];
							gelenObje[ "lst_printerler" ] = baskaPrinterler;
						}
					}
					return;
				};
				var dmlObject_Terminal = entInfo_Terminal.OlusturPreDmlObjesini<Terminal>( );
				dmlObject_Terminal.FriendlyTypeName = ( trm ) => klYazi.ToYazi( enYazilar.common_userSingular );
				dmlObject_Terminal.ADI_ForDml_HataBelirsizde = ( trm ) => trm.Adi.SafeString( );
				dmlObject_Terminal.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<Terminal>( idBu );
				dmlObject_Terminal.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Terminal>( idBu );

				// Terminal name and invoice prefix (FaturaIcinOnEk) are both uniqueness keys.
				dmlObject_Terminal.fnEkleUniq( enYazilar.uniq_olmali_terminalAdy,
					( trm ) => trm.Adi.SafeString( ), false );
				dmlObject_Terminal.fnEkleUniq( enYazilar.uniq_olmali_terminalPrefixFat,
					( trm ) => trm.FaturaIcinOnEk.SafeString( ), false );
				dmlObject_Terminal.Pre_Dml_01_Process = ( islemTipi, term ) =>
				{
					term.Adi = term.Adi.SafeString( );
					term.email = term.email.SafeString( );
					term.FaturaIcinOnEk = term.FaturaIcinOnEk.SafeString( );
					// Null permission holders are replaced by empty instances. izinler_Genel in
					// particular is read without a null test by the check and by the range fix
					// below.
					if ( term.ayrIzin_Hesap == null )
						term.ayrIzin_Hesap = new clYasakli_ve_Izinli<string>( );
					if ( term.ayrIzin_KAg == null )
						term.ayrIzin_KAg = new clYasakli_ve_Izinli<string>( );
					if ( term.ayrIzin_AcilabilenYerler == null )
						term.ayrIzin_AcilabilenYerler = new clYasakli_ve_Izinli<long>( );
					if ( term.ayrIzin_Depo == null )
						term.ayrIzin_Depo = new clYasakli_ve_Izinli<string>( );
					// ayrIzin_FaturadakiDepo is set to null when it selects nothing (not
					// hepsiSecildi and an empty lstSonuc) or selects everything without
					// ParamsArama. Otherwise it is kept.
					if ( term.ayrIzin_FaturadakiDepo != null )
					{
						if ( term.ayrIzin_FaturadakiDepo.sonucTipi != enAramaSonucu.hepsiSecildi
							&& term.ayrIzin_FaturadakiDepo.lstSonuc.isYokElemanBunda( ) )
							term.ayrIzin_FaturadakiDepo = null;
						if ( term.ayrIzin_FaturadakiDepo != null
							&& term.ayrIzin_FaturadakiDepo.sonucTipi == enAramaSonucu.hepsiSecildi
							&& term.ayrIzin_FaturadakiDepo.ParamsArama == null )
							term.ayrIzin_FaturadakiDepo = null;
					}
					if ( term.ayrIzin_Urun == null )
						term.ayrIzin_Urun = new clYasakli_ve_Izinli<string>( );
					if ( term.izinler_Genel == null )
						term.izinler_Genel = new Izin_Ana( );
					if ( term.izinler_Fatura == null )
						term.izinler_Fatura = new Izin_Fatura( );
					if ( term.izinler_Kasa == null )
						term.izinler_Kasa = new Izin_Kasa( );
					// A search window outside 0..90 days is reset to 0: 120 becomes 0, while 90
					// stays.
					if ( term.izinler_Genel.izin_baska_KacGunOnceyleAramaYapilsin < 0 || term.izinler_Genel.izin_baska_KacGunOnceyleAramaYapilsin > 90 )
						term.izinler_Genel.izin_baska_KacGunOnceyleAramaYapilsin = 0;

					return;
				};
				// dy holds the stored terminal for Sil and Degistir and stays null otherwise. The
				// Degistir branch of the permission test below reads it.
				dmlObject_Terminal.Pre_Dml_02_Check = ( islemTipi, yen ) =>
				{
					Terminal dy = null;
					if ( OrtElz.isSilDegistir( islemTipi ) )
					{
						if ( Kesh.Get.IsYok<Terminal>( yen.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Terminal ) );
						dy = Kesh.Get.Tek<Terminal>( yen.Id );
						// Saving the sluj terminal through Degistir forces it to be active and of
						// Admin type, whatever the incoming values are.
						if ( islemTipi == enDbIslemi.Degistir
							&& OrtElz.isSlujId( yen.Id ) )
						{
							yen.fnStatus_MakeActive( );
							if ( yen.Tipi != enTerminalTipi.Admin.Degeri() )
								yen.Tipi = enTerminalTipi.Admin.Degeri();
						}
						// Deleting is refused for the sluj terminal and for the terminal currently
						// in use (OrtElz.terminalCur). Any other existing terminal may be deleted.
						if ( islemTipi == enDbIslemi.Sil )
						{
							if ( OrtElz.isSlujId( yen.Id ) )
								return OrtElz.fnCiktiHata( enYazilar.UI_Frm_Terminal_AdminTerminaliSilinemez );
							if ( yen.Id == OrtElz.terminalCur.Id )
								return OrtElz.fnCiktiHata( enYazilar.UI_Frm_Terminal_KendiTerminaliniziSilemezsiniz );
							return _IslemSonucu.verOlumluCevap( );
						}
					}
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						// Name and invoice prefix must both be non-empty after SafeString.
						if ( yen.Adi.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.UI_Frm_Terminal_Adi ) );
						if ( yen.FaturaIcinOnEk.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.UI_Frm_Terminal_FaturaOnEki ) );
						// Only an Admin current terminal may grant
						// izin_HttpServer_Ostatok_ZarflarHepsi. For any other user, Ekle fails if
						// the flag is set, and Degistir fails only when the flag goes from off in
						// the stored copy to on, so keeping a flag that is already granted is
						// allowed.
						if ( OrtElz.terminalCur.Tipi != enTerminalTipi.Admin.Degeri() )
						{
							var yalnyzAdminYazisi = klYazi.Anx_NL( klYazi.Anx_CLN( enYazilar.common_error_onlyUsersOfTypeAdminCanGiveGrantThisPermission ) )
								+ klYazi.ToYazi( enYazilar.userPermissions_general_httpServer_allowGet_allEnvelopesCashTxsAndInvoices );
							if ( islemTipi == enDbIslemi.Ekle )
							{
								if ( yen.izinler_Genel.izin_HttpServer_Ostatok_ZarflarHepsi )
									return _IslemSonucu.fnCiktiHata( yalnyzAdminYazisi );
							}
							else
								if ( islemTipi == enDbIslemi.Degistir
								&& !dy.izinler_Genel.izin_HttpServer_Ostatok_ZarflarHepsi
								&& yen.izinler_Genel.izin_HttpServer_Ostatok_ZarflarHepsi )
								return _IslemSonucu.fnCiktiHata( yalnyzAdminYazisi );
						}
						// A missing or empty condition list is replaced by a new empty list, so
						// the loop below always has a list to iterate.
						if ( yen.sluj_lstGaralamaShert.isYokElemanBunda( ) )
							yen.sluj_lstGaralamaShert = new List<GaralamaShert>( );
						// Each active condition whose invoice type, payment type or customer
						// selector is not ALL needs a non-empty matching list. The else-if chain
						// reports only the first gap in a condition, and the loop returns at the
						// first failing condition. The message is prefixed with the condition's
						// 1-based position, e.g. the third condition reports 3.
						foreach ( var el in yen.sluj_lstGaralamaShert )
						{
							if ( el.isAktif )
							{
								var cevap = _IslemSonucu.verOlumluCevap( );
								if ( el.shert_FatTipi != enShartTipi.ALL.Degeri()
									&& el.lstFatTipleri.isYokElemanBunda( ) )
									cevap = _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_invoiceTypeTitle ) );
								else
									if ( el.shert_OdemeTipi != enShartTipi.ALL.Degeri()
									&& el.lstOdemeTipleri.isYokElemanBunda( ) )
									cevap = _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali
										 ( enYazilar.common_invoicePaymentTypeTitle ) );
								else
									if ( el.shert_KAg != enShartTipi.ALL.Degeri()
									&& el.lstKAg.isYokElemanBunda( ) )
									cevap = _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_customersPlural_generally ) );
								if ( cevap.IsFailure )
								{
									var i = yen.sluj_lstGaralamaShert.IndexOf( el ) + 1;
									cevap = _IslemSonucu.fnCiktiHata( klYazi.Anx_CLN( enYazilar.UI_Frm_Terminal_shuNomerdakiGaralamaShert ) + i + OrtElz.NEWLINE_DOUBLE
										+ cevap.ErrorMessage );
									return cevap;
								}
							}
						}
					}
					return _IslemSonucu.verOlumluCevap( );
				};






				// General settings are a single cached record, OrtElz.IdSluj.Ayar, marked
				// essential.
				EntityInfo entInfo_AyarGenel = _GlobalOlustur<AyarUmum>( TipCloud.ayarGenel, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.ayar_Genel )
					.fnYeniCloudType( TipCloud.long_ayarGenel );
				entInfo_AyarGenel.objSluj_Id = OrtElz.IdSluj.Ayar;
				entInfo_AyarGenel.objSluj_Name = ( ) => klYazi.ToYazi( enYazilar.serviceObjectTitle_settingsGlobal );
				entInfo_AyarGenel.objSluj_IsEssential = true;

				var dmlObject_Ayar = entInfo_AyarGenel.OlusturPreDmlObjesini<AyarUmum>( );
				dmlObject_Ayar.FriendlyTypeName = ( ayr ) => klYazi.ToYazi( enYazilar.UI_EnUst_Ayarlar ) + OrtElz.inProbel( OrtElz.MINUS )
					+ klYazi.ToYazi( enYazilar.UI_EnUst_Ayarlar_Genel );
				// The error name is always OrtElz.BOSH, whatever the settings hold.
				dmlObject_Ayar.ADI_ForDml_HataBelirsizde = ( ayr ) => OrtElz.BOSH;
				// Normalizes the general settings in place. Out-of-range values are replaced with
				// defaults instead of being rejected, which leaves the check below only the promo
				// warehouse rule.
				dmlObject_Ayar.Pre_Dml_01_Process = ( islemTipi, ayr ) =>
				{
					ayr.paraAdi = ayr.paraAdi.SafeString( );
					ayr.paraAdi_Tenne = ayr.paraAdi_Tenne.SafeString( );
					// Empty currency and cent names default to localized texts.
					if ( ayr.paraAdi.SafeString( ) == OrtElz.BOSH )
						ayr.paraAdi = klYazi.ToYazi( enYazilar.defaultMainCurrency_ownName );
					if ( ayr.paraAdi_Tenne.SafeString( ) == OrtElz.BOSH )
						ayr.paraAdi_Tenne = klYazi.ToYazi( enYazilar.defaultMainCurrency_centName );
					// A start or end date with a year outside 2000..8000 is replaced by today.
					if ( ayr.tarihBas.Year < 2000 || ayr.tarihBas.Year > 8000 )
						ayr.tarihBas = DateTime.Today;
					if ( ayr.tarihSon.Year > 8000 || ayr.tarihSon.Year < 2000 )
						ayr.tarihSon = DateTime.Today;
					// A promo warehouse id that is set but unknown to Kesh is cleared to
					// OrtElz.CouchNoId.
					if ( OrtElz.notNoId( ayr.promoAmbaryId ) && Kesh.Get.IsYok<Depo>( ayr.promoAmbaryId ) )
						ayr.promoAmbaryId = OrtElz.CouchNoId;
					// Reversed dates are swapped, so a start date after the end date becomes the
					// end date.
					if ( ayr.tarihBas > ayr.tarihSon )
					{
						var tmpo = ayr.tarihBas;
						ayr.tarihBas = ayr.tarihSon;
						ayr.tarihSon = tmpo;
					}
					// The allowed gap between the invoice close date and the invoice date is
					// 3..732 days. Anything else becomes 90: 2 or 1000 give 90, while 732 stays.
					if ( ayr.fatKapanmaTarihiyleTarihiMaxFarki > 366 * 2 || ayr.fatKapanmaTarihiyleTarihiMaxFarki < 3 )
						ayr.fatKapanmaTarihiyleTarihiMaxFarki = 30 * 3;
					// toTarihBas and toTarihSon are applied after the swap, so each acts on the
					// earlier and the later date respectively.
					ayr.tarihBas = ayr.tarihBas.toTarihBas( );
					ayr.tarihSon = ayr.tarihSon.toTarihSon( );
					ayr.isim_renk_kirmizi = ayr.isim_renk_kirmizi.SafeString( );
					ayr.isim_renk_mavi = ayr.isim_renk_mavi.SafeString( );
					ayr.isim_renk_sari = ayr.isim_renk_sari.SafeString( );
					ayr.isim_renk_yeshil = ayr.isim_renk_yeshil.SafeString( );
					// Empty colour names default to localized colour texts.
					if ( ayr.isim_renk_kirmizi == OrtElz.BOSH )
						ayr.isim_renk_kirmizi = klYazi.ToYazi( enYazilar.renk_kirmizi );
					if ( ayr.isim_renk_mavi == OrtElz.BOSH )
						ayr.isim_renk_mavi = klYazi.ToYazi( enYazilar.renk_mavi );
					if ( ayr.isim_renk_sari == OrtElz.BOSH )
						ayr.isim_renk_sari = klYazi.ToYazi( enYazilar.renk_sari );
					if ( ayr.isim_renk_yeshil == OrtElz.BOSH )
						ayr.isim_renk_yeshil = klYazi.ToYazi( enYazilar.renk_yeshil );
					// A rounding digit outside 0..99 becomes 0. A price-difference tolerance
					// outside 0..1 becomes 0.011m.
					if ( ayr.paraAdi_roundToNearestTenne < 0 || ayr.paraAdi_roundToNearestTenne > 99 )
						ayr.paraAdi_roundToNearestTenne = 0;
					if ( ayr.cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli < 0 || ayr.cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli > 1 )
						ayr.cikisFatdaUrunAnaOlcFiyatindaFarkIgnoreChenli = 0.011m;
					// The receipt template is created if missing. A print pause outside 0..5
					// seconds becomes 0, and the birthday lead time is clamped to -1..10, so -5
					// gives -1 and 15 gives 10.
					if ( ayr.mustSablonCekIcin == null )
						ayr.mustSablonCekIcin = new SablonMustCekIcin( );
					if ( ayr.mustSablonCekIcin.secondsToPauseBetweenPrints < 0 || ayr.mustSablonCekIcin.secondsToPauseBetweenPrints > 5 )
						ayr.mustSablonCekIcin.secondsToPauseBetweenPrints = 0;
					if ( ayr.mustSablonCekIcin.daysBeforeStartingToCongratulateCustomerBirthday < -1 )
						ayr.mustSablonCekIcin.daysBeforeStartingToCongratulateCustomerBirthday = -1;
					if ( ayr.mustSablonCekIcin.daysBeforeStartingToCongratulateCustomerBirthday > 10 )
						ayr.mustSablonCekIcin.daysBeforeStartingToCongratulateCustomerBirthday = 10;
					// Both receipt titles are cut to their first 50 characters when longer.
					ayr.mustSablonCekIcin.titleForJemiSkidkaPahaliyken = ayr.mustSablonCekIcin.titleForJemiSkidkaPahaliyken.SafeString( );
					if(ayr.mustSablonCekIcin.titleForJemiSkidkaPahaliyken.Length > 50 )
						ayr.mustSablonCekIcin.titleForJemiSkidkaPahaliyken = ayr.mustSablonCekIcin.titleForJemiSkidkaPahaliyken.Substring( 0, 50 ).SafeString( );
					
					ayr.mustSablonCekIcin.titleForDepderinAdy = ayr.mustSablonCekIcin.titleForDepderinAdy.SafeString( );
					if(ayr.mustSablonCekIcin.titleForDepderinAdy.Length > 50 )
						ayr.mustSablonCekIcin.titleForDepderinAdy = ayr.mustSablonCekIcin.titleForDepderinAdy.Substring( 0, 50 ).SafeString( );
					// maxUrunAdiHarfSayisi becomes 0 if negative or above 2048, and 1..10 is
					// raised to 11. The result is therefore 0 or 11..2048: 5 gives 11 and 3000
					// gives 0.
					if ( ayr.mustSablonCekIcin.maxUrunAdiHarfSayisi < 0 || ayr.mustSablonCekIcin.maxUrunAdiHarfSayisi > 2048 )
						ayr.mustSablonCekIcin.maxUrunAdiHarfSayisi = 0;
					if ( ayr.mustSablonCekIcin.maxUrunAdiHarfSayisi > 0 && ayr.mustSablonCekIcin.maxUrunAdiHarfSayisi < 11 )
						ayr.mustSablonCekIcin.maxUrunAdiHarfSayisi = 11;
					ayr.mustSablonCekIcin.subType_A = ayr.mustSablonCekIcin.subType_A.SafeString( );
					ayr.mustSablonCekIcin.subType_B = ayr.mustSablonCekIcin.subType_B.SafeString( );
					ayr.mustSablonCekIcin.subType_E = ayr.mustSablonCekIcin.subType_E.SafeString( );
					ayr.mustSablonCekIcin.subType_F = ayr.mustSablonCekIcin.subType_F.SafeString( );
					ayr.companyCode = ayr.companyCode.SafeString( );
					ayr.httpserver_basicauth_password = ayr.httpserver_basicauth_password.SafeString( );
					ayr.httpserver_basicauth_user = ayr.httpserver_basicauth_user.SafeString( );
					ayr.httpserver_bindaddress = ayr.httpserver_bindaddress.SafeString( );
					// The port is made non-negative with Math.Abs. A bind address other than the
					// two OrtElz.Baska values falls back to bindaddress_local.
					ayr.httpserver_port = Math.Abs( ayr.httpserver_port );
					if ( ayr.httpserver_bindaddress != OrtElz.Baska.bindaddress_global
						&& ayr.httpserver_bindaddress != OrtElz.Baska.bindaddress_local )
						ayr.httpserver_bindaddress = OrtElz.Baska.bindaddress_local;
					// Code prefixes are cut to 11 characters, and a prefix equal to OrtElz.MINUS
					// is cleared to OrtElz.BOSH.
					ayr.codePrefix_haryt = ayr.codePrefix_haryt.SafeString( );
					ayr.codePrefix_musderi = ayr.codePrefix_musderi.SafeString( );
					if ( ayr.codePrefix_haryt.Length > 11 )
						ayr.codePrefix_haryt = ayr.codePrefix_haryt.Substring( 0, 11 ).SafeString( );
					if ( ayr.codePrefix_musderi.Length > 11 )
						ayr.codePrefix_musderi = ayr.codePrefix_musderi.Substring( 0, 11 ).SafeString( );
					if ( ayr.codePrefix_haryt == OrtElz.MINUS )
						ayr.codePrefix_haryt = OrtElz.BOSH;
					if ( ayr.codePrefix_musderi == OrtElz.MINUS )
						ayr.codePrefix_musderi = OrtElz.BOSH;
					return;
				};
				// The only check refuses a sluj id as promoAmbaryId, for every operation kind.
				dmlObject_Ayar.Pre_Dml_02_Check = ( islemTipi, ayar ) =>
				{
					return !OrtElz.isSlujId( ayar.promoAmbaryId )
						? _IslemSonucu.verOlumluCevap( )
						: _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Ayar_esasyAmbarPromoAmbaryBolupBilmeyar );
				};




				// Divisions (Edara) are cached and searchable, with their name as a uniqueness
				// key.
				EntityInfo entInfo_edara = _GlobalOlustur<Edara>( TipCloud.edara, 179 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.Edara )
					.fnYeniCloudType( TipCloud.long_edara );
				var dmlObject_Edara = entInfo_edara.OlusturPreDmlObjesini<Edara>( );
				dmlObject_Edara.FriendlyTypeName = ( edr ) => klYazi.ToYazi( enYazilar.common_companyDivisionSingular );
				dmlObject_Edara.ADI_ForDml_HataBelirsizde = ( edr ) => edr.Adi.SafeString( );
				dmlObject_Edara.ADI_For_Search = idBu => Kesh.Get.Tek<Edara>( idBu ).Adi;
				dmlObject_Edara.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<Edara>( idBu );

				dmlObject_Edara.fnEkleUniq( enYazilar.uniq_olmali_edaraAdy,
					( edr ) => edr.Adi.SafeString( ), false );
				dmlObject_Edara.Pre_Dml_01_Process = ( islemTipi, edr ) =>
				{
					edr.Adi = edr.Adi.SafeString( );
					return;
				};
				// Sil and Degistir need an id that Kesh knows.
				dmlObject_Edara.Pre_Dml_02_Check = ( islemTipi, edr ) =>
				{
					if ( OrtElz.isSilDegistir( islemTipi ) )
						if ( OrtElz.isNoId( edr.Id )
							|| Kesh.Get.IsYok<Edara>( edr.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.Edara ) );
					// Ekle and Degistir require a name and both izinli_hesap and izinli_depo. The
					// in-transit and loss warehouse selections, when present, must be subsets of
					// izinli_depo.GenelSonucListesi: allowed {D1, D2} with in-transit {D3} fails.
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						if ( edr.Adi == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_name ) );
						if ( edr.izinli_hesap == null )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Edara_depderlerHokmanGorkezilmeli );
						if ( edr.izinli_depo == null )
							return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Edara_ambarlarHokmanGorkezilmeli );
						if ( edr.depoYoldakiler != null )
						{
							var izinli = edr.izinli_depo.GenelSonucListesi;
							if ( edr.depoYoldakiler.GenelSonucListesi.Any( onroad => !(izinli.Contains( onroad )) ) )
								return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Edara_ambarlarYoldakyHarytlarUcinAmbarlarynIcindeBolmaly );
						}
						if ( edr.depoZayiat != null )
						{
							var izinli = edr.izinli_depo.GenelSonucListesi;
							if ( edr.depoZayiat.GenelSonucListesi.Any( onroad => !(izinli.Contains( onroad )) ) )
								return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Edara_ambarlarZayaHarytlarUcinAmblarlarynIcindeBolmaly );
						}
					}
					return _IslemSonucu.verOlumluCevap( );
				};






				// Promotions are cached and searchable, with their name as a uniqueness key.
				EntityInfo entInfo_Promo = _GlobalOlustur<PromoUrunun>( TipCloud.promo, 179 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.PromoAksiya )
					.fnYeniCloudType( TipCloud.long_promo );
				var dmlObject_Promo = entInfo_Promo.OlusturPreDmlObjesini<PromoUrunun>( );
				dmlObject_Promo.FriendlyTypeName = ( prm ) => klYazi.ToYazi( enYazilar.common_promoSingular );
				dmlObject_Promo.ADI_ForDml_HataBelirsizde = ( prm ) => prm.Adi.SafeString( );
				dmlObject_Promo.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<PromoUrunun>( idBu );
				dmlObject_Promo.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<PromoUrunun>( idBu );

				dmlObject_Promo.fnEkleUniq( enYazilar.uniq_olmali_promoAdi,
					( prm ) => prm.Adi.SafeString( ), false );
				dmlObject_Promo.Pre_Dml_01_Process = ( islemTipi, prm ) =>
				{
					prm.Adi = prm.Adi.SafeString( );
					prm.Bellik = prm.Bellik.SafeString( );
					return;
				};
				// Sil and Degistir need an existing promotion, and a passing Sil returns here. For
				// Ekle and Degistir, messages are collected in liste and returned joined with
				// OrtElz.NEWLINE.
				dmlObject_Promo.Pre_Dml_02_Check = ( islemTipi, buPromo ) =>
				{
					if ( OrtElz.isSilDegistir( islemTipi ) )
					{
						if ( Kesh.Get.IsYok<PromoUrunun>( buPromo.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.PromoAksiya ) );
						if ( islemTipi == enDbIslemi.Sil )
							return _IslemSonucu.verOlumluCevap( );
					}
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						var liste = new List<string>( );

						// The first group of checks does not stop early, so one response can list
						// several gaps: an empty name, reversed dates, and each selector that is
						// neither chosen (bulunan_* set) nor marked with its fGaramazdan_* flag.
						if ( buPromo.Adi == OrtElz.BOSH )
							liste.Add( klYazi.bosOlmamali( enYazilar.UI_Frm_Promo_adiPromonun ) );
						if ( buPromo.TarihBas > buPromo.TarihSon )
							liste.Add( klYazi.ToYazi( enYazilar.date_error_fromShouldBeBeforeThanTo ) );
						var hm = buPromo.slujKendisi;
						// A null slujKendisi returns at once with what has been collected so far,
						// because every later check reads it.
						if ( hm == null )
						{
							liste.Add( klYazi.ToYazi( enYazilar.UI_Frm_Promo_innerHata_promoToparyIsNull ) );
							return _IslemSonucu.fnCiktiHata( liste.BirlestirToString( OrtElz.NEWLINE ) );
						}
						if ( hm.bulunan_kag_izinli == null && !(hm.fGaramazdan_kag_izinli ) )
							liste.Add( klYazi.ToYazi( enYazilar.UI_Frm_Promo_izinMustBelirtin ) );
						if ( hm.bulunan_kag_yasakli == null && !(hm.fGaramazdan_kag_yasakli ) )
							liste.Add( klYazi.ToYazi( enYazilar.UI_Frm_Promo_yasakMustBelirtin ) );
						if ( hm.bulunan_terminal == null && !(hm.fGaramazdan_terminal ) )
							liste.Add( klYazi.ToYazi( enYazilar.UI_Frm_Promo_izinTerminalBelirtin ) );
						if ( hm.bulunan_defter_izinli == null && !(hm.fGaramazdan_defter_izinli ) )
							liste.Add( klYazi.ToYazi( enYazilar.UI_Frm_Promo_izinDefterBelirtin ) );
						if ( hm.bulunan_defter_yasakli == null && !(hm.fGaramazdan_defter_yasakli ) )
							liste.Add( klYazi.ToYazi( enYazilar.UI_Frm_Promo_yasakDefterBelirtin ) );
						if ( hm.Formulasy.lstShertler.isYokElemanBunda( ) )
							liste.Add( klYazi.ToYazi( enYazilar.UI_Frm_Promo_azyndanBirShertBolmaly ) );
						if ( liste.isVarElemanBunda( ) )
							return _IslemSonucu.fnCiktiHata( liste.BirlestirToString( OrtElz.NEWLINE ) );
						// Conditions are checked in order, with each test guarded by an empty
						// liste, so only the first problem is kept and the loop breaks after it. A
						// condition needs a positive total, a non-negative minimum or increment,
						// at least one product, no negative quantity, quantities summing to at
						// most the total, and products passing AreAllUrunsAdetiTipliUrun. For
						// example, a total of 5 with quantities 3 and 3 fails.
						foreach ( var shrt in hm.Formulasy.lstShertler )
						{

							if ( liste.isYokElemanBunda( ) && shrt.toplamSayiTemelOlcude <= 0m )
								liste.Add( klYazi.noldanUlyBolmaly( enYazilar.UI_Frm_Promo_bolsa_naceSatysa, true ) );

							if ( liste.isYokElemanBunda( ) && shrt.minimumSatis_or_PromoIncrementBy < 0m )
								liste.Add( klYazi.nolYaNoldanUlyBolmaly( enYazilar.UI_Frm_Promo_bolsa_azyndanNaceSatysa, true ) );
							if ( liste.isYokElemanBunda( ) && ( !(
								 shrt.urns.Count > 0 ) ) )
								liste.Add( klYazi.bosOlmamali( klYazi.inSqBrackets( enYazilar.UI_Frm_Promo_bolsaShuShertler ) ) );
							if ( liste.isYokElemanBunda( ) )
								if ( shrt.urns.FirstOrDefault( bir => bir.Value < 0 ) != null )
									liste.Add( klYazi.Anx_CLN( klYazi.inSqBrackets( enYazilar.UI_Frm_Promo_bolsaShuShertler ) )
										+ klYazi.ToYazi( enYazilar.UI_Frm_Promo_hicbiriMinusOlmamali ) );
							if ( liste.isYokElemanBunda( ) )
								if ( shrt.urns.Sum( bir => bir.Value ) > shrt.toplamSayiTemelOlcude )
									liste.Add( String.Format( klYazi.ToYazi( enYazilar.UI_Frm_Promo_harytlarynJemiNaceSatysadanUlyBolmalyDal ), klYazi.ToYazi( enYazilar.UI_Frm_Promo_bolsa_naceSatysa ) ) );
							if ( liste.isYokElemanBunda( ) )
								if ( Isl_Urunler.AreAllUrunsAdetiTipliUrun( shrt.urns.Select( uno => uno.Key ).Distinct( ).ToList( ) ).IsFailure )
									liste.Add( klYazi.Anx( klYazi.Anx_CLN( enYazilar.common_condition ),
										enYazilar.zarf_olamazFaturadaAdiUrundenBaskasi ) );
							if ( liste.isVarElemanBunda( ) )
								break;
						}

						if ( liste.isYokElemanBunda( ) )
						{
							// The reward side, VerBunlari, is checked only if every condition
							// passed, with the same keep-the-first-error rule.
							var shrt = hm.Formulasy.VerBunlari;
							if ( liste.isYokElemanBunda( ) && shrt.toplamSayiTemelOlcude <= 0m )
								liste.Add( klYazi.noldanUlyBolmaly( enYazilar.UI_Frm_Promo_bolsun_nacePromo, true ) );
							if ( liste.isYokElemanBunda( ) && shrt.minimumSatis_or_PromoIncrementBy < 0m )
								liste.Add( klYazi.nolYaNoldanUlyBolmaly( enYazilar.UI_Frm_Promo_bolsun_nacedenKopelipBerilsin, true ) );
							if ( liste.isYokElemanBunda( ) && ( !(
								 shrt.urns.Count > 0 ) ) )
								liste.Add( klYazi.bosOlmamali( klYazi.inSqBrackets( enYazilar.UI_Frm_Promo_bolsunShuPromolar ) ) );
							if ( liste.isYokElemanBunda( ) )
								if ( shrt.urns.FirstOrDefault( bir => bir.Value < 0 ) != null )
									liste.Add( klYazi.Anx_CLN( enYazilar.UI_Frm_Promo_bolsunShuPromolar )
										+ klYazi.ToYazi( enYazilar.UI_Frm_Promo_hicbiriMinusOlmamali ) );
							// With a single reward product, its quantity is overwritten by the
							// total, so the equality test below holds for it: a total of 4 with
							// one product at 1 becomes 4. With several products the quantities
							// must add up to the total exactly, so 2 + 2 against 5 fails.
							if ( shrt.urns.Count == 1 )
								shrt.urns[ 0 ].Value = shrt.toplamSayiTemelOlcude;
							if ( liste.isYokElemanBunda( ) )
								if ( shrt.urns.Sum( bir => bir.Value ) != shrt.toplamSayiTemelOlcude )
									liste.Add( klYazi.inSqBrackets( enYazilar.UI_Frm_Promo_bolsunShuPromolar )
										+ OrtElz.VIRGUL + klYazi.Anx_CLN( klYazi.inSqBrackets( enYazilar.UI_Frm_Promo_bolsun_nacePromo ) )
										+ klYazi.ToYazi( enYazilar.UI_Frm_Promo_jemleriDenBolmaly ) );
							if ( liste.isYokElemanBunda( ) )
								if ( Isl_Urunler.AreAllUrunsAdetiTipliUrun( shrt.urns.Select( uno => uno.Key ).Distinct( ).ToList( ) ).IsFailure )
									liste.Add( klYazi.Anx( klYazi.Anx_CLN( enYazilar.UI_Frm_Fat_HaysyPromoAksiyalarBerilsin ),
										enYazilar.zarf_olamazFaturadaAdiUrundenBaskasi ) );
						}
						if ( liste.isYokElemanBunda( ) )
							return _IslemSonucu.verOlumluCevap( );
						return _IslemSonucu.fnCiktiHata( liste.BirlestirToString( OrtElz.NEWLINE ) );
					}
					return _IslemSonucu.verOlumluCevap( );
				};





				// General discounts are cached and searchable under neAraniyor.IskontoGenel.
				EntityInfo entInfo_UmumySkidka = _GlobalOlustur<UmumySkidka>( TipCloud.iskogenel, 179 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.IskontoGenel )
					.fnYeniCloudType( TipCloud.long_iskogenel );
				var dmlObject_IskoGenel = entInfo_UmumySkidka.OlusturPreDmlObjesini<UmumySkidka>( );
				dmlObject_IskoGenel.FriendlyTypeName = ( isko ) => klYazi.ToYazi( enYazilar.common_discount_discountDefinitionCardTitle );
				dmlObject_IskoGenel.ADI_ForDml_HataBelirsizde = ( isko ) => isko.Adi.SafeString( );
				dmlObject_IskoGenel.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<UmumySkidka>( idBu );
				dmlObject_IskoGenel.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<UmumySkidka>( idBu );
				// For version 1, the fGaramazdanKAgent and fGaramazdanTerminal booleans are read.
				// Each true flag becomes an izinli_Must or izinli_Terminal selection of type
				// hepsiSecildi with default search parameters; the terminal one also has
				// fAdminGorunsun set. Other versions are left unchanged.
				entInfo_UmumySkidka.fnUpgradeObjectSchema = ( gelenObje, versiyonGelenin ) =>
				{
					if ( versiyonGelenin == 1 )
					{
						bool yukaridakiDumRastladysymKAgentFlag = gelenObje.Value<bool>( "fGaramazdanKAgent" );
						bool yukaridakiDumRastladysymTerminalFlag = gelenObje.Value<bool>( "fGaramazdanTerminal" );
						if ( yukaridakiDumRastladysymKAgentFlag )
						{
							var yonMstr = new Bulunanlar<AraPar_KAgent>( )
							{
								sonucTipi = enAramaSonucu.hepsiSecildi,
								ParamsArama = new AraPar_KAgent( )
							};
							gelenObje[ "izinli_Must" ] = HelperJson.DerinKopyaToJObject<Bulunanlar<AraPar_KAgent>>( yonMstr );
						}
						if ( yukaridakiDumRastladysymTerminalFlag )
						{
							var yonMstr = new Bulunanlar<AraPar_Terminal>( )
							{
								sonucTipi = enAramaSonucu.hepsiSecildi,
								ParamsArama = new AraPar_Terminal( )
								{
									fAdminGorunsun = true
								}
							};
							gelenObje[ "izinli_Terminal" ] = HelperJson.DerinKopyaToJObject<Bulunanlar<AraPar_Terminal>>( yonMstr );
						}
					}

					return;
				};
				dmlObject_IskoGenel.Pre_Dml_01_Process = ( islemTipi, isko ) =>
				{
					isko.Adi = isko.Adi.SafeString( );
					return;
				};
				dmlObject_IskoGenel.Pre_Dml_02_Check = ( islemTipi, isko ) =>
				{
					// Sil and Degistir need an existing discount, and a passing Sil returns here.
					if ( OrtElz.isSilDegistir( islemTipi ) )
					{
						if ( Kesh.Get.IsYok<UmumySkidka>( isko.Id ) )
							return _IslemSonucu.fnCiktiHata( klYazi.ilkBilenSaylan( neAraniyor.IskontoGenel ) );
						if ( islemTipi == enDbIslemi.Sil )
							return _IslemSonucu.verOlumluCevap( );
					}
					if ( OrtElz.isEkleDegistir( islemTipi ) )
					{
						if ( isko.Adi.SafeString( ) == OrtElz.BOSH )
							return _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.common_label_name ) );
						if ( isko.TarihBas > isko.TarihSon )
							return _IslemSonucu.fnCiktiHata( enYazilar.date_error_fromShouldBeBeforeThanTo );
						// The customer, terminal and product selections must all be present; a
						// null selection fails with a prompt naming it.
						if ( isko.izinli_Must == null )
							return _IslemSonucu.fnCiktiHata( klYazi.belirtiniz( enYazilar.other_mustler_allowedFor ) );
						if ( isko.izinli_Terminal == null )
							return _IslemSonucu.fnCiktiHata( klYazi.belirtiniz( enYazilar.other_terminals_allowedFor ) );
						if ( isko.izinli_Urun == null )
							return _IslemSonucu.fnCiktiHata( klYazi.belirtiniz( enYazilar.other_uruns_allowedFor ) );
						// Except for the BerlenBaha price type, yuzde must lie strictly between 0
						// and 99.99: 0 and 99.99 fail, 50 passes.
						if ( isko.slujFiyatTipi != enEkFiyatTipleri.BerlenBaha )
							if ( isko.yuzde <= 0m || isko.yuzde >= 99.99m )
								return _IslemSonucu.fnCiktiHata( enYazilar.UI_Frm_Isko_goterim0we9999arasyndaBolmaly );
						// The allowed and forbidden product lists, when verSonucListesini yields a
						// non-empty list, may contain only products accepted by
						// AreAllUrunsAdetiTipliUrun.
						var izinliUruns = OrtElz.verSonucListesini( isko.izinli_Urun );
						if ( izinliUruns != null && izinliUruns.isVarElemanBunda( ) )
							if ( Isl_Urunler.AreAllUrunsAdetiTipliUrun( izinliUruns.Distinct( ).ToList( ) ).IsFailure )
								return _IslemSonucu.fnCiktiHata( klYazi.Anx( klYazi.Anx_CLN( enYazilar.UI_Frm_Isko_harytShularaBerilsin ),
										enYazilar.zarf_olamazFaturadaAdiUrundenBaskasi ) );
						var yasakliUruns = OrtElz.verSonucListesini( isko.yasakli_Urun );
						if ( yasakliUruns != null && yasakliUruns.isVarElemanBunda( ) )
							if ( Isl_Urunler.AreAllUrunsAdetiTipliUrun( yasakliUruns.Distinct( ).ToList( ) ).IsFailure )
								return _IslemSonucu.fnCiktiHata( klYazi.Anx( klYazi.Anx_CLN( enYazilar.UI_Frm_Isko_harytShularaGadagan ),
										enYazilar.zarf_olamazFaturadaAdiUrundenBaskasi ) );
					}
					return _IslemSonucu.verOlumluCevap( );
				};


				// Price-label templates only normalize Adi, and their check accepts every
				// operation.
				EntityInfo entInfo_KimlikTsennik = _GlobalOlustur<BarkodSablon>( TipCloud.kimlikTsennik, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.KimlikSablonUrun )
					.fnYeniCloudType( TipCloud.long_kimlikTsennik );
				var dmlObject_KimlikTsennik = entInfo_KimlikTsennik.OlusturPreDmlObjesini<BarkodSablon>( );
				dmlObject_KimlikTsennik.FriendlyTypeName = ( brk ) => klYazi.ToYazi( enYazilar.common_priceLabel_generally );
				dmlObject_KimlikTsennik.ADI_ForDml_HataBelirsizde = ( brk ) => brk.Adi.SafeString( );
				dmlObject_KimlikTsennik.ADI_For_Search = idBu => Kesh.Get.Tek<BarkodSablon>( idBu ).Adi;
				dmlObject_KimlikTsennik.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<BarkodSablon>( idBu );
				dmlObject_KimlikTsennik.Pre_Dml_01_Process = ( islemTipi, sbln ) =>
				{
					sbln.Adi = sbln.Adi.SafeString( );
					return;
				};
				dmlObject_KimlikTsennik.Pre_Dml_02_Check = ( islemTipi, sbln ) =>
				{
					return _IslemSonucu.verOlumluCevap( );
				};


				// The special report has the record OrtElz.IdSluj.OzelRapor and a fixed error name
				// from OrtElz.Baska.OzelRapor001yazisi.
				EntityInfo entInfo_OzelRapor = _GlobalOlustur<OzelRapor>( TipCloud.ozelRapor, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.ozelRapor )
					.fnYeniCloudType( TipCloud.long_ozelRapor );
				entInfo_OzelRapor.objSluj_Id = OrtElz.IdSluj.OzelRapor;
				entInfo_OzelRapor.objSluj_Name = ( ) => klYazi.ToYazi( enYazilar.serviceObjectTitle_specialReport );
				var dmlObject_OzelRapor = entInfo_OzelRapor.OlusturPreDmlObjesini<OzelRapor>( );
				dmlObject_OzelRapor.FriendlyTypeName = ( rpr ) => klYazi.ToYazi( enYazilar.serviceObjectTitle_specialReport );
				dmlObject_OzelRapor.ADI_ForDml_HataBelirsizde = ( rpr ) => OrtElz.Baska.OzelRapor001yazisi;
				dmlObject_OzelRapor.Pre_Dml_01_Process = ( islemTipi, rpr ) =>
				{
					rpr.Adi = rpr.Adi.SafeString( );
					return;
				};
				// This check returns Ortak_BelirsizHata for every operation kind, so no change to
				// this type passes its own check.
				dmlObject_OzelRapor.Pre_Dml_02_Check = ( islemTipi, rpr ) =>
				{
					return _IslemSonucu.fnCiktiHata( enIslemSonucu.Ortak_BelirsizHata );
				};





				// Revise locks are searchable under two categories, have IsAutoId off and use the
				// special record OrtElz.IdSluj.SwerkaGulp. Their process step does nothing and
				// their check accepts everything.
				EntityInfo entInfo_Swerka_Gulp = _GlobalOlustur<Swerka_Gulp>( TipCloud.kilit, 1 )
					.fnRuntimeCachedType( )
					.fnWakaArama( neAraniyor.swerka_Genel, neAraniyor.swerka_Must )
					.fnYeniCloudType( TipCloud.long_kilit );
				entInfo_Swerka_Gulp.IsAutoId = false;
				entInfo_Swerka_Gulp.objSluj_Id = OrtElz.IdSluj.SwerkaGulp;
				entInfo_Swerka_Gulp.objSluj_Name = ( ) => klYazi.Anx_CLN( enYazilar.reviseLock_generally ) + klYazi.ToYazi( enYazilar.reviseLock_globalLockOfTheDb );
				var dmlObject_Swerka_Gulp = entInfo_Swerka_Gulp.OlusturPreDmlObjesini<Swerka_Gulp>( );
				dmlObject_Swerka_Gulp.FriendlyTypeName = ( swrk ) => klYazi.ToYazi( enYazilar.reviseLock_generally );
				dmlObject_Swerka_Gulp.ADI_ForDml_HataBelirsizde = ( glp ) => glp.I_sluj_Adi;
				dmlObject_Swerka_Gulp.Pre_Dml_01_Process = ( islemTipi, glp ) =>
				{
					return;
				};
				dmlObject_Swerka_Gulp.Pre_Dml_02_Check = ( islemTipi, glp ) =>
				{
					return _IslemSonucu.verOlumluCevap( );
				};






				// Envelopes are searchable as invoices, invoice groups and cash records, but
				// unlike the other searchable types here they are not runtime cached.
				EntityInfo entInfo_y_Zarf = _GlobalOlustur<y_Zarf>( TipCloud.konwert, 258 )
					.fnWakaArama( neAraniyor.Fatura, neAraniyor.Fatura_Topar, neAraniyor.Kasa )
					.fnYeniCloudType( TipCloud.long_konwert );
				var dmlObject_y_konwert = entInfo_y_Zarf.OlusturPreDmlObjesini<y_Zarf>( );
				dmlObject_y_konwert.FriendlyTypeName = ( zrf ) => klYazi.ToYazi( enYazilar.common_envelope_generally );
				// The upgrade delegate is empty, so incoming JObjects are never changed for this
				// type.
				entInfo_y_Zarf.fnUpgradeObjectSchema = ( gelenObje, versiyonGelenin ) =>
				{
				};
				dmlObject_y_konwert.Pre_Dml_01_Process = ( islemTipi, zrf ) =>
				{
					return;
				};
				// An envelope must carry exactly one of standalone invoices or standalone cash
				// records: both present or both absent fail.
				dmlObject_y_konwert.Pre_Dml_02_Check = ( islemTipi, zrf ) =>
				{
					if ( zrf.sluj_isVar_BagimsizFatlar( ) && zrf.sluj_isVar_BagimsizKasalar( ) )
						return _IslemSonucu.fnCiktiHata( enYazilar.zarf_innerHata_bagimsizFatKasalarBothExist );
					if ( !(zrf.sluj_isVar_BagimsizFatlar( ) )
						&& !(zrf.sluj_isVar_BagimsizKasalar( ) ) )
						return _IslemSonucu.fnCiktiHata( enYazilar.zarf_innerHata_bagimsizFatKasalarBothAreEmpty );
					// All standalone invoices must share one Tipi and one odemeTipi. With Nakit or
					// Parca payment, each invoice needs a nakitYaParcaOdeme whose Miktari is above
					// zero.
					if ( zrf.sluj_isVar_BagimsizFatlar( ) )
					{
						if ( zrf.lst_fatura.Select( bir => bir.Tipi ).Distinct( ).Count( ) != 1 )
							return _IslemSonucu.fnCiktiHata( klYazi.Anx_CLN( enYazilar.common_invoiceTypeTitle ) + klYazi.ToYazi( enYazilar.common_error_allTypesShouldBeSame ) );
						if ( zrf.lst_fatura.Select( bir => bir.odemeTipi ).Distinct( ).Count( ) != 1 )
							return _IslemSonucu.fnCiktiHata( klYazi.Anx_CLN( enYazilar.common_invoicePaymentTypeTitle ) + klYazi.ToYazi( enYazilar.common_error_allTypesShouldBeSame ) );
						if ( zrf.lst_fatura.First( ).odemeTipi == enFatTipi_Odemenin.Nakit.Degeri() || zrf.lst_fatura.First( ).odemeTipi == enFatTipi_Odemenin.Parca.Degeri() )
							if ( zrf.lst_fatura.Any( bir => bir.nakitYaParcaOdeme == null || bir.nakitYaParcaOdeme.Miktari <= 0 ) )
								return _IslemSonucu.fnCiktiHata( enYazilar.zarf_jemi0fakturadaNagtYaBolekTolegBolmalyDal );
						// On Ekle, no invoice code may already be in use according to
						// Isl_Fatura.OtoKoduTxt.IsVarBuKod. The first invoice's Tarihi then goes
						// through clsWasSeenBeforeZarf.fnFatura_Date, whose failure is returned
						// unchanged.
						if ( islemTipi == enDbIslemi.Ekle )
						{
							if ( zrf.lst_fatura.Any( bir => Isl_Fatura.OtoKoduTxt.IsVarBuKod( bir.KoduTxt ) ) )
								return OrtElz.fnCiktiHata( enYazilar.uniq_olmali_fat_koduTxt );
							var birinci = clsWasSeenBeforeZarf.fnFatura_Date( zrf.lst_fatura.First( ).Tarihi );
							if ( birinci.IsFailure )
								return birinci;
						}
					}
					return _IslemSonucu.verOlumluCevap( );
				};





				// Invoices, invoice lines, cash records, drafts and preparation orders are
				// registered without search or runtime caching and with hasWakaCounterpart off.
				// Invoice lines get no DML object.
				EntityInfo entInfo_fatura = _GlobalOlustur<Fatura>( TipCloud.fat, 1 )
					.fnYeniCloudType( TipCloud.long_fat );
				entInfo_fatura.hasWakaCounterpart = false;
				var dmlObject_fatura = entInfo_fatura.OlusturPreDmlObjesini<Fatura>( );
				dmlObject_fatura.FriendlyTypeName = ( ftr ) => klYazi.ToYazi( enYazilar.common_invoiceSingular_generally );
				dmlObject_fatura.ADI_ForDml_HataBelirsizde = ( ftr ) => ftr.KoduTxt.SafeString( );
				dmlObject_fatura.fnEkleUniq( enYazilar.uniq_olmali_fat_koduTxt,
					( ftr ) => ftr.KoduTxt.SafeString( ), false );
				// Besides KoduTxt, the JSON text of Tarihi is a uniqueness key, so two invoices
				// with identical serialized timestamps collide. Cash records use the same rule on
				// their own Tarihi.
				dmlObject_fatura.fnEkleUniq( enYazilar.uniq_olmali_fat_tarihi,
					( ftr ) => HelperJson.JsonSerialize( ftr.Tarihi, false ), false );
				var entInfo_faturaKalemi = _GlobalOlustur<FaturaKalemi>( TipCloud.fatKalemi, 1 )
					.fnYeniCloudType( TipCloud.long_fatKalemi );
				entInfo_faturaKalemi.hasWakaCounterpart = false;
				var entInfo_kasa = _GlobalOlustur<KassaHerekedi>( TipCloud.kasa, 1 )
					.fnYeniCloudType( TipCloud.long_kasa );
				entInfo_kasa.hasWakaCounterpart = false;
				var dmlObject_kasa = entInfo_kasa.OlusturPreDmlObjesini<KassaHerekedi>( );
				dmlObject_kasa.FriendlyTypeName = ( ks ) => klYazi.ToYazi( enYazilar.common_cashtxSingular_generally );
				// The cash record's error name is its date formatted by FormatlaTarihi.
				dmlObject_kasa.ADI_ForDml_HataBelirsizde = ( ks ) => ks.Tarihi.FormatlaTarihi( true );
				dmlObject_kasa.fnEkleUniq( enYazilar.uniq_olmali_kasa_tarihi,
					( ks ) => HelperJson.JsonSerialize( ks.Tarihi, false ), false );
				var entInfo_garalama = _GlobalOlustur<GaralamaFaktura>( TipCloud.garalama, 1 )
					.fnYeniCloudType( TipCloud.long_garalama );
				entInfo_garalama.hasWakaCounterpart = false;
				var dmlObject_GaralamaFaktura = entInfo_garalama.OlusturPreDmlObjesini<GaralamaFaktura>( );
				// The display type has three cases: a draft invoice, a tucked-away invoice, or,
				// for any other tipGaralamanyn value, a draft cash record.
				dmlObject_GaralamaFaktura.FriendlyTypeName = ( cernovik ) => cernovik.tipGaralamanyn == enTipGaralamanyn.Faktura_Garalama.Degeri()
					? klYazi.ToYazi( enYazilar.common_draft_invoice_generally )
					: ( cernovik.tipGaralamanyn == enTipGaralamanyn.Faktura_Bekleyen.Degeri()
						? klYazi.ToYazi( enYazilar.common_tuckedaway_invoice_generally )
						: klYazi.ToYazi( enYazilar.common_draft_cashtx_generally ) );
				dmlObject_GaralamaFaktura.ADI_ForDml_HataBelirsizde = ( cernovik ) => OrtElz.BOSH;
				var entInfo_buyrukUrunHazirla = _GlobalOlustur<BuyrukUrunuHazirla>( TipCloud.buyrukUrunHazirla, 1 )
					.fnYeniCloudType( TipCloud.long_buyrukUrunHazirla );
				entInfo_buyrukUrunHazirla.hasWakaCounterpart = false;
				var dmlObject_buyurkUrunHazirla = entInfo_buyrukUrunHazirla.OlusturPreDmlObjesini<BuyrukUrunuHazirla>( );
				dmlObject_buyurkUrunHazirla.FriendlyTypeName = ( byr ) => klYazi.ToYazi( enYazilar.common_orderToPrepareSkuSingular );
				dmlObject_buyurkUrunHazirla.ADI_ForDml_HataBelirsizde = ( dpo ) => dpo.I_sluj_Adi;
				// Search and hyperlink names for preparation orders are the fixed
				// other_category_qstMarksUnknown text, whatever the id.
				dmlObject_buyurkUrunHazirla.ADI_For_Search = idBu => klYazi.ToYazi( enYazilar.other_category_qstMarksUnknown );
				dmlObject_buyurkUrunHazirla.ADI_For_Hyperlink = idBu => klYazi.ToYazi( enYazilar.other_category_qstMarksUnknown );
				dmlObject_buyurkUrunHazirla.Pre_Dml_01_Process = ( islemTipi, dpo ) =>
				{
					return;
				};
				dmlObject_buyurkUrunHazirla.Pre_Dml_02_Check = ( islemTipi, dpo ) =>
				{
					return _IslemSonucu.verOlumluCevap( );
				};




				// The remaining registrations pass literal numbers to fnYeniCloudType instead of
				// TipCloud constants and turn hasWakaCounterpart off. Most of them also turn off
				// doUse2020EncryptedFormat and IsAutoId.
				EntityInfo entInfo_TakibiKartUmumyYapyk = _GlobalOlustur<TakibatForKisaLisans>( TipCloud.kisaLisans, 1 )
					.fnYeniCloudType( 500 );
				entInfo_TakibiKartUmumyYapyk.hasWakaCounterpart = false;
				entInfo_TakibiKartUmumyYapyk.doUse2020EncryptedFormat = false;
				entInfo_TakibiKartUmumyYapyk.IsAutoId = false;
				entInfo_TakibiKartUmumyYapyk.OlusturPreDmlObjesini<TakibatForKisaLisans>( );





				// The session type gets the same three flags as the type above but no
				// OlusturPreDmlObjesini call.
				EntityInfo entInfo_SessiyaAcykYapyk = _GlobalOlustur<SessiyaAcykYapykTerminalin>( TipCloud.sessiyaAcykYapyk, 1 )
					.fnYeniCloudType( 600 );
				entInfo_SessiyaAcykYapyk.hasWakaCounterpart = false;
				entInfo_SessiyaAcykYapyk.doUse2020EncryptedFormat = false;
				entInfo_SessiyaAcykYapyk.IsAutoId = false;





				EntityInfo entInfo_ChatSingleMessage = _GlobalOlustur<ChatSingleMessage>( TipCloud.chatSingleMessage, 1 )
					.fnYeniCloudType( 700 );
				entInfo_ChatSingleMessage.hasWakaCounterpart = false;
				var dmlObject_YKatsik = entInfo_ChatSingleMessage.OlusturPreDmlObjesini<ChatSingleMessage>( );
				dmlObject_YKatsik.FriendlyTypeName = ( msj ) => klYazi.ToYazi(enYazilar.common_singleMessage_generally );
				// A chat message gets _Atamalar_UytgemeInfo applied, as a waka does, and its text
				// passed through SafeString.
				dmlObject_YKatsik.Pre_Dml_01_Process = ( islemTipi, msj ) =>
				{
					_Atamalar_UytgemeInfo( msj );
					msj.mesaj = msj.mesaj.SafeString( );
					return;
				};
				// A null message fails with its own text, an empty text after SafeString fails as
				// empty, and anything else passes.
				dmlObject_YKatsik.Pre_Dml_02_Check = ( islemTipi, msj ) =>
				{
					return msj != null
						? ( msj.mesaj.SafeString( ) == OrtElz.BOSH
							? _IslemSonucu.fnCiktiHata( klYazi.bosOlmamali( enYazilar.chat_inner_messageToBeSent ) )
							: _IslemSonucu.verOlumluCevap( ) )
						: _IslemSonucu.fnCiktiHata( enYazilar.chat_inner_messageToSendCanNotBeNull );

				};





				// This type is tied to the special record OrtElz.IdSluj.InfoOnemli, with a name
				// built on demand.
				EntityInfo entInfo_InfoGlobalZarar = _GlobalOlustur<InfoOnemli>( TipCloud.infoOnemli, 116 )
					.fnYeniCloudType( -100 );
				entInfo_InfoGlobalZarar.hasWakaCounterpart = false;
				entInfo_InfoGlobalZarar.doUse2020EncryptedFormat = false;
				entInfo_InfoGlobalZarar.objSluj_Id = OrtElz.IdSluj.InfoOnemli;
				entInfo_InfoGlobalZarar.objSluj_Name = ( ) => klYazi.ToYazi( enYazilar.serviceObjectTitle_infoOnemli );
				entInfo_InfoGlobalZarar.IsAutoId = false;
				var dmlObject_InfoGlobalZarar = entInfo_InfoGlobalZarar.OlusturPreDmlObjesini<InfoOnemli>( );





				// The two auto-update types carry identical flags and differ only in their type,
				// TipCloud code and cloud number.
				EntityInfo entInfo_AutoUpdateWpfApp = _GlobalOlustur<_ZippedAutoUpdate>( TipCloud.wpfAutoUpdate, 1 )
					.fnYeniCloudType( -200 );
				entInfo_AutoUpdateWpfApp.hasWakaCounterpart = false;
				entInfo_AutoUpdateWpfApp.doUse2020EncryptedFormat = false;
				entInfo_AutoUpdateWpfApp.IsAutoId = false;
				var dmlObject_AutoUpdateWpfApp = entInfo_AutoUpdateWpfApp.OlusturPreDmlObjesini<_ZippedAutoUpdate>( );




				EntityInfo entInfo_AutoUpdate_Info = _GlobalOlustur<AutoUpdateWindowsAppInfo>( TipCloud.wpfAutoUpdateInfo, 1 )
					.fnYeniCloudType( -300 );
				entInfo_AutoUpdate_Info.hasWakaCounterpart = false;
				entInfo_AutoUpdate_Info.doUse2020EncryptedFormat = false;
				entInfo_AutoUpdate_Info.IsAutoId = false;
				var dmlObject_AutoUpdate_Info = entInfo_AutoUpdate_Info.OlusturPreDmlObjesini<AutoUpdateWindowsAppInfo>( );




				// The legacy custom-export type is runtime cached but not searchable. Adi is a
				// uniqueness key, and its check accepts every operation.
				EntityInfo entInfo_CustomUrun = _GlobalOlustur<zLegacy_yCustomExport_Urun>( TipCloud.legacyCustomExportUrun, 1 )
					.fnRuntimeCachedType( )
					.fnYeniCloudType( -600 );
				entInfo_CustomUrun.hasWakaCounterpart = false;
				entInfo_CustomUrun.doUse2020EncryptedFormat = false;
				var dmlObject_CustomUrun = entInfo_CustomUrun.OlusturPreDmlObjesini<zLegacy_yCustomExport_Urun>( );
				dmlObject_CustomUrun.FriendlyTypeName = ( exp ) => klYazi.ToYazi( enYazilar.other_category_qstMarksUnknown );
				dmlObject_CustomUrun.ADI_ForDml_HataBelirsizde = ( exp ) => exp.Adi;
				dmlObject_CustomUrun.ADI_For_Hyperlink = idBu => Kesh.Get._iSlujAdi<zLegacy_yCustomExport_Urun>( idBu );
				dmlObject_CustomUrun.ADI_For_Search = idBu => Kesh.Get._iSlujAdi<zLegacy_yCustomExport_Urun>( idBu );
				dmlObject_CustomUrun.fnEkleUniq( enYazilar.uniq_olmali_customExportUrununAdi,
					( exp ) => exp.Adi.SafeString( ), false );
				dmlObject_CustomUrun.Pre_Dml_01_Process = ( islemTipi, exp ) =>
				{
					exp.Adi = exp.Adi.SafeString( );
					exp.Bellik = exp.Bellik.SafeString( );
					return;
				};
				dmlObject_CustomUrun.Pre_Dml_02_Check = ( islemTipi, exp ) =>
				{
					return _IslemSonucu.verOlumluCevap( );
				};




				// The last legacy type turns off hasWakaCounterpart and doUse2020EncryptedFormat
				// but keeps the default IsAutoId and gets no DML object.
				EntityInfo entInfo_BuhgalDt2020 = _GlobalOlustur<zLegacy_Takibat_LogGirisCikisPrograma>( TipCloud.legacyGirisCikisTerminale, 1 )
					.fnYeniCloudType( -700 );
				entInfo_BuhgalDt2020.hasWakaCounterpart = false;
				entInfo_BuhgalDt2020.doUse2020EncryptedFormat = false;
			}
		}
	}
}
