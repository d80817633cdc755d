using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Avalonia.Controls.Shapes;
using Path = Avalonia.Controls.Shapes.Path;
#if !NETFRAMEWORK
using System.Text.Json;
#endif
using UtilsTorrizo;
using Is3;
using AvaCommon;
using cyrivio;
using SkiaSharp;
using ZXing;
using Evletec;


namespace velleza.Visual_Content;

public class Content_Shape_PathPreset : _ContentCommon_Base
{
    public enum enShapesInBuilt : long
    {
        Custom = -1,
        Line = 1,
        Rectangle,
        PathPreset = 11 // ^^^ PathPreset --> Always the last one, others are to be defined after this one

    };

    private double _PreferredHeight = 50;
    private double _PreferredWidth = 50;

    public override double PreferredHeight => _PreferredHeight;
    public override double PreferredWidth => _PreferredWidth;

    public enShapesInBuilt ShapeType => _ShapeType;
    private enShapesInBuilt _ShapeType = enShapesInBuilt.PathPreset;

    public string PathData => _path_data;
    private string _path_data;
    private Func<vmSingleContent, double, double, string>? _calculated_path_data;

    public override string ContentId => _ContentId;
    private string _ContentId;

    public override object? ContentDescription_Icon
    {
        get
        {
            Content_Shape_PathPreset tz = this;
            Border bdr = new Border();
            bdr.Child = new Path()
            {
                Data = StreamGeometry.Parse(PathData),
                Fill = null,
                Stroke = Brushes.Black,
                StrokeThickness = 2,
                Stretch = Stretch.Uniform,
                Margin = new Thickness(3),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
            };
            return Helper_Content.fnSetDefaultSize(tz, bdr);
        }
    }

    private bool _IsData_Static_ManualStringSupported = false;

    public override string ContentDescription_Short => _DescriptionShort();
    public override string ContentDescription_Group => _DescriptionGroup();
    public override bool IsData_AnyTypeSupported => false;
    public override bool IsData_Static_ManualStringSupported => _IsData_Static_ManualStringSupported;
    public override Boolean IsEditOf_PropertiesSupported => true;
    private Func<string> _DescriptionShort;
    private Func<string> _DescriptionGroup;

    public override ProcRsltTorrizo ValidateData(object data)
    {
        if (ShapeType == enShapesInBuilt.Custom)
        {
            try
            {
                string seydisehir = data.SafeString();

                var geo77 = StreamGeometry.Parse(seydisehir);

                return ProcRsltTorrizo.fnSuccess();
            }
            catch (Exception ex)
            {
                return ProcRsltTorrizo.fnError(ex);
            }
        }
        else
        {
            // Default behavior - use the base class implementation
            return base.ValidateData(data);
        }
    }

