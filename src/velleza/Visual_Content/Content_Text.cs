/*
 * Renders text content as an auto-fitting text block and applies its stored styling. fnRender
 * chooses the displayed string. Empty data shows a binding prompt or a binding indicator when not
 * printing, and numbers are formatted with zero or two decimals. For a blank new item, fnRender
 * also seeds the property bag from default config and common props. doSetProperties reads the text
 * config from the model's arbitrary_props and pushes underline, strikethrough, font, size,
 * alignment, style, weight, color, wrapping, shrinking and trimming onto the control. It then
 * applies the shared margin, flip and opacity values from Helper_Content.
 */
using Avalonia.Media;
using AvaCommon;
using Is3;
using System.Collections.Generic;
using System.Linq;
using UtilsTorrizo;
using Evletec;


namespace velleza.Visual_Content
{
    public class Content_Text : _ContentCommon_Base
    {
        /// <summary>
        /// Derived from the class name: "Content_Text" lowercases to "content_text", and removing
        /// "content_" leaves "text".
        /// </summary>
        public static string canonic_content_id { get; } = nameof(Content_Text).ToLower().Replace("content_", "");
        #region ders
        public override bool IsData_BindingSupported => true;
        public override bool IsData_Static_ManualStringSupported => true;
        public override bool IsEditOf_PropertiesSupported => true;
        public override bool AllowDataPreprocessingScript => true;

        public override string ContentDescription_Short => HelperUi.ToYazi(enTorrizoWriting.yazi_TEXT);

        public override string ContentDescription_Group => "";

        public override string ContentId => canonic_content_id;

        public override object? ContentDescription_Icon => Helper_Content.fnSetDefaultSize(this, new Avalonia.Controls.Border
        {
            Child = new Avalonia.Controls.Shapes.Path
            {
                Data = StreamGeometry.Parse("M8 2L7.93417 2C7.04769 1.99995 6.28387 1.99991 5.67221 2.08215C5.0167 2.17028 4.38835 2.36902 3.87868 2.87868C3.36902 3.38835 3.17028 4.0167 3.08215 4.67221C2.99991 5.28387 2.99995 6.04769 3 6.93418L3 7.00001V7.95C3 8.50229 3.44772 8.95 4 8.95C4.55229 8.95 5 8.50229 5 7.95V7.00001C5 6.02893 5.00213 5.40122 5.06431 4.93871C5.12263 4.50497 5.21677 4.36902 5.2929 4.2929C5.36902 4.21677 5.50497 4.12263 5.93871 4.06431C6.40122 4.00213 7.02893 4 8 4H11H13H16C16.9711 4 17.5988 4.00213 18.0613 4.06431C18.495 4.12263 18.631 4.21677 18.7071 4.2929C18.7832 4.36902 18.8774 4.50497 18.9357 4.93871C18.9979 5.40122 19 6.02893 19 7.00001V7.95C19 8.50229 19.4477 8.95 20 8.95C20.5523 8.95 21 8.50229 21 7.95L21 6.9342C21.0001 6.0477 21.0001 5.28388 20.9179 4.67221C20.8297 4.0167 20.631 3.38835 20.1213 2.87868C19.6117 2.36902 18.9833 2.17028 18.3278 2.08215C17.7161 1.99991 16.9523 1.99995 16.0658 2L8 2Z M13 4H11V20H13V4Z M6 21C6 20.4477 6.44772 20 7 20H17C17.5523 20 18 20.4477 18 21C18 21.5523 17.5523 22 17 22H7C6.44772 22 6 21.5523 6 21Z"),
                Fill = null,
                Stroke = Brushes.Black,
                StrokeThickness = 2,
                Stretch = Stretch.Fill,
                Margin = new Avalonia.Thickness(3),
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center
            }
        });

