/*
 * Shows vector image content as an Avalonia Image. The content data is JSON text, which is
 * deserialized into a VectorDocument and converted to a DrawingImage. If there is no data, a
 * built-in VectorDocument is used instead. Unlike the raster content, nothing is cached, so every
 * render parses the JSON again. For a blank new item, the model's arbitrary_props are filled and
 * written back through doSetProperties in the same order the raster content uses.
 */
using System.Collections.Concurrent;
using AvaCommon;
using AvaCommon.SVG;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using UtilsTorrizo;
using cyrivio;

namespace velleza.Visual_Content
{

    public class Content_ImageSvg : _ContentCommon_Base
    {
        /// <summary>
        /// Both manual text and SVG image bytes are allowed as static data, and fnRender reads
        /// either one as a string.
        /// </summary>
        public override bool IsData_Static_ManualStringSupported => true;
        public override bool IsData_Static_SvgImageBytesSupported => true;
        public override bool IsEditOf_ContentStretchSupported => true;
        /// <summary>
        /// Appends "SVG" to the shared static-image description, joined through Anx_SPC.
        /// </summary>
        public override string ContentDescription_Short => HelperUi.ToYazi(Evletec.enTorrizoWriting.CONTENT_DESC_STATIC_IMAGE).Anx_SPC() + "SVG";
        public override string ContentDescription_Group => "";
        public override object ContentDescription_Icon
        {
            get
            {
                // Built fresh on every get, so each caller receives its own control tree.
                return Helper_Content.fnSetDefaultSize(this,
                        new Border
                        {
                            Child = new Avalonia.Controls.Shapes.Path
                            {
                                Data = StreamGeometry.Parse("M0 33.76L4.47 33.37Q4.79 36.06 5.94 37.78Q7.10 39.50 9.55 40.56Q11.99 41.63 15.04 41.63Q17.75 41.63 19.82 40.82Q21.90 40.01 22.91 38.61Q23.93 37.21 23.93 35.55Q23.93 33.86 22.95 32.60Q21.97 31.35 19.73 30.49Q18.29 29.93 13.35 28.75Q8.42 27.56 6.45 26.51Q3.88 25.17 2.62 23.18Q1.37 21.19 1.37 18.73Q1.37 16.02 2.91 13.66Q4.44 11.30 7.40 10.08Q10.35 8.86 13.96 8.86Q17.94 8.86 20.98 10.14Q24.02 11.43 25.66 13.92Q27.29 16.41 27.42 19.56L22.88 19.90Q22.51 16.50 20.40 14.77Q18.29 13.04 14.16 13.04Q9.86 13.04 7.90 14.61Q5.93 16.19 5.93 18.41Q5.93 20.34 7.32 21.58Q8.69 22.83 14.47 24.13Q20.24 25.44 22.39 26.42Q25.51 27.86 27.00 30.07Q28.49 32.28 28.49 35.16Q28.49 38.01 26.86 40.54Q25.22 43.07 22.16 44.47Q19.09 45.87 15.26 45.87Q10.40 45.87 7.12 44.46Q3.83 43.04 1.97 40.20Q0.10 37.35 0 33.76ZM45.19 45.26L31.32 9.47L36.45 9.47L45.75 35.47Q46.88 38.60 47.63 41.33Q48.46 38.40 49.56 35.47L59.23 9.47L64.06 9.47L50.05 45.26L45.19 45.26ZM85.06 31.23L85.06 27.03L100.22 27.00L100.22 40.28Q96.73 43.07 93.02 44.47Q89.31 45.87 85.40 45.87Q80.13 45.87 75.82 43.62Q71.51 41.36 69.31 37.08Q67.11 32.81 67.11 27.54Q67.11 22.31 69.30 17.79Q71.48 13.26 75.59 11.06Q79.69 8.86 85.03 8.86Q88.92 8.86 92.05 10.12Q95.19 11.38 96.97 13.62Q98.75 15.87 99.68 19.48L95.41 20.65Q94.60 17.92 93.41 16.36Q92.21 14.79 89.99 13.85Q87.77 12.92 85.06 12.92Q81.81 12.92 79.44 13.90Q77.08 14.89 75.62 16.50Q74.17 18.12 73.36 20.04Q72.00 23.36 72.00 27.25Q72.00 32.03 73.65 35.25Q75.29 38.48 78.44 40.04Q81.59 41.60 85.13 41.60Q88.21 41.60 91.14 40.42Q94.07 39.23 95.58 37.89L95.58 31.23L85.06 31.23Z"),
                                Fill = null,
                                Stroke = Avalonia.Media.Brushes.Black,
                                StrokeThickness = 2,
                                Stretch = Stretch.Fill,
                                Margin = new Avalonia.Thickness(3),
                                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
                            }
                        });
            }
        }
        public override string ContentId => "image_svg_simple";
        /// <summary>
        /// width and height are not used here. The DrawingImage is scaled only by the Image's
        /// Stretch.
        /// </summary>
        public override object fnRender(vmSingleContent? model, bool is_blank_new_item, object? data, double width, double height, bool forPrinting = false)
        {
            DrawingImage? bmp = null;
            if (data != null)
            {
                // data must be a string, or the cast throws InvalidCastException.
                string svgstr = (string)data;

                // The text is parsed as a serialized VectorDocument, not as SVG markup. There is
                // no try/catch, so anything thrown by Deserialize or ToDrawingImage reaches the
                // caller.
                bmp = HelperJson.Deserialize<VectorDocument>(svgstr, true)!.ToDrawingImage();
            }

            var stretch = Stretch.Uniform;
            var img = new Image()
            {
                Stretch = stretch
            };

            // bmp is null only when data was null, because a failed parse throws instead of
            // falling through to here.
            if (bmp == null)
            {

                // The built-in document has a 512 by 512 canvas and is deserialized again on every
                // fallback render.
                var img_from_svgPathIcon = HelperJson.Deserialize<VectorDocument>("{\"width\":512,\"height\":512,\"elements\":[{\"d\":\"M56.195 462.049h399.61V512H56.195zM362.146 18.732v74.927h74.927z\",\"fill\":\"#000000ff\",\"fillRule\":\"nonzero\",\"strokeWidth\":1,\"strokeLineCap\":\"butt\",\"strokeLineJoin\":\"miter\",\"strokeMiterLimit\":4,\"strokeDashOffset\":0,\"opacity\":1},{\"d\":\"M324.683 131.122V0H56.195v187.317h399.61v-56.195zM56.195 224.781v199.805h399.61V224.781zm119.051 138.266c-13.112 0-24.274-3.475-34.054-9.892l8.091-16.072c6.997 4.77 15.816 9.33 26.301 9.33q9.778 0 9.778-5.957c0-4.377-5.121-6.796-11.634-8.542-21.834-5.852-29.164-11.212-29.164-24.276 0-13.237 8.828-25.961 29.446-25.961 11.148 0 19.889 3.826 28.772 8.766l-8.092 15.285c-6.643-5.005-15.697-7.643-21.242-7.643q-9.89.001-9.89 6.631c0 5.842 8.04 7.403 16.746 9.778 17.614 4.805 24.838 10.658 24.838 24.164 0 13.394-9.291 24.389-29.896 24.389m82.606-.901h-15.51l-30.57-79.797h19.555l18.769 56.645 18.544-56.645h19.443zm110.482 0zh-15.285v-7.867q-9.105 8.43-21.017 8.429c-21.957 0-38.325-18.045-38.325-41.024 0-23.227 18.476-39.897 39.786-39.897 15.698 0 26.338 6.953 31.92 17.419l-13.712 10.34c-4.318-7.811-11.187-11.351-18.882-11.351-11.349 0-20.455 10.096-20.455 24.165 0 13.404 8.638 23.939 21.241 23.939 7.195 0 13.674-3.334 19.445-10.004v-2.471h-15.511v-13.376h30.796z\",\"fill\":\"#000000ff\",\"fillRule\":\"nonzero\",\"strokeWidth\":1,\"strokeLineCap\":\"butt\",\"strokeLineJoin\":\"miter\",\"strokeMiterLimit\":4,\"strokeDashOffset\":0,\"opacity\":1}]}", true)!;
                img.Source = img_from_svgPathIcon.ToDrawingImage();
            }
            else
            {
                img.Source = bmp;
            }

            RenderOptions.SetBitmapInterpolationMode(img, BitmapInterpolationMode.HighQuality);
            // Existing items keep their props as they are. Only blank new ones are reset and
            // seeded.
            if (model != null && is_blank_new_item)
            {
                model.arbitrary_props = [];
                // Stores the preset value for Uniform so that doSetProperties can map it back to a
                // Stretch.
                model.arbitrary_props.doTorrizoSet(LabelConstants.field_shape_stretch,
                    HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).FindValByKey(stretch.Degeri(), true)!);
                // Common props are captured after the stretch entry, then doSetProperties writes
                // the whole bag back onto img.
                Helper_Content.toBag_commonProps(img, model.arbitrary_props);
                doSetProperties(model, null, img);

            }