    public override object? fnRender(vmSingleContent? model, bool is_blank_new_item, object? data, double width, double height, bool forPrinting = false)
    {
        Shape ugurlu_iskender = null!;

        if (ShapeType == enShapesInBuilt.Custom)
        {
            StreamGeometry? geo55 = null;

            if (model == null)
            {
                geo55 = StreamGeometry.Parse("M14.3601 4.07866L15.2869 3.15178C16.8226 1.61607 19.3125 1.61607 20.8482 3.15178C22.3839 4.68748 22.3839 7.17735 20.8482 8.71306L19.9213 9.63993M14.3601 4.07866C14.3601 4.07866 14.4759 6.04828 16.2138 7.78618C17.9517 9.52407 19.9213 9.63993 19.9213 9.63993M14.3601 4.07866L12 6.43872M19.9213 9.63993L14.6607 14.9006L11.5613 18L11.4001 18.1612C10.8229 18.7383 10.5344 19.0269 10.2162 19.2751C9.84082 19.5679 9.43469 19.8189 9.00498 20.0237C8.6407 20.1973 8.25352 20.3263 7.47918 20.5844L4.19792 21.6782M4.19792 21.6782L3.39584 21.9456C3.01478 22.0726 2.59466 21.9734 2.31063 21.6894C2.0266 21.4053 1.92743 20.9852 2.05445 20.6042L2.32181 19.8021M4.19792 21.6782L2.32181 19.8021M2.32181 19.8021L3.41556 16.5208C3.67368 15.7465 3.80273 15.3593 3.97634 14.995C4.18114 14.5653 4.43213 14.1592 4.7249 13.7838C4.97308 13.4656 5.26166 13.1771 5.83882 12.5999L8.5 9.93872");
            }
            else
            {
                var gertrude = data as string;

                if (gertrude != null && !string.IsNullOrEmpty(gertrude))
                {
                    // Handle string data
                    try
                    {
                        geo55 = StreamGeometry.Parse(gertrude);
                    }
                    catch (Exception )
                    {
                    }
                }
            }

            if (geo55 == null)
            {
                if (forPrinting == true)
                    return new Grid();

                geo55 = StreamGeometry.Parse("M220,48a12.01343,12.01343,0,0,0-12-12H48a11.95851,11.95851,0,0,0-8.4043,3.44824c-.02539.02442-.05566.041-.081.06641s-.042.05517-.06641.081A11.95851,11.95851,0,0,0,36,48V208a12.01343,12.01343,0,0,0,12,12H208a11.95851,11.95851,0,0,0,8.4043-3.44824c.02539-.02442.05566-.041.08105-.06641s.042-.05517.06641-.08105A11.95851,11.95851,0,0,0,220,208Zm-8,0V206.34375L49.65674,44H208A4.00427,4.00427,0,0,1,212,48ZM44,208V49.65625L206.34326,212H48A4.00427,4.00427,0,0,1,44,208Z");
            }


            ugurlu_iskender = new Path()
            {
                Data = geo55,
            };
        }
        else
        {
            if (ShapeType == enShapesInBuilt.Rectangle)
            {
                ugurlu_iskender = new TorrizoRectangle();
            }
            else
            {
                ugurlu_iskender = new Path()
                {
                    Data = StreamGeometry.Parse(PathData),
                };
            }
        }

        if (is_blank_new_item == true)
        {
            model!.arbitrary_props = new Dictionary<string, string>();

            model.arbitrary_props!.doTorrizoSet<string>(LabelConstants.field_shape_stretch, HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).FindValByKey(Stretch.Uniform.Degeri(), true));

            vmConfigContent_Shape.toDictionary(new vmConfigContent_Shape(ShapeType), model.arbitrary_props!); // VERY IMPORTANT

            Helper_Content.toBag_commonProps(ugurlu_iskender, model.arbitrary_props);

            doSetProperties(model!, null, ugurlu_iskender);
        }