        /// <summary>
        /// Returns a new control each call. When is_blank_new_item is true, model must be non-null
        /// because it is dereferenced to create the property bag.
        /// </summary>
        public override object? fnRender(vmSingleContent? model, bool is_blank_new_item, object? data, double width, double height, bool forPrinting = false)
        {

            var ctrl = new AvaCommon.AutoFitTextBlock
            {
                VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center,
                Padding = new Avalonia.Thickness(0),
            };

            // SafeString turns the raw data into text. Data that matches neither branch below is
            // displayed as that string unchanged.
            string yazi = UtilsTorrizo.ExtensionsTorrizo.SafeString(data);
            // The placeholder is shown only on screen. When printing, the empty value is passed
            // through as is.
            if (yazi== UtilsTorrizo.ConstantsTorrizo.Symb.BOSH && !forPrinting)
            {
                // With no model or no data address, the user is prompted to pick data. Otherwise
                // an indicator of the bound address stands in for the missing value.
                if (model == null || model.Data_LiteralOrAddress.isBosh(true))
                {
                    yazi = HelperUi.ToYazi(enTorrizoWriting.yazi_bilgiIcin_formdanVeriSecin);
                }
                else
                {
                    yazi = HelperUi.fnBindingIndicator(model.Data_LiteralOrAddress);
                }

            }
            else if (IsNumber(data))
            {
                // Only the types accepted by IsNumber reach this point, so other numeric types
                // such as byte fall through to the plain string above.
                decimal num = System.Convert.ToDecimal(data);
                // A whole value gets no decimals and anything else gets two. For example, 12.0
                // takes the first branch and 3.14159 takes the second.
                if (num % 1 == 0)
                {
                    yazi = ExtensionsTorrizo.FormatlaGenel(num, 0);
                }
                else
                {
                    yazi = ExtensionsTorrizo.FormatlaGenel(num, 2);

                }
                // Numbers are never ellipsized here. A later doSetProperties call can still set
                // trimming from the config.
                ctrl.TextTrimming = Avalonia.Media.TextTrimming.None;
            }
            ctrl.Text = yazi;

            if (is_blank_new_item)
            {
                // A fresh bag replaces any existing one. It is filled first with default text
                // config and then with the control's common props, and is then applied back to the
                // same control.
                model!.arbitrary_props = new Dictionary<string, string>();
                var config = new vmConfigContent_Text();
                vmConfigContent_Text.toDictionary(config, model.arbitrary_props);
                Helper_Content.toBag_commonProps(ctrl, model.arbitrary_props);

                // The holder is null here, so doSetProperties falls back to the control just
                // built.
                doSetProperties(model!, null, ctrl);
            }

            return ctrl;

        }
        /// <summary>
        /// The target is the holder's content when that is an AutoFitTextBlock, otherwise
        /// object_itself. When neither is that type, nothing is changed.
        /// </summary>
        public override void doSetProperties(vmSingleContent parent, I_VisualContentHolder? holder, Avalonia.Controls.Control object_itself)
        {
            AvaCommon.AutoFitTextBlock? ctrl = null;
            if (holder != null)
            {
                var zol = holder.ContentAsAvaControl as AvaCommon.AutoFitTextBlock;
                if (zol != null)
                {
                    ctrl = zol;
                }
            }

            if (ctrl == null)
            {
                if (object_itself is AvaCommon.AutoFitTextBlock T)
                {
                    ctrl = T;
                }
            }

            if (ctrl != null)
            {
                var config = new vmConfigContent_Text();
                // Config is rebuilt from the bag on every call, so the control always mirrors the
                // stored strings rather than earlier control state.
                vmConfigContent_Text.fromDictionary(parent.arbitrary_props, config);

                // The add and remove calls below need a collection to work on.
                if (ctrl.TextDecorations == null)
                {
                    ctrl.TextDecorations = new TextDecorationCollection();
                }

                // The underline is added only if none exists, so repeated calls never stack
                // duplicates. When it is turned off, only the first underline found is removed.
                if (config.isAltCizgili)
                {
                    if (!ctrl.TextDecorations.Any(uno => uno.Location == TextDecorationLocation.Underline))
                    {
                        TextDecoration decor = new TextDecoration();
                        decor.Location = TextDecorationLocation.Underline;
                        ctrl.TextDecorations.Add(decor);
                    }

                }
                else
                {
                    var ustCizgi = ctrl.TextDecorations.FirstOrDefault(uno => uno.Location == TextDecorationLocation.Underline);
                    if (ustCizgi != null)
                    {
                        ctrl.TextDecorations.Remove(ustCizgi);
                    }
                }

                // Reassigning the same collection instance would be treated as no change, so the
                // property is cleared and restored to make the control pick up the in-place edits.
                var decorColAlt = ctrl.TextDecorations;
                ctrl.TextDecorations = null;
                ctrl.TextDecorations = decorColAlt;


                if (ctrl.TextDecorations == null)
                {
                    ctrl.TextDecorations = new TextDecorationCollection();
                }

                // Same add-once and remove-first handling as the underline, applied to
                // strikethrough.
                if (config.isCizgili)
                {
                    if (!ctrl.TextDecorations.Any(uno => uno.Location == TextDecorationLocation.Strikethrough))
                    {
                        TextDecoration decor = new TextDecoration();
                        decor.Location = TextDecorationLocation.Strikethrough;
                        ctrl.TextDecorations.Add(decor);
                    }

                }
                else
                {
                    var altCizgi = ctrl.TextDecorations.FirstOrDefault(uno => uno.Location == TextDecorationLocation.Strikethrough);
                    if (altCizgi != null)
                    {
                        ctrl.TextDecorations.Remove(altCizgi);
                    }
                }
                var decorCol = ctrl.TextDecorations;
                ctrl.TextDecorations = null;
                ctrl.TextDecorations = decorCol;

                // A font that cannot be resolved is ignored, leaving the control's previous font
                // family in place.
                try
                {
                    ctrl.FontFamily = velleza.Fonts.LabelFontManager.Current.ResolveFont(config.FontAilesi, config.font_source);
                }
                catch (System.Exception)
                {
                }


                // The size is stored in points and converted to device-independent units, then
                // rounded to two decimals, so a converted value of 13.3333 becomes 13.33.
                ctrl.TargetFontSize = System.Math.Round(LabelUnits.PtToDip(config.FontBoyutu), 2);


                // A direct numeric cast, so stored alignment values must match the numbering of
                // Avalonia's TextAlignment.
                ctrl.TextAlignment = (Avalonia.Media.TextAlignment)config.text_align;

                if (config.isItalik)
                {
                    ctrl.FontStyle = Avalonia.Media.FontStyle.Italic;
                }
                else
                {
                    ctrl.FontStyle = Avalonia.Media.FontStyle.Normal;
                }

                if (config.isKoyu)
                {
                    ctrl.FontWeight = FontWeight.Bold;
                } else
                {
                    ctrl.FontWeight = FontWeight.Normal;

                }


                // Black is kept whenever ReelRenk fails TryParseHtmlColor, for example when it is
                // empty or not 3 or 6 hex digits.
                var col = Colors.Black;
                var procHtmlCol=Helper_Content.TryParseHtmlColor(config.ReelRenk);
                if (procHtmlCol.IsSuccess)
                {
                    col=procHtmlCol.doGet_Tag<Color>(); 
                }
                ctrl.Foreground = AvaCommon.ExtnAva.Color2Brush(col);

                if (config.is_wrap_text)
                {
                    ctrl.TextWrapping = TextWrapping.Wrap;
                } else
                {
                    ctrl.TextWrapping = TextWrapping.NoWrap;

                }
                ctrl.ShrinkToFit = config.is_shrink_to_fit;

                // This overrides the no-trimming setting that fnRender applies to numbers.
                if (config.is_trim_text)
                {
                    ctrl.TextTrimming = Avalonia.Media.TextTrimming.CharacterEllipsis;
                }
                else
                {
                    ctrl.TextTrimming = Avalonia.Media.TextTrimming.None;

                }


                // Common props come last. A flip replaces RenderTransform, and no flip clears it.
                Helper_Content.fromBag_commonProps(parent.arbitrary_props, ctrl);
            }


        }

        /// <summary>
        /// A type check on the boxed value only: numeric text such as "12" is not treated as a
        /// number.
        /// </summary>
        private static bool IsNumber(object? value)
        {
            return value is sbyte
            || value is short
            || value is int
            || value is long
            || value is float
            || value is double
            || value is decimal;
        }


        #endregion
    }
}
