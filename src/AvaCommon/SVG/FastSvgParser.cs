/*
 * Streams an SVG string through a forward-only XmlReader once and turns each supported shape into
 * a VectorElement holding path data, resolved style and a flattened transform, collecting warnings
 * and counts in an SvgParseResult. Inherited style travels on a stack of StyleState values:
 * opening svg and g elements push a merged state, their end tags pop it, and leaf shapes merge
 * against the top without pushing. Shapes other than path are rewritten as path-data strings by
 * small helpers. Metadata containers are skipped along with their contents, while gradients, style
 * blocks and unknown tags produce warnings.
 */
using Avalonia;
using Avalonia.Media;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace AvaCommon.SVG
{
	/// <summary>
	/// High-performance SVG structural parser optimized for icon vector assets.
	/// </summary>
	public static class FastSvgParser
	{
		// Whitelisted tags containing no renderable geometry or system overhead
		private static readonly HashSet<string> SafeMetadataTags = new(StringComparer.OrdinalIgnoreCase)
		{
			"defs", "metadata", "title", "desc", "sodipodi:namedview", "rdf:RDF", "clipPath", "mask"
		};

		// Cascading style contexts
		private record struct StyleState(
			string FillHex, string FillRule, string? StrokeHex, double StrokeWidth,
			string StrokeLineCap, string StrokeLineJoin, double StrokeMiterLimit, double[]? StrokeDashArray, double StrokeDashOffset,
			double Opacity, Matrix Transform);

		/// <summary>
		/// Synchronously compiles vector structure into standard vector model representations.
		/// </summary>
		public static SvgParseResult Parse(string svgContent)
		{
			var result = new SvgParseResult();
			var document = result.Document;
			// The bottom entry holds the global defaults and is never popped, so Peek always has a
			// state to inherit from.
			var styleStack = new Stack<StyleState>();
			
			// Push global defaults
			styleStack.Push(new StyleState("#000000ff", "nonzero", null, 1.0, "butt", "miter", 4.0, null, 0.0, 1.0, Matrix.Identity));

			// DtdProcessing.Ignore lets documents with a DOCTYPE load without processing the DTD,
			// and the using block disposes the reader once the loop ends.
			var stringReader = new StringReader(svgContent);
			var settings = new XmlReaderSettings
			{
				IgnoreComments = true,
				IgnoreWhitespace = true,
				DtdProcessing = DtdProcessing.Ignore
			};

			using (var reader = XmlReader.Create(stringReader, settings))
			{
				while (reader.Read())
				{
					// Text, end tags and any other non-element node end up in this branch, so only
					// the pop below can change state between elements.
					if (reader.NodeType != XmlNodeType.Element)
					{
						// Only a closing </g> or </svg> pops; the count guard keeps the global defaults on
						// the stack even when end tags outnumber opened groups.
						if (reader.NodeType == XmlNodeType.EndElement && (reader.LocalName.Equals("g", StringComparison.OrdinalIgnoreCase) || reader.LocalName.Equals("svg", StringComparison.OrdinalIgnoreCase)))
						{
							if (styleStack.Count > 1) styleStack.Pop();
						}
						continue;
					}

					var localName = reader.LocalName;

					// Handle parent <svg> context constraints
					if (localName.Equals("svg", StringComparison.OrdinalIgnoreCase))
					{
						// The outer element sets the document size each time it is seen, so a
						// nested svg overwrites the values read earlier.
						var dims = ParseSvgDimensions(reader);
						document.Width = dims.Width;
						document.Height = dims.Height;
						// A self-closing element produces no EndElement, so pushing it would leave
						// an entry that is never popped and would leak its style into later
						// siblings.
						if (!reader.IsEmptyElement)
							styleStack.Push(ResolveCurrentStyle(reader, styleStack.Peek(), result.Warnings));
						continue;
					}

					// Push grouping container <g> contexts
					if (localName.Equals("g", StringComparison.OrdinalIgnoreCase))
					{
						var current = styleStack.Peek();
						var mergedG = ResolveCurrentStyle(reader, current, result.Warnings);
						// ResolveCurrentStyle only copies the parent transform, so the group's own
						// transform is composed here, with the local matrix on the left so it
						// applies before the inherited one.
						mergedG.Transform = SvgTransformParser.Parse(reader.GetAttribute("transform")) * current.Transform;
						if (!reader.IsEmptyElement)
							styleStack.Push(mergedG);
						continue;
					}

					// Skip structural container metadata
					if (SafeMetadataTags.Contains(localName))
					{
						// Consume the whole subtree; the reader then rests on the container's end tag.
						using (var sub = reader.ReadSubtree()) { while (sub.Read()) { } }
						continue;
					}

					// Gradients warning
					if (localName.Contains("Gradient", StringComparison.OrdinalIgnoreCase))
					{
						result.Warnings.Add($"Gradient element <{localName}> ignored. Replaced with null color.");
						continue;
					}

					// Global style sheet block warning
					if (localName.Equals("style", StringComparison.OrdinalIgnoreCase))
					{
						result.Warnings.Add("Embedded <style> block detected. Class-based CSS will not be parsed.");
						continue;
					}

					// Process style and coordinate attributes
					var style = ResolveCurrentStyle(reader, styleStack.Peek(), result.Warnings);
					// Lowercasing lets differently cased tag names reach the same helper.
					string? pathData = localName.ToLowerInvariant() switch
					{
						"path" => reader.GetAttribute("d"),
						"rect" => ParseRect(reader),
						"circle" => ParseCircle(reader),
						"ellipse" => ParseEllipse(reader),
						"line" => ParseLine(reader),
						"polygon" => ParsePoints(reader.GetAttribute("points"), true),
						"polyline" => ParsePoints(reader.GetAttribute("points"), false),
						_ => null
					};

					// Null comes from unknown tags, from a path without d, and from polygon or
					// polyline with missing or too-short points, so all of these are counted and
					// reported the same way.
					if (pathData == null)
					{
						result.SkippedElementsCount++;
						// HashSet.Add returns true only on the first insertion, so each distinct
						// name is warned about once while the skip count grows on every
						// occurrence.
						if (result.UnsupportedTagsEncountered.Add(localName))
							result.Warnings.Add($"Unsupported element skipped: <{localName}>");
						continue;
					}

					// A path whose d is blank is neither rendered nor counted as skipped.
					if (!string.IsNullOrWhiteSpace(pathData))
					{
						var matrix = SvgTransformParser.Parse(reader.GetAttribute("transform"));
						var combinedTransform = matrix * style.Transform;

						// Identity transforms are stored as null. Otherwise the six affine values
						// are stored in the order M11, M12, M21, M22, M31, M32.
						double[]? flat = combinedTransform.IsIdentity
							? null
							: new[] { combinedTransform.M11, combinedTransform.M12, combinedTransform.M21, combinedTransform.M22, combinedTransform.M31, combinedTransform.M32 };

						document.Elements.Add(new VectorElement
						{
							PathData = pathData,
							Fill = style.FillHex,
							FillRule = style.FillRule,
							Stroke = style.StrokeHex,
							StrokeWidth = style.StrokeWidth,
							StrokeLineCap = style.StrokeLineCap,
							StrokeLineJoin = style.StrokeLineJoin,
							StrokeMiterLimit = style.StrokeMiterLimit,
							StrokeDashArray = style.StrokeDashArray,
							StrokeDashOffset = style.StrokeDashOffset,
							Opacity = style.Opacity,
							Transform = flat
						});
						result.RenderedElementsCount++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Starts from the parent's values, then applies presentation attributes, then declarations
		/// inside the style attribute, so a style declaration wins over an attribute of the same
		/// name on the same element. Values that fail to parse leave the inherited value in place,
		/// and an element's opacity replaces the inherited one. The parent transform is returned
		/// unchanged because callers compose transforms themselves.
		/// </summary>
		private static StyleState ResolveCurrentStyle(XmlReader reader, StyleState parent, List<string> warnings)
		{
			var fill = parent.FillHex;
			var fillRule = parent.FillRule;
			var stroke = parent.StrokeHex;
			var width = parent.StrokeWidth;
			var lineCap = parent.StrokeLineCap;
			var lineJoin = parent.StrokeLineJoin;
			var miterLimit = parent.StrokeMiterLimit;
			var dashArray = parent.StrokeDashArray;
			var dashOffset = parent.StrokeDashOffset;
			var opacity = parent.Opacity;

			ApplyColor(reader.GetAttribute("fill"), ref fill, warnings);
			ApplyColor(reader.GetAttribute("stroke"), ref stroke, warnings);

			var fr = reader.GetAttribute("fill-rule"); if (fr != null) fillRule = fr.ToLowerInvariant();
			var lc = reader.GetAttribute("stroke-linecap"); if (lc != null) lineCap = lc.ToLowerInvariant();
			var lj = reader.GetAttribute("stroke-linejoin"); if (lj != null) lineJoin = lj.ToLowerInvariant();

			// Attribute values are parsed as they stand here, while the style form further down
			// strips "px" first, so stroke-width="2px" keeps the inherited width but
			// style="stroke-width:2px" gives 2.
			if (double.TryParse(reader.GetAttribute("stroke-width"), NumberStyles.Float, CultureInfo.InvariantCulture, out var w)) width = w;
			if (double.TryParse(reader.GetAttribute("stroke-miterlimit"), NumberStyles.Float, CultureInfo.InvariantCulture, out var ml)) miterLimit = ml;
			
			var dasharrayAttr = reader.GetAttribute("stroke-dasharray");
			if (dasharrayAttr != null) dashArray = ParseDashArray(dasharrayAttr);
			
			if (double.TryParse(reader.GetAttribute("stroke-dashoffset"), NumberStyles.Float, CultureInfo.InvariantCulture, out var dOff)) dashOffset = dOff;
			if (double.TryParse(reader.GetAttribute("opacity"), NumberStyles.Float, CultureInfo.InvariantCulture, out var op)) opacity = op;

			var styleAttr = reader.GetAttribute("style");
			if (!string.IsNullOrEmpty(styleAttr))
			{
				foreach (var pair in styleAttr.Split(';', StringSplitOptions.RemoveEmptyEntries))
				{
					// The split is limited to two parts so that a value containing a colon stays
					// whole, and declarations without a colon are dropped.
					var kv = pair.Split(':', 2);
					if (kv.Length == 2)
					{
						var prop = kv[0].Trim().ToLowerInvariant();
						var val = kv[1].Trim();
						switch (prop)
						{
							case "fill": ApplyColor(val, ref fill, warnings); break;
							case "stroke": ApplyColor(val, ref stroke, warnings); break;
							case "fill-rule": fillRule = val.ToLowerInvariant(); break;
							case "stroke-linecap": lineCap = val.ToLowerInvariant(); break;
							case "stroke-linejoin": lineJoin = val.ToLowerInvariant(); break;
							case "stroke-width": if (double.TryParse(val.Replace("px", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out var pw)) width = pw; break;
							case "stroke-miterlimit": if (double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out var pml)) miterLimit = pml; break;
							case "stroke-dasharray": dashArray = ParseDashArray(val); break;
							case "stroke-dashoffset": if (double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out var pdoff)) dashOffset = pdoff; break;
							case "opacity": if (double.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out var pop)) opacity = pop; break;
						}
					}
				}
			}

			return new StyleState(fill, fillRule, stroke, width, lineCap, lineJoin, miterLimit, dashArray, dashOffset, opacity, parent.Transform);
		}

		/// <summary>
		/// Blank input leaves the inherited color. A url(...) reference or none clears it to null,
		/// with only the url case adding a warning. A value the helper cannot parse also leaves the
		/// target as it was, so an unrecognised color falls back to the parent's.
		/// </summary>
		private static void ApplyColor(string? val, ref string? targetHex, List<string> warnings)
		{
			if (string.IsNullOrWhiteSpace(val)) return;
			if (val.StartsWith("url(", StringComparison.OrdinalIgnoreCase))
			{
				warnings.Add("Gradient reference stripped; replaced with null color.");
				targetHex = null;
				return;
			}
			if (val.Equals("none", StringComparison.OrdinalIgnoreCase))
			{
				targetHex = null;
				return;
			}

			if (SvgColorHelper.TryParseHtmlColor(val, out var c))
			{
				targetHex = SvgColorHelper.ToHtmlHex(c);
			}
		}

		/// <summary>
		/// Splits on commas and spaces, strips "px", and drops tokens that are negative or not
		/// numbers. If nothing usable remains, the result is null, meaning a solid stroke.
		/// </summary>
		private static double[]? ParseDashArray(string? val)
		{
			if (string.IsNullOrWhiteSpace(val) || val.Equals("none", StringComparison.OrdinalIgnoreCase)) return null;
			var tokens = val.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			var parts = new List<double>(tokens.Length * 2);
			foreach (var t in tokens)
			{
				if (double.TryParse(t.Replace("px", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) && d >= 0) parts.Add(d);
			}
			if (parts.Count == 0) return null;

			// SVG dash arrays alternate dash/gap; an odd-length list is repeated
			// once so that the result always holds an even number of values.
			if (parts.Count % 2 != 0)
			{
				int originalCount = parts.Count;
				for (int i = 0; i < originalCount; i++) parts.Add(parts[i]);
			}
			return parts.ToArray();
		}

		/// <summary>
		/// A viewBox with four parts wins, using its third and fourth numbers, so "0 0 24 24" gives
		/// 24×24. If the viewBox is missing or malformed, width and height are used with "px"
		/// stripped.
		/// </summary>
		private static Size ParseSvgDimensions(XmlReader reader)
		{
			var viewBox = reader.GetAttribute("viewBox");
			if (!string.IsNullOrEmpty(viewBox))
			{
				var parts = viewBox.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 4 && double.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var vw) && double.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out var vh))
				{
					return new Size(vw, vh);
				}
			}

			var wAttr = reader.GetAttribute("width")?.Replace("px", "");
			var hAttr = reader.GetAttribute("height")?.Replace("px", "");
			double.TryParse(wAttr, NumberStyles.Float, CultureInfo.InvariantCulture, out var w);
			double.TryParse(hAttr, NumberStyles.Float, CultureInfo.InvariantCulture, out var h);
			// A missing, unparsable, zero or negative dimension falls back to 100.
			return new Size(w > 0 ? w : 100.0, h > 0 ? h : 100.0);
		}

		// Mathematical Shape Evaluators
		private static string ParseRect(XmlReader r)
		{
			// Missing attributes parse to 0. For x=2, y=3, width=10, height=4 the relative
			// commands trace the outline as "M 2,3 h 10 v 4 h -10 Z".
			double.TryParse(r.GetAttribute("x"), NumberStyles.Float, CultureInfo.InvariantCulture, out var x);
			double.TryParse(r.GetAttribute("y"), NumberStyles.Float, CultureInfo.InvariantCulture, out var y);
			double.TryParse(r.GetAttribute("width"), NumberStyles.Float, CultureInfo.InvariantCulture, out var w);
			double.TryParse(r.GetAttribute("height"), NumberStyles.Float, CultureInfo.InvariantCulture, out var h);
			return FormattableString.Invariant($"M {x},{y} h {w} v {h} h {-w} Z");
		}

		private static string ParseCircle(XmlReader r)
		{
			// An arc whose endpoints coincide draws nothing, so the circle is built from two half
			// arcs that go from the leftmost point to the rightmost and back. For cx=12, cy=12,
			// r=5 this gives "M 7,12 a 5,5 0 1,0 10,0 a 5,5 0 1,0 -10,0 Z".
			double.TryParse(r.GetAttribute("cx"), NumberStyles.Float, CultureInfo.InvariantCulture, out var cx);
			double.TryParse(r.GetAttribute("cy"), NumberStyles.Float, CultureInfo.InvariantCulture, out var cy);
			double.TryParse(r.GetAttribute("r"), NumberStyles.Float, CultureInfo.InvariantCulture, out var radius);
			return FormattableString.Invariant($"M {cx - radius},{cy} a {radius},{radius} 0 1,0 {radius * 2},0 a {radius},{radius} 0 1,0 {-radius * 2},0 Z");
		}

		private static string ParseEllipse(XmlReader r)
		{
			// This uses the same two-half-arc construction as the circle, with separate horizontal
			// and vertical radii, and both arcs span twice rx horizontally.
			double.TryParse(r.GetAttribute("cx"), NumberStyles.Float, CultureInfo.InvariantCulture, out var cx);
			double.TryParse(r.GetAttribute("cy"), NumberStyles.Float, CultureInfo.InvariantCulture, out var cy);
			double.TryParse(r.GetAttribute("rx"), NumberStyles.Float, CultureInfo.InvariantCulture, out var rx);
			double.TryParse(r.GetAttribute("ry"), NumberStyles.Float, CultureInfo.InvariantCulture, out var ry);
			return FormattableString.Invariant($"M {cx - rx},{cy} a {rx},{ry} 0 1,0 {rx * 2},0 a {rx},{ry} 0 1,0 {-rx * 2},0 Z");
		}

		private static string ParseLine(XmlReader r)
		{
			// Missing endpoints default to 0, and the result is an open segment with no Z.
			double.TryParse(r.GetAttribute("x1"), NumberStyles.Float, CultureInfo.InvariantCulture, out var x1);
			double.TryParse(r.GetAttribute("y1"), NumberStyles.Float, CultureInfo.InvariantCulture, out var y1);
			double.TryParse(r.GetAttribute("x2"), NumberStyles.Float, CultureInfo.InvariantCulture, out var x2);
			double.TryParse(r.GetAttribute("y2"), NumberStyles.Float, CultureInfo.InvariantCulture, out var y2);
			return FormattableString.Invariant($"M {x1},{y1} L {x2},{y2}");
		}

		/// <summary>
		/// Commas become spaces and tokens are copied verbatim as coordinate pairs, so "0,0 10,0
		/// 10,10" with close set yields "M 0,0 L 10,0 L 10,10 Z". Fewer than two tokens returns
		/// null.
		/// </summary>
		private static string? ParsePoints(string? points, bool close)
		{
			if (string.IsNullOrWhiteSpace(points)) return null;
			var parts = points.Trim().Replace(',', ' ').Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 2) return null;

			var sb = new StringBuilder();
			sb.Append("M " + parts[0] + "," + parts[1]);
			// The i + 1 bound means a trailing unpaired coordinate is dropped.
			for (int i = 2; i + 1 < parts.Length; i += 2)
			{
				sb.Append($" L {parts[i]},{parts[i + 1]}");
			}
			if (close) sb.Append(" Z");
			return sb.ToString();
		}
	}
}