        return ugurlu_iskender;
    }

    public override void doSetProperties(vmSingleContent parent, I_VisualContentHolder? holder, Control object_itself)
    {
        Shape? corlu_hselam = null;

        if (holder != null && holder.ContentAsAvaControl is Shape temel_thesis)
            corlu_hselam = temel_thesis;

        var ushak_baran = object_itself as Shape;
        if (corlu_hselam == null && ushak_baran != null)
            corlu_hselam = ushak_baran;

        if (corlu_hselam != null)
        {
            var SRT = parent.RealContentType;

            var conf = new vmConfigContent_Shape(ShapeType);
            vmConfigContent_Shape.fromDictionary(parent.arbitrary_props, conf);

            corlu_hselam.Stretch = Stretch.Uniform;

            if (conf.has_fill && conf.srvc_can_have_fill)
            {
                corlu_hselam.Fill = ExtnAva.Color2Brush(Color.Parse(conf.fill_brush));
            }
            else
            {
                corlu_hselam.Fill = null;
            }

            if (conf.has_stroke || !conf.srvc_can_remove_stroke)
            {
                corlu_hselam.Stroke = ExtnAva.Color2Brush(Color.Parse(conf.stroke_brush));
            }
            else
            {
                corlu_hselam.Stroke = null;
            }

            LabelElementProps.SetStrokeThicknessMm(corlu_hselam, conf.stroke_thickness_mm);
            LabelElementProps.SetMiterLimit(corlu_hselam, conf.miter_limit);

            corlu_hselam.StrokeLineCap = (PenLineCap)conf.line_cap;
            corlu_hselam.StrokeJoin = (PenLineJoin)conf.line_join;

            if (ShapeType == enShapesInBuilt.Rectangle)
            {
                var bdto = corlu_hselam as TorrizoRectangle;
                if (bdto != null)
                {
                    bdto.Radius = parent.arbitrary_props.tryTorrizoParse(LabelConstants.field_shape_rectangle_radius, out decimal ptz) ? (double)LabelUnits.mm2dip(ptz) : 0;
                }
            }

            Helper_Content.fromBag_commonProps(parent.arbitrary_props, corlu_hselam);
        }
    }


    public static Content_Shape_PathPreset fnNewPreset(
        string ContentId,
        string PathData,
        Func<string> DescriptionShort,
        Func<string> DescriptionGroup,
        double? PreferredWidth = null,
        double? PreferredHeight = null,
        Action<Content_Shape_PathPreset>? fn_modify = null)
    {
        var wkea = new Content_Shape_PathPreset();
        wkea._ContentId = ContentId;
        wkea._path_data = PathData;

        if (PreferredWidth.HasValue)
        {
            wkea._PreferredWidth = PreferredWidth.Value;
        }

        if (PreferredHeight.HasValue)
        {
            wkea._PreferredHeight = PreferredHeight.Value;
        }

        wkea._DescriptionGroup = DescriptionGroup;
        wkea._DescriptionShort = DescriptionShort;

        if (fn_modify != null)
        {
            fn_modify(wkea);
        }

        return wkea;
    }

    public static Content_Shape_PathPreset fnNewPreset(
        string ContentId,
        string PathData,
        enTorrizoWriting DescriptionShort,
        enTorrizoWriting DescriptionGroup,
        double? PreferredWidth = null,
        double? PreferredHeight = null,
        Action<Content_Shape_PathPreset>? fn_modify = null)
    {
        return fnNewPreset(ContentId, PathData,
            () => DescriptionShort.ToYazi(),
            () => DescriptionGroup.ToYazi(), PreferredWidth, PreferredHeight,
            fn_modify);
    }

    public static Content_Shape_PathPreset fnShape_Line()
    {
        return fnNewPreset(
            ContentId: "shape_line",
            PathData: "M 0,50 L 100,50",
            PreferredWidth: 50,
            PreferredHeight: 20,
            DescriptionShort: enTorrizoWriting.Init_shape_line_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt,
            fn_modify: (tz) =>
            {
                tz._ShapeType = enShapesInBuilt.Line;
            });
    }

    public static Content_Shape_PathPreset fnShape_Rectangle()
    {
        return fnNewPreset(
            ContentId: "shape_rectangle",
            PathData: "M 0,0 H 100 V 100 H 0 Z",
            PreferredWidth: 50,
            PreferredHeight: 50,
            DescriptionShort: enTorrizoWriting.Init_shape_rectangle_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt,
            fn_modify: (tz) =>
            {
                tz._ShapeType = enShapesInBuilt.Rectangle;
            });
    }

    public static Content_Shape_PathPreset fnShape_Ellipse()
    {
        return fnNewPreset(
            ContentId: "shape_ellipse",
            PathData: "M 50,0 A 50,50 0 1,1 50,100 A 50,50 0 1,1 50,0 Z",
            PreferredWidth: 50,
            PreferredHeight: 50,
            DescriptionShort: enTorrizoWriting.Init_shape_ellipse_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Chevron()
    {
        return fnNewPreset(
            ContentId: "shape_chevron",
            PathData: "M 0,100 L 50,0 L 100,100 H 75 L 50,50 L 25,100 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_chevron_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Star()
    {
        return fnNewPreset(
            ContentId: "shape_star",
            PathData: "M 50,0 L 61,35 L 98,35 L 68,57 L 79,91 L 50,70 L 21,91 L 32,57 L 2,35 L 39,35 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_star_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Arrow()
    {
        return fnNewPreset(
            ContentId: "shape_arrow",
            PathData: "M 0,30 H 65 V 0 L 100,50 L 65,100 V 70 H 0 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_arrow_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Triangle()
    {
        return fnNewPreset(
            ContentId: "shape_triangle",
            PathData: "M 50,0 L 100,100 L 0,100 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_triangle_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Pentagon()
    {
        return fnNewPreset(
            ContentId: "shape_pentagon",
            PathData: "M 50,0 L 100,38.2 L 80.9,100 L 19.1,100 L 0,38.2 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_pentagon_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Hexagon()
    {
        return fnNewPreset(
            ContentId: "shape_hexagon",
            PathData: "M 25,0 H 75 L 100,50 L 75,100 H 25 L 0,50 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_hexagon_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Octagon()
    {
        return fnNewPreset(
            ContentId: "shape_octagon",
            PathData: "M 29.29,0 L 70.71,0 L 100,29.29 L 100,70.71 L 70.71,100 L 29.29,100 L 0,70.71 L 0,29.29 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_octagon_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Trapezoid()
    {
        return fnNewPreset(
            ContentId: "shape_trapezoid",
            PathData: "M 15,0 L 85,0 L 100,100 L 0,100 Z",
            DescriptionShort: enTorrizoWriting.Init_shape_trapezoid_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt);
    }

    public static Content_Shape_PathPreset fnShape_Custom()
    {
        return fnNewPreset(
            ContentId: "shape_custom",
            PathData: null, // omitted here because it is supplied at run-time.
            DescriptionShort: enTorrizoWriting.Init_shape_userdefinedpathdata_ShortDescription,
            DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_InBuilt,
            fn_modify: (tz) =>
            {
                tz._ShapeType = enShapesInBuilt.Custom;
                tz._IsData_Static_ManualStringSupported = true;
            }
            );
    }

    public static Content_Shape_PathPreset fnShape_BarrelPlaquet()
    {
        return fnNewPreset(
        ContentId: "shape_rounded_sides_rectangle",
        PathData: "M 15,0 H 85 Q 100,50 85,100 H 15 Q 0,50 15,0 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_barrelplaquet_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_BurstOfSale()
    {
        return fnNewPreset(
        ContentId: "shape_sale_burst_badge",
        PathData: "M 50,0 L 63.8,16.7 L 85.4,14.6 L 83.3,36.2 L 100,50 L 83.3,63.8 L 85.4,85.4 L 63.8,83.3 L 50,100 L 36.2,83.3 L 14.6,85.4 L 16.7,63.8 L 0,50 L 16.7,36.2 L 14.6,14.6 L 36.2,16.7 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_saleburst_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_Shield()
    {
        return fnNewPreset(
        ContentId: "shape_shield_flat_top",
        PathData: "M 0,0 H 100 V 55 C 100,82 70,96 50,100 C 30,96 0,82 0,55 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_shield_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_CrestedShield()
    {
        return fnNewPreset(
        ContentId: "shape_shield_crested",
        PathData: "M 50,0 L 100,10 V 55 C 100,82 70,96 50,100 C 30,96 0,82 0,55 V 10 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_crestedshield_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_NotchedPricePendant()
    {
        return fnNewPreset(
        ContentId: "shape_notched_price_pendant",
        PathData: "M 0,0 H 100 V 100 L 50,75 L 0,100 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_notchedpricependant_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_PointedPricePendant()
    {
        return fnNewPreset(
        ContentId: "shape_pointed_price_pendant",
        PathData: "M 0,0 H 100 V 70 L 50,100 L 0,70 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_pointedpricependant_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_CurvedBanner()
    {
        return fnNewPreset(
        ContentId: "shape_curved_banner",
        PathData: "M 0,30 Q 50,0 100,30 V 70 Q 50,40 0,70 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_curvedbanner_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_DiagonalSash()
    {
        return fnNewPreset(
        ContentId: "shape_diagonal_sash",
        PathData: "M 0,35 L 35,0 L 100,65 L 65,100 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_diagonalsash_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_FishtailsRibbon()
    {
        return fnNewPreset(
        ContentId: "shape_fishtails_ribbon",
        PathData: "M 0,5 L 50,15 L 100,5 L 100,95 L 50,85 L 0,95 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_fishtailsribbon_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_HouseBadge()
    {
        return fnNewPreset(
        ContentId: "shape_house_badge",
        PathData: "M 50,0 L 100,35 L 100,100 L 0,100 L 0,35 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_housebadge_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_TicketStub()
    {
        return fnNewPreset(
        ContentId: "shape_ticket_stub",
        PathData: "M 0,0 L 100,0 L 100,35 A 15,15 0 0,0 100,65 L 100,100 L 0,100 L 0,65 A 15,15 0 0,0 0,35 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_ticketstub_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_SpeechBubble()
    {
        return fnNewPreset(
        ContentId: "shape_speech_bubble",
        PathData: "M 0,0 L 100,0 L 100,75 L 35,75 L 15,100 L 22,75 L 0,75 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_speechbubble_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_ScallopedSeal()
    {
        return fnNewPreset(
        ContentId: "shape_scalloped_seal",
        PathData: "M 50,0 Q 59,5 68,2 Q 74,10 83,11 Q 86,21 94,26 Q 92,36 98,44 Q 92,52 94,62 Q 86,67 83,77 Q 74,78 68,86 Q 59,83 50,88 Q 41,83 32,86 Q 26,78 17,77 Q 14,67 6,62 Q 8,52 2,44 Q 8,36 6,26 Q 14,21 17,11 Q 26,10 32,2 Q 41,5 50,0 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_scallopedseal_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_Diamond()
    {
        return fnNewPreset(
        ContentId: "shape_diamond",
        PathData: "M 50,0 L 100,50 L 50,100 L 0,50 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_diamond_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_ChamferedTag()
    {
        return fnNewPreset(
        ContentId: "shape_chamfered_tag",
        PathData: "M 25,0 L 75,0 L 100,25 L 100,100 L 0,100 L 0,25 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_chamferedtag_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_Cross()
    {
        return fnNewPreset(
        ContentId: "shape_cross",
        PathData: "M 35,0 L 65,0 L 65,35 L 100,35 L 100,65 L 65,65 L 65,100 L 35,100 L 35,65 L 0,65 L 0,35 L 35,35 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_cross_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_TearDrop()
    {
        return fnNewPreset(
        ContentId: "shape_tear_drop",
        PathData: "M 50,0 C 85,20 100,55 75,85 C 60,100 50,100 50,100 C 50,100 40,100 25,85 C 0,55 15,20 50,0 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_teardrop_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts);
    }

    public static Content_Shape_PathPreset fnShape_Leaf()
    {
        return fnNewPreset(
        ContentId: "shape_botanical_leaf",
        PathData: "M 50,0 C 80,10 100,45 85,80 C 75,95 58,98 52,94 L 52,100 L 48,100 L 48,93 C 38,96 22,90 14,75 C 0,45 20,10 50,0 Z",
        DescriptionShort: enTorrizoWriting.Init_shape_leaf_ShortDescription,
        DescriptionGroup: enTorrizoWriting.Init_ContentGroup_Shapes_DairyProducts,
        PreferredHeight: 50,
        PreferredWidth: 40);
    }
}
