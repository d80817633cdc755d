/*
 * Drives a label template record (BarkodSablon). It holds the template's name, its print currency,
 * price-change settings and the products found by search, and runs the commands for search, add,
 * update, PDF export and printing. The layout itself lives in the vmLabel behind InnerDesigner.
 * fn_Serialize wraps that vmLabel's JSON into content. fn_DeSerialize_Buraya reads legacy files
 * (KimlikFileVersion below 2, converted item by item), version-2 files and plain vmLabel JSON back
 * into the designer. Printing runs fnCanBePrinted, which builds one row of field values per found
 * product, and then _DoPrint, which renders those rows into a PDF.
 */
using System.Threading.Tasks;
using velleza;
using Is3.Desc;
using Is3.Islemler;
using Is3.Tipler;
using UtilsTorrizo.Serialization;
using Obnero.Ortak;
using Obnero.ExternalReporting;
using AvaCommon;
using Evletec;


namespace Is3.VMler;
using UtilsTorrizo;

[OptInSerialize]
public class vmKimlik:vmBase
{
    /// <summary>
    /// A new instance starts from the same cleared state that the clear command restores.
    /// </summary>
    public vmKimlik()
    {
        fnTemizle();
    }
    
    /// <summary>
    /// Builds one LabelRowData per type returned by desc_Parca_Urunun.slujFn_verTipler_Internal.
    /// Each Id is the enSkuField name of that type, the same name fnCanBePrinted later turns back
    /// into an enum with Enum.Parse. With a null target the list is built and then dropped.
    /// </summary>
    public static void fnSetAvailableBindFields( vmLabel? toThis )
    {
        var inp = desc_Parca_Urunun.slujFn_verTipler_Internal( );

        var lstFields = new List<LabelRowData>();

        foreach ( var bir in inp )
        {
            var bnd=new desc_Parca_Urunun( bir );
            lstFields.Add( new LabelRowData()
            {
                Title = bnd.Caption,
                Id = ((enSkuField)bnd.TipParcanin).ToString(),
                Group = bnd.GroupOfProperty,
            } );
        }

        if ( toThis != null )
        {
            toThis.lstFields = lstFields;
        }
    }

    /// <summary>
    /// Resets the record to an untitled template in OrtElz.IdSluj.Walyuta, at file version 2, with
    /// content and paper empty. It then passes a serialized blank vmLabel to fn_DeSerialize_Buraya
    /// so that an attached designer is cleared too. During construction InnerDesigner is still
    /// null, so that call returns an error result and changes nothing.
    /// </summary>
    private void fnTemizle()
    {
        AdiProjenin= PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.Untitled, Dil.klYazi.CurrentLang);

        Id_Walyuta= OrtElz.IdSluj.Walyuta;

        KimlikFileVersion = 2;

