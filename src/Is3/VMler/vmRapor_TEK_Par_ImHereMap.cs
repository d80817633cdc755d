/*
 * Builds a map report of check-in points and lets the user export them to Excel. The points come
 * from two optional sources: stored event records picked through a search, and results of the
 * GaralamaFaktura invoice-list report. fnHesaplaTiklandi loads both sources on a background task
 * and merges the points into one list. It then groups them into a two-level tree: one root per
 * person name, with that person's points underneath. The flat point list (lstNoktalar) and the
 * tree (lstNodes) hold the same point objects, so ticking a tree node sets that point's
 * visibility, and the Excel export reads that visibility.
 */
using Obnero.Ortak;
using Is3.Islemler;
using Is3.Tipler;
using static Is3.Islemler.Helper_Arama;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Flurl;
using Avalonia;

using static Is3.Islemler.Isl_Ortak;

namespace Is3.VMler;

public class vmRapor_TEK_Par_ImHereMap : vmRapor_Base
{
    public object haritaGecerli { get; set; } = null!;
    public long mapTileSource
    {
        get => _mapTileSource;
        set
        {
            _mapTileSource = value;
            OnPropertyChanged(nameof(mapTileSource));
        }
    }
    /// <summary>
    /// The start value is the Id of the first entry in the tile-source list, so that list must not
    /// be empty when the view model is created.
    /// </summary>
    private long _mapTileSource = Helper_Tipler.lstMapTileSource.First().Id;

    private Bulunanlar<AraPar_Waka>? _hangiWakalar = null!;
    public Bulunanlar<AraPar_Waka>? hangiWakalar
    {
        get => _hangiWakalar;
        set
        {
            _hangiWakalar = value;
            OnPropertyChanged(nameof(hangiWakalar));
        }
    }

    private Bulunanlar<AraPar_GaralamaFaktura>? _parGaralama = null!;
    public Bulunanlar<AraPar_GaralamaFaktura>? parGaralama
    {
        get => _parGaralama;
        set
        {
            _parGaralama = value;
            OnPropertyChanged(nameof(parGaralama));
        }
    }
    private List<NodeHaritanin> _lstNodes = null!;
    public List<NodeHaritanin> lstNodes
    {
        get => _lstNodes;
        set
        {
            _lstNodes = value;
            OnPropertyChanged(nameof(lstNodes));
        }
    }

    private ObservableCollection<TekNoktaHaritada>? _lstNoktalar = null;
    public ObservableCollection<TekNoktaHaritada>? lstNoktalar
    {
        get => _lstNoktalar;
        set
        {
            _lstNoktalar = value;
            OnPropertyChanged(nameof(lstNoktalar));
        }
    }

    public vmRapor_TEK_Par_ImHereMap()
    {
    }

    public override _IslemSonucu fnIsHesaplanabilir()
    {
        // The report can run with either source alone; it is refused only when neither a waka
        // selection nor an invoice parameter has been set.
        if (hangiWakalar == null && parGaralama == null) return _IslemSonucu.fnCiktiHata(enYazilar.rpr_hasaplamakUcinShertlerDolyBerilmelidir);
        return _IslemSonucu.verOlumluCevap();
    }

    /// <summary>
    /// Makes up to 20 fake points around a fixed base. Point 0 sits on the base, even-indexed
    /// points lie to one side of it and odd-indexed points to the other, and the offset grows with
    /// the index.
    /// </summary>
    public static List<GpsLocationObnero> fnGenerateTestPoints(int count = 20)
    {
        // Counts below 1 become 1 and counts above 20 become 20, so the result always has between
        // 1 and 20 points.
        if (count < 1) count = 1;
        if (count > 20) count = 20;

        double baseLat = 41.2743;
        double baseLon = 69.3626;
        // This evaluates to 0.01, so each step shifts a coordinate by 0.0001 of its base value.
        // For example, i=2 gives lat 41.2743×1.0002 ≈ 41.28255 and i=1 gives 41.2743×0.9999 ≈
        // 41.27017.
        double variatonPercentage = .0001 * 100;

        var lstTestPoints = new List<GpsLocationObnero>();
        for (int i = 0; i < count; i++)
        {
            double theLat = baseLat;
            double theLong = baseLon;

            if (i > 0)
                if (i % 2 == 0)
                {
                    theLat = baseLat + (baseLat * (variatonPercentage * i / 100));
                    theLong = baseLon + (baseLon * (variatonPercentage * i / 100));
                }
                else
                {
                    theLat = baseLat - (baseLat * (variatonPercentage * i / 100));
                    theLong = baseLon - (baseLon * (variatonPercentage * i / 100));
                }

            lstTestPoints.Add(new GpsLocationObnero()
            {
                Accuracy = 0,
                Altitude = 100,
                Course = 0,
                Latitude = theLat,
                Longitude = theLong,
                Speed = 0,
                Timestamp = DateTimeOffset.Now.AddSeconds(i)
            });
        }

        return lstTestPoints;
    }

