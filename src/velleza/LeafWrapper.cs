/*
 * Builds or refreshes the Avalonia visual for one label element, choosing a branch by the runtime
 * type of model.RealContentType: text, preset or custom shape, SVG image, static bitmap, barcode,
 * or an unknown-type placeholder. A call without a previous grid creates the child control, adds
 * it, and resets model.arbitrary_props to common defaults plus type-specific defaults. A call that
 * passes that grid back reuses the child it finds by control type and reapplies whatever the
 * property bag now holds. Settings travel from the bag through a config object's fromDictionary
 * onto control properties, and Helper_Content.fromBag_commonProps runs last on the same control.
 * Barcodes are checked by fnValidateDataBarcode before ZXing geometry is drawn, and static images
 * are decoded by DecodeBase64ToBitmap.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using AvaCommon; 
using AvaCommon.SVG;
using Is3;
using UtilsTorrizo;

using velleza.Fonts;
using velleza.Visual_Content;
using Evletec;

namespace velleza
{
	/// <summary>
	/// Turns a content model plus its data into a Grid. Image branches keep their state on the
	/// controls themselves, in the Tag and Source of each Image, and not in fields of this class.
	/// </summary>
	public class LeafWrapper
	{
		public LeafState CurrentState { get; private set; } = LeafState.Valid;

		public LeafWrapper
		()
		{
		}

		/// <summary>
		/// previousState must be the grid an earlier call returned for the same model and content
		/// type. The update path looks up its child with OfType&lt;T&gt;().First(), which throws
		/// InvalidOperationException when no child of that type exists. is_design_mode controls
		/// placeholders for empty data and whether barcode validation errors are shown or replaced
		/// by the sample value.
		/// </summary>
		public Grid Render(vmSingleContent model, object data, Grid? previousState = null, bool is_design_mode = true)
		{
			// One flag drives two things: creating child controls, and overwriting
			// model.arbitrary_props with defaults. Any settings already in the bag are discarded
			// on the first render.
			bool isFirstRender = previousState is null;
			Grid mainGrid = previousState ?? CreateDefaultGrid();


			// dataStr is used only by the text and barcode branches. The image branches read the
			// raw data object instead.
			string dataStr = data.SafeString();
			// The casts to int truncate rather than round, so 120.7 becomes 120. These sizes are
			// used only when generating barcode geometry.
			int dip_2_int_genislik = (int)model.RazmerEn_Pixelde;
			int dip_2_int_yukseklik = (int)model.RazmerBoy_Pixelde;


			// Text branch: picks the display string, finds or creates an AutoFitTextBlock, then
			// copies every text setting from the bag onto it on each call.
			if (model.RealContentType is Content_Text realProps)
			{
				AutoFitTextBlock? tb = null;





				// In design mode, data equal to BOSH is replaced so the element stays visible.
				// With no literal or address, the DataFieldEmpty text is shown. Otherwise a
				// binding indicator built from Data_LiteralOrAddress is shown.
				if (dataStr == ConstantsTorrizo.Symb.BOSH & is_design_mode)
				{
					if (model.Data_LiteralOrAddress.isBosh(true))
					{
						dataStr = enTorrizoWriting.DataFieldEmpty.ToYazi();
					}
					else
					{
						dataStr = HelperUi.fnBindingIndicator(model.Data_LiteralOrAddress);
					}

				}
				else if (IsNumber(data))
				{
					// Example: 15.0 gives 15 % 1 = 0, so it is formatted with 0 decimals. 15.001
					// leaves a remainder, so it is formatted with 2 decimals.
					decimal num = System.Convert.ToDecimal(data);

					// 15,00 → 15 ; 15,001 → 15,00
					if (num % 1m == 0)
						dataStr = num.FormatlaGenel(0);
					else
						dataStr = num.FormatlaGenel(2);
				}



				// On later calls the existing block is reused, so its properties keep their
				// previous values unless a step below sets them explicitly.
				if (isFirstRender)
				{
					tb = new AutoFitTextBlock
					{
						VerticalAlignment = VerticalAlignment.Center,
						Padding = new Thickness(0),
					};
					mainGrid.Children.Add(tb);

				}
				else
				{
					tb = mainGrid.Children.OfType<AutoFitTextBlock>().First();
				}

				tb.Text = dataStr;

				// The common-props defaults go into the bag first. The default text config is then
				// written into the same dictionary.
				if (isFirstRender)
				{
					model.arbitrary_props = new Dictionary<string, string>();
					Visual_Content.Helper_Content.toBag_commonProps(model.arbitrary_props, 0, 0, 0, 0, false, false);
					vmConfigContent_Text.toDictionary(new vmConfigContent_Text(), model.arbitrary_props);
				}

				// The config is read back from the bag on every call, so bag edits made between
				// renders reach the control.
				var myprops = new vmConfigContent_Text();
				vmConfigContent_Text.fromDictionary(model.arbitrary_props, myprops);




				// Both decoration steps below edit this collection in place, so it has to exist
				// first.
				if (tb.TextDecorations == null)
					tb.TextDecorations = new TextDecorationCollection();

				// The Any check keeps a repeated render from adding a second underline. The else
				// branch removes an underline that an earlier render added.
				if (myprops.isAltCizgili)
				{
					// Underline ekle (duplike kontrolü)
					if (!tb.TextDecorations.Any(d => d.Location == TextDecorationLocation.Underline))
					{
						var underline = new TextDecoration
						{
							Location = TextDecorationLocation.Underline
						};
						tb.TextDecorations.Add(underline);
					}
				}
				else
				{
					// Underline varsa çıkar
					var underline = tb.TextDecorations
						.FirstOrDefault(d => d.Location == TextDecorationLocation.Underline);

					if (underline != null)
						tb.TextDecorations.Remove(underline);
				}
				// REF değiştir → renderer uyanır
				var tmp1 = tb.TextDecorations;
				// Avalonia raises a property change only when the new value differs from the old
				// one. Edits made inside the same collection instance therefore go unnoticed, and
				// setting null then the same instance forces a notification.
				tb.TextDecorations = null;
				tb.TextDecorations = tmp1;

				// After the swap the property holds the restored collection, so this check only
				// matters if it was null to begin with.
				if (tb.TextDecorations == null)
					tb.TextDecorations = new TextDecorationCollection();

				// Same add-once or remove pattern as the underline, applied to strikethrough.
				if (myprops.isCizgili)
				{
					// Strikethrough ekle (duplike kontrolü)
					if (!tb.TextDecorations.Any(d => d.Location == TextDecorationLocation.Strikethrough))
					{
						var strike = new TextDecoration
						{
							Location = TextDecorationLocation.Strikethrough
						};
						tb.TextDecorations.Add(strike);
					}
				}
				else
				{
					var strike = tb.TextDecorations
						.FirstOrDefault(d => d.Location == TextDecorationLocation.Strikethrough);

					if (strike != null)
						tb.TextDecorations.Remove(strike);
				}

				// REF değiştir
				var tmp2 = tb.TextDecorations;
				// Second forced notification, this time covering the strikethrough edit.
				tb.TextDecorations = null;
				tb.TextDecorations = tmp2;


				// If font resolution throws, the exception is swallowed and FontFamily keeps its
				// previous value: the control default on a first render, or the last resolved font
				// on later calls.
				try
				{
					LabelFontManager fontMgr = LabelFontManager.Current;
					tb.FontFamily = fontMgr.ResolveFont(myprops.FontAilesi, myprops.font_source);
				}
				catch (Exception)
				{
				}


				// 2️⃣ PUNTO → DIP donüşümü
				tb.TargetFontSize = Math.Round(myprops.FontBoyutu.PtToDip(), 2);


				// The config enum is cast through int, so its numeric values must line up with
				// Avalonia's TextAlignment members.
				tb.TextAlignment = (TextAlignment)(int)myprops.text_align;


				// Both branches assign explicitly. Clearing isItalik in the bag therefore reverts
				// a reused block to normal style, and the same holds for weight below.
				if (myprops.isItalik)
				{
					tb.FontStyle = FontStyle.Italic;
				}
				else
				{
					tb.FontStyle = FontStyle.Normal;
				}

				if (myprops.isKoyu)
				{
					tb.FontWeight = FontWeight.Bold;
				}
				else
				{
					tb.FontWeight = FontWeight.Normal;
				}


				// When ReelRenk does not parse as an HTML color, the text falls back to black.
				Color buRenk = Colors.Black;
				ProcRsltTorrizo cvrt = Helper_Content.TryParseHtmlColor(myprops.ReelRenk);
				if (cvrt.IsSuccess)
				{
					buRenk = cvrt.doGet_Tag<Color>();
				}
				tb.Foreground = buRenk.Color2Brush();


				// Wrapping, shrink-to-fit and ellipsis trimming are each reapplied on every call
				// from their own bag flags.
				if (myprops.is_wrap_text)
				{
					tb.TextWrapping = TextWrapping.Wrap;
				}
				else
				{
					tb.TextWrapping = TextWrapping.NoWrap;
				}

				tb.ShrinkToFit = myprops.is_shrink_to_fit;

				if (myprops.is_trim_text)
				{
					tb.TextTrimming = TextTrimming.CharacterEllipsis;
				}
				else
				{
					tb.TextTrimming = TextTrimming.None;
				}


				// Shared properties are applied after all text-specific ones, onto the same block.
				Helper_Content.fromBag_commonProps(model.arbitrary_props, tb);





			}
			else if (model.RealContentType is Content_Shape_PathPreset myShape)
			{
				// Shape branch: the geometry is chosen only on the first render. Later calls
				// restyle the existing Shape but never re-read data or PathData.
				Shape? path = null;

				if (isFirstRender)
				{
					Shape? yeniGeometri = null;
					Geometry? geometriPath = null;
					// For Custom shapes, data must be a non-empty string holding path markup. A
					// parse exception is swallowed and leaves geometriPath null.
					if (myShape.ShapeType == Content_Shape_PathPreset.enShapesInBuilt.Custom)
					{
						if (data is string str && !string.IsNullOrEmpty(str))
						{
							try
							{
								geometriPath = StreamGeometry.Parse(str);
							}
							catch (Exception)
							{ }
						}

						// When no custom path parsed, one of two built-in geometries is used,
						// chosen by is_design_mode.
						if (geometriPath == null)
						{
							if (is_design_mode)
							{
								geometriPath = StreamGeometry.Parse("M220,48a12.01343,12.01343,0,0,0-12-12H48a11.95851,11.95851,0,0,0-8.4043,3.44824c-.02539.02442-.05566.041-.081.06641s-.042.05517-.06641.081A11.95851,11.95851,0,0,0,36,48V208a12.01343,12.01343,0,0,0,12,12H208a11.95851,11.95851,0,0,0,8.4043-3.44824c.02539-.02442.05566-.041.08105-.06641s.042-.05517.06641-.08105A11.95851,11.95851,0,0,0,220,208Zm-8,0V206.34375L49.65674,44H208A4.00427,4.00427,0,0,1,212,48ZM44,208V49.65625L206.34326,212H48A4.00427,4.00427,0,0,1,44,208Z");

							}
							else
							{
								geometriPath = StreamGeometry.Parse("M14.3601 4.07866L15.2869 3.15178C16.8226 1.61607 19.3125 1.61607 20.8482 3.15178C22.3839 4.68748 22.3839 7.17735 20.8482 8.71306L19.9213 9.63993M14.3601 4.07866C14.3601 4.07866 14.4759 6.04828 16.2138 7.78618C17.9517 9.52407 19.9213 9.63993 19.9213 9.63993M14.3601 4.07866L12 6.43872M19.9213 9.63993L14.6607 14.9006L11.5613 18L11.4001 18.1612C10.8229 18.7383 10.5344 19.0269 10.2162 19.2751C9.84082 19.5679 9.43469 19.8189 9.00498 20.0237C8.6407 20.1973 8.25352 20.3263 7.47918 20.5844L4.19792 21.6782M4.19792 21.6782L3.39584 21.9456C3.01478 22.0726 2.59466 21.9734 2.31063 21.6894C2.0266 21.4053 1.92743 20.9852 2.05445 20.6042L2.32181 19.8021M4.19792 21.6782L2.32181 19.8021M2.32181 19.8021L3.41556 16.5208C3.67368 15.7465 3.80273 15.3593 3.97634 14.995C4.18114 14.5653 4.43213 14.1592 4.7249 13.7838C4.97308 13.4656 5.26166 13.1771 5.83882 12.5999L8.5 9.93872");

							}
						}


					}
					else if (myShape.ShapeType == Content_Shape_PathPreset.enShapesInBuilt.Rectangle)
					{
						yeniGeometri = new TorrizoRectangle();
					}
					else
					{
						// Preset shapes parse their own PathData. A parse failure here is not
						// caught and propagates out of Render.
						geometriPath = StreamGeometry.Parse(myShape.PathData);
					}

					// Every case except Rectangle ends up as a FitPathControl wrapping the parsed
					// geometry.
					if (yeniGeometri == null)
					{
						yeniGeometri = new FitPathControl
						{
							Data = geometriPath,
						};
					}

					path = yeniGeometri;
					mainGrid.Children.Add(path);
				}
				else
				{
					// The first Shape child is taken, which is the one added on the first render.
					path = mainGrid.Children.OfType<Shape>().First();
				}



				if (isFirstRender)
				{
					model.arbitrary_props = new Dictionary<string, string>();
					Visual_Content.Helper_Content.toBag_commonProps(model.arbitrary_props, 0, 0, 0, 0, false, false);
					// The stretch entry is stored as the preset list's display value for
					// Stretch.Fill, looked up by key. The image branches later map such a value
					// back to a key with FindKeyByVal.
					model.arbitrary_props.doTorrizoSet<string>(LabelConstants.field_shape_stretch, HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).FindValByKey((Stretch.Fill).Degeri(), true));
					vmConfigContent_Shape.toDictionary(new vmConfigContent_Shape(myShape.ShapeType), model.arbitrary_props);
					/// bilerek fromDictionary ile settings kısmını attık. Onunla shape hakkında detayları burada ayarlamaçağız.
				}

				// The config is built with the shape type before the bag is read into it. The
				// srvc_ flags checked below come from this object.
				var myprops = new vmConfigContent_Shape(myShape.ShapeType);

				vmConfigContent_Shape.fromDictionary(model.arbitrary_props, myprops);


				// The shape always uses Fill here, whatever stretch value the bag holds.
				path.Stretch = Stretch.Fill;

				// Fill is applied only when has_fill is set and srvc_can_have_fill allows it.
				// Either one false clears the fill. Color.Parse throws on a malformed fill_brush
				// string.
				bool pure_c = myprops.has_fill;
				if (!myprops.srvc_can_have_fill) pure_c = false;
				if (pure_c)
				{
					path.Fill = Color.Parse(myprops.fill_brush).Color2Brush();
				}
				else
				{
					path.Fill = null;
				}


				// When srvc_can_remove_stroke is false, the stroke is forced on. For example,
				// has_stroke false with srvc_can_remove_stroke false still draws stroke_brush.
				bool pure_s = myprops.has_stroke;
				if (!myprops.srvc_can_remove_stroke) pure_s = true;
				if (pure_s)
				{
					path.Stroke = Color.Parse(myprops.stroke_brush).Color2Brush();
				}
				else
				{
					path.Stroke = null;
				}




				// Stroke thickness is stored in millimetres and handed to the LabelElementProps
				// attached helpers, not set directly in DIPs.
				LabelElementProps.SetStrokeThicknessMm(path, myprops.stroke_thickness_mm);
				LabelElementProps.SetMiterLimit(path, myprops.miter_limit);
				// Cap and join are cast through int, so the config enums must match PenLineCap and
				// PenLineJoin by value.
				path.StrokeLineCap = (PenLineCap)(int)myprops.line_cap;
				path.StrokeJoin = (PenLineJoin)(int)myprops.line_join;



				if (myShape.ShapeType == Content_Shape_PathPreset.enShapesInBuilt.Rectangle)
				{
					if (path is TorrizoRectangle asRectangle)
					{
						// The radius comes from the bag in millimetres, with its sign dropped, so
						// -2 mm and 2 mm give the same corner. A missing or unparsable entry
						// resets it to 0.
						if (model.arbitrary_props.tryTorrizoParse(LabelConstants.field_shape_rectangle_radius, out decimal readVal))
						{
							asRectangle.Radius = (Math.Abs((double)(double)readVal)).mm2dip();
						}
						else
						{
							asRectangle.Radius = 0;
						}
					}
				}



				// Common props are applied last, onto the Shape itself.
				Helper_Content.fromBag_commonProps(model.arbitrary_props, path);
			}
			else if (model.RealContentType is Content_ImageSvg)
			{
				// SVG branch: data is expected to be JSON for a VectorDocument, or null.
				Image? img = null;

				if (isFirstRender)
				{
					img = new Image();
					mainGrid.Children.Add(img);
				}
				else
				{
					img = mainGrid.Children.OfType<Image>().First();
				}
				// Null data maps to PlaceholderKey, so "no data" and "placeholder already shown"
				// compare equal to the Tag and the source is not rebuilt.
				var tagObj = data ?? PlaceholderKey;	// datanın null olduğunu condition işlerinde unutma.
				// The source is rebuilt only when none exists yet or the data differs from what
				// the Tag recorded. object.Equals compares strings by content, so sending the same
				// JSON again skips deserialization.
				if (img.Source == null || !object.Equals(tagObj, img.Tag))
				{

					DrawingImage? source = null;

					{
						// The Tag is cleared before the rebuild. If deserialization throws, the
						// next call sees a mismatch and tries again instead of treating the old
						// image as current.
						img.Tag = null; // önce temizle

						if (data != null)
						{
							// data is cast to string, so a non-string value throws
							// InvalidCastException.
							source = HelperJson.Deserialize<VectorDocument>((string)data, true).ToDrawingImage();
							img.Tag = data; // 🔴 TAM OLARAK BU veri
						}

						// The placeholder document is used when there is no data or no drawing
						// came out, and the Tag records the placeholder.
						if (source == null)
						{
							source = empty_svg_source.ToDrawingImage();
							img.Tag = PlaceholderKey;
						}
					}
					// Source is assigned together with the Tag just set, keeping the two
					// consistent for the comparison on the next call.
					img.Source = source; //🟢 tag ile birlikte
				}

				RenderOptions.SetBitmapInterpolationMode(img, BitmapInterpolationMode.HighQuality);




				// The SVG branch seeds only common props and a Uniform stretch entry. No config
				// object is written into the bag.
				if (isFirstRender)
				{
					model.arbitrary_props = new Dictionary<string, string>();
					Helper_Content.toBag_commonProps(model.arbitrary_props, 0, 0, 0, 0, false, false);
					model.arbitrary_props.doTorrizoSet<string>(LabelConstants.field_shape_stretch, HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).FindValByKey((Stretch.Uniform).Degeri(), true));
					/// bilerek fromDictionary ile settings kısmını attık. Onunla shape hakkında detayları burada ayarlamaçağız.
				}

				// The stored display string is mapped back to its preset key, and that key is cast
				// to Stretch. A value not in the preset list leaves the current Stretch untouched.
				if (model.arbitrary_props.tryTorrizoParse<string>(LabelConstants.field_shape_stretch, out string ravVal))
				{
					long? foo = HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).FindKeyByVal(ravVal);
					if (foo != null)
					{
						img.Stretch = (Stretch)(int)(foo.Value);
					}
				}





				Helper_Content.fromBag_commonProps(model.arbitrary_props, img);

				// A new source or stretch can change the desired size, so a measure pass is
				// requested.
				img.InvalidateMeasure();
			}
			else if (model.RealContentType is Content_ImageStatic)
			{
				// Static image branch: data is expected to be a base64-encoded image string, or
				// null.
				Image? img = null;

				if (isFirstRender)
				{
					// Unlike the SVG branch, the bag is reset here before the Image is created,
					// but with the same defaults.
					model.arbitrary_props = new Dictionary<string, string>();
					Visual_Content.Helper_Content.toBag_commonProps(model.arbitrary_props, 0, 0, 0, 0, false, false);
					model.arbitrary_props.doTorrizoSet<string>(LabelConstants.field_shape_stretch, HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).FindValByKey((Stretch.Uniform).Degeri(), true));
					img = new Image();
					mainGrid.Children.Add(img);
				}
				else
				{
					img = mainGrid.Children.OfType<Image>().First();
				}

				var tagObj = data ?? PlaceholderKey;	// datanın null olduğunu condition işlerinde unutma.
				// The same Tag comparison as the SVG branch decides whether to decode again.
				if (img.Source == null || !object.Equals(tagObj, img.Tag))
				{

					IImage? source = null;

					{
						img.Tag = null; // önce temizle

						if (data != null)
						{
							// The Tag records the data only when decoding succeeded. For invalid
							// base64, the Tag becomes PlaceholderKey, so the same invalid string
							// differs from the Tag next time and is decoded again on every render.
							source = DecodeBase64ToBitmap((string)data);
							if (source != null)
							{
								img.Tag = data; // 🔴 TAM OLARAK BU veri
							}
						}

						if (source == null)
						{
							// A vector drawing stands in for a missing bitmap. It shares the
							// static GeometryDrawing instance across all images.
							source = new DrawingImage(empty_image_binary_source);
							img.Tag = PlaceholderKey;
						}

					}
					img.Source = source; //🟢 tag ile birlikte
				}

				RenderOptions.SetBitmapInterpolationMode(img, BitmapInterpolationMode.HighQuality);





				// Stretch is read back from the bag the same way as in the SVG branch.
				if (model.arbitrary_props.tryTorrizoParse<string>(LabelConstants.field_shape_stretch, out string ravVal))
				{
					long? foo = HelperPresets.fnLstPreset(LabelConstants.field_shape_stretch).FindKeyByVal(ravVal);
					if (foo != null)
					{
						img.Stretch = (Stretch)(int)(foo.Value);
					}
				}

				Helper_Content.fromBag_commonProps(model.arbitrary_props, img);



				// A measure pass is requested for the same reason as in the SVG branch.
				img.InvalidateMeasure();
			}
			else if (model.RealContentType is Content_Barcode barcode)
			{
				// Barcode branch: unlike the others, it rebuilds its children from scratch on
				// every call.
				var meta = barcode.meta;
				// All children are removed on every call, including a previously shown error text,
				// so each render adds exactly the path or the error block.
				mainGrid.Children.Clear(); // sadece shape değiştiğinde

				// In design mode, empty data is replaced by the barcode type's sample value before
				// validation.
				if (dataStr.isBosh(true) & is_design_mode)
				{
					dataStr = meta.Sample.SafeString();
				}

				if (isFirstRender)
				{
					model.arbitrary_props = new Dictionary<string, string>();
					// Barcodes seed the common props with 0.25 instead of the 0 the other branches
					// use.
					Helper_Content.toBag_commonProps(model.arbitrary_props, 0.25m, 0.25m, 0.25m, 0.25m, false, false);
					vmConfigContent_Barcode.toDictionary(new vmConfigContent_Barcode() { meta = barcode.meta}, model.arbitrary_props);
				}

				bool proceed = true;

				// There are three outcomes. Success replaces dataStr with the string carried in
				// the result Tag. Failure in design mode stops drawing so the error is shown.
				// Failure at runtime substitutes meta.Sample without validating it.
				var cikti1 = fnValidateDataBarcode(model, meta, dataStr);
				if (cikti1.IsSuccess)
				{
					dataStr = cikti1.doGet_Tag<string>();
				}
				else if (is_design_mode)
				{
					proceed = false;
				}
				else
				{
					dataStr = meta.Sample;
				}


				if (proceed) //şuan sadece design modda sorun var.
				{

					try
					{
						// Geometry is generated at the truncated pixel size. The format can depend
						// on the data through fnGetRealFormat.
						var rslt1 = Helper_ZXing.fnGeometryFromBarcode(meta.fnGetRealFormat(dataStr), dip_2_int_genislik, dip_2_int_yukseklik, dataStr);
						var path1 = new Avalonia.Controls.Shapes.Path()
						{
							Data = rslt1,
						};



						var myprops = new vmConfigContent_Barcode() { meta = barcode.meta };
						vmConfigContent_Barcode.fromDictionary(model.arbitrary_props, myprops);





						// Aliased edges keep bar boundaries unsmoothed. 1D codes stretch in both
						// directions to fill the box, while 2D codes use Uniform to keep modules
						// square.
						RenderOptions.SetEdgeMode(path1, EdgeMode.Aliased);
						if (meta.Is1D)
						{
							path1.Stretch = Stretch.Fill;
						}
						else
						{
							path1.Stretch = Stretch.Uniform;
						}

						// The bars use fill_brush. Color.Parse throws on a malformed value, and
						// that exception is caught below.
						path1.Fill = Color.Parse(myprops.fill_brush).Color2Brush();



						Helper_Content.fromBag_commonProps(model.arbitrary_props, path1);
						mainGrid.Children.Add(path1);

					}
					catch (Exception horticus)
					{
						// Any exception from geometry generation or styling becomes a failed
						// result, so the error text below is shown in either mode.
						cikti1 = ProcRsltTorrizo.fnError(horticus);
						proceed = false;
					}




				}




				// Both conditions must hold. At runtime, invalid data rendered successfully from
				// the sample leaves cikti1 failed but proceed true, so no error text appears.
				if (cikti1.IsFailure && !proceed)
				{
					// The error block shrinks to fit and prefixes the full error message with
					// "???".
					var sctrtra = new AutoFitTextBlock
					{
						TargetFontSize = 30,
						VerticalAlignment = VerticalAlignment.Center,
						HorizontalAlignment = HorizontalAlignment.Center,
						TextAlignment = Avalonia.Media.TextAlignment.Center,
						Margin = new Thickness(3),
						Text = "??? " + cikti1.doGet_FullErrorMessage(),
						ShrinkToFit = true,
						Foreground = Brushes.Red,
					};
					mainGrid.Children.Add(sctrtra);
				}



			}
			else if (model.RealContentType is Content_UnknownPlaceholder unk)
			{
				// Placeholder branch: draws a bordered warning box for content types this renderer
				// has no drawing for.
				Border? placeholder = null;

				if (isFirstRender)
				{
					// The header shows IcerikTipi when it is not empty, and the generic
					// NotSupported text otherwise.
					string braCokIcmals = enTorrizoWriting.NotSupported.ToYazi();
					if (model.IcerikTipi.notBosh())
					{
						braCokIcmals = model.IcerikTipi.SafeString();
					}

					// generic unsupported design
					placeholder = new Border

					{
						BorderBrush = new SolidColorBrush(Color.Parse("#B45309"), 1),
						Background = new SolidColorBrush(Color.FromArgb(30, 245, 158, 11)),
						BorderThickness = new Thickness(1.5),
						CornerRadius = new CornerRadius(2),
						ClipToBounds = true,
						Padding = new Thickness(4),
					};

					// Row 0 is sized to the header and row 1 takes the remaining height for the
					// body text.
					var mst = new Grid
					{
						RowDefinitions = new RowDefinitions("Auto,*"),
						HorizontalAlignment = HorizontalAlignment.Stretch,
						VerticalAlignment = VerticalAlignment.Stretch
					};


					var lbl = new StackPanel
					{
						Orientation = Orientation.Horizontal,
						Spacing = 4,
						HorizontalAlignment = HorizontalAlignment.Left,
					};

					var icon = new Avalonia.Controls.Shapes.Path
					{
						Data = Geometry.Parse(
							"M12,2L1,21H23L12,2M12,6L19.53,19H4.47L12,6M11,10V14H13V10H11M11,16V18H13V16H11Z"),
						Fill = new SolidColorBrush(Color.Parse("#B45309"), 1),
						Width = 13,
						Height = 13,
						Stretch = Stretch.Uniform,
						VerticalAlignment = VerticalAlignment.Center,
					};

					var lblText = new TextBlock
					{
						Text = "[" + braCokIcmals + "]",
						FontSize = 10,
						FontWeight = FontWeight.Bold,
						Foreground = new SolidColorBrush(Color.Parse("#92400E"), 1),
						TextTrimming = TextTrimming.CharacterEllipsis,
						VerticalAlignment = VerticalAlignment.Center,
					};

					lbl.Children.Add(icon);
					lbl.Children.Add(lblText);

					Grid.SetRow(lbl, 0);

					var body = new TextBlock
					{
						Text = enTorrizoWriting.InlineCodeTooComplicated.ToYazi(),
						FontSize = 9,
						Foreground = new SolidColorBrush(Color.Parse("#78350F"), 1),
						TextWrapping = TextWrapping.Wrap,
						TextAlignment = Avalonia.Media.TextAlignment.Center,
						HorizontalAlignment = HorizontalAlignment.Center,
						VerticalAlignment = VerticalAlignment.Center,
					};

					Grid.SetRow(body, 1);

					mst.Children.Add(lbl);
					mst.Children.Add(body);

					placeholder.Child = mst;

					// Only common props are seeded for this type. It has no type-specific config.
					model.arbitrary_props = new Dictionary<string, string>();
					Helper_Content.toBag_commonProps(model.arbitrary_props, 0, 0, 0, 0, false, false);

					mainGrid.Children.Add(placeholder);

				}
				else
				{
					// The first Border child is the placeholder built on the first render.
					placeholder = mainGrid.Children.OfType<Border>().First();
				}

				// The tooltip and default size are reapplied on every call, not only on creation.
				placeholder.SetValue(ToolTip.TipProperty, enTorrizoWriting.ReservedForFuture.ToYazi());
				unk.fnSetDefaultSize(placeholder);

				Helper_Content.fromBag_commonProps(model.arbitrary_props, placeholder);
			}
			else
			{
				// Reached when RealContentType is null or of any type not matched above.
				throw new Exception("Totally unknown type, what?!");
			}

			return mainGrid;
		}

		/// <summary>
		/// The root grid stretches in both directions, so the child fills whatever size the caller
		/// gives the element.
		/// </summary>
		private Grid CreateDefaultGrid() => new()
		{
			HorizontalAlignment = HorizontalAlignment.Stretch,
			VerticalAlignment = VerticalAlignment.Stretch
		};





		/// <summary>
		/// Only these boxed signed and floating types count as numbers. byte, ushort, uint, ulong
		/// and numeric strings fail the test and keep their SafeString text.
		/// </summary>
		private static bool IsNumber(object value)
		{
			return value is sbyte
				|| value is short
				|| value is int
				|| value is long
				|| value is float
				|| value is double
				|| value is decimal;
		}



		/// <summary>
		/// Deserialized once, when the type is initialized. Every SVG image without usable data
		/// falls back to it.
		/// </summary>
		static VectorDocument empty_svg_source = HelperJson.Deserialize<VectorDocument>("{\"width\":512,\"height\":512,\"elements\":[{\"d\":\"M56.195 462.049h399.61V512H56.195zM362.146 18.732v74.927h74.927z\",\"fill\":\"#000000ff\",\"fillRule\":\"nonzero\",\"strokeWidth\":1,\"strokeLineCap\":\"butt\",\"strokeLineJoin\":\"miter\",\"strokeMiterLimit\":4,\"strokeDashOffset\":0,\"opacity\":1},{\"d\":\"M324.683 131.122V0H56.195v187.317h399.61v-56.195zM56.195 224.781v199.805h399.61V224.781zm119.051 138.266c-13.112 0-24.274-3.475-34.054-9.892l8.091-16.072c6.997 4.77 15.816 9.33 26.301 9.33q9.778 0 9.778-5.957c0-4.377-5.121-6.796-11.634-8.542-21.834-5.852-29.164-11.212-29.164-24.276 0-13.237 8.828-25.961 29.446-25.961 11.148 0 19.889 3.826 28.772 8.766l-8.092 15.285c-6.643-5.005-15.697-7.643-21.242-7.643q-9.89.001-9.89 6.631c0 5.842 8.04 7.403 16.746 9.778 17.614 4.805 24.838 10.658 24.838 24.164 0 13.394-9.291 24.389-29.896 24.389m82.606-.901h-15.51l-30.57-79.797h19.555l18.769 56.645 18.544-56.645h19.443zm110.482 0zh-15.285v-7.867q-9.105 8.43-21.017 8.429c-21.957 0-38.325-18.045-38.325-41.024 0-23.227 18.476-39.897 39.786-39.897 15.698 0 26.338 6.953 31.92 17.419l-13.712 10.34c-4.318-7.811-11.187-11.351-18.882-11.351-11.349 0-20.455 10.096-20.455 24.165 0 13.404 8.638 23.939 21.241 23.939 7.195 0 13.674-3.334 19.445-10.004v-2.471h-15.511v-13.376h30.796z\",\"fill\":\"#000000ff\",\"fillRule\":\"nonzero\",\"strokeWidth\":1,\"strokeLineCap\":\"butt\",\"strokeLineJoin\":\"miter\",\"strokeMiterLimit\":4,\"strokeDashOffset\":0,\"opacity\":1}]}", true);

		/// <summary>
		/// A single static drawing, drawn with a black brush, shared by every static image that has
		/// no decodable bitmap.
		/// </summary>
		static GeometryDrawing empty_image_binary_source = new()
		{
			Geometry = StreamGeometry.Parse("M49.14,122.88h-23.3c-1.57,0-3-0.64-4.03-1.67c-1.03-1.03-1.67-2.46-1.67-4.03V98.47c0-1.57,0.64-3,1.67-4.03 c1.03-1.03,2.46-1.67,4.03-1.67h23.3c1.57,0,3,0.64,4.03,1.67c1.03,1.03,1.67,2.46,1.67,4.03v18.71c0,1.57-0.64,3-1.67,4.03 C52.14,122.24,50.71,122.88,49.14,122.88L49.14,122.88z M20.1,78.75c0.02-1.73,0.12-3.35,0.29-4.83c0.17-1.55,0.43-3.04,0.77-4.46 c0.38-1.57,0.84-3.01,1.4-4.3c0.58-1.36,1.26-2.59,2.04-3.69l0.05-0.07l0,0l0.13-0.17l0.04-0.05c0.69-0.95,1.47-1.91,2.36-2.87 c0.92-0.99,1.94-2,3.06-3.01c1.06-0.96,2.3-1.99,3.71-3.09c1.32-1.04,2.79-2.12,4.39-3.24c0.07-0.06,0.14-0.12,0.22-0.17 c0.08-0.06,0.17-0.11,0.26-0.15c0.52-0.34,1.03-0.7,1.53-1.08c0.51-0.4,1-0.83,1.47-1.28c0.45-0.44,0.87-0.91,1.26-1.39 c0.38-0.47,0.71-0.94,1.01-1.41c0.02-0.04,0.04-0.07,0.07-0.11l0,0c0.3-0.48,0.56-0.96,0.77-1.46c0.21-0.48,0.39-1.02,0.55-1.62 c0.15-0.56,0.27-1.16,0.34-1.8c0.08-0.64,0.12-1.31,0.12-2.02c0-0.71-0.04-1.34-0.12-1.91c-0.08-0.57-0.2-1.07-0.35-1.52 c-0.14-0.41-0.3-0.79-0.5-1.13c-0.19-0.34-0.42-0.65-0.68-0.94l-0.05-0.05l0,0l-0.07-0.08c-0.2-0.2-0.41-0.37-0.63-0.51 c-0.25-0.16-0.54-0.31-0.88-0.44l-0.05-0.02l0,0l-0.05-0.02c-0.39-0.14-0.81-0.25-1.25-0.32c-0.47-0.07-1.02-0.11-1.67-0.11 c-0.49,0-0.92,0.03-1.28,0.09c-0.36,0.06-0.71,0.15-1.03,0.27c-0.29,0.11-0.57,0.24-0.84,0.41c-0.27,0.16-0.53,0.36-0.78,0.59 c-0.19,0.18-0.36,0.37-0.5,0.58c-0.16,0.23-0.29,0.5-0.41,0.79c-0.14,0.36-0.25,0.79-0.34,1.29c-0.1,0.55-0.15,1.12-0.17,1.71 l0,0.03c-0.05,1.53-0.69,2.91-1.71,3.9c-0.96,0.93-2.23,1.53-3.64,1.61c-0.11,0.01-0.21,0.02-0.32,0.02H5.83 c-1.28,0-2.47-0.43-3.43-1.15c-0.96-0.73-1.69-1.76-2.04-2.96l-0.04-0.11c-0.13-0.36-0.22-0.73-0.27-1.08 C0,35.04-0.01,34.68,0.01,34.31c-0.02-2.71,0.18-5.25,0.6-7.61c0.44-2.45,1.11-4.76,2.03-6.93c0.96-2.27,2.17-4.35,3.63-6.23 c1.46-1.89,3.17-3.59,5.12-5.09c1.87-1.44,3.87-2.69,5.99-3.75c2.1-1.05,4.37-1.93,6.79-2.64c2.34-0.68,4.81-1.2,7.39-1.54 C34.18,0.17,36.87,0,39.63,0c3.01,0,5.89,0.2,8.65,0.59c2.75,0.39,5.36,0.99,7.84,1.78C58.64,3.18,61,4.2,63.2,5.43 c2.13,1.19,4.11,2.58,5.94,4.17c0.11,0.08,0.21,0.17,0.31,0.26l0.03,0.03c1.85,1.64,3.46,3.41,4.85,5.32 c1.42,1.96,2.62,4.08,3.58,6.37c0.95,2.25,1.66,4.62,2.12,7.1c0.47,2.49,0.7,5.09,0.7,7.79c0,1.69-0.13,3.39-0.4,5.1 c-0.26,1.69-0.65,3.33-1.17,4.94c-0.52,1.62-1.17,3.19-1.95,4.71c-0.77,1.52-1.67,3-2.69,4.43l0,0c-0.04,0.06-0.09,0.13-0.15,0.2 l0,0c-0.94,1.32-1.99,2.61-3.13,3.88c-1.11,1.23-2.28,2.38-3.49,3.44c-1.27,1.11-2.59,2.13-3.95,3.06 c-1.3,0.89-2.67,1.72-4.13,2.49c-0.53,0.36-1.01,0.7-1.42,1.04c-0.42,0.34-0.8,0.69-1.13,1.03c-0.04,0.04-0.07,0.07-0.11,0.11 c-0.22,0.24-0.42,0.49-0.62,0.77c-0.18,0.26-0.33,0.52-0.45,0.77l-0.04,0.08l-0.01,0.02c-0.02,0.03-0.03,0.07-0.05,0.1 c-0.12,0.29-0.24,0.61-0.34,0.97c-0.11,0.4-0.22,0.87-0.31,1.42c-0.1,0.58-0.18,1.22-0.23,1.9c-0.05,0.68-0.08,1.44-0.08,2.29 c0,1.57-0.64,3-1.67,4.03c-1.03,1.03-2.46,1.67-4.03,1.67H25.77c-1.57,0-3-0.64-4.03-1.67c-0.06-0.06-0.12-0.12-0.17-0.19 c-0.93-1.01-1.5-2.36-1.5-3.84c0-0.01,0-0.08,0.01-0.27C20.09,78.88,20.1,78.82,20.1,78.75L20.1,78.75z M25.48,74.48 c-0.16,1.4-0.24,2.85-0.27,4.35c0,0.11,0,0.22-0.01,0.33l0,0.02c0,0.09,0.01-0.08,0.01,0.03c0,0.13,0.04,0.25,0.11,0.35l0.05,0.05 c0.1,0.1,0.24,0.16,0.4,0.16h23.44c0.16,0,0.3-0.06,0.4-0.16c0.1-0.1,0.16-0.24,0.16-0.4c0-0.91,0.03-1.79,0.1-2.65 c0.06-0.86,0.16-1.66,0.29-2.4c0.12-0.67,0.27-1.33,0.45-1.98c0.17-0.58,0.36-1.12,0.58-1.62c0.02-0.05,0.04-0.11,0.07-0.16 l0.02-0.03l0.01-0.03c0.25-0.55,0.56-1.08,0.93-1.61c0.3-0.42,0.66-0.87,1.09-1.32c0.04-0.05,0.09-0.11,0.14-0.16 c0.47-0.49,1-0.97,1.59-1.45c0.58-0.48,1.21-0.94,1.88-1.38l0,0c0.07-0.05,0.15-0.09,0.23-0.13c1.28-0.67,2.54-1.43,3.78-2.28 c1.22-0.84,2.38-1.73,3.47-2.68c1.09-0.95,2.11-1.96,3.07-3.02c0.94-1.03,1.85-2.18,2.75-3.43l0,0c0.03-0.03,0.05-0.07,0.08-0.1 l0,0l0,0l0.01-0.01c0,0,0,0,0.02-0.03l0,0l0.02-0.02c0.88-1.23,1.65-2.5,2.31-3.79c0.66-1.3,1.21-2.63,1.64-3.97 c0.44-1.37,0.77-2.76,0.99-4.16c0.21-1.37,0.32-2.81,0.32-4.32c0-2.42-0.2-4.71-0.6-6.85c-0.4-2.15-1.01-4.17-1.8-6.06 c-0.8-1.89-1.8-3.68-3.02-5.35c-1.21-1.66-2.61-3.19-4.2-4.59l-0.04-0.04c-1.59-1.41-3.34-2.64-5.23-3.69 c-1.9-1.06-3.96-1.95-6.16-2.65c-2.18-0.7-4.51-1.23-7-1.58c-2.48-0.35-5.12-0.53-7.920-0.53c-2.63,0-5.1,0.15-7.4,0.46 C29.9,5.9,27.69,6.36,25.6,6.97c-2.08,0.61-4.06,1.38-5.93,2.32c-1.86,0.93-3.57,2-5.15,3.21c-1.61,1.24-3.01,2.63-4.2,4.17 c-1.2,1.55-2.18,3.24-2.97,5.09c-0.75,1.78-1.32,3.72-1.69,5.83c-0.38,2.11-0.56,4.34-0.54,6.69c0.01,0.1,0.01,0.2,0,0.3 c0,0.03,0,0.07,0.01,0.11c0.01,0.05,0.02,0.09,0.03,0.12l0.03,0.1c0.03,0.09,0.06,0.17,0.09,0.27c0.03,0.12,0.11,0.22,0.2,0.29 c0.09,0.07,0.21,0.11,0.34,0.11h22.54c0.08-0.01,0.16-0.01,0.24-0.01c0.16,0,0.3-0.06,0.39-0.16c0.1-0.1,0.16-0.22,0.17-0.36 l0-0.02c0.02-0.91,0.1-1.74,0.23-2.47c0.14-0.79,0.35-1.54,0.62-2.25c0.25-0.65,0.56-1.25,0.93-1.79c0.38-0.57,0.82-1.08,1.31-1.52 c0.49-0.44,1.01-0.83,1.56-1.17c0.55-0.34,1.14-0.62,1.76-0.85c0.61-0.22,1.27-0.39,1.97-0.51c0.7-0.11,1.39-0.17,2.09-0.17 c0.83,0,1.65,0.06,2.46,0.19c0.83,0.13,1.58,0.32,2.26,0.57l0,0c0.03,0.01,0.07,0.03,0.1,0.04l0.1,0.04 c0.62,0.24,1.22,0.56,1.78,0.93c0.55,0.36,1.06,0.77,1.5,1.23c0.06,0.06,0.12,0.12,0.18,0.19l0.12,0.14l0,0 c0.48,0.54,0.9,1.12,1.26,1.75c0.37,0.65,0.68,1.33,0.92,2.05c0.26,0.76,0.45,1.57,0.57,2.42c0.12,0.85,0.18,1.72,0.18,2.63 c0,0.9-0.05,1.78-0.16,2.64c-0.11,0.85-0.27,1.69-0.48,2.5c-0.21,0.77-0.48,1.54-0.81,2.32c-0.33,0.76-0.7,1.47-1.12,2.14 l-0.01,0.02c-0.44,0.71-0.91,1.38-1.41,2c-0.51,0.63-1.06,1.25-1.66,1.83c-0.58,0.57-1.22,1.13-1.91,1.67 c-0.59,0.46-1.22,0.91-1.91,1.34c-0.06,0.05-0.12,0.09-0.18,0.13l-0.14,0.09l0,0c-1.5,1.06-2.9,2.08-4.17,3.08 c-1.23,0.96-2.37,1.92-3.43,2.87c-1.02,0.92-1.93,1.81-2.72,2.67c-0.76,0.83-1.42,1.62-1.97,2.39c-0.03,0.05-0.07,0.1-0.11,0.15 l-0.12,0.16c-0.56,0.8-1.05,1.7-1.48,2.69c-0.46,1.07-0.84,2.24-1.14,3.48C25.86,71.8,25.64,73.08,25.48,74.48L25.48,74.48z M25.84,117.75h23.3c0.16,0,0.3-0.06,0.4-0.16c0.1-0.1,0.16-0.24,0.16-0.4V98.47c0-0.16-0.06-0.3-0.16-0.4 c-0.1-0.1-0.24-0.16-0.4-0.16h-23.3c-0.16,0-0.3,0.06-0.4,0.16c-0.1,0.1-0.16,0.24-0.16,0.4v18.71c0,0.16,0.06,0.3,0.16,0.4 C25.55,117.68,25.69,117.75,25.84,117.75L25.84,117.75z"),
			Brush = Brushes.Black,
		};
		/// <summary>
		/// A fresh object compared by reference, so no data value can ever equal it. That makes it
		/// a reliable Tag marker for "placeholder shown".
		/// </summary>
		readonly static object PlaceholderKey = new();


		#region "vOld"
		/// <summary>
		/// Returns a failed result for data equal to BOSH, naming the resolved format in the
		/// message. Otherwise it reads the GS1 and checksum-included flags from the bag, defaulting
		/// each to false when missing or unparsable, and delegates to BarcodeMeta.fnValidate. On
		/// success, Render reads the normalized text from the result's Tag.
		/// </summary>
		public static ProcRsltTorrizo fnValidateDataBarcode(vmSingleContent model, Content_Barcode.BarcodeMeta meta, object data)
		{
			string upData = data.SafeString();
			// The format is resolved before the empty check because the error message includes its
			// name.
			ZXing.BarcodeFormat vormat = meta.fnGetRealFormat(upData);
			if (upData== ConstantsTorrizo.Symb.BOSH)
			{
				return ProcRsltTorrizo.fnError(vormat.ToString().Anx_CLN(true) + enTorrizoWriting.Data.cantBeEmpty());
			}


			bool booli1 = false;
			bool booli2 = false;
			if (model.arbitrary_props.tryTorrizoParse<bool>(LabelConstants.field_barcode_has_gs1, out bool line1))
			{
				booli1 = line1;
			}

			if (model.arbitrary_props.tryTorrizoParse<bool>(LabelConstants.field_barcode_is_checksum_included, out bool line2))
			{
				booli2 = line2;
			}



			return Content_Barcode.BarcodeMeta.fnValidate(meta, upData, booli1, booli2);

		}



		/// <summary>
		/// Returns null for null or whitespace input and for text that is not valid base64.
		/// Otherwise it decodes into a pooled buffer and builds a Bitmap from only the bytes
		/// written.
		/// </summary>
		public static Bitmap? DecodeBase64ToBitmap(string base64)
		{
			if (string.IsNullOrWhiteSpace(base64))
				return null;

			ReadOnlySpan<char> span = base64.AsSpan().Trim();

			// Base64 uzunluğuna göre güvenli allocation
			int required = (span.Length * 3 + 3) / 4;

			// Rent can return a larger array than requested. The stream below is limited to the
			// written count, so the extra bytes are never read.
			var buffer = ArrayPool<byte>.Shared.Rent(required);

			try
			{
				// TryFromBase64Chars returns false for malformed input, including embedded invalid
				// characters, instead of throwing. That path returns null.
				if (Convert.TryFromBase64Chars(
						span,
						buffer,
						out int written))
				{
					using var ms = new MemoryStream(buffer, 0, written, writable: false);
					return new Bitmap(ms);
				}
				return null;
			}
			finally
			{
				// The buffer goes back to the shared pool on every path, whether decoding
				// succeeds, fails or throws.
				ArrayPool<byte>.Shared.Return(buffer);
			}
		}

		#endregion


	}







}
