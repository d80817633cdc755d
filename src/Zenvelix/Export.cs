/*
 * Builds a zip of tilde-separated text files (sales, branch, depots, regions, products, customers,
 * customer classes, visit calendar, stocks) from cached records and local invoice-flow rows, and
 * returns it in the operation result's tag. DoExport first checks the products: each needs a
 * barcode and a code, and barcodes must be unique. It then builds each file in turn inside a `do {
 * } while (false)` block that runs once, adding a name/content pair to lstFiller. Some state
 * carries across blocks: customer ids gathered from sales rows pick the customer lines, region
 * codes are reused as customer region numbers, and class numbers link customers to the class file.
 */
using System.IO.Compression;
using SQLite;
using Obnero.Ortak;

namespace Zenvelix {
  public static class Export {
    /// <summary>
    /// Checks come first and return early, so no file is built unless every selected product
    /// passes. Any failure returns an error result listing the offending product ids.
    /// </summary>
    public static Obnero.Ortak._IslemSonucu DoExport(Is3.VMler.vmRapor_TEK_Par_Urun_MalAkisi buPar) {
      string setirBir;
      List<string> infoBir;
      var lstFiller = new List<Obnero.Ortak.Ikili<string, string>>();
      // One timestamp is taken from the last server time read and written into the date columns of
      // every file, so all rows share it.
      string raporTarihi = uniFormatla(Is3.Islemler.Kesh.LastServerTimeRead);
      Obnero.Ortak.Ikili<string, string> fileParSatirlar;
      (DateTime tarihBas, DateTime tarihSon) = Obnero.Ortak.OrtElz.TarihleriSirala(buPar.par_Zenvelix_TarihBas, buPar.par_Zenvelix_TarihSon);
      Is3.Islemler.Kesh.Basga.doSortListeyi<Is3.Islemler.Kontragent>();
      Is3.Islemler.Kesh.Basga.doSortListeyi<Is3.Islemler.Urun>();
      var edar = Is3.Islemler.Kesh.Get.Kopyasi<Is3.Islemler.Edara>(buPar.par_Zenvelix_Edara)!;
      List<string> _id_uruns = edar.izinli_urun?.GenelSonucListesi!;
      List<string> _id_depolar = edar.izinli_depo?.GenelSonucListesi!;
      // An Edara with no allowed depots means all cached depots; the allowed-product list below
      // works the same way.
      if (_id_depolar.isYokElemanBunda()) {
        _id_depolar = Is3.Islemler.Kesh.Core.ver_LST_yi<Is3.Islemler.Depo>().Select(bir => bir.Id).ToList();
      }
      if (_id_uruns.isYokElemanBunda()) {
        _id_uruns = Is3.Islemler.Kesh.Core.ver_LST_yi<Is3.Islemler.Urun>().Select(bir => bir.Id).ToList();
      }
      // lstUruns keeps the cache's order, which was sorted just above. That order sets ITEM_ID in
      // PRODUCTS and ID in STOCKS.
      List<Is3.Islemler.Urun> lstUruns = Is3.Islemler.Kesh.Core.ver_LST_yi<Is3.Islemler.Urun>().Where(bir => _id_uruns.Contains(bir.Id)).ToList();
      string parCountryCode = buPar.par_Zenvelix_CountryCode;
      string parBranchCode = buPar.par_Zenvelix_BranchCode;
      string parCurrencyCode = buPar.par_Zenvelix_CurrencyCode;
      string parFilenameCodeUnika = buPar.par_Zenvelix_FileNameCode;
      if (lstUruns.isYokElemanBunda()) {
        return Obnero.Ortak._IslemSonucu.fnCiktiHata(Is3.enYazilar.zenvelix_edaradaAzyndan1harytBolmaly);
      }
      // Missing barcodes are reported before missing codes, and both before duplicates. A product
      // with both faults is reported only under the barcode error.
      List<string> lstBarkodHoyIdUrunsKiYok = lstUruns.Where(bir => bir.sluj_Barkod_Bir.isBosh()).Select(bir => bir.Id).Distinct().ToList();
      List<string> lstKodHoyIdUrunsKiYok = lstUruns.Where(bir => bir.KoduTxt.isBosh()).Select(bir => bir.Id).Distinct().ToList();
      if (lstBarkodHoyIdUrunsKiYok.isVarElemanBunda()) {
        return Obnero.Ortak._IslemSonucu.fnCiktiHata(Is3.enYazilar.zenvelix_urunlerdeBarkodYok)
          .toFaturaIslemSonucu()
          .fnSet_HataliUrunleri(lstBarkodHoyIdUrunsKiYok);
      }
      if (lstKodHoyIdUrunsKiYok.isVarElemanBunda()) {
        return Obnero.Ortak._IslemSonucu.fnCiktiHata(Is3.enYazilar.zenvelix_urunlerdeKodYok)
          .toFaturaIslemSonucu()
          .fnSet_HataliUrunleri(lstKodHoyIdUrunsKiYok);
      }
      // Grouping by barcode finds barcodes shared by more than one product. The barcode is the
      // product key in SALES (ITEM_ID), PRODUCTS and STOCKS (ITEM_CODE), so it must identify one
      // product.
      List<IGrouping<string, Is3.Islemler.Urun>> lstProblematicBarcodesGroupsProduramIdBir = lstUruns
          .GroupBy(bir => bir.sluj_Barkod_Bir)
          .Where(gruppa => gruppa.Count() > 1).ToList()
          ;
      if (lstProblematicBarcodesGroupsProduramIdBir.isVarElemanBunda()) {
        // A HashSet gathers the ids of all products in every duplicate group. Each id appears
        // once, and the set is sorted before it is reported.
        HashSet<string> _hs_benzerler = new();
        lstProblematicBarcodesGroupsProduramIdBir.ForEach(bir => {
          bir.DoForEach(hrt => {
            _hs_benzerler.Add(hrt.Id);
          });
        });
        return Obnero.Ortak._IslemSonucu.fnCiktiHata(Is3.enYazilar.zenvelix_barcodesHaveToBeUnique)
          .toFaturaIslemSonucu()
          .fnSet_HataliUrunleri(Is3.Islemler.Kesh._Sirala(_hs_benzerler, Is3.Islemler.neAraniyor.Urun));
      }
      HashSet<string> _hs_kagents = new();
      // Filled while the REGIONS file is built and read later by the CUSTOMERS block, so REGIONS
      // must be built first.
      Dictionary<string, int> dicRegionCodes = new();
      do {
        infoBir = new();
        List<Is3.Islemler.vwHarytHereketi> product_flow = new();
        // Rows are limited to the date range and ordered by invoice date. The temp-table IN
        // clauses then restrict them to the chosen product ids and the chosen source depots
        // (depoDAN), all inside one database job on the same connection.
        Is3.Islemler.YerliDb.DoDatabaseJob(dCon => {
          var q = dCon.Table<Is3.Islemler.vwHarytHereketi>()
            .Where(bir => bir.FaturaTarihi >= tarihBas && bir.FaturaTarihi <= tarihSon)
            .OrderBy(bir => bir.FaturaTarihi);
          q = q._fnCustomWhere(Is3.Islemler.YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(dCon, _id_uruns,
            Obnero.Ortak.Uzantilar_String.fnTekObjeListeHalinde(Obnero.Ortak.SqlMap.MalAkisi.UrunId), true));
          q = q._fnCustomWhere(Is3.Islemler.YerliDb.tbl_IdlerTmp.fnCustomWhereInClause(dCon, _id_depolar,
            Obnero.Ortak.Uzantilar_String.fnTekObjeListeHalinde(Obnero.Ortak.SqlMap.MalAkisi.depoDAN), true));
          product_flow = q.AsEnumerable().ToList();
        });
        int counter = 0;
        foreach (var hrt in product_flow) {
          var faTipi = (Is3.Tipler.enFatTipi)hrt.FaturaTipi;
          // Only sold, purchased and returned-in invoice types go into SALES; every other type is
          // skipped.
          if (faTipi != Is3.Tipler.enFatTipi.CIKAN_SATILAN &&
              faTipi != Is3.Tipler.enFatTipi.GIREN_SATINALINAN &&
              faTipi != Is3.Tipler.enFatTipi.GIREN_IADEEDILEN
          ) {
            continue;
          }
          // Rows with status 0 or Yalnys are kept and every other status is skipped. Yalnys rows
          // are still exported, but flagged through SO_DEL below.
          var FaturaStatus = (Is3.Tipler.enStatusFatKasa)hrt.isYanlis;
          if (FaturaStatus != 0 &&
              FaturaStatus != Is3.Tipler.enStatusFatKasa.Yalnys) {
            continue;
          }
          // The customer id is recorded only for kept rows. lstKags is built from this set, so
          // CUSTOMERS lists only customers that have at least one exported sales line.
          _hs_kagents.Add(hrt.MustId);
          // The counter rises only for kept rows, so IDs run 1, 2, 3… with no gaps even when rows
          // are skipped.
          var ID = ++counter;
          var SO_DATE = hrt.FaturaTarihi.uniFormatla();
          var SO_NUMBER = hrt.FaturaKoduTxt.uniTemizle();
          var SORDLN_NO = 1;
          var BUSINESS_ID = Is3.Dil.klYazi.ToYazi(Is3.enYazilar.other_category_qstMarksUnknown);
          var ITEM_ID = Is3.Islemler.Kesh.Get.Tek<Is3.Islemler.Urun>(hrt.UrunId)!.sluj_Barkod_Bir.uniTemizle();
          // The quantity is cast to int, which drops any fraction: 2.75 becomes 2.
          var AMOUNT = (int)hrt.esasOlcu_SayisiToplam;
          var FOC_AMOUNT = 0;
          var TOTAL_AMOUNT = hrt.Fiyat_Toplam;
          var FOC_TOTAL_AMOUNT = 0;
          decimal FOC_TOTAL_TOTAL_AMOUNT = 0;
          // For promo rows the free-of-charge total columns repeat the quantity and the price
          // total. FOC_AMOUNT itself stays 0.
          if (hrt.IsPromo) {
            FOC_TOTAL_AMOUNT = AMOUNT;
            FOC_TOTAL_TOTAL_AMOUNT = TOTAL_AMOUNT;
          }
          var fatTipi = Obnero.Ortak.OrtElz.fatTipiToLogoTipi((Is3.Tipler.enFatTipi)hrt.FaturaTipi);
          // When the invoice type has no mapped code (LongNoId), the code for a sold invoice is
          // used instead.
          if (fatTipi == Obnero.Ortak.OrtElz.LongNoId) {
            fatTipi = Obnero.Ortak.OrtElz.fatTipiToLogoTipi(
                Is3.Tipler.enFatTipi.CIKAN_SATILAN);
          }
          var SO_TYPE = Obnero.Ortak.OrtElz.sayi0padded(fatTipi);
          var SO_FOC_REASON_ID = 1;
          var SO_DEL = 0;
          // SO_DEL is 1 for Yalnys rows and 0 for status 0 rows, the only two statuses that reach
          // this point.
          if (hrt.isYanlis == Is3.YrdStrFormat.Degeri(Is3.Tipler.enStatusFatKasa.Yalnys)) {
            SO_DEL = 1;
          }
          var SO_ORDERNO = 0;
          string CUSTOMER_NAME = "";
          string CUSTOMER_NO = "";
          // Customer name and number come from the Hesap when it exists in the cache. Below, the
          // Kontragent's seller name and seller code properties replace them when they are set and
          // not BOSH.
          if (Is3.Islemler.Kesh.Get.IsVar<Is3.Islemler.Hesap>(hrt.hesapId)) {
            CUSTOMER_NAME = Is3.Islemler.Kesh.Get.Tek<Is3.Islemler.Hesap>(hrt.hesapId)!.Adi!
              .SafeString();
            CUSTOMER_NO = Is3.Islemler.Kesh.Get.Tek<Is3.Islemler.Hesap>(hrt.hesapId)!.KoduTxt.SafeString();
          }
          var kstAg = Is3.Islemler.Kesh.Get.Tek<Is3.Islemler.Kontragent>(hrt.MustId);
          if (kstAg != null) {
            BUSINESS_ID = kstAg.KoduTxt.uniTemizle();
            string? strCustomerNames = kstAg.sluj_dic_arbitraryProps
              .fnGetVal(Is3.Islemler.Kesh.Basga.key_zenvelix_seller_name, Obnero.Ortak.OrtElz.BOSH);
            if (strCustomerNames != null && strCustomerNames != Obnero.Ortak.OrtElz.BOSH) {
              CUSTOMER_NAME = strCustomerNames.uniTemizle();
            }
            string? strCustomerNo = kstAg.sluj_dic_arbitraryProps
              .fnGetVal(Is3.Islemler.Kesh.Basga.key_zenvelix_seller_code, Obnero.Ortak.OrtElz.BOSH);
            if (strCustomerNo != null && strCustomerNo != Obnero.Ortak.OrtElz.BOSH) {
              CUSTOMER_NO = strCustomerNo.uniTemizle();
            }
          }
          // The SALES line has 22 tilde-separated fields in a fixed order, and raporTarihi fills
          // two of them. uniTemizle strips tildes and newlines from the text values so they cannot
          // break the field or line layout.
          setirBir =
              $"{ID}~{parCountryCode}~{parBranchCode}~{SO_DATE}~{SO_NUMBER}~{SORDLN_NO}~{BUSINESS_ID}~{ITEM_ID}~{AMOUNT}~{parCurrencyCode}~{FOC_AMOUNT}~{TOTAL_AMOUNT}~{FOC_TOTAL_AMOUNT}~{FOC_TOTAL_TOTAL_AMOUNT}~{SO_TYPE}~{CUSTOMER_NAME}~{SO_FOC_REASON_ID}~{SO_DEL}~{SO_ORDERNO}~{raporTarihi}~{raporTarihi}~{CUSTOMER_NO}";
          infoBir.Add(setirBir);
        }
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_SALES.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      List<Is3.Islemler.Kontragent> lstKags = Is3.Islemler.Kesh.Core.ver_LST_yi<Is3.Islemler.Kontragent>()
        .Where(bir => _hs_kagents.Contains(bir.Id))
        .ToList()
        ;
      // BRANCH is a single fixed line, with the branch code in both the first and third fields.
      fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_BRANCH.TXT", $"{parBranchCode}~{parCountryCode}~{parBranchCode}~HAYRAN~1~2016-09-05 00:00:00~2016-09-05 00:00:00");
      lstFiller.Add(fileParSatirlar);
      Is3.Islemler.Kesh.Basga.doSortListeyi<Is3.Islemler.Depo>();
      var lstDepos = Is3.Islemler.Kesh.Core.ver_LST_yi<Is3.Islemler.Depo>();
      do {
        int ct = 0;
        infoBir = new();
        // The loop takes only the first cached depot and overwrites its id, code and name with
        // constants. If there are no depots, DEPOTS is empty.
        foreach (var depo in lstDepos) {
          int depoId = ++ct;
          int depoCode = Math.Abs(Klinkby.Checkum.Crc32.ComputeChecksum(depo.Id));
          string depoName = depo.Adi!.uniTemizle();
          //ALERT!! still we just send 1 warehouse
          depoId = 1;
          depoCode = 1;
          depoName = Is3.Dil.klYazi.ToYazi(Is3.enYazilar.serviceObjectTitle_warehouse).SafeString();
          setirBir =
              $"{depoId}~{parCountryCode}~{parBranchCode}~{depoCode}~{depoName}~{raporTarihi}";
          infoBir.Add(setirBir);
          break;
        }
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_DEPOTS.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      do {
        infoBir = new();
        // Regions are the distinct cities of all cached Kontragents, not just those with sales,
        // sorted by name.
        List<string> lstRegions = Is3.Islemler.Kesh.Core.ver_LST_yi<Is3.Islemler.Kontragent>()
          .Select(bir => bir.zenvelix_adres_shaher.SafeString())
          .Distinct().OrderBy(bir => bir).ToList()
          ;
        // When no city is blank, UNKNOWN is put first and so gets region code 1. That matches the
        // CUST_REGION default of 1 given to customers without a city.
        if (!lstRegions.Any(bir => bir.isBosh())) {
          lstRegions.Insert(0, Obnero.Ortak.OrtElz.UNKNOWN);
        }
        int ct_rs = 0;
        foreach (var rgn in lstRegions) {
          // Keys are normalised with fnToInvariantSinDiacritics; a city name that differs from an
          // earlier one only by case or diacritics shares its region code and gets no line.
          var rgnKey = rgn.fnToInvariantSinDiacritics();
          if (dicRegionCodes.ContainsKey(rgnKey)) {
            continue;
          }
          // Region codes start at 1 and follow the sorted order. REG_ID and REG_CODE always hold
          // the same number.
          dicRegionCodes.Add(rgnKey, ++ct_rs);
          int REG_ID = ct_rs;
          int REG_CODE = ct_rs;
          string REG_NAME = rgn;
          if (rgn.isBosh()) {
            REG_NAME = Obnero.Ortak.OrtElz.UNKNOWN;
          }
          int REG_DEL = 0;
          string REG_MASTER_CODE = Obnero.Ortak.OrtElz.BOSH;
          int REG_ORDERNO = 0;
          string REG_PARAMO_CODE = Obnero.Ortak.OrtElz.BOSH;
          setirBir = $"{REG_ID}~{parCountryCode}~{parBranchCode}~{REG_CODE}~{REG_NAME}~{REG_DEL}~{REG_MASTER_CODE}~{REG_ORDERNO}~{REG_PARAMO_CODE}~{raporTarihi}~{raporTarihi}";
          infoBir.Add(setirBir);
        }
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_REGIONS.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      do {
        infoBir = new();
        int ct_prs = 0;
        foreach (var prd in lstUruns) {
          int ITEM_ID = ++ct_prs;
          string ITEM_CODE = prd.sluj_Barkod_Bir.uniTemizle();
          string ITEM_CODE2 = prd.KoduTxt.uniTemizle();
          string ITEM_NAME = prd.Adi.uniTemizle();
          int ITEM_DEL = 1;
          int ITEM_CONVERSION = 1;
          int NON_SALE = 0;
          int NON_MARKET = 0;
          // The conversion factor is the base ratio of the product's first extra unit, cast to int
          // (12.0 becomes 12). A product with no extra units gets 1.
          if (prd.lst_EkOlculer.isVarElemanBunda()) {
            ITEM_CONVERSION = (int)prd.lst_EkOlculer.First().temeleOrani;
          }
          setirBir =
              $"{ITEM_ID}~{parCountryCode}~{parBranchCode}~{ITEM_CODE}~{ITEM_CODE2}~{ITEM_NAME}~{ITEM_DEL}~{ITEM_CONVERSION}~{NON_SALE}~{NON_MARKET}~{raporTarihi}~{raporTarihi}";
          infoBir.Add(setirBir);
        }
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_PRODUCTS.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      var dicSinifs = new Dictionary<string, Sinif>();
      do {
        int counter = 0;
        Sinif starterSinif = new();
        // The dictionary starts with an empty class (all three names BOSH), keyed by its hash.
        Dictionary<string, Sinif> dicByHash = new() { { starterSinif.sha_256, starterSinif } };
        counter = 0;
        // The first pass registers the class of every cached Kontragent, not only those with
        // sales. Numbering therefore covers all classes, and a class keeps its number whichever
        // customers are exported.
        foreach (var bir in Is3.Islemler.Kesh.Core.ver_LST_yi<Is3.Islemler.Kontragent>()) {
          _processAndReturnClassCode(bir, dicByHash);
        }
        // Classes are numbered 1…n by name, then subclass, then sub-subclass. The empty class
        // sorts by its BOSH values like any other.
        dicByHash.Values.ToList()
          .OrderBy(snf => snf.sinif)
          .ThenBy(snf => snf.sinif_alt)
          .ThenBy(snf => snf.sinif_alt_alt)
          .ToList()
          .ForEach(snf => { snf.sira_no = ++counter; })
          ;
        // The empty class always goes into CUSTOMERCLASS, even when no exported customer uses it.
        dicSinifs.Add(starterSinif.sha_256, starterSinif);
        infoBir = new();
        counter = 0;
        foreach (var srs in lstKags) {
          int CUST_ID = ++counter;
          string CUST_CODE = srs.KoduTxt.uniTemizle();
          int CUST_CREGIONS = 0;
          string CUST_NAME = srs.Adi.uniTemizle();
          int CUST_BLOCKED = 0;
          // Active customers get CUST_BLOCKED 0 and all others 1.
          if (srs.StatusIsAktif != Is3.YrdStrFormat.Degeri(Is3.Tipler.enObjeStatusu.Aktif)) {
            CUST_BLOCKED = 1;
          }
          int CUST_REGION = 1;
          var myRegionShaher = srs.zenvelix_adres_shaher.SafeString();
          if (myRegionShaher.notBosh()) {
            // The city is looked up with the same diacritic-free key used for REGIONS, so a city
            // spelled differently shares the region code of the first spelling. The key is present
            // because the regions came from all cached Kontragents.
            CUST_REGION = dicRegionCodes[myRegionShaher.fnToInvariantSinDiacritics()]!;
          }
          int CUST_DEL = 0;
          int CUST_MASTER_CODE = 0;
          long CUST_HEAD = 0;
          // This call finds the hash already in dicByHash from the first pass, so the returned
          // Sinif already has its sira_no. Only classes used by exported customers, plus the empty
          // class, are copied into dicSinifs.
          var mySli = _processAndReturnClassCode(srs, dicByHash);
          Sinif yisi = dicByHash[mySli];
          if (!dicSinifs.ContainsKey(mySli)) {
            dicSinifs.Add(mySli, yisi);
          }
          CUST_HEAD = yisi.sira_no;
          string CUST_ADDRESS = srs.Adres.uniTemizle();
          setirBir =
              $"{CUST_ID}~{parCountryCode}~{parBranchCode}~{CUST_CODE}~{CUST_CREGIONS}~{CUST_NAME}~{CUST_BLOCKED}~{CUST_REGION}~{CUST_DEL}~{CUST_MASTER_CODE}~{CUST_HEAD}~{CUST_ADDRESS}~{raporTarihi}~{raporTarihi}";
          infoBir.Add(setirBir);
        }
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_CUSTOMERS.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      do {
        infoBir = new();
        // Lines follow sira_no order. Because only used classes appear, the numbers in this file
        // can have gaps.
        dicSinifs.Values.OrderBy(bir => bir.sira_no).ToList()
          .ForEach(grk => {
            var SRN = grk.sira_no;
            var SRNL = grk.sira_no;
            var CL_NAME = grk.sinif;
            var CL_NAME1 = grk.sinif_alt;
            var CL_NAME2 = grk.sinif_alt_alt;
            // Only the top-level class name falls back to UNKNOWN; blank subclass names are
            // written as they are.
            if (CL_NAME == Obnero.Ortak.OrtElz.BOSH) {
              CL_NAME = Obnero.Ortak.OrtElz.UNKNOWN;
            }
            setirBir =
                $"{SRN}~{parCountryCode}~{parBranchCode}~{SRNL}~{CL_NAME}~{CL_NAME1}~{CL_NAME2}~{raporTarihi}~{raporTarihi}";
            infoBir.Add(setirBir);
          });
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_CUSTOMERCLASS.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      do {
        int counter = 0;
        infoBir = new();
        // One line per calendar day, both ends included: 1 to 3 March gives three lines with CV_ID
        // 1 to 3. The week number uses Monday-first weeks with the first-four-day rule and is
        // zero-padded.
        for (var dt = tarihBas.Date; dt <= tarihSon.Date; dt = dt.AddDays(1)) {
          int CV_ID = ++counter;
          int YEAR_ = dt.Year;
          string WEEK_ = System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(
            dt, System.Globalization.CalendarWeekRule.FirstFourDayWeek,
            DayOfWeek.Monday).sayi0padded();
          int CV_DAY_COUNT = 0;
          setirBir =
              $"{CV_ID}~{parCountryCode}~{parBranchCode}~{YEAR_}~{WEEK_}~{CV_DAY_COUNT}~{raporTarihi}~{raporTarihi}";
          infoBir.Add(setirBir);
        }
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_CUSTOMERVISIT.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      do {
        // Stock per product is computed as of tarihSon and looked up by product id.
        var dic = Is3.Islemler.Raporlar._rprUrun_OstatokStukda.fnHesapla_Sin_Harekets(tarihSon);
        infoBir = new();
        int counter = 0;
        // Working on a deep copy means removing transit and loss depots does not change
        // _id_depolar.
        List<string> normal_depolar = _id_depolar.DerinKopyaJson()!;
        List<string>? grkYoldaki = null;
        List<string>? grkZayiat = null;
        if (edar.depoYoldakiler != null) {
          grkYoldaki = edar.depoYoldakiler.GenelSonucListesi;
        }
        if (edar.depoZayiat != null) {
          grkZayiat = edar.depoZayiat.GenelSonucListesi;
        }
        // Transit and loss depots are taken out of the normal list so their stock is not counted
        // twice. Shop stock then covers only the remaining allowed depots.
        if (grkYoldaki.isVarElemanBunda()) {
          grkYoldaki!.ForEach(yoldaki => {
            if (normal_depolar.Contains(yoldaki)) {
              normal_depolar.Remove(yoldaki);
            }
          });
        }
        if (grkZayiat.isVarElemanBunda()) {
          grkZayiat!.ForEach(zayiat => {
            if (normal_depolar.Contains(zayiat)) {
              normal_depolar.Remove(zayiat);
            }
          });
        }
        foreach (var prd in lstUruns) {
          var ID = ++counter;
          var ITEM_CODE = prd.sluj_Barkod_Bir.uniTemizle();
          int ON_STOCK_SHOP = 0;
          int ON_STOCK_YOLDA = 0;
          int ON_STOCK_ZAYIAT = 0;
          var ON_STOCK_DEPO = 1;
          if (dic.ContainsKey(prd.Id)) {
            var grk = dic[prd.Id];
            // Each column sums the product's stock across its depot group and casts the sum to
            // int, dropping fractions. A product with no stock entry gets 0 in all three.
            if (normal_depolar.isVarElemanBunda()) { ON_STOCK_SHOP = (int)normal_depolar.Select(dpo => grk.sluj_fnVerStokDurumunu(dpo)).Sum(); }
            if (grkYoldaki.isVarElemanBunda()) { ON_STOCK_YOLDA = (int)grkYoldaki!.Select(dpo => grk.sluj_fnVerStokDurumunu(dpo)).Sum(); }
            if (grkZayiat.isVarElemanBunda()) { ON_STOCK_ZAYIAT = (int)grkZayiat!.Select(dpo => grk.sluj_fnVerStokDurumunu(dpo)).Sum(); }
          }
          setirBir = $"{ID}~{parCountryCode}~{parBranchCode}~{ITEM_CODE}~{raporTarihi}~{ON_STOCK_SHOP}~{ON_STOCK_YOLDA}~{ON_STOCK_ZAYIAT}~{ON_STOCK_DEPO}~{raporTarihi}~{raporTarihi}";
          infoBir.Add(setirBir);
        }
        fileParSatirlar = new Obnero.Ortak.Ikili<string, string>($"ZENVELIX_{parFilenameCodeUnika}_STOCKS.TXT", string.Join("\n", infoBir));
        lstFiller.Add(fileParSatirlar);
      } while (false);
      Obnero.Ortak.MemoryTributary stBytes = new();
      // leaveOpen is true, so stBytes stays usable after the archive is disposed. Disposing the
      // archive at the end of the using block writes the zip's central directory, so the tag is
      // set only after that.
      using(ZipArchive newFile = new ZipArchive(stBytes, ZipArchiveMode.Create, true)) {
        foreach (var kvp in lstFiller) {
          Is3.Islemler.Helper_Zip.Ekle_Arhiwe(kvp.Key, newFile, kvp.Value);
        }
      }
      return Obnero.Ortak._IslemSonucu.verOlumluCevap().fnSetTag(stBytes);
    }
    /// <summary>
    /// Works out a Kontragent's three-level class and returns its hash. If the dictionary does not
    /// hold that hash yet, the new Sinif is added. Calling it twice for the same Kontragent returns
    /// the same key, with no second entry.
    /// </summary>
    private static string _processAndReturnClassCode(Is3.Islemler.Kontragent kag,
      Dictionary<string, Sinif> dicClasses) {
      string sath = kag.customer_class.uniTemizle();
      string sath_alt = kag.sluj_dic_arbitraryProps.fnGetVal(
        Is3.Islemler.Kesh.Basga.key_subclass, Obnero.Ortak.OrtElz.BOSH).uniTemizle();
      string sath_alt_alt = kag.sluj_dic_arbitraryProps.fnGetVal(
        Is3.Islemler.Kesh.Basga.key_subsubclass, Obnero.Ortak.OrtElz.BOSH).uniTemizle();
      // A semicolon-separated class name is split. For example, "Retail; Small;;Kiosk" gives
      // Retail, then Small as the subclass, then Kiosk as the sub-subclass. The split values fill
      // a level only when its own property is BOSH, and empty parts are dropped first.
      if (sath.Contains(Obnero.Ortak.OrtElz.SEMICOLON)) {
        var lstSplits = sath.Split(Obnero.Ortak.OrtElz.SEMICOLON[0])
          .Select(parcaBir => parcaBir.uniTemizle())
          .Where(parcaBir => parcaBir != Obnero.Ortak.OrtElz.BOSH).ToList();
        if (lstSplits.Count > 0) {
          sath = lstSplits[0];
        }
        if (sath_alt == Obnero.Ortak.OrtElz.BOSH && lstSplits.Count > 1) {
          sath_alt = lstSplits[1];
        }
        if (sath_alt_alt == Obnero.Ortak.OrtElz.BOSH && lstSplits.Count > 2) {
          sath_alt_alt = lstSplits[2];
        }
      }
      Sinif yis = new Sinif {
        sinif = sath.SafeString(),
        sinif_alt = sath_alt.SafeString(),
        sinif_alt_alt = sath_alt_alt.SafeString(),
      };
      string his = yis.sha_256;
      if (!dicClasses.ContainsKey(his)) {
        dicClasses.Add(his, yis);
      }
      return his;
    }
    public class Sinif {
      public long sira_no { get; set; }
      /// <summary>
      /// The hash is computed each time from the three names joined with semicolons, so any two
      /// Sinifs with equal names have equal keys.
      /// </summary>
      public string sha_256 {
        get {
          return (sinif + Obnero.Ortak.OrtElz.SEMICOLON + sinif_alt + Obnero.Ortak.OrtElz.SEMICOLON + sinif_alt_alt
            ).fnSha256Hash();
        }
      }
      public string sinif { get; set; } = Obnero.Ortak.OrtElz.BOSH;
      public string sinif_alt { get; set; } = Obnero.Ortak.OrtElz.BOSH;
      public string sinif_alt_alt { get; set; } = Obnero.Ortak.OrtElz.BOSH;
    }
    /// <summary>
    /// Rows are joined with "\n" and fields with "~", so both are removed from every exported text
    /// value.
    /// </summary>
    private static string uniTemizle(this string bunu) { return bunu.Replace("\n", "").Replace("~", "").SafeString(); }
    /// <summary>
    /// Dates are written as, for example, 2024-01-05 13:07:00, using the 24-hour clock.
    /// </summary>
    private static string uniFormatla(this DateTime bunu) { return bunu.ToString("yyyy-MM-dd HH:mm:ss"); }
  }
}