    public async Task<_IslemSonucu> fnHesaplaTiklandi()
    {
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Start();
        var barlag = await Isl_Ortak.Lisans.fnKontrolEtLisansi();
        // If the licence check asks to halt, the method returns the check's own result and nothing
        // else runs.
        if ((await barlag.isHaltProcessingNeeded())) return barlag;

        var myPar = new vmRapor_TEK_Par_Urun_GaralamaFaturaListesi()
        {
            Faturalar = parGaralama
        };

        // The invoice query object is thrown away when there is no invoice parameter, and the
        // later myPar check skips that source.
        if (parGaralama == null) myPar = null;

        // The results are collected in local lists and assigned to the bound properties only once
        // the work is done, so the view never sees a half-filled list.
        var _nodesYen = new List<NodeHaritanin>();
        var yeniNoktalar = new List<TekNoktaHaritada>();

        await Task.Run(async () =>
        {
            if (hangiWakalar != null)
            {
                List<string> _idler = this.hangiWakalar.GenelSonucListesi.ToList();
                if (_idler.isVarElemanBunda())
                {
                    var liste = new List<Waka>();
                    YerliDb.DoDatabaseJob(dCon =>
                    {
                        // Loads only the stored records whose CouchDB id is among the selected
                        // ids. Each record is then parsed, and any record that fails to parse or
                        // has no content is skipped.
                        var wks = dCon.Table<YerliDb.CouchdbObjeKayitli>().Where(bir => _idler.Contains(bir.IdInCouchDb)).ToList();
                        foreach (var bir in wks)
                        {
                            var _Waka = _YekeChangeFeed.from_CouchdbObjeKayitli(bir);
                            if (_Waka.isSuccess.IsSuccess && _Waka.slujReel_WakaParsed != null)
                            {
                                var theWkDizisem = _Waka.slujReel_WakaParsed.oziWakanin;
                                // Only events of type imherenow are kept. Any other event type
                                // among the selected ids is dropped without notice.
                                if (theWkDizisem is not null && theWkDizisem.olay_tipi == enWakaTipi.imherenow.Degeri())
                                {
                                    liste.Add(theWkDizisem);
                                }
                            }
                        }
                    });
                    if (liste.isVarElemanBunda())
                    {
                        foreach (var theLoc in liste)
                        {
                            var theTekPoint = TekNoktaHaritada.fromWaka(theLoc);
                            // A null result from fromWaka (a record it cannot turn into a map
                            // point) is left out of the list.
                            if (theTekPoint != null) yeniNoktalar.Add(theTekPoint);
                        }
                    }
                }
            }

            if (myPar != null)
            {
                var lstBulunanlar = await vmRapor_TEK_Par_Urun_GaralamaFaturaListesi.fnHesapla(myPar);
                lstBulunanlar
                    .Where(bir => bir != null)
                    .DoForEach(tek =>
                    {
                        // Null invoice results are filtered out above, but each remaining result
                        // is added whatever fromGaralamFaktura returns.
                        yeniNoktalar.Add(TekNoktaHaritada.fromGaralamFaktura(tek));
                    });
            }

            // Groups the points by person name and puts the groups in name order. Each group
            // becomes one root node, labelled with the name, and carries no Tag.
            var forGrp = from item in yeniNoktalar
                         group item by item.ByWhom_TheName
                         into grp
                         orderby grp.First().ByWhom_TheName
                         select grp;

            forGrp.DoForEach(grp =>
            {
                var ckNode = new NodeHaritanin()
                {
                    Label = grp.Key,
                };

                _nodesYen.Add(ckNode);
                // Child nodes are ordered by GPS timestamp, so each person's points show in the
                // order they were recorded.
                var theForEach = grp.OrderBy(bir => bir.obj.Timestamp).ToList();
                for (int i = 0; i < theForEach.Count; i++)
                {
                    var theObj = theForEach[i];
                    var theNode = new NodeHaritanin()
                    {
                        Parent = ckNode,
                        Label = theObj.InfoForLabel,
                        Tag = theObj
                    };
                    ckNode.Children.Add(theNode);
                }
            });
        });
        // If anything inside Task.Run throws, this stop call is not reached; the licence check's
        // isHaltProcessingNeeded above has already stopped the wait window.
        await OrtElz.OnZalsafenPlatform.fnBeklePenceresi_Stop();

        // These are set after the background task ends, so their change notifications are raised
        // from the caller's context.
        lstNodes = _nodesYen;
        lstNoktalar = new ObservableCollection<TekNoktaHaritada>(yeniNoktalar);

        return _IslemSonucu.verOlumluCevap();
    }

