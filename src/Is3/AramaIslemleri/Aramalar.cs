/*
 * Builds the search queries behind the program's lists. The KassaHerekedi, Fatura, draft,
 * KayitliGaralama and KayitliWaka searches return SQLite TableQuery objects composed inside
 * YerliDb.DoDatabaseJob. The Urun, Kontragent, Hesap, Depo, Terminal, discount, currency and promo
 * searches filter the cached lists from Islemler.Kesh in memory. Each method starts from a whole
 * table or cached list and narrows it with one Where per parameter field, and many fields add
 * their filter only when filled in. The current terminal's permissions in OrtElz.terminalCur can
 * override what the parameters ask for. fnOku_KassaHereketlerini and fnOku_Fakturalary turn a
 * finished search into rows, and ApplyGorunmeDurumuFiltresi supplies the shared status filter used
 * by the cached-list searches.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using static LorvoZo.Cmds;
using Is3.Desc;
using Is3.Islemler;
using Is3.Izinler;
using Is3.Tipler;
using Obnero.Ortak;
using SQLite;

namespace Is3.AramaIslemleri;

/// <summary>
/// Holds no fields. Every method reads only its parameters, the connection handed in by
/// YerliDb.DoDatabaseJob, the Kesh cache and OrtElz.terminalCur, and returns a query or an id list.
/// </summary>
public static class Aramalar {

  /// <summary>
  /// Builds the KassaHerekedi search as an unexecuted TableQuery, so rows are read only when the
  /// caller enumerates it. par is changed in place: it receives the ordered dates, and lstTerminal
  /// when the terminal may only see its own records. Callers that keep their parameters pass a
  /// copy, as fnOku_KassaHereketlerini does with DerinKopyaJson.
  /// </summary>
  public static TableQuery<KassaHerekedi> fnSrg_search_tx_kasa( AraPar_Kasa par ) {

    // Assigned only inside the DoDatabaseJob callback, and stays null if that callback does not
    // reach its last step.
    TableQuery<KassaHerekedi> netije = null;
    YerliDb.DoDatabaseJob( ( SQLiteConnection ses ) => {
      // TarihleriSirala returns the two bounds in order, or null. On null, par keeps its own
      // dates. Otherwise the ordered values are written back into par before the date Where
      // clauses below read them.
      OrtElz.DoIfNotNull( OrtElz.TarihleriSirala( par.tarihBas , par.tarihSon , vsSaatDahilMi:true ) , islenen => {
        par.tarihBas = islenen.Item1;
        par.tarihSon = islenen.Item2;
      } );

      // Empties tbl_IdlerTmp before any filter is built. The same table builds the NOT IN clause
      // for forbidden accounts further down.
      YerliDb.tbl_IdlerTmp.fnDeleteAll( ses );
      // gostYanl and fatKasaTipi arrive as longs and are cast to their enums. A gostYanl of zero
      // means no status filter.
      enYanlisDogru _gostYanl = ( enYanlisDogru )par.gostYanl;
      enKasIslTipi _fatKasaTipi = ( enKasIslTipi )par.fatKasaTipi;

      // Lists the accounts the current terminal may not use. An empty list skips the whole
      // exclusion region.
      var lstBuTerminaldekiHesaplarYasakli = Islemler.Terminal.fnVer_yasakliListeyi( neAraniyor.Hesap );

      // Orders newest first by Tarihi. The Where calls that follow only narrow this query and
      // don't change the order.
      TableQuery<KassaHerekedi> _where_tx_kasa = ses.Table<KassaHerekedi>().OrderByDescending( bir => bir.Tarihi );

      // The date range goes on uytgeme_tarih, compared as DateTimeOffset, only when just wrong
      // records are shown and isYanlishTarihlerAransin is set. Every other case filters on Tarihi.
      if ( _gostYanl == enYanlisDogru.sadeceYanlislar && par.isYanlishTarihlerAransin ) {
        var tarihBas = new DateTimeOffset( par.tarihBas );
        var tarihSon = new DateTimeOffset( par.tarihSon );
        _where_tx_kasa = _where_tx_kasa.Where( birIslem => birIslem.uytgeme_tarih >= tarihBas
                                                        && birIslem.uytgeme_tarih <= tarihSon );
      } else {
        _where_tx_kasa = _where_tx_kasa.Where( birIslem => birIslem.Tarihi >= par.tarihBas
                                                        && birIslem.Tarihi <= par.tarihSon );
      }

      // A value of 0 keeps both statuses. sadeceYanlislar keeps only Yalnys, and any other
      // non-zero value keeps only Dogry.
      if ( _gostYanl != 0 ) {
        long buStatuslar = YrdStrFormat.Degeri( enStatusFatKasa.Dogry );
        if ( _gostYanl == enYanlisDogru.sadeceYanlislar ) {
          buStatuslar = YrdStrFormat.Degeri( enStatusFatKasa.Yalnys );
        }

        _where_tx_kasa = _where_tx_kasa.Where( birTane => birTane.isYanlis == buStatuslar );
      }

      #region Tipi Kosullari

      // A single type filters on its own numeric value. An 'all' type (IsHepsiTipi) is replaced by
      // a copy of lstIcindekiTipler, so the Contains below matches any of several type values.
      descKasaIslemi _descKasa = ( _fatKasaTipi ).fnDescKasa();
      List<long> tiplerListesi = YrdStrFormat.Degeri( _fatKasaTipi ).fnTekObjeListeHalinde();
      if ( _descKasa.IsHepsiTipi ) tiplerListesi = _descKasa.lstIcindekiTipler.DerinKopyaJson();

      _where_tx_kasa = _where_tx_kasa.Where( birIslem => tiplerListesi.Contains( birIslem.Tipi ) );

      #endregion

      #region Alt Tipi Konditions

      // The subtype filter is added only when lstSubtypes has entries, and it is matched on the
      // subType column through _fnCustomWhere.
      if ( par.lstSubtypes.isVarElemanBunda() ) {
        _where_tx_kasa = _where_tx_kasa._fnCustomWhere( ses , par.lstSubtypes , SqlMap.Kasa.subType );
      }

      #endregion

      #region Sadece Kapatilma Tarihli Faturalarin Odemelerinide Goster

      // Requires a non-empty zalsafenTag, and only for giren_Hepsi and giren_Tolegden. For every
      // other type the flag has no effect.
      if ( par.sadeceKapatilmaTarihliFaturalarinOdemeleri ) {
        if ( par.fatKasaTipi == YrdStrFormat.Degeri( enKasIslTipi.giren_Hepsi ) ||
             par.fatKasaTipi == YrdStrFormat.Degeri( enKasIslTipi.giren_Tolegden ) ) {
          _where_tx_kasa = _where_tx_kasa.Where( bir => bir.zalsafenTag != OrtElz.BOSH );
        }
      }
      #endregion

      #region Hesap Harici Yasakli Listeleri

      // Forbidden accounts are excluded in one of two ways. If the type is an 'all' type, or its
      // description has no hesabA, only id_defter1 is checked. Otherwise the clause from
      // fnCustomWhereNotInClause is built over both id_defter1 and id_defter2.
      if ( lstBuTerminaldekiHesaplarYasakli.isVarElemanBunda() ) {
        EntityDescription? _buHesap = null;
        if ( !_descKasa.IsHepsiTipi ) {
          _buHesap = _descKasa.hesabA;
        }

        if ( _buHesap == null ) {
          _where_tx_kasa = _where_tx_kasa._fnCustomNotWhere( ses , lstBuTerminaldekiHesaplarYasakli , SqlMap.Kasa.id_defter1 );
        }
        else {
          List<string> lstDbColumns = new List<string>() {
                                                           SqlMap.Kasa.id_defter1 ,
                                                           SqlMap.Kasa.id_defter2 ,
                                                         };
          var _excludableClause = YerliDb.tbl_IdlerTmp.fnCustomWhereNotInClause( ses ,
                                                                                 lstBuTerminaldekiHesaplarYasakli ,
                                                                                 lstDbColumns ,
                                                                                 true );
          _where_tx_kasa = _where_tx_kasa._fnCustomWhere( _excludableClause );
        }
      }

      #endregion

      // The currency filter runs only for a valid id that is also a cached Walyuta. It turns the
      // currency into the ids of the cached Hesap records that use it, then filters on those
      // accounts.
      if ( OrtElz.notNoId( par.walyutaId.SafeString() ) ) {
        if ( Islemler.Kesh.Get.IsVar<Walyuta>( par.walyutaId.SafeString() ) ) {
          var lstWalyutaHesaps = Islemler.Kesh.Core.ver_LST_yi<Hesap>().Where( hsp => hsp.IdWalyuta == par.walyutaId.SafeString() )
                                      .Select( hsp => hsp.Id ).ToList();
          // If no account uses that currency, OrtElz.DummyNonExitsentId is added so the account
          // filter below still gets a non-empty list.
          if ( lstWalyutaHesaps.isYokElemanBunda() ) {
            lstWalyutaHesaps.Add( OrtElz.DummyNonExitsentId );
          }

          if ( lstWalyutaHesaps.isVarElemanBunda() ) {
            // Types other than hesaplarArasi match the currency accounts on id_defter1 only.
            if ( par.fatKasaTipi != YrdStrFormat.Degeri( enKasIslTipi.hesaplarArasi ) ) {
              _where_tx_kasa = _where_tx_kasa._fnCustomWhere( ses , lstWalyutaHesaps , SqlMap.Kasa.id_defter1 );
            }
            else {
              /*
               Kasa islemlerinde HesabiSatan id_defter1 , ama HesabiAlan id_defter2 gelmisti.
               BU ikisinide gosterecek sartlar olusturduk.
               */
              _where_tx_kasa = _where_tx_kasa.Where( kasa => lstWalyutaHesaps.Contains( kasa.id_defter1 ) || lstWalyutaHesaps.Contains( kasa.id_defter2 ) );
            }


          }
        }
      }

      #region AppendFromAnotherTableFilters

      // A terminal limited to its own cash records has lstTerminal replaced by its own id,
      // whatever the caller asked for. This must come before the hangiTerminaldenYapildi filter
      // below, which reads it.
      if ( OrtElz.terminalCur.izinler_Kasa.izin_SadeceKendineAitKasaIslemleriniAratabilir ) {
        par.lstTerminal = OrtElz.terminalCur.Id.fnTekObjeListeHalinde();
      }

      // Customers on id_must1 are excluded or kept depending on isMusteriExcludeMode. Here the
      // call is made even when lstMusteri_DEN is empty, while the invoice search checks for
      // entries first.
      if ( par.isMusteriExcludeMode ) {
        _where_tx_kasa = _where_tx_kasa._fnCustomNotWhere( ses , par.lstMusteri_DEN , SqlMap.Kasa.id_must1 );
      }
      else {
        _where_tx_kasa = _where_tx_kasa._fnCustomWhere( ses , par.lstMusteri_DEN , SqlMap.Kasa.id_must1 );
      }


      // The account list (on id_defter1) and the terminal list go through _fnCustomWhere with no
      // emptiness check at this point.
      _where_tx_kasa = _where_tx_kasa._fnCustomWhere( ses , par.lstHesap_DAN , SqlMap.Kasa.id_defter1 );
      _where_tx_kasa = _where_tx_kasa._fnCustomWhere( ses , par.lstTerminal , SqlMap.Kasa.hangiTerminaldenYapildi );

      // The label search is a case-insensitive substring match: the input is lower-cased with
      // ToLowerInvariant and looked up in sluj_kasa_bellik_lowered. Blank input adds no filter.
      var bellik = par.fatBelligi.SafeString().ToLowerInvariant();
      if ( bellik != OrtElz.BOSH ) {
        _where_tx_kasa = _where_tx_kasa.Where( bir => bir.sluj_kasa_bellik_lowered.Contains( bellik ) );
      }

      #endregion

      netije = _where_tx_kasa;
    } );

    return netije;
  }

  /// <summary>
  /// Invoice counterpart of fnSrg_search_tx_kasa. It keeps the same date, temp-table, status and
  /// in-place par rules, and adds warehouse, customer-code, product, group and payment-type
  /// filters. Every filter is an AND on one query.
  /// </summary>
  public static TableQuery<Fatura> fnSrg_search_tx_fatura( AraPar_Fatura par ) {

    TableQuery<Fatura> netije = null;
    YerliDb.DoDatabaseJob( ( SQLiteConnection ses ) => {
      OrtElz.DoIfNotNull( OrtElz.TarihleriSirala( par.tarihBas , par.tarihSon , vsSaatDahilMi:true ) , islenen => {
        par.tarihBas = islenen.Item1;
        par.tarihSon = islenen.Item2;
      } );

      YerliDb.tbl_IdlerTmp.fnDeleteAll( ses );
      enYanlisDogru _gostYanl = ( enYanlisDogru )par.gostYanl;
      enFatTipi _fatKasaTipi = ( enFatTipi )par.fatKasaTipi;
      // Read for the payment-type region near the end, where zero means no payment filter.
      enFatTipi_Odemenin _fatTipi_Odemenin = ( enFatTipi_Odemenin )par.fatTipi_Odemenin;


      // Numeric form of the chosen type, used for the exact-type matches in the type region below.
      long _longFatTipi = YrdStrFormat.Degeri( _fatKasaTipi );

      var lstBuTerminaldekiHesaplarYasakli = Islemler.Terminal.fnVer_yasakliListeyi( neAraniyor.Hesap );
      // Forbidden warehouses are handled like the forbidden accounts in the cash search, but on
      // the id_depo1 and id_depo2 columns.
      var lstBuTerminaldekiDepolarYasakli = Islemler.Terminal.fnVer_yasakliListeyi( neAraniyor.Depo );

      descFatura _descFat = ( _fatKasaTipi ).fnDescFat();

      TableQuery<Fatura> _where_txFatt = ses.Table<Fatura>().OrderByDescending( bir => bir.Tarihi );

      if ( _gostYanl == enYanlisDogru.sadeceYanlislar && par.isYanlishTarihlerAransin ) {
        var tarihBas = new DateTimeOffset( par.tarihBas );
        var tarihSon = new DateTimeOffset( par.tarihSon );
        _where_txFatt = _where_txFatt.Where( birFat => birFat.uytgeme_tarih >= tarihBas
                                                    && birFat.uytgeme_tarih <= tarihSon );
      } else {
        _where_txFatt = _where_txFatt.Where( birFat => birFat.Tarihi >= par.tarihBas
                                                    && birFat.Tarihi <= par.tarihSon );
      }

      // Forbidden accounts are excluded on id_defter for every type except DEPOLARARASI, which
      // skips this account exclusion.
      if ( _fatKasaTipi != enFatTipi.DEPOLARARASI ) {
        _where_txFatt = _where_txFatt._fnCustomNotWhere( ses , lstBuTerminaldekiHesaplarYasakli , SqlMap.Fat.id_defter );
      }

      // Same currency-to-accounts step as the cash search, but always matched on the single
      // id_defter column.
      if ( OrtElz.notNoId( par.walyutaId.SafeString() ) ) {
        if ( Islemler.Kesh.Get.IsVar<Walyuta>( par.walyutaId.SafeString() ) ) {
          var lstWalyutaHesaps = Islemler.Kesh.Core.ver_LST_yi<Hesap>().Where( hsp => hsp.IdWalyuta == par.walyutaId.SafeString() )
                                      .Select( hsp => hsp.Id ).ToList();
          if ( lstWalyutaHesaps.isYokElemanBunda() ) {
            lstWalyutaHesaps.Add( OrtElz.DummyNonExitsentId );
          }

          _where_txFatt = _where_txFatt._fnCustomWhere( ses , lstWalyutaHesaps , SqlMap.Fat.id_defter );
        }
      }

      // A valid depoId keeps invoices whose id_depo1 equals it. id_depo2 is filtered only in the
      // DEPOLARARASI branch below.
      var depoId = par.depoId.SafeString();
      if ( OrtElz.notNoId( depoId ) ) {
        _where_txFatt = _where_txFatt.Where( birFat => birFat.id_depo1 == depoId );
      }

      // If the type is an 'all' type or has no depoYa, warehouses are excluded on id_depo1 only.
      // Otherwise the NOT IN clause covers both warehouse columns.
      if ( lstBuTerminaldekiDepolarYasakli.isVarElemanBunda() ) {
        EntityDescription? _buDepod = null;
        if ( !_descFat.isHepsiTipi ) {
          _buDepod = _descFat.depoYa;
        }

        if ( _buDepod == null ) {
          _where_txFatt = _where_txFatt._fnCustomNotWhere( ses , lstBuTerminaldekiDepolarYasakli , SqlMap.Fat.id_depo1 );
        }
        else {
          List<string> lstDbColumns = new List<string>() {
                                                           SqlMap.Fat.id_depo1 ,
                                                           SqlMap.Fat.id_depo2 ,
                                                         };

          var _excludableClause = YerliDb.tbl_IdlerTmp.fnCustomWhereNotInClause( ses ,
                                                                                 lstBuTerminaldekiDepolarYasakli ,
                                                                                 lstDbColumns ,
                                                                                 true );
          _where_txFatt = _where_txFatt._fnCustomWhere( _excludableClause );
        }
      }



      #region MusteriKodu Arama

      // The customer-code text is lower-cased and matched as a substring of
      // sluj_fat_kodutxt_lowered. Blank input is skipped.
      if ( par.koduTxt_FatIcin.SafeString() != OrtElz.BOSH ) {
        var koduTxtAramaIcin = par.koduTxt_FatIcin.SafeString().ToLowerInvariant();
        _where_txFatt = _where_txFatt.Where( birFat => birFat.sluj_fat_kodutxt_lowered.Contains( koduTxtAramaIcin ) );
      }

      #endregion

      #region FaturaBelligi

      var fatBelligi = par.fatBelligi.SafeString().ToLowerInvariant();
      if ( fatBelligi != OrtElz.BOSH ) {
        _where_txFatt = _where_txFatt.Where( bir => bir.sluj_fat_bellik_lowered.Contains( fatBelligi ) );
      }

      #endregion


      #region Musteri Dahil/Haric Arama


      // The include/exclude customer filter is added only when lstMusteri_DEN has entries.
      if ( par.lstMusteri_DEN.isVarElemanBunda() ) {
        if ( par.isMusteriExcludeMode ) {
          _where_txFatt = _where_txFatt._fnCustomNotWhere( ses , par.lstMusteri_DEN , SqlMap.Fat.id_must1 );
        }
        else {
          _where_txFatt = _where_txFatt._fnCustomWhere( ses , par.lstMusteri_DEN , SqlMap.Fat.id_must1 );
        }
      }

      #endregion

      // The second-party customers come from the optional ikinjiMustler selection. A null
      // selection leaves id_must2 unfiltered.
      var ikinjiMustler = new List<string>();
      if ( par.ikinjiMustler != null ) {
        ikinjiMustler = par.ikinjiMustler.GenelSonucListesi;
      }

      if ( ikinjiMustler.isVarElemanBunda() ) {
        _where_txFatt = _where_txFatt._fnCustomWhere( ses , ikinjiMustler , SqlMap.Fat.id_must2 );
      }

      _where_txFatt = _where_txFatt._fnCustomWhere( ses , par.lstHesap_DAN , SqlMap.Fat.id_defter );
      // The own-invoices-only permission replaces lstTerminal with the current terminal's id
      // before the terminal filter below reads it.
      if ( OrtElz.terminalCur.izinler_Fatura.izin_SadeceKendineAitFaturalariAratabilir ) {
        par.lstTerminal = OrtElz.terminalCur.Id.fnTekObjeListeHalinde();
      }

      _where_txFatt = _where_txFatt._fnCustomWhere( ses , par.lstTerminal , SqlMap.Fat.hangiTerminaldenYapildi );

      // CIKAN_HEPSI and GIREN_HEPSI match any type in Isl_Fatura.lstTipler_Cikan or
      // lstTipler_Giren. DEPOLARARASI matches its own value and can also require id_depo2 to equal
      // a valid par.depoYA. Every other type matches its exact value.
      if ( _fatKasaTipi == enFatTipi.CIKAN_HEPSI ) {
        var lstBunlar = Isl_Fatura.lstTipler_Cikan;
        _where_txFatt = _where_txFatt.Where( birFat => lstBunlar.Contains( birFat.Tipi ) );
      }
      else if ( _fatKasaTipi == enFatTipi.GIREN_HEPSI ) {
        ReadOnlyCollection<long> lstBunlar = Isl_Fatura.lstTipler_Giren;
        _where_txFatt = _where_txFatt.Where( birFat => lstBunlar.Contains( birFat.Tipi ) );
      }
      else if ( _fatKasaTipi == enFatTipi.DEPOLARARASI ) {
        _where_txFatt = _where_txFatt.Where( birFat => birFat.Tipi == _longFatTipi );

        var _parDepoya = par.depoYA;

        if ( OrtElz.notNoId( _parDepoya ) ) {
          _where_txFatt = _where_txFatt.Where( bir => bir.id_depo2 == _parDepoya );
        }
      } else {
        _where_txFatt = _where_txFatt.Where( birFat => birFat.Tipi == _longFatTipi );
      }

      #region Alt Tipi Konditions

      // Subtypes are matched here with a plain Contains inside the expression, not through
      // _fnCustomWhere as in the cash search.
      if ( par.lstSubtypes.isVarElemanBunda() ) {
        _where_txFatt = _where_txFatt.Where
        (
         uno => par.lstSubtypes.Contains( uno.subType )
        );
      }

      #endregion

      #region Sadece Kapatilacak Faturalari Getir

      // Requires lastDateToCloseThisTransaction to be set, but only for CIKAN_HEPSI and
      // CIKAN_SATILAN. Other types ignore the flag.
      if ( par.sadeceKapatilacakTarihiBelirtilenler ) {
        if ( par.fatKasaTipi == YrdStrFormat.Degeri( enFatTipi.CIKAN_HEPSI ) ||
             par.fatKasaTipi == YrdStrFormat.Degeri( enFatTipi.CIKAN_SATILAN ) ) {
          _where_txFatt = _where_txFatt.Where( bir => bir.lastDateToCloseThisTransaction != null );
        }
      }

      #endregion

      #region Fatura Kalem Bellikleri

      // The item-label input is lower-cased and matched as a substring of
      // sluj_fat_kalem_bellikleri. Blank input is skipped.
      var kalemBelligi = par.kalemBelligi.SafeString().ToLowerInvariant();
      if ( kalemBelligi != OrtElz.BOSH ) {
        _where_txFatt = _where_txFatt.Where( bir => bir.sluj_fat_kalem_bellikleri.Contains( kalemBelligi ) );
      }

      #endregion

      #region Fatura Odeme Turu

      // The payment-type filter is used only for outgoing types and CIKAN_HEPSI; a zero payment type
      // leaves it off.
      if ( Isl_Fatura.lstTipler_Cikan.Contains( par.fatKasaTipi ) || par.fatKasaTipi == YrdStrFormat.Degeri( enFatTipi.CIKAN_HEPSI ) ) {
        if ( _fatTipi_Odemenin != 0 ) {
          var _parOdemeTipi = YrdStrFormat.Degeri( _fatTipi_Odemenin );
          _where_txFatt = _where_txFatt.Where
          (
           birFat => birFat.odemeTipi == _parOdemeTipi
          );
        }
      }

      #endregion

      #region CikanDepoTrans isSatisFaturalari

      // Finds the invoices that hold given products. The distinct FaturaId values are read from
      // the vwHarytHereketi rows whose UrunId is in the list; this query runs at once through
      // ExecuteQuery. Those ids then filter the invoice query on Id. Nothing is added when the
      // selection is null or its list has no entries.
      if ( par.buUrunlerinFatlari != null ) {
        List<string>? Urunsler = par.buUrunlerinFatlari.GenelSonucListesi;
        if ( Urunsler != null && Urunsler.isVarElemanBunda() ) {
          var _baglantiClause = ses.Table<vwHarytHereketi>()._fnCustomWhere( ses , Urunsler , SqlMap.MalAkisi.UrunId )
           .GenerateCommand( $"DISTINCT {SqlMap.MalAkisi.FaturaId} as Yazi" ).ExecuteQuery<UtilsTorrizo.IdToString<long>>();
          // If no movement matched, one row is added whose text is fifty '1' characters followed
          // by a new Guid. This keeps the list passed to the Id filter non-empty.
          if ( _baglantiClause.isYokElemanBunda() ) {
            _baglantiClause.Add( new UtilsTorrizo.IdToString<long>( OrtElz.LongNoId , 1.ToString().fnRepeat( 50 ) + Guid.NewGuid() ) );
          }

          _where_txFatt = _where_txFatt._fnCustomWhere( ses , _baglantiClause.Select( bir => bir.Yazi ).ToList() , "Id" );
        }
      }

      #endregion

      #region Sub Parcalari Arama

      // Keeps only invoices that are part of a group and are also flagged as first in that group.
      if ( par.isGrupFaturaAraniyor ) {
        _where_txFatt = _where_txFatt.Where( birFat => birFat.isGrupParcasi && birFat.isGruptaIlk );
      }

      #endregion

      // Same status rule as the cash search: 0 keeps all, sadeceYanlislar keeps Yalnys, and any
      // other value keeps Dogry.
      if ( _gostYanl != 0 ) {
        long statusSorguIcin = YrdStrFormat.Degeri( enStatusFatKasa.Dogry );
        if ( _gostYanl == enYanlisDogru.sadeceYanlislar ) {
          statusSorguIcin = YrdStrFormat.Degeri( enStatusFatKasa.Yalnys );
        }

        _where_txFatt = _where_txFatt.Where( birTane => birTane.isYanlis == statusSorguIcin );
      }

      netije = _where_txFatt;
    } );

    return netije;
  }

  /// <summary>
  /// Searches the local sluj_LocalTempFatura drafts, newest Id first. Only three fields of par are
  /// read: isFaturaAraniyor against isFaturaCernovigi, tipLocalSlujFatKasa against
  /// LocalTip_Garalamanyn, and the deleted flag.
  /// </summary>
  public static TableQuery<YerliDb.sluj_LocalTempFatura>? fnSrg_search_localFatKasaDraft( AraPar_LocalSlujFatKasa par ) {

    TableQuery<YerliDb.sluj_LocalTempFatura>? netije = null;
    YerliDb.DoDatabaseJob( ( SQLiteConnection ses ) => {

      var lst_txFatt_where = ses.Table<YerliDb.sluj_LocalTempFatura>()
                                .Where( bir => bir.isFaturaCernovigi == par.isFaturaAraniyor )
                                .Where( bir => bir.LocalTip_Garalamanyn == par.tipLocalSlujFatKasa );


      // The deleted flag is exclusive. isSilinenlerAraniyor returns only deleted drafts, otherwise
      // only drafts that are not deleted, never both together.
      if ( par.isSilinenlerAraniyor ) {
        lst_txFatt_where = lst_txFatt_where.Where( bir => bir.isDeleted == true ); // Silinenleri de aransin
      }
      else {
        lst_txFatt_where = lst_txFatt_where.Where( bir => bir.isDeleted == false ); // Silinenleri aransin degil
      }

      lst_txFatt_where = lst_txFatt_where.OrderByDescending( bir => bir.Id );


      netije = lst_txFatt_where;
    } );

    return netije;
  }

  /// <summary>
  /// Searches KayitliGaralama records by type, status, an optional date range, the originating and
  /// destination terminals, account and customer, newest Id first. The terminal lists are set in
  /// steps, and later steps replace what earlier ones set, so the permission and Bekleyen rules
  /// override par.
  /// </summary>
  public static TableQuery<YerliDb.KayitliGaralama> fnSrg_searchGaralama( AraPar_GaralamaFaktura par ) {
    TableQuery<YerliDb.KayitliGaralama> netije = null;

    // _statusIsAktif is Aktif only when gostYanl asks for aktifler, and Deleted for any other
    // value. In that second case the query keeps every record whose status is not Aktif, not only
    // deleted ones.
    long aktif = YrdStrFormat.Degeri( enObjeStatusu.Aktif );
    long _statusIsAktif = aktif;

    if ( par.gostYanl != YrdStrFormat.Degeri( enYanlisDogruSoftDelete.aktifler ) ) {
      _statusIsAktif = YrdStrFormat.Degeri( enObjeStatusu.Deleted );
    }


    YerliDb.DoDatabaseJob( ( SQLiteConnection ses ) => {
      // Both terminal lists start from the optional source and target selections. null means no
      // filter on that side.
      List<string>? lst_source = null;
      List<string>? lst_target = null;
      if ( par.parSource != null ) {
        lst_source = par.parSource.GenelSonucListesi;
      }

      if ( par.parTarget != null ) {
        lst_target = par.parTarget.GenelSonucListesi;
      }

      string _id_hesap = par.idHesabin.SafeString();
      string _id_must_1 = par.idMust_1.SafeString();
      TableQuery<YerliDb.KayitliGaralama> lst_txgaralama_where = ses.Table<YerliDb.KayitliGaralama>();
      // Ordered date bounds, used only when isTariheBagimsiz is false.
      var tarihler = OrtElz.TarihleriSirala( par.tarihBas , par.tarihSon , vsSaatDahilMi:true );
      if ( par.isTariheBagimsiz ) {
        if ( _statusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.Aktif ) ) {
          lst_txgaralama_where = lst_txgaralama_where
           .Where( bir => bir.tipGaralama == par.tipGaralama
                   && bir.StatusIsAktif == aktif );
        } else {
          lst_txgaralama_where = lst_txgaralama_where
           .Where( bir => bir.tipGaralama == par.tipGaralama
                   && bir.StatusIsAktif != aktif );
        }


      } else {
        if ( _statusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.Aktif ) ) {
          lst_txgaralama_where = lst_txgaralama_where
           .Where
            (
              bir => bir.tarihi >= tarihler.Item1
                  && bir.tarihi <= tarihler.Item2
                  && bir.tipGaralama == par.tipGaralama
                  && bir.StatusIsAktif == aktif
            );
        } else {
          lst_txgaralama_where = lst_txgaralama_where
           .Where
            (
              bir => bir.tarihi >= tarihler.Item1
                  && bir.tarihi <= tarihler.Item2
                  && bir.tipGaralama == par.tipGaralama
                  && bir.StatusIsAktif != aktif
            );
        }

      }

      // The next steps may overwrite the lists in this order. isBuTerminalinGonderdikleriAransin
      // fixes the source to this terminal. The own-drafts permission for the matching type fixes
      // the target. The two Bekleyen types fix both, replacing anything set before.
      if ( par.isBuTerminalinGonderdikleriAransin ) {
        lst_source = OrtElz.terminalCur.Id.fnTekObjeListeHalinde();
      }

      var alinacakCernovikMi = false;
      if ( par.tipGaralama == YrdStrFormat.Degeri( enTipGaralamanyn.Faktura_Garalama )
        && OrtElz.terminalCur.izinler_Fatura.izin_SadeceKendineAitCernovikFaturalariAratabilir ) {
        alinacakCernovikMi = true;
      }

      if ( par.tipGaralama == YrdStrFormat.Degeri( enTipGaralamanyn.Kassa_Garalama )
        && OrtElz.terminalCur.izinler_Kasa.izin_SadeceKendineAitCernovikKasalariAratabilir ) {
        alinacakCernovikMi = true;
      }

      if ( alinacakCernovikMi ) {
        lst_target = OrtElz.terminalCur.Id.fnTekObjeListeHalinde();
      }

      if ( par.tipGaralama == YrdStrFormat.Degeri( enTipGaralamanyn.Faktura_Bekleyen )
        || par.tipGaralama == YrdStrFormat.Degeri( enTipGaralamanyn.Kassa_Bekleyen ) ) {
        lst_source = OrtElz.terminalCur.Id.fnTekObjeListeHalinde();
        lst_target = OrtElz.terminalCur.Id.fnTekObjeListeHalinde();
      }

      // Each side is filtered only when its list has entries, so an empty selection matches
      // records from any terminal.
      if ( lst_source.isVarElemanBunda() ) {
        lst_txgaralama_where = lst_txgaralama_where.Where( bir => lst_source.Contains( bir.originatingTerminal ) );
      }

      if ( lst_target.isVarElemanBunda() ) {
        lst_txgaralama_where = lst_txgaralama_where.Where( bir => lst_target.Contains( bir.destTerminal ) );
      }

      // The account and customer filters apply only when the id names a cached Hesap or
      // Kontragent. An unknown or blank id adds no filter, so it does not empty the result.
      if ( Islemler.Kesh.Get.IsVar<Hesap>( _id_hesap ) ) {
        lst_txgaralama_where = lst_txgaralama_where.Where( bir => bir.IdHesabin == _id_hesap );
      }

      if ( Islemler.Kesh.Get.IsVar<Kontragent>( _id_must_1 ) ) {
        lst_txgaralama_where = lst_txgaralama_where.Where( bir => bir.id_must_1 == _id_must_1 );
      }

      lst_txgaralama_where = lst_txgaralama_where.OrderByDescending( bir => bir.Id );


      netije = lst_txgaralama_where;
    } );

    return netije;
  }


  /// <summary>
  /// Searches KayitliWaka records, newest Id first, by modification date and by optional lists of
  /// search targets, event types, devices, database ids and terminals. Each list filter is added
  /// only when verSonucListesini returns a list.
  /// </summary>
  public static TableQuery<YerliDb.KayitliWaka> fnSrg_searchEventWaka( AraPar_Waka par ) {
    TableQuery<YerliDb.KayitliWaka> netije = null;

    YerliDb.DoDatabaseJob( ( SQLiteConnection ses ) => {
      TableQuery<YerliDb.KayitliWaka> srg_wakas = ses.Table<YerliDb.KayitliWaka>().OrderByDescending( tek => tek.Id );
      OrtElz.DoIfNotNull( OrtElz.TarihleriSirala( par.tarihBas , par.tarihSon , vsSaatDahilMi:true ) , gln => {
        srg_wakas = srg_wakas.Where( bir => bir.uytgeme_tarih >= gln.Item1
                                         && bir.uytgeme_tarih <= gln.Item2 );
      } );

      OrtElz.DoIfNotNull( OrtElz.verSonucListesini( par.tip_arananShey , true ) , grk => {
        // The aramasi_neyin and olay_tipi selections hold numbers as text, and long.Parse converts
        // each one. A non-numeric entry throws FormatException while the query is being built.
        List<long> _liste = grk.Select( bir => long.Parse( bir ) ).ToList();
        srg_wakas = srg_wakas.Where( bir => _liste.Contains( bir.aramasi_neyin ) );
      } );
      OrtElz.DoIfNotNull( OrtElz.verSonucListesini( par.tip_olayin , true ) , grk => {
        List<long> _liste = grk.Select( bir => long.Parse( bir ) ).ToList();
        srg_wakas = srg_wakas.Where( bir => _liste.Contains( bir.olay_tipi ) );
      } );

      // Device and database-id lists are compared as strings, without parsing.
      OrtElz.DoIfNotNull( OrtElz.verSonucListesini( par.hangiCihazdan , true ) , _liste => {
        srg_wakas = srg_wakas.Where( bir => _liste.Contains( bir.uytgeme_device ) );
      } );

      OrtElz.DoIfNotNull( OrtElz.verSonucListesini( par.hangiDbDen , true ) , _liste => {
        srg_wakas = srg_wakas.Where( bir => _liste.Contains( bir.uytgeme_db_uniqueid ) );
      } );

      // bununYaptiklari is optional, and ?. gives null when it is missing. The terminal filter is
      // added only when isVarElemanBunda reports entries.
      var terminals = par.bununYaptiklari?.GenelSonucListesi;
      if ( terminals.isVarElemanBunda() ) {
        srg_wakas = srg_wakas.Where( bir => terminals.Contains( bir.uytgeme_terminal ) );
      }

      netije = srg_wakas;
    } );

    return netije;
  }


  /// <summary>
  /// Filters the cached UmumySkidka list and returns a lazy sequence, so the filters run each time
  /// the caller enumerates it. Results are ordered by Priority, then by Adi.
  /// </summary>
  public static IEnumerable<UmumySkidka> fnSrg_searchIskoGenel( AraPar_UmumySkidka aramaParams ) {
    var _qry = Islemler.Kesh.Core.ver_LST_yi<UmumySkidka>()
                       .Select( bir => bir )
                       .ApplyGorunmeDurumuFiltresi( aramaParams.gostYanl );

    #region Kod ve Adi aranir

    string _adi = aramaParams.Adi.SafeString();
    if ( _adi != OrtElz.BOSH ) {
      _qry = _qry.Where( bir => UzantilarOrtak.VarmiIcinde( bir.Adi , _adi ) );
    }

    #endregion
    #region Urunun kendi ozel iskontolari secilir

    // When a product id is given, keeps only discounts whose izinli_Urun selection lists that
    // product.
    if ( !aramaParams.IdBuUruneAitSkidka.isNoId() ) {
      _qry = _qry.Where( bir => bir.izinli_Urun.GenelSonucListesi.Contains( aramaParams.IdBuUruneAitSkidka ) );
    }

    #endregion
    _qry = _qry.OrderBy( bir => bir.Priority ).ThenBy( bir => bir.Adi );


    return _qry;
  }

  /// <summary>
  /// Product search over the cached Urun list that returns the matching ids. The cache is sorted
  /// first and no OrderBy follows, so the ids come out in the cache's sorted order. ToList at the
  /// end runs every filter once, in this call.
  /// </summary>
  public static List<string> fnSrg_searchUrun( AraPar_Urun aramaParams ) {
    Islemler.Kesh.Basga.doSortListeyi<Urun>();
    var _qry = Islemler.Kesh.Core.ver_LST_yi<Urun>()
                       .Select( bir => bir )
                       .ApplyGorunmeDurumuFiltresi( aramaParams.gostYanl );

    #region Sadece Promo Urunleri Goster

    if ( aramaParams.sadecePromoUrunleriniGoster ) {
      _qry = _qry.Where( bir => bir.IsPromo );
    }

    #endregion

    #region

    // _mustQry continues from _qry and is narrowed to the products in
    // izinliUrunMust.lst_urun_izinli.
    var _mustQry = _qry.Select( birUrun => birUrun );

    var izinliUruns = Islemler.Kesh.izinliUrunMust.lst_urun_izinli;
    _mustQry = _mustQry.Where( urn => izinliUruns.Contains( urn.Id ) );

    #endregion

    if ( aramaParams.buUrunlerIcindeAramaYap.isVarElemanBunda() ) {
      // Restricts the search to a caller-given set of ids. The HashSet makes each membership test
      // a lookup instead of a list scan.
      var _hs_grk = new HashSet<string>( aramaParams.buUrunlerIcindeAramaYap );
      _mustQry = _mustQry.Where( bir => _hs_grk.Contains( bir.Id ) );
    }

    #region Like Sorgular

    // The name and code filters are always added, both passing IsBastanAraniyor as iArkadanBakma.
    _mustQry = _mustQry.Where( birAdet => birAdet.Adi.VarmiIcinde( aramaParams.Adi , iArkadanBakma:aramaParams.IsBastanAraniyor )
                                       && birAdet.KoduTxt.VarmiIcinde( aramaParams.KoduTxt , iArkadanBakma:aramaParams.IsBastanAraniyor ) );

    #endregion
    #region Urundeki Depo Izinlerinden Kontolu

    // With a valid warehouse id, the Depo is read from the cache and deep-copied. If it is found
    // and does not allow every product, only the products it permits are kept. An id with no
    // cached Depo adds no filter.
    if ( aramaParams.depoId.SafeString().notNoId() ) {
      var depId = aramaParams.depoId.SafeString();
      var depBen = Islemler.Kesh.Get.Tek<Depo>( depId );
      var dpo = depBen?.DerinKopyaJson();

      if ( dpo != null && !dpo.ayrIzin_Urun.isHepsineIzinVar() ) {
        _mustQry = _mustQry.Where( birAdet => dpo.ayrIzin_Urun.isVarIzinBuna( birAdet.Id ) );
      }
    }

    #endregion

    // A valid currency id keeps only products whose idFiyatWalyutasy equals it.
    if ( aramaParams.hangiDovuzFiyatlari.SafeString().notNoId() ) {
      var _dovuzid = aramaParams.hangiDovuzFiyatlari.SafeString();
      _mustQry = _mustQry.Where( bir => bir.idFiyatWalyutasy == _dovuzid );
    }

    // The barcode must be an exact entry of lst_Barkodlar, not a substring of one.
    if ( aramaParams.BarKodu.notBosh() ) {
      _mustQry = _mustQry.Where( bir => bir.lst_Barkodlar.Contains( aramaParams.BarKodu.SafeString() ) );
    }

    // LongNoId leaves barcode presence unfiltered. var_barkod keeps products with at least one
    // barcode, and yok_barkod keeps those with none.
    if ( aramaParams.hangiBarkodlular != OrtElz.LongNoId ) {
      if ( aramaParams.hangiBarkodlular == YrdStrFormat.Degeri( _enAramaBarkodObjenin.var_barkod ) ) {
        _mustQry = _mustQry.Where( bir => bir.lst_Barkodlar.isVarElemanBunda() );
      }

      if ( aramaParams.hangiBarkodlular == YrdStrFormat.Degeri( _enAramaBarkodObjenin.yok_barkod ) ) {
        _mustQry = _mustQry.Where( bir => bir.lst_Barkodlar.isYokElemanBunda() );
      }
    }


    // nonUser_lstSkuTypes filters on gornusi only when it has entries.
    if ( aramaParams.nonUser_lstSkuTypes.isVarElemanBunda() ) {
      _mustQry = _mustQry.Where( uno => aramaParams.nonUser_lstSkuTypes.Contains( uno.gornusi ) );
    }

    // All skips this filter. Concrete keeps products with an empty parentSku, and any other value
    // keeps those whose parentSku is set.
    if ( aramaParams.nonUser_skuVirtualOrConcrete != YrdStrFormat.Degeri( _enSkuSearch_VirtualConcrete.All ) ) {
      if ( aramaParams.nonUser_skuVirtualOrConcrete == YrdStrFormat.Degeri( _enSkuSearch_VirtualConcrete.Concrete ) ) {
        _mustQry = _mustQry.Where( uno => uno.parentSku == OrtElz.BOSH );
      }
      else {
        _mustQry = _mustQry.Where( uno => uno.parentSku != OrtElz.BOSH );
      }
    }

    #region Hints

    // Hints apply only when allowHints is on and hints were given. Each tryGetHint result is a
    // nullable bool, and only the present ones become equality filters; for example, canbe_promo
    // set to false keeps only products whose IsPromo is false.
    if ( aramaParams.allowHints && aramaParams.lst_hints.isVarElemanBunda() ) {
      var hintAlowNegativeStock = aramaParams.tryGetHint( QryHint.Product.allow_negative_stock );
      var hintCanbePromo = aramaParams.tryGetHint( QryHint.Product.canbe_promo );
      var has_expirydate = aramaParams.tryGetHint( QryHint.Product.has_expirydate );
      var canbe_sold_cheaper_than_purchase = aramaParams.tryGetHint( QryHint.Product.canbe_sold_cheaper_than_purchase );
      var onlycash_sale = aramaParams.tryGetHint( QryHint.Product.onlycash_sale );

      if ( has_expirydate != null ) {
        var dgr = has_expirydate.Value;
        _mustQry = _mustQry.Where( uno => uno.isYaramlylykBar == dgr );
      }

      if ( hintAlowNegativeStock != null ) {
        var dgr = hintAlowNegativeStock.Value;
        _mustQry = _mustQry.Where( uno => uno.isEksiyeGidebilir == dgr );
      }

      if ( hintCanbePromo != null ) {
        var dgr = hintCanbePromo.Value;
        _mustQry = _mustQry.Where( uno => uno.IsPromo == dgr );
      }

      if ( canbe_sold_cheaper_than_purchase != null ) {
        var dgr = canbe_sold_cheaper_than_purchase.Value;
        _mustQry = _mustQry.Where( uno => uno.isGiristenUcuzSatilabilir == dgr );
      }

      if ( onlycash_sale != null ) {
        var dgr = onlycash_sale.Value;
        _mustQry = _mustQry.Where( uno => uno.sluj_isCashSaleOnly == dgr );
      }
    }

    #endregion

    #region OzelKodlari Ararken Kodu Uygula

    // Special codes are normalised with fnToInvariantSinDiacritics before comparing. The combined
    // OzelKod is looked up in the product's normalised list,
    // sluj_lst_ozler_upper_ve_diakritik_yok.
    string _ozHepsi = aramaParams.OzelKod.fnToInvariantSinDiacritics();
    if ( _ozHepsi != OrtElz.BOSH ) {
      _mustQry = _mustQry.Where( bir => bir.sluj_lst_ozler_upper_ve_diakritik_yok.Contains( _ozHepsi ) );
    }

    string _oz1 = aramaParams.OzelKod1.fnToInvariantSinDiacritics();
    string _oz2 = aramaParams.OzelKod2.fnToInvariantSinDiacritics();
    string _oz3 = aramaParams.OzelKod3.fnToInvariantSinDiacritics();
    string _oz4 = aramaParams.OzelKod4.fnToInvariantSinDiacritics();
    string _oz5 = aramaParams.OzelKod5.fnToInvariantSinDiacritics();

    // Strict mode compares all five codes, blank ones included, so a blank search code then
    // requires a blank product code. Otherwise only the codes that were filled in are compared.
    if ( aramaParams.isStrictModeOzelKodComparison ) {
      _mustQry = _mustQry.Where( bir => bir.slujFn_verOz( 1 , false ) == _oz1
                                        && bir.slujFn_verOz( 2 , false ) == _oz2
                                        && bir.slujFn_verOz( 3 , false ) == _oz3
                                        && bir.slujFn_verOz( 4 , false ) == _oz4
                                        && bir.slujFn_verOz( 5 , false ) == _oz5 );
    }
    else {
      if ( _oz1 != OrtElz.BOSH ) {
        _mustQry = _mustQry.Where( bir => bir.slujFn_verOz( 1 , false ) == _oz1 );
      }

      if ( _oz2 != OrtElz.BOSH ) {
        _mustQry = _mustQry.Where( bir => bir.slujFn_verOz( 2 , false ) == _oz2 );
      }

      if ( _oz3 != OrtElz.BOSH ) {
        _mustQry = _mustQry.Where( bir => bir.slujFn_verOz( 3 , false ) == _oz3 );
      }

      if ( _oz4 != OrtElz.BOSH ) {
        _mustQry = _mustQry.Where( bir => bir.slujFn_verOz( 4 , false ) == _oz4 );
      }

      if ( _oz5 != OrtElz.BOSH ) {
        _mustQry = _mustQry.Where( bir => bir.slujFn_verOz( 5 , false ) == _oz5 );
      }
    }

    #endregion
    var lstCikti = _mustQry.Select( bir => bir.Id ).ToList();

    return lstCikti;
  }

  /// <summary>
  /// Terminal search over the cache by status and name, ordered by Adi. Terminals whose Id passes
  /// isSlujId are hidden unless fAdminGorunsun is set.
  /// </summary>
  public static IEnumerable<Terminal> fnSrg_searchTerminal( AraPar_Terminal aramaTerm ) {
    var _que = Islemler.Kesh.Core.ver_LST_yi<Terminal>().ApplyGorunmeDurumuFiltresi( aramaTerm.gostYanl );

    #region Aditypelerine Uygunlar onlari ararken

    string adi = aramaTerm.Adi.SafeString();
    if ( adi != OrtElz.BOSH ) {
      _que = _que.Where( bir => UzantilarOrtak.VarmiIcinde( bir.Adi , adi ) );
    }

    #endregion

    if ( !aramaTerm.fAdminGorunsun ) {
      _que = _que.Where( birTer => !birTer.Id.isSlujId() );
    }

    _que = _que.OrderBy( birTer => birTer.Adi );

    return _que;
  }


  /// <summary>
  /// fnSrg_searchHesap
  /// </summary>
  public static IEnumerable<Hesap> fnSrg_searchHesap( AraPar_Depder par ) {
    // The name filter and the group filter (Bellik against gruppa) are added with no emptiness
    // check. The status filter is applied last, and results are ordered by I_sluj_Adi.
    var _que = Islemler.Kesh.Core.ver_LST_yi<Hesap>().Where
    (
     birAdet => birAdet.Adi.VarmiIcinde( par.Adi )
                && birAdet.Bellik.VarmiIcinde_Esitmi( par.gruppa )
    );

    //we check for if user cant see a hesab , if its allowed or not.
    var izinler = OrtElz.terminalCur.ayrIzin_Hesap;
    // Skipped when the terminal may see every account. Otherwise each account is checked with
    // isVarIzinBuna.
    if ( !izinler.isHepsineIzinVar() ) {
      _que = _que.Where( ( Hesap hsp ) => izinler.isVarIzinBuna( hsp.Id ) );
    }

    return _que.ApplyGorunmeDurumuFiltresi( par.gostYanl ).OrderBy( bir => bir.I_sluj_Adi );
  }

  /// <summary>
  /// Warehouse search over the cache. It applies status first, then name and group only when they
  /// are filled in, then the terminal's warehouse permissions, and orders by Adi.
  /// </summary>
  public static IEnumerable<Depo> fnSrg_searchDepo( AraPar_Ambar par ) {
    IEnumerable<Depo> _que = Islemler.Kesh.Core.ver_LST_yi<Depo>().ApplyGorunmeDurumuFiltresi( par.gostYanl );
    string adi = par.Adi.SafeString();
    if ( adi != OrtElz.BOSH ) {
      _que = _que.Where( bir => UzantilarOrtak.VarmiIcinde( bir.Adi , adi ) );
    }

    string grup = par.gruppa.SafeString();
    if ( grup != OrtElz.BOSH ) {
      _que = _que.Where( bir => bir.Group.VarmiIcinde_Esitmi( grup ) );
    }

    //we check for if user cant see a depo , if its allowed or not.
    var izinler = OrtElz.terminalCur.ayrIzin_Depo;
    if ( !izinler.isHepsineIzinVar() ) {
      _que = _que.Where( ( Depo hsp ) => izinler.isVarIzinBuna( hsp.Id ) );
    }

    return _que.OrderBy( bir => bir.Adi );
  }

  /// <summary>
  /// Kontragent search over the cache, which is sorted first. It returns ids in that sorted order,
  /// materialised once by ToList at the end.
  /// </summary>
  public static List<string> fnSrg_searchMust( AraPar_KAgent aramaKon ) {
    Islemler.Kesh.Basga.doSortListeyi<Kontragent>();
    IEnumerable<Kontragent> _que = Islemler.Kesh.Core.ver_LST_yi<Kontragent>();
    _que = _que.ApplyGorunmeDurumuFiltresi( aramaKon.gostYanl );

    // ozelligiOlmayanlariGoster keeps only entries with no special codes, or only blank ones. In
    // that case the ozBu and OzelKod1 to OzelKod5 filters are not applied at all.
    if ( aramaKon.ozelligiOlmayanlariGoster ) {
      _que = _que.Where( birAg => birAg.lst_Ozler.isYokElemanBunda()
                           || birAg.lst_Ozler.All( ozBir => ozBir == OrtElz.BOSH ) );
    } else {
      if ( aramaKon.ozBu.SafeString() != OrtElz.BOSH ) {
        _que = _que.Where( birAg => birAg.lst_Ozler.Contains( aramaKon.ozBu.SafeString() ) );
      }

      #region OzelKodlari Ararken Kodu Uygula

      string oz1 = aramaKon.OzelKod1.SafeString();
      string oz2 = aramaKon.OzelKod2.SafeString();
      string oz3 = aramaKon.OzelKod3.SafeString();
      string oz4 = aramaKon.OzelKod4.SafeString();
      string oz5 = aramaKon.OzelKod5.SafeString();

      if ( oz1 != OrtElz.BOSH ) { _que = _que.Where( bir => bir.OzelKod1 == oz1 ); }

      if ( oz2 != OrtElz.BOSH ) { _que = _que.Where( bir => bir.OzelKod2 == oz2 ); }

      if ( oz3 != OrtElz.BOSH ) { _que = _que.Where( bir => bir.OzelKod3 == oz3 ); }

      if ( oz4 != OrtElz.BOSH ) { _que = _que.Where( bir => bir.OzelKod4 == oz4 ); }

      if ( oz5 != OrtElz.BOSH ) { _que = _que.Where( bir => bir.OzelKod5 == oz5 ); }

      #endregion
    }

    #region Sadece Nakit Satin Alabilenleri Goster

    if ( aramaKon.sadeceNakitSatinAlabilenleriGoster ) {
      _que = _que.Where( bir => bir.isSadeceNakitSatinAlabilir );
    }

    #endregion

    #region Yasaklananlar , Hepsindendi secilmemis ise o zaman , Sadece Genel Hesabina kaydedilenderi ver

    // When set, drops the entries for which isGenelHesabiEtkiliyor is true.
    if ( aramaKon.yagdayyAlgyBergaGoshulmayanlaryGorkez ) {
      _que = _que.Where( bir => !bir.isGenelHesabiEtkiliyor );
    }

    #endregion
    #region Genel Hesabi Goster

    // The OrtElz.IdSluj.Kontragent entry is removed from every result.
    var id_sluj = OrtElz.IdSluj.Kontragent;
    _que = _que.Where( bir => bir.Id != id_sluj );

    #endregion
    // agentTipi Musteri and 0 both restrict to izinliUrunMust.lst_must_izinli, and Musteri also
    // drops isIsgar entries. Isci keeps only isIsgar entries, without the allowed-list check. Any
    // other value adds no type filter.
    if (
        aramaKon.agentTipi == enAgentTipi.Musteri ||
        aramaKon.agentTipi == 0
    ) {


      if ( aramaKon.agentTipi == enAgentTipi.Musteri ) {
        _que = _que.Where( birAg => !birAg.isIsgar );
      }

      _que = _que.Where( birAdet => Islemler.Kesh.izinliUrunMust.lst_must_izinli
                                                      .Contains( birAdet.Id ) );
    }
    else if ( aramaKon.agentTipi == enAgentTipi.Isci ) {
      _que = _que.Where
      (
       birAg => birAg.isIsgar
      );
    }

    // Every text field goes to VarmiIcinde with IsBastanAraniyor, while Rayon is compared through
    // VarmiIcinde_Esitmi.
    _que = _que.Where( birAg => birAg.Adi.VarmiIcinde( aramaKon.Adi , aramaKon.IsBastanAraniyor )
                                && ( birAg.KoduTxt.VarmiIcinde( aramaKon.KoduTxt , aramaKon.IsBastanAraniyor ) )
                                && ( birAg.Tel.VarmiIcinde( aramaKon.Tel , aramaKon.IsBastanAraniyor ) )
                                && ( birAg.CepTel.VarmiIcinde( aramaKon.CepTel , aramaKon.IsBastanAraniyor ) )
                                && ( birAg.Adres.VarmiIcinde( aramaKon.adresGenel , aramaKon.IsBastanAraniyor ) )
                                && ( birAg.rayon_ozi.VarmiIcinde_Esitmi( aramaKon.Rayon ) )
    );

    var lstCikti = _que.Select( bir => bir.Id ).ToList();

    return lstCikti;
  }

  /// <summary>
  /// Edara search: the status filter, then Adi through VarmiIcinde, in cache order.
  /// </summary>
  public static IEnumerable<Edara> _fnSorguOlustur_EdaraArama( AraPar_Edara par ) {
    var qry = Islemler.Kesh.Core.ver_LST_yi<Edara>().ApplyGorunmeDurumuFiltresi( par.gostYanl );

    #region Kod ve Adi aranir

    qry = qry.Where( bir => bir.Adi.VarmiIcinde( par.Adi ) );

    #endregion

    return qry;
  }

  /// <summary>
  /// BarkodSablon list filtered only by status and ordered by Adi.
  /// </summary>
  public static IEnumerable<BarkodSablon> _fnSorguOlustur_KimlikSablonUrun( AraPar_KimlikSablonUrun par ) {

    var _qry = Islemler.Kesh.Core.ver_LST_yi<BarkodSablon>().ApplyGorunmeDurumuFiltresi( par.gostYanl ).OrderBy( bir => bir.Adi );

    return _qry;
  }

  /// <summary>
  /// Walyuta search by status and name, ordered by Adi.
  /// </summary>
  public static IEnumerable<Walyuta> fnSorguOlustur_WalyutaArama( AraPar_Walyuta par ) {
    var _qry = Islemler.Kesh.Core.ver_LST_yi<Walyuta>().ApplyGorunmeDurumuFiltresi( par.gostYanl )
                       .Where( bir => bir.Adi.VarmiIcinde( par.Adi ) ).OrderBy( bir => bir.Adi );

    return _qry;
  }


  /// <summary>
  /// Returns all cached Kurs_Walyuta records in cache order, with no filter.
  /// </summary>
  public static IEnumerable<Kurs_Walyuta> fnSorguOlushtur_KursWalyutaArama( AraPar_KursWalyuta par ) {
    var _qry = Islemler.Kesh.Core.ver_LST_yi<Kurs_Walyuta>().Select( bir => bir );

    return _qry;
  }

  /// <summary>
  /// Promo search. par.Adi is normalised in place with SafeString, and the name filter is added
  /// only when it is non-empty. Then comes the status filter, ordered newest TarihBas first with
  /// I_sluj_Adi as the tie-breaker.
  /// </summary>
  public static IEnumerable<PromoUrunun> _fnSorguOlustur_PromoArama( AraPar_Promo par ) {
    var _qry = Islemler.Kesh.Core.ver_LST_yi<PromoUrunun>().Select( birAdet => birAdet );


    par.Adi = par.Adi.SafeString();
    if ( par.Adi != OrtElz.BOSH ) {
      _qry = _qry.Where( bir => bir.Adi.VarmiIcinde( par.Adi ) );
    }

    #region Bunlari Ekledim

    return _qry.ApplyGorunmeDurumuFiltresi( par.gostYanl )
               .OrderByDescending( bir => bir.TarihBas )
               .ThenBy( bir => bir.I_sluj_Adi );

    #endregion
  }

  /// <summary>
  /// Loads the KassaHerekedi rows of a finished search on a thread-pool thread. With hepsiSecildi
  /// the search runs again on a deep copy of ParamsArama, so the in-place changes made by
  /// fnSrg_search_tx_kasa don't reach the stored parameters. Otherwise rows are fetched by the
  /// chosen ids.
  /// </summary>
  public static async Task<List<KassaHerekedi>> fnOku_KassaHereketlerini( Bulunanlar<AraPar_Kasa> tapylanlar ) {
    return await Task.Run( () => {

      List<KassaHerekedi>? beh = new();
      if ( tapylanlar.sonucTipi == enAramaSonucu.hepsiSecildi ) {
        var ret = fnSrg_search_tx_kasa( tapylanlar.ParamsArama.DerinKopyaJson() );
        beh = ret.ToList().DerinKopyaJson_PagedListMethod( 300 );
      } else {
        // The ids are split by DoPartition(300), and each part is read with its own Contains
        // query. No OrderBy is applied on this path, unlike the search itself.
        List<string>[] _idler_bulunan = tapylanlar.lstSonuc.DoPartition( 300 );
        YerliDb.DoDatabaseJob( dCon => {

          foreach ( var tekParcaIdler in _idler_bulunan ) {
            beh.AddRange( dCon.Table<KassaHerekedi>().Where( bir => tekParcaIdler.Contains( bir.Id ) ).ToList() );
          }
        } );
      }

      return beh;
    } );
  }

  /// <summary>
  /// Same two paths as fnOku_KassaHereketlerini, for Fatura rows read through
  /// fnSrg_search_tx_fatura.
  /// </summary>
  public static async Task<List<Fatura>> fnOku_Fakturalary( Bulunanlar<AraPar_Fatura> tapylanlar ) {
    return await Task.Run( () => {

      List<Fatura>? beh = new();
      if ( tapylanlar.sonucTipi == enAramaSonucu.hepsiSecildi ) {
        var ret = fnSrg_search_tx_fatura( tapylanlar.ParamsArama.DerinKopyaJson() );
        beh = ret.ToList().DerinKopyaJson_PagedListMethod( 300 );
      } else {
        List<string>[] _idler_bulunan = tapylanlar.lstSonuc.DoPartition( 300 );
        YerliDb.DoDatabaseJob( dCon => {
          foreach ( var tekParcaIdler in _idler_bulunan ) {
            beh.AddRange( dCon.Table<Fatura>().Where( bir => tekParcaIdler.Contains( bir.Id ) ).ToList() );
          }
        } );
      }

      return beh;
    } );
  }

  /// <summary>
  /// Overload for callers that hold the filter as a long. The value is cast to
  /// enYanlisDogruSoftDelete without a check, so an undefined number reaches the predicate and
  /// throws there.
  /// </summary>
  public static IEnumerable<T> ApplyGorunmeDurumuFiltresi<T>( this IEnumerable<T> liste , long filtre_long )
   where T : _TemelObje_02_Id {
    var _filtre = ( enYanlisDogruSoftDelete )filtre_long;
    return liste.ApplyGorunmeDurumuFiltresi( _filtre );
  }

  /// <summary>
  /// Returns a deferred Where, so _isGorunmeFiltresineUyuyor runs per element during enumeration.
  /// An unrecognised filter therefore throws only then, not at this call.
  /// </summary>
  public static IEnumerable<T> ApplyGorunmeDurumuFiltresi<T>( this IEnumerable<T> liste , enYanlisDogruSoftDelete filtre )
   where T : _TemelObje_02_Id {
    return liste.Where( tek => _isGorunmeFiltresineUyuyor( bu: tek , filtre: filtre ) );
  }

  /// <summary>
  /// Maps each filter to the StatusIsAktif values it accepts: aktifler to Aktif, inaktifler to
  /// InAktif_Temporarily, silinenler to Deleted, yanlislar to Yanlis, and beraber_aktif_inaktif to
  /// Aktif or InAktif_Temporarily. 0 accepts any status, and any other value throws.
  /// </summary>
  private static bool _isGorunmeFiltresineUyuyor<T>( T bu , enYanlisDogruSoftDelete filtre ) where T : _TemelObje_02_Id {

    if ( filtre == enYanlisDogruSoftDelete.aktifler ) {
      if ( bu.StatusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.Aktif ) ) {
        return true;
      }

      return false;
    }

    if ( filtre == enYanlisDogruSoftDelete.inaktifler ) {
      if ( bu.StatusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.InAktif_Temporarily ) ) {
        return true;
      }

      return false;
    }

    if ( filtre == enYanlisDogruSoftDelete.silinenler ) {
      if ( bu.StatusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.Deleted ) ) {
        return true;
      }

      return false;
    }

    if ( filtre == enYanlisDogruSoftDelete.yanlislar ) {
      if ( bu.StatusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.Yanlis ) ) {
        return true;
      }

      return false;
    }

    if ( filtre == enYanlisDogruSoftDelete.beraber_aktif_inaktif ) {
      if ( bu.StatusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.Aktif )
        || bu.StatusIsAktif == YrdStrFormat.Degeri( enObjeStatusu.InAktif_Temporarily ) ) {
        return true;
      }

      return false;
    }

    // if filtre is 0 => hersey
    if ( filtre == 0 ) {
      return true;
    }

    throw new Exception( "enObjeStatusu was not recognized" );
  }


  /// <summary>
  /// Sorts products by toparFakturaSiraNo, with Adi deciding equal numbers.
  /// </summary>
  public static IEnumerable<Urun> _Sirala_Urunu( IEnumerable<Urun> liste ) {
    return liste.OrderBy( bir => bir.toparFakturaSiraNo ).ThenBy( bir => bir.Adi );
  }

  /// <summary>
  /// Sorts invoice lines by sluj_ToparUcinSiraNo, then by the Adi of their slujUrunBu.
  /// </summary>
  public static IEnumerable<FaturaKalemi> _Sirala_Urunu( IEnumerable<FaturaKalemi> liste ) {
    return liste.OrderBy( bir => bir.sluj_ToparUcinSiraNo ).ThenBy( bir => bir.slujUrunBu.Adi );
  }

  /// <summary>
  /// Sorts Kontragent entries by toparFakturaSiraNo, then Adi, then KoduTxt.
  /// </summary>
  public static IEnumerable<Kontragent> _Sirala_Kontragent( IEnumerable<Kontragent> liste ) {
    return liste
          .OrderBy( bir => bir.toparFakturaSiraNo  )
          .ThenBy( bir => bir.Adi  )
          .ThenBy( bir => bir.KoduTxt );
  }
}