        content=ConstantsTorrizo.Symb.BOSH;
        paper=ConstantsTorrizo.Symb.BOSH;

        
        fn_DeSerialize_Buraya(HelperJson.JsonSerialize(new vmLabel(), true),this);
        
    }

    #region Frontside Properties
    

    /// <summary>
    /// Template name. Saving copies it into BarkodSablon.Adi, and both saving and printing refuse a
    /// blank value through _EkleOncesiValidate.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude]
    public string AdiProjenin
    {
        get;
        set
        {
            field = value;
            OnPropertyChanged();
        }
    }
    #endregion


    #region Backend Properties


    #endregion


    #region Properties_Json
    /// <summary>
    /// Holds the designer's vmLabel JSON. fn_Serialize fills it just before the object is
    /// serialized, and the version-2 load hands it to vmLabel.fn_DeSerialize_Buraya.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude]
    public string content { get; set; }

    
    [System.Text.Json.Serialization.JsonInclude]
    public string paper { get; set; }

    /// <summary>
    /// Format marker: below 2 selects the legacy conversion in fn_DeSerialize_Buraya, 2 loads
    /// content directly, and any value above 2 is rejected.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude]
    public int KimlikFileVersion { get; set; }
    
    /// <summary>
    /// The legacy load copies these sizes onto the new vmLabel. When the old JSON lacks them, the
    /// initial values 52 and 27 are what get copied.
    /// </summary>
    [System.Text.Json.Serialization.JsonInclude]
    public decimal razmer_mm_en { get; set; } = 52;

    [System.Text.Json.Serialization.JsonInclude]
    public decimal razmer_mm_boy { get; set; } = 27;
    #endregion

    #region Properties_NonJson

    /// <summary>
    /// Price settings used per product in fnCanBePrinted: the percentage change, which base price
    /// it targets, and the decimal places that all four prices are rounded to.
    /// </summary>
    public vmUrun_FiyatdanAyirEkle modifyPrice { get; set; } = new vmUrun_FiyatdanAyirEkle();

    /// <summary>
    /// Returns the label designer control whose DataContext is the vmLabel holding the layout. It
    /// stays null until assigned. Serialization, printing and the zoom property all go through it.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public Func<ucLabelDesigner> InnerDesigner { get; set; } = null!;


    /// <summary>
    /// Write-only. Assigning an id starts onIdSecilince without waiting for it, so the template may
    /// still be loading when the setter returns.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public string Id_Gecerli
    {
        set { onIdSecilince(value.SafeString()).ConfigureAwait(false); }
    }

    /// <summary>
    /// Target currency for printed prices. fnCanBePrinted converts each product's prices from their
    /// own currency to this one.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public string Id_Walyuta
    {
        get;
        set
        {
            field = value;
            OnPropertyChanged();
        }
    }
    

    /// <summary>
    /// The stored template last opened or saved. An update copies it and replaces only Sablon and
    /// Adi, so its id and other stored fields carry over.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public BarkodSablon gecerliObje
    {
        get { return ExtensionsTorrizo.IfNull_New(ref field); }
        set
        {
            field = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Search result for printing. fnCanBePrinted makes one row per cached product whose id is in
    /// GenelSonucListesi, and fails when this is null or empty.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public Bulunanlar<AraPar_Urun>? tapylanHarytlar
    {
        get;
        set
        {
            field = value;
            OnPropertyChanged();
        }
    } 

    #endregion

    #region Functions

    /// <summary>
    /// Sends each command to its handler; any command not listed does nothing.
    /// </summary>
    public override async Task I_KomutIslet_Islet(enKomutIslet hangiKomut)
    {
        switch (hangiKomut)
        {
            case enKomutIslet.Ara_Urun:
                // The search result arrives through the callback, which replaces tapylanHarytlar
                // with it cast to Bulunanlar<AraPar_Urun>.
                var Uns = Helper_Wpf.fnSearchForSku_BySkuType_Normal(true, null);
                await OrtElz.NetijeyleDo(Uns, new Action<I_Bulunanlar>((gzl) =>
                {
                    tapylanHarytlar = (Bulunanlar<AraPar_Urun>)gzl;
                }));
                break;
            case enKomutIslet.Baska_Temizle:
                fnTemizle();
                break;
            case enKomutIslet.EKD_Ekle:
                // Add and update share one routine; the flag picks insert over replacing
                // gecerliObje.
                await _EKD_EkleDegistir_Ortak( true );
                break;
            case enKomutIslet.EKD_Degistir:
                await _EKD_EkleDegistir_Ortak( false );
                break;
            case enKomutIslet.Baska_ExceleExport:
                await Baska_Excele();
                break;

            case enKomutIslet.Baska_Print:
                await Baska_Print();
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// Takes a copy of the cached template with that id and opens it through onObjeSecilince, which
    /// ignores anything that is not a BarkodSablon.
    /// </summary>
    public override async Task onIdSecilince(string _id)
    {
        var _v = Kesh.Get.Kopyasi<BarkodSablon>(_id);
        await onObjeSecilince(_v);
    }

    public override async Task onObjeSecilince(_TemelObje_02_Id? obj)
    {
        if (obj is not BarkodSablon _grk  )
        {
            return;
        }

        // The deep copy keeps edits made here off the object the caller passed in.
        _grk = _grk.DerinKopyaJson();

        // load from string.
        await fn_DeSerialize_Buraya(_grk.Sablon,this).isHaltProcessingNeeded( true );

        gecerliObje = _grk;
    }

    /// <summary>
    /// Exports to a PDF the user picks, through _DoPrint in save mode. The failure message appears
    /// only when _DoPrint returns a failure, which happens when fnCanBePrinted fails; later errors
    /// are reported inside _DoPrint.
    /// </summary>
    private async Task Baska_Excele()
    {
        var check=await(await _DoPrint( this, true)).isHaltProcessingNeeded(true);
        if (!check)
        {
            HataBelirsiz.fnMesajEkle( PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.FileWasSavedToDownloadFolderOf_X, Dil.klYazi.CurrentLang) ); 
        }
        else
        {
            HataBelirsiz.fnMesajEkle( PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.LabelPrintingWasnotSuccessfull, Dil.klYazi.CurrentLang) ); 
        }
    }
    #endregion

    #region Serl functions

    /// <summary>
    /// Serializes the template together with the live designer layout. The designer's vmLabel JSON
    /// goes into content and the version is set to 2 before the whole object is serialized. Throws
    /// when the designer's DataContext does not convert to vmLabel.
    /// </summary>
    public static string fn_Serialize( vmKimlik bunu )
    {
        var gecerl = bunu.InnerDesigner.Invoke().DataContext.fnConvertTo<vmLabel>();

        if ( gecerl == null )
        {
            throw new Exception( "vmLabel in fn_Serialize is null" );
        }
        bunu.content = vmLabel.fn_Serialize( gecerl, true );
        bunu.KimlikFileVersion = 2;
        return HelperJson.Serialize( bunu, true );
    }


    /// <summary>
    /// Chooses a reading by the top-level KimlikFileVersion field: below 2 converts the legacy
    /// layout, any other value loads content, and no field treats the whole text as vmLabel JSON.
    /// Of buna's own fields only AdiProjenin can change; the rest keep their values. Any exception
    /// inside the try becomes an error result.
    /// </summary>
    public static UtilsTorrizo.ProcRsltTorrizo fn_DeSerialize_Buraya( string serializedHali, vmKimlik buna )
    {
        if ( buna.InnerDesigner == null )
        {
            return UtilsTorrizo.ProcRsltTorrizo.fnError( "seems like label designer was not initialized yet" );
        }

        try
        {
            vmKimlik? buRez = null;

            // step 1. convert back to vmKimlik::
            var bu=serializedHali.parse_to_JsonObject();
            
            // Example: {"KimlikFileVersion":1,...} takes this branch, 2 or 3 goes to the next one,
            // and text without the field goes to the last. The value is read as int, so a
            // non-integer value throws and ends in the catch.
            if (bu.isVarField(nameof(KimlikFileVersion)) && bu[nameof(KimlikFileVersion)]!.GetValue<int>() < 2)
            {
                // user does not have it, but it can be backwards converted from user "content":

                var contentTarget = new vmLabel();

                // step(1/3)::: deserialize WHOLE object:: 
                buRez = System.Text.Json.JsonSerializer.Deserialize<vmKimlik>( bu );

                if ( buRez == null )
                {
                    return UtilsTorrizo.ProcRsltTorrizo.fnError( PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.FirstKeyJson_KimlikFileVersionextractionWasNotSuccessfull, Dil.klYazi.CurrentLang));
                }

                // step(2/3):: deserialize individual objects and put back onto lager object.
                var _listContents = System.Text.Json.JsonSerializer.Deserialize<List<velleza.vmTekIcerik>>(bu["lstIcerikler"]);
                
                var _listContents_mapped = new List<vmSingleContent>();

                // These sizes come from the whole-object read above, so they fall back to the
                // property initial values when the old JSON lacks them.
                contentTarget.razmer_mm_boy = buRez.razmer_mm_boy;
                contentTarget.razmer_mm_en = buRez.razmer_mm_en;
                
                
                if ( _listContents.isVarElemanBunda() )
                {

                    // Renames legacy content type ids to the designer's ids, e.g.
                    // "bamanow_simpletext" becomes "text". Any id not listed is passed through
                    // unchanged.
                    string switch_expr(string old_type)
                    {
                        return old_type switch
                        {
                            "bamanow_barkod_code128" => "barcode_code128",
                            "bamanow_barkod_ean_8_13" => "barcode_ean_8_13",
                            "bamanow_barkod_qrcode" => "barcode_matrix_qrcode",
                            "bamanow_simpletext" => "text",
                            "bamanow_statik_foto" => "image_binary",
                            "bamanow_image_svg" => "image_svg_simple",
                            "bamanow_wpfshape_line" => "shape_line",
                            "bamanow_wpfshape_rectangle" => "shape_rectangle",
                            "bamanow_wpfshape_library_chevron" => "shape_chevron",
                            "bamanow_wpfshape_star" => "shape_star",
                            "bamanow_wpfshape_arrow" => "shape_arrow",
                            "bamanow_wpfshape_triangle" => "shape_triangle",
                            "bamanow_wpfshape_library_hexagon" => "shape_hexagon",
                            "bamanow_wpfshape_ellipse" => "shape_ellipse",
                            "bamanow_wpfshape_library_roundedsidesrectangle" => "shape_rounded_sides_rectangle",
                            "bamanow_wpfshape_sale_burst_badge" => "shape_sale_burst_badge",
                            "bamanow_wpfshape_shield_flat_top" => "shape_shield_flat_top",
                            "bamanow_wpfshape_shield_crested" => "shape_shield_crested",
                            "bamanow_wpfshape_notched_price_pendant" => "shape_notched_price_pendant",
                            "bamanow_wpfshape_pointed_price_pendant" => "shape_pointed_price_pendant",
                            "bamanow_wpfshape_curved_banner" => "shape_curved_banner",
                            "bamanow_wpfshape_diagonal_sash" => "shape_diagonal_sash",
                            "bamanow_wpfshape_fishtails_ribbon" => "shape_fishtails_ribbon",
                            _ => old_type,
                        };
                    }
                    
                    
                    foreach ( var bir in _listContents )
                    {

                        // The checks below test bir, the untouched legacy item.
                        // kontentr.IcerikTipi is renamed only at the end of the loop.
                        var kontentr = velleza.vmTekIcerik.toLabelDesignerItem( bir );


                        // Legacy text items keep their styling as JSON in ayarlarJson, and it is
                        // replayed onto the new item. When that JSON does not deserialize into
                        // settings, no styling is applied.
                        if ( bir.IcerikTipi == "bamanow_simpletext" )
                        {
                            var _Ayarlar = HelperJson.Deserialize<vmKimlik_Ayr_Yazi>( bir.ayarlarJson, true );
                            if ( _Ayarlar != null )
                            {
                                enTorrizoTextAlign _txtAlgnm = default;
                                // An alignment number outside enTorrizoTextAlign leaves _txtAlgnm
                                // at the enum's default; e.g. 99 gives
                                // default(enTorrizoTextAlign).
                                if ( Enum.IsDefined( typeof( enTorrizoTextAlign ), _Ayarlar.ReelHiza ) )
                                {
                                    _txtAlgnm = (enTorrizoTextAlign)_Ayarlar.ReelHiza;
                                }

                                var _fontAlgn = _Ayarlar.FontAilesi;
                                // The "$Default" marker, in any letter case, is replaced by
                                // HelperFont.DefaultFont; any other font name is passed on as it
                                // is.
                                if ( _Ayarlar.FontAilesi.SafeString().ToUpperInvariant() == "$Default".ToUpperInvariant())
                                {
                                    _fontAlgn=velleza.Fonts.HelperFont.DefaultFont;
                                }
                                
                                
                                _Helper_Legacy.fromLegacyTextConfig(kontentr
                                    ,_txtAlgnm 
                                    ,_Ayarlar.ReelRenk
                                    , _Ayarlar.isKoyu
                                    , _Ayarlar.isCizgili
                                    , _Ayarlar.isItalik
                                    , _Ayarlar.isAltCizgili
                                    ,_fontAlgn
                                    ,_Ayarlar.FontBoyutu
                                    );
                            }
                        }
                        else if(bir.ayarlarJson.notBosh() && 
                                int.TryParse( bir.ayarlarJson, out var neG_int)  )
                        {
                            // For other item types, a settings string that is a plain integer is
                            // taken as an Avalonia Stretch value and stored by its enum name in
                            // the shape stretch property. Integers outside Stretch are skipped.
                            if (Enum.IsDefined( typeof( Avalonia.Media.Stretch), neG_int ) )
                            {
                                kontentr.arbitrary_props.doTorrizoSet(LabelConstants.field_shape_stretch, ((Avalonia.Media.Stretch)neG_int).ToString());        
                            }
                            
                        }
                        
                        kontentr.IcerikTipi = switch_expr( bir.IcerikTipi);
                        
                        _listContents_mapped.Add(kontentr);
                    }
                }
                

                // The legacy Kagyz node is read as the legacy paper type and converted for the new
                // vmLabel.
                var Kagyz_Preetxn = System.Text.Json.JsonSerializer.Deserialize<LegacyLabelDesigner.vmKimlik_Ayr_Kagyz>( bu["Kagyz"] );
                contentTarget.Kagyz = LegacyLabelDesigner.vmKimlik_Ayr_Kagyz.toNewFormat( Kagyz_Preetxn );
                



                // just copy the rest over.
                buna.AdiProjenin = buRez.AdiProjenin.SafeString()!;

                // Bind fields are set on contentTarget before it is serialized, and again on the
                // designer's vmLabel after a successful load.
                fnSetAvailableBindFields( contentTarget );

                // draw to designer:
                var netije=vmLabel.fn_DeSerialize_Buraya( buna.InnerDesigner.Invoke(), HelperJson.JsonSerialize( contentTarget, true ) );

                if ( netije.IsSuccess )
                {
                    // by the way again do the binding where we can do it!::
                    fnSetAvailableBindFields( buna.InnerDesigner.Invoke().DataContext.fnConvertTo<vmLabel>() );
                }

                return netije;
            }
            else if ( bu.isVarField(nameof(KimlikFileVersion)))
            {
                // The raw text is deserialized here instead of the parsed node; both hold the same
                // JSON.
                buRez = System.Text.Json.JsonSerializer.Deserialize<vmKimlik>( serializedHali );
                if ( buRez == null )
                {
                    return UtilsTorrizo.ProcRsltTorrizo.fnError( PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.FirstKeyJson_KimlikFileVersionextractionWasNotSuccessfull, Dil.klYazi.CurrentLang));
                }

                // Newer versions are refused: e.g. 3 returns an error without touching buna, while
                // 2 loads content straight into the designer.
                if ( buRez.KimlikFileVersion > 2 )
                {
                    return UtilsTorrizo.ProcRsltTorrizo.fnError( PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.AIShowDoesnotSupportFutureKimlikFileVersions, Dil.klYazi.CurrentLang));
                }
                else
                {
                    buna.AdiProjenin = buRez.AdiProjenin.SafeString()!;

                    ProcRsltTorrizo isec = vmLabel.fn_DeSerialize_Buraya( buna.InnerDesigner.Invoke(), buRez.content );

                    if ( isec.IsSuccess )
                    {
                        // by the way again do the binding where we can do it!::
                        fnSetAvailableBindFields( buna.InnerDesigner.Invoke().DataContext.fnConvertTo<vmLabel>() );
                    }

                    return isec;
                }
            }
            else
            {
                // the entire string is evaluated as pure vmLabel::::
                buRez = new() {content= serializedHali};
                // Text without KimlikFileVersion is loaded as vmLabel JSON. The new vmKimlik only
                // carries it as content, so buna's name stays as it was.
                var netije=vmLabel.fn_DeSerialize_Buraya( buna.InnerDesigner.Invoke(), buRez.content );

                if ( netije.IsSuccess )
                {
                    // by the way again do the binding where we can do it!::
                    fnSetAvailableBindFields( buna.InnerDesigner.Invoke().DataContext.fnConvertTo<vmLabel>() );
                }

                return netije;
            }
        }
        catch ( Exception  caut)
        {
            return UtilsTorrizo.ProcRsltTorrizo.fnError( caut );
        }
    }

    #endregion

    #region Database

    /// <summary>
    /// Update guard. It passes only when a record is open, its id is a real id and that id is still
    /// in the cache. Otherwise it passes the "choose the main record first" error to
    /// isHaltProcessingNeeded and returns false.
    /// </summary>
    async Task<bool> _KontrolEtIsVarGecerliObje()
    {
        if ( gecerliObje == null || gecerliObje.Id.isNoId() || Kesh.Get.IsYok<BarkodSablon>(gecerliObje.Id) )
        {
            await ProcRsltTorrizo.fnError( Dil.klYazi.ilkBilenSaylan(
                PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.FirstYouneedToChooseMainRecordBeforeReplacing, Dil.klYazi.CurrentLang) )
            ).isHaltProcessingNeeded( true );
            return false;
        }
        return true;
    }