    public async Task fnTiklandiCustomWakaSearch()
    {
        // Opens the simple waka search in single-selection mode. The callback fills in the
        // event-type filter in advance as a single selected imherenow value before the search
        // runs.
        neAraniyor hangiArama = neAraniyor.waka;
        bool tekSecim = true;

        await OrtElz.NetijeyleDo(
                        Helper_Arama.fnBasitAramaYap(
                            hangiArama,
                            tekSecim,
                            null,
                            new System.Action<object>((obj) =>
                            {
                                (obj as AraPar_Waka).tip_olayin = new Bulunanlar<AraPar_JenerikFromIkiliList>
                                {
                                    sonucTipi = enAramaSonucu.tekSecildi,
                                    lstSonuc = Uzantilar_String.fnTekObjeListeHalinde(enWakaTipi.imherenow.Degeri().ToString()),
                                };
                            }),
                            null, null, null, null, null, null, null),
                        new System.Action<I_Bulunanlar>(gzl => hangiWakalar = gzl as Bulunanlar<AraPar_Waka>)
                    );
    }

    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        // Excel export is the only command this override handles; every other command does
        // nothing.
        if (hangiKomut == enKomutIslet.Baska_ExceleExport)
        {
            // Export needs a finished calculation: both the tree and the point list must contain
            // items.
            if (lstNodes.isYokElemanBunda() || lstNoktalar.isYokElemanBunda())
            {
                var isl = _IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSave);
                await isl.isHaltProcessingNeeded();
                return;
            }

            // Only points whose node is still ticked are exported. isVisible is kept in step by
            // NodeHaritanin.
            var toExport = lstNoktalar.Where(bir => bir.isVisible).ToList();