            return img;

        }

        public override void doSetProperties(vmSingleContent parent, I_VisualContentHolder? holder, Control object_itself)
        {
            Image? img = null;
            // The holder's Image takes priority over object_itself. If neither is an Image,
            // nothing changes.
            if (holder != null && holder.ContentAsAvaControl is Image imgc)
            {
                img = imgc;

            }
            else
            {
                if (object_itself is Image img2)
                {
                    img = img2;
                }
            }

            if (img != null)
            {
                string strecth_code;
                // A missing or unparseable stretch entry leaves the current Stretch in place.
                if (parent.arbitrary_props.tryTorrizoParse<string>(LabelConstants.field_shape_stretch, out strecth_code))
                {
                    var pc = HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch);
                    // Reverse lookup from the stored value to its preset entry. If there is no
                    // match, the result is null and Stretch is not set.
                    var pcdeger = pc.FindKeyByVal(strecth_code, false)!;
                    if (pcdeger != null)
                    {
                        // The preset's Value must be a Stretch enum number for this cast to work.
                        img.Stretch = (Avalonia.Media.Stretch)pcdeger!.Value;
                    }
                }

                // Common props are applied even when no stretch entry exists.
                Helper_Content.fromBag_commonProps(parent.arbitrary_props!, img);
            }
        }
    }
}