/// <summary>
/// Saves the template as a BarkodSablon. It validates the name and, for an update, checks that a
/// record is open. It then shows the wait window, serializes the designer into Sablon, and inserts
/// a new record or replaces gecerliObje. Preview mode or a failed validation ends it before
/// anything is saved.
/// </summary>
private async Task _EKD_EkleDegistir_Ortak( bool isEkleYapiliyor )
    {
        if (isPreviewMode)
        {
            return; // do not allow to do this in preview mode::
        }
        ProcRsltTorrizo? bula=_EkleOncesiValidate(this);
        enDbIslemi _neYapiliyor = enDbIslemi.Ekle;

        if ( await bula.isHaltProcessingNeeded( true ) )
        {
            return;
        }


        if ( !isEkleYapiliyor )
        {
            _neYapiliyor = enDbIslemi.Degistir;
            // zapis gowsa::
            if ( !await _KontrolEtIsVarGecerliObje() )
            {
                return;
            }
        }

        
        await ( (I_InnerPlatform)OrtElz.OnAishPlatform ).fnBeklePenceresi_Start( );

        AdiProjenin= AdiProjenin.SafeString();
            
            
        BarkodSablon toEkle = new BarkodSablon
        {
            Adi = AdiProjenin,
        };

        // fn_Serialize reads the live designer, so the saved Sablon is the layout shown at this
        // moment.
        toEkle.Sablon = fn_Serialize( this );


        _IslemSonucu netije;
        if ( isEkleYapiliyor )
        {
            netije = await Isl_Ortak.Ekle( enAppPart.Hasabat_Haryt_PraysListTsennik_Osen, toEkle, true, null ); 
        }
        else
        {
            // Copying gecerliObje keeps its id and stored fields, so Degistir replaces that record
            // with only Sablon and Adi changed.
            BarkodSablon _pre = gecerliObje.DerinKopyaJson();
            _pre.Sablon = toEkle.Sablon; // replace it.
            _pre.Adi = toEkle.Adi;
            toEkle = _pre;
            netije = await Isl_Ortak.Degistir( enAppPart.Hasabat_Haryt_PraysListTsennik_Osen, toEkle, true, null );
        }

        await OrtElz.OnAishPlatform.fnBeklePenceresi_Stop( );

        HataBelirsiz.DmlResultOf__TEMEL( toEkle, _neYapiliyor, netije.IsSuccess );
        
        // gecerliObje changes only after a successful save, and to the record as stored (with its
        // new revision), so a later update replaces it.
        if (!await netije.isHaltProcessingNeeded(true))
        {
            gecerliObje = Kesh.Get.Kopyasi<BarkodSablon>(toEkle.Id);
        }

    }

    /// <summary>
    /// Shared by saving and printing. It fails with a "cannot be empty" message when the name is
    /// blank as judged by isBosh, and succeeds otherwise.
    /// </summary>
    public static ProcRsltTorrizo _EkleOncesiValidate( vmKimlik bunu )
    {
        bool _isBosh( string? toThis )
        {
            return toThis.SafeString().isBosh( true );
        }

        if (_isBosh(bunu.AdiProjenin.SafeString()))
        {
            return ProcRsltTorrizo.fnError( PriroTo._WritingExtender_02.cantBeEmpty(  enTorrizoWriting.named, Dil.klYazi.CurrentLang ) );
        }
        return ProcRsltTorrizo.fnSuccess();
    }

    #endregion


    #region Print Related

    /// <summary>
    /// Prints through a temporary PDF. The "sent to printer" message shows unless _DoPrint returns
    /// a failure.
    /// </summary>
    async Task Baska_Print()
    {
        // this is accepting that anyway it is not preview mode::
        if ( !await (await _DoPrint( this, false) ).isHaltProcessingNeeded( true ) )
        {
            HataBelirsiz.fnMesajEkle( PriroTo.clWritingTorrizo.ToYazi(enTorrizoWriting.LabelsWereSentToPrinter, Dil.klYazi.CurrentLang) );
        }
    }


    /// <summary>
    /// After name validation, picks the designer items whose type is known, supports data and takes
    /// its data from the row. It loads the found products from the cache, converts and adjusts
    /// their prices, and builds one field-name to value dictionary per product. Validation errors
    /// from every product are collected. If there are any, the result is an error listing each
    /// failing product's name and its messages; otherwise it is a success whose tag carries the
    /// rows.
    /// </summary>
    ProcRsltTorrizo fnCanBePrinted( )
    {
        var cagyrl = this;
        ProcRsltTorrizo? pre = _EkleOncesiValidate( cagyrl );

        if ( pre.IsFailure )
        {
            return pre;
        }

        // step 4.: neeed Validation coming from engine
        var geconlar=cagyrl.InnerDesigner.Invoke()
                .DataContext.fnConvertTo<vmLabel>().srvc_leaf_contents.Select(bir=>bir)
            .Where(bir=>!bir.RealContentType.IsPlaceholderUnknownType && bir.RealContentType.IsData_AnyTypeSupported)
            .ToList()
            .Where(bir=>bir.Data_SourceType==enFieldDataSource.row).ToList();
        
        // With no found products there is nothing to fill the rows, so printing stops with a
        // message about products.
        if (cagyrl.tapylanHarytlar == null || cagyrl.tapylanHarytlar.GenelSonucListesi.Count == 0)
        {
            return ProcRsltTorrizo.fnError( Dil.klYazi.ilkBilenSaylan(neAraniyor.Urun));
        }


        var _lstUrunIdleri = cagyrl.tapylanHarytlar.GenelSonucListesi;
        var getMaxLimit = 300;
        // Products come from the cached list. Ids in the search result that are not cached give no
        // row, and the cache order, not the search order, sets the row order.
        var _neededList = Kesh.Core.ver_LST_yi< Urun>()
            .Where( bir => _lstUrunIdleri.Contains( bir.Id ) ).ToList()
            ;
        
        
        // The price edits below act on the list this call returns, with getMaxLimit passed as its
        // limit.
        var goWithLimits = _neededList.
            DerinKopyaJson_PagedListMethod(getMaxLimit);
        
        string? walyuta = cagyrl.Id_Walyuta;
        foreach ( var urn in goWithLimits )
        {
            // Rate from the product's price currency to the template currency. A rate of exactly 1
            // skips converting all four prices.
            var walic = Kesh.walyuta_baska.verConversionRate( urn.idFiyatWalyutasy, walyuta );
            if ( walic != 1 )
            {
                urn.temelAlisFiyati = Isl_Urunler.verWalyutadakyBahasyny( urn.temelAlisFiyati, walic );
                urn.temelSatisFiyati = Isl_Urunler.verWalyutadakyBahasyny( urn.temelSatisFiyati, walic );
                urn.minimumSatisFiyati = Isl_Urunler.verWalyutadakyBahasyny( urn.minimumSatisFiyati, walic );
                urn.price4th = Isl_Urunler.verWalyutadakyBahasyny( urn.price4th, walic );
            }
            
            // The percentage applies only when 0 < yuzde <= 100, and only to the price that
            // hangiTemelFiyat selects, after currency conversion. E.g. yuzde 0 leaves the
            // converted prices, which are still rounded below.
            if ( cagyrl.modifyPrice.yuzde > 0 && cagyrl.modifyPrice.yuzde <= 100 )
            {
                // add or reduce percentage... so that `margin` of each unit price can be adjusted accordingly.
                // on top of currency rate adjustment ::::
                var temelFyatVar = urn.fnPriceGet( (enUrunHangiFiyati)cagyrl.modifyPrice.hangiTemelFiyat );
                var temelFyatYeni = cagyrl.modifyPrice.verHesaplananFiyati(temelFyatVar);

                if ( temelFyatVar != temelFyatYeni )
                {
                    urn.fnPriceSet( (enUrunHangiFiyati)cagyrl.modifyPrice.hangiTemelFiyat, temelFyatYeni );
                }
            }
            
            //round-up numbers::
            urn.temelAlisFiyati=urn.temelAlisFiyati.fnRoundTheNumber(cagyrl.modifyPrice.roundToDecimalPlaces);
            urn.temelSatisFiyati=urn.temelSatisFiyati.fnRoundTheNumber(cagyrl.modifyPrice.roundToDecimalPlaces);
            urn.minimumSatisFiyati=urn.minimumSatisFiyati.fnRoundTheNumber(cagyrl.modifyPrice.roundToDecimalPlaces);
            urn.price4th=urn.price4th.fnRoundTheNumber(cagyrl.modifyPrice.roundToDecimalPlaces);
        }
        
        // pass to the engine as dictionary::
        List<Dictionary<string,object>> rws = new();

        // Collects error text across products; it stays empty when every bound value validates.
        var veReturn = ConstantsTorrizo.Symb.BOSH;
        foreach ( Urun bird in goWithLimits )
        {
            var collectErrors = ConstantsTorrizo.Symb.BOSH;
            Dictionary<string, object> lstPropos = new();
            foreach ( var bird_coll in geconlar )
            {
                // Each bound item's Data_LiteralOrAddress holds an enSkuField name, as
                // fnSetAvailableBindFields writes it. A name that does not parse throws out of
                // this method.
                var goWithEnum =
                    Enum.Parse<enSkuField>( bird_coll.Data_LiteralOrAddress );

                
                // The enSkuField value is cast to _enParca_Urun by number, so the two enums must
                // keep matching values.
                var rowDataObject = desc_Parca_Urunun.getDeger_Object( bird, (_enParca_Urun)goWithEnum );

                var validatedResult = bird_coll.RealContentType.ValidateData( rowDataObject );

                // A value that fails validation is still stored in the row; errors only decide the
                // final result.
                if ( validatedResult.IsFailure )
                {
                    collectErrors += ConstantsTorrizo.Symb.TAB
                                     + validatedResult.ErrorMessage.Anx_NL();
                }

                // Two items bound to the same field add one key, holding the value for that field.
                if ( !lstPropos.ContainsKey( goWithEnum.ToString() ) )
                {
                    lstPropos.Add( goWithEnum.ToString(), rowDataObject );
                }
            }
            rws.Add(lstPropos);
            // A product with errors adds its name followed by its tab-indented messages to
            // veReturn.
            if ( collectErrors.SafeString() != ConstantsTorrizo.Symb.BOSH )
            {
                veReturn += bird.I_sluj_Adi
                            .Anx_NL()
                            + 	collectErrors.Anx_NL();
            }
        }

        if ( veReturn != ConstantsTorrizo.Symb.BOSH )
        {
            return ProcRsltTorrizo.fnError( veReturn );
        }

        // The rows travel in the result's tag, and _DoPrint reads them back with doGet_Tag.
        return ProcRsltTorrizo.fnSuccess().doSet_Tag( rws );
    }

    /// <summary>
    /// Renders the prepared rows with the designer's vmLabel into a PDF stream: a file the user
    /// picks, or a new temporary file that is then printed. A cancelled file choice returns success
    /// with nothing written. A fnCanBePrinted failure is returned as it is. Render and print
    /// results go to isHaltProcessingNeeded(true), and the method then returns success.
    /// </summary>
    static async Task<ProcRsltTorrizo>_DoPrint(vmKimlik _bunu,bool doSaveAsFile = false)
    {
        var barlag=_bunu.fnCanBePrinted();
        if ( barlag.IsFailure )
        {
            return barlag;
        }
        
        string? tmpFileName = null; 
        
        Stream writeHere;

        if ( doSaveAsFile )
        {
            var anSave=await Helper_Excel.VerDosyaAdini_SaveIcin_PDF();
            if ( anSave == null )
            {
                return ProcRsltTorrizo.fnSuccess();
            }
            writeHere = await anSave.OpenWriteAsync();
        }
        else
        {
            tmpFileName = ExtnFile.fnGetTempFileNameAndPath(ConstantsTorrizo.Extn.EXTEN_PDF);

            // FileMode.CreateNew throws if a file with the temporary name already exists.
            writeHere = new FileStream(tmpFileName,FileMode.CreateNew);
        }
        
        List<Dictionary<string,object>> vs = barlag.doGet_Tag<List<Dictionary<string,object>>>();
        await ( (I_InnerPlatform)OrtElz.OnAishPlatform ).fnBeklePenceresi_Start( );
        barlag= await vmLabel.fnRender(writeHere,
            _bunu.InnerDesigner.Invoke().FromDataContext<vmLabel>()
            ,vs);
        
        
        // Printing runs only after the render result passes this check, and only for the temporary
        // file.
        if (!await barlag.isHaltProcessingNeeded(false))
        {
            if ( !doSaveAsFile )
            {
                var basNetije = OrtElz.GlobalFns.fnPrintPdfOnMacAndLinux( tmpFileName! );
                barlag = basNetije.IsSuccess ? ProcRsltTorrizo.fnSuccess() : ProcRsltTorrizo.fnError( basNetije.fnVerHataMesajini( null ) );
            }
        }
        
        await barlag.isHaltProcessingNeeded( true );
		return ProcRsltTorrizo.fnSuccess();
    }

    #endregion

    #region Legacy canvas

    /// <summary>
    /// Content kinds of the legacy canvas (Is3.Kimlik.Visual_Content), keyed by ContentId, which
    /// is what vmTekIcerik.IcerikTipi holds.
    /// </summary>
    public static Dictionary<string, Kimlik.Visual_Content._Ortak_VisualContent> dic_OlabilecekIcerikler { get; } =
        typeof(Kimlik.Visual_Content._Ortak_VisualContent).Assembly.GetTypes()
            .Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(Kimlik.Visual_Content._Ortak_VisualContent)))
            .Select(t => (Kimlik.Visual_Content._Ortak_VisualContent)Activator.CreateInstance(t)!)
            .ToDictionary(bir => bir.ContentId);

    /// <summary>
    /// Legacy items in the order they were added. _Cocuk_Ekle_Bosunu and _Cocuk_Ayir keep this list
    /// in step with kanva's children.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public System.Collections.ObjectModel.ObservableCollection<vmTekIcerik> lstCocuklar { get; } = new();

    /// <summary>The legacy canvas the items are drawn on; the view sets it.</summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public Avalonia.Controls.Canvas? kanva { get; set; }

    [System.Text.Json.Serialization.JsonIgnore]
    public vmKimlik_Ayr_Kagyz Kagyz { get; set; } = new();

    [System.Text.Json.Serialization.JsonIgnore]
    public vmTekIcerik? seciliTekIcerik
    {
        get;
        set
        {
            var onceki = field;
            field = value;
            OnPropertyChanged();
            // IsSelected reads seciliTekIcerik, so the old and the new item both refresh.
            if ( onceki != null ) onceki.IsSelected = false;
            if ( value != null ) value.IsSelected = true;
        }
    }

    /// <summary>Zoom in percent; it is the zoom of the label designer this template drives.</summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public int sluj_ZoomDegeri
    {
        // Without a designer or vmLabel the getter reports 100, and the setter only raises the
        // change notice.
        get => InnerDesigner?.Invoke().FromDataContext<vmLabel>()?.srvc_zoom_level ?? 100;
        set
        {
            if ( InnerDesigner?.Invoke().FromDataContext<vmLabel>() is { } lbl ) lbl.srvc_zoom_level = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Adds an empty item of the given kind to the canvas and selects it; cozumleYerlesimVeBoyut_
    /// gives it the 50 x 50 starting size.
    /// </summary>
    public void _Cocuk_Ekle_Bosunu( string contentId, bool cozumleYerlesimVeBoyut_ )
    {
        // Baba links the item back to this template.
        vmTekIcerik yeni = new() { IcerikTipi = contentId, Baba = this };
        if ( cozumleYerlesimVeBoyut_ )
        {
            yeni.RazmerEn_Pixelde = 50;
            yeni.RazmerBoy_Pixelde = 50;
        }
        bskUcKimlikTekYen kutu = new() { DataContext = yeni };
        yeni.sluj_visualHali = kutu;
        // The empty item is drawn without validation, so a value its type would reject is still
        // shown.
        fnSetData_TekIcerikIcin( kutu, yeni.Data_SourceType, yeni.Data_PathOrValue, false );
        lstCocuklar.Add( yeni );
        // kanva must be set by the view before items are added; a null kanva throws here.
        kanva!.Children.Add( kutu );
        seciliTekIcerik = yeni;
    }

    public void _Cocuk_Ayir( I_IcerikGorselTutucu bunu )
    {
        // The holder must be the Control that was added to kanva, since the cast and removal use
        // that same object.
        lstCocuklar.Remove( bunu.modelBu );
        kanva!.Children.Remove( (Avalonia.Controls.Control)bunu );
    }

    /// <summary>
    /// Stores the item's data source and value and draws it again; with validateSuccessMi the
    /// value is first checked by the content kind and a failing value is dropped.
    /// </summary>
    public static void fnSetData_TekIcerikIcin( I_IcerikGorselTutucu buna, enKimlik_DataSource kaynak, object deger, bool validateSuccessMi = true )
    {
        vmTekIcerik icerik = buna.modelBu;
        if ( validateSuccessMi && !icerik.ReelTipIcerigin.ValidateData( deger ).IsSuccess )
        {
            return;
        }
        icerik.Data_SourceType = kaynak;
        icerik.Data_PathOrValue = deger;
        // Draws with a null row at the item's current pixel size, then applies the stored settings
        // JSON to the holder.
        buna.IcerikGorselHali = icerik.ReelTipIcerigin.fnRender( vmTekIcerik.GiveRealData( null, icerik ), icerik.RazmerEn_Pixelde, icerik.RazmerBoy_Pixelde );
        icerik.ReelTipIcerigin.do_set_properties( buna, icerik.ayarlarJson );
    }

    #endregion
}