            if (toExport.isYokElemanBunda())
            {
                var isl = _IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSave);
                await isl.isHaltProcessingNeeded();
                return;
            }

            if (toExport.isYokElemanBunda())
            {
                var isl = _IslemSonucu.fnCiktiHata(enYazilar.common_error_nothingToSave);
                await isl.isHaltProcessingNeeded();
                return;
            }

            var lantafenDosyaAdi = await Helper_Excel.VerDosyaAdini_SaveIcin_XLSX();
            // A null file name means the user cancelled the save dialog, so nothing is written.
            if (lantafenDosyaAdi == null) return;

            // Adds five columns in order: user name, event date, GPS timestamp, longitude and
            // latitude. Each column is filled from the point by its lambda.
            var bizimRpt = new JenerikExcelExport.TekExcelRaporu<TekNoktaHaritada>(1, 1, true);
            bizimRpt.fnEkleBilgiOkuyucu(header: enYazilar.common_userSingular, forIdHash: "common_userSingular",
                sutun_atayicisi: (TekNoktaHaritada tek) => tek.ByWhom_TheName, formatOfData: _enCellDataFormat._Belirsiz);

            bizimRpt.fnEkleBilgiOkuyucu(header: enYazilar.date_dateOfEvent_generally, forIdHash: "date_dateOfEvent_generally",
                sutun_atayicisi: (TekNoktaHaritada tek) => tek.TarihWhen.FormatlaTarihi(), formatOfData: _enCellDataFormat._Belirsiz);

            bizimRpt.fnEkleBilgiOkuyucu(header: enYazilar.other_imherenow_gpsTimestamp, forIdHash: "other_imherenow_gpsTimestamp",
                sutun_atayicisi: (TekNoktaHaritada tek) => tek.obj.Timestamp.ToString(), formatOfData: _enCellDataFormat._Belirsiz);

            bizimRpt.fnEkleBilgiOkuyucu(header: enYazilar.UI_Frm_Agent_gps_longitude, forIdHash: "UI_Frm_Agent_gps_longitude",
                sutun_atayicisi: (TekNoktaHaritada tek) => tek.obj.Longitude.ToString(), formatOfData: _enCellDataFormat._Belirsiz);
            bizimRpt.fnEkleBilgiOkuyucu(header: enYazilar.UI_Frm_Agent_gps_latitude, forIdHash: "UI_Frm_Agent_gps_latitude",
                sutun_atayicisi: (TekNoktaHaritada tek) => tek.obj.Latitude.ToString(), formatOfData: _enCellDataFormat._Belirsiz);

            var file = await lantafenDosyaAdi.OpenWriteAsync();

            // The writer is given the open stream and the filtered rows, and its result is shown
            // only when it asks to halt.
            var iso_i = Helper_Epp.fnYazRaporuSyncfusion(bizimRpt, file, toExport);
            await iso_i.isHaltProcessingNeeded();
        }
    }

    /// <summary>
    /// Returns null for an empty input and the same object for a single point. The input is
    /// enumerated several times, so it should be a collection that can be walked again.
    /// </summary>
    public static GpsLocationObnero? GetCentralGeoCoordinate(IEnumerable<GpsLocationObnero> geoCoordinates)
    {
        if (geoCoordinates.isYokElemanBunda())
            return null;
        if (geoCoordinates.Count() == 1)
            return geoCoordinates.First();

        double x = 0;
        double y = 0;
        double z = 0;

        // Each point is turned into a unit vector on the sphere and the vectors are averaged. This
        // avoids plain averaging of longitudes, which goes wrong across the ±180° line.
        foreach (var geoCoordinate in geoCoordinates)
        {
            double latitude = geoCoordinate.Latitude * Math.PI / 180.0;
            double longitude = geoCoordinate.Longitude * Math.PI / 180.0;

            x += Math.Cos(latitude) * Math.Cos(longitude);
            y += Math.Cos(latitude) * Math.Sin(longitude);
            z += Math.Sin(latitude);
        }

        var total = geoCoordinates.Count();

        x /= total;
        y /= total;
        z /= total;

        // Turns the mean vector back into degrees. For example, (0°,0°) and (0°,90°) give vectors
        // (1,0,0) and (0,1,0), whose mean (0.5,0.5,0) gives lon 45° and lat 0°.
        var centralLongitude = Math.Atan2(y, x);
        var centralSquareRoot = Math.Sqrt(x * x + y * y);
        var centralLatitude = Math.Atan2(z, centralSquareRoot);

        // Only latitude and longitude are set; the other fields keep their defaults.
        return new GpsLocationObnero
        {
            Latitude = centralLatitude * 180.0 / Math.PI,
            Longitude = centralLongitude * 180.0 / Math.PI,
        };
    }

    /// <summary>
    /// A tree node that listens to its own property changes, so that a check-box change reaches the
    /// map point it carries.
    /// </summary>
    public class NodeHaritanin : NodeBenim<TekNoktaHaritada>
    {
        public NodeHaritanin()
        {
            PropertyChanged += NodeHaritanin_PropertyChanged;
        }

        private void NodeHaritanin_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsChecked))
            {
                // Root nodes have no Tag and are skipped. On a leaf, the checked state is copied
                // to the point's isVisible, which the map and the export both use.
                if (Tag != null)
                    Tag.isVisible = this.IsChecked;
            }
        }
    }
}
