/*
 * Maps Avalonia pen line caps and joins to and from the SVG stroke-linecap and stroke-linejoin
 * keywords.
 */
using Avalonia;
using Avalonia.Media;

using System;

namespace AvaCommon.SVG
{
    public static class SvgShapeHelper
    {
        public static string FromPenLineCap(PenLineCap pen_line_cap) 
        {
            switch (pen_line_cap) 
            {
                case PenLineCap.Round: return "round";
                case PenLineCap.Square: return "square";
                // Flat is written as SVG's "butt", and so is any other cap value.
                case PenLineCap.Flat: default: return "butt";
            };
        }
        
        public static PenLineCap ToPenLineCap(string svg_val)
        {
            if (!string.IsNullOrEmpty(svg_val)) 
            {
                // Matching ignores case and surrounding spaces. Null, empty or unrecognised values
                // fall back to Flat, the equivalent of SVG's default "butt".
                svg_val = svg_val.ToLowerInvariant().Trim();
                if (svg_val == "round")
                    return PenLineCap.Round;
                if (svg_val == "square")
                    return PenLineCap.Square;
            }

            return PenLineCap.Flat;
        }

        public static string FromPenLineJoin(PenLineJoin pen_line_join)
        {
            switch (pen_line_join)
            {
                case PenLineJoin.Round: return "round";
                case PenLineJoin.Bevel: return "bevel";
                case PenLineJoin.Miter: default: return "miter";
            };
        }

        public static PenLineJoin ToPenLineJoin(string svg_val)
        {
            if (!string.IsNullOrEmpty(svg_val))
            {
                // Same matching as ToPenLineCap; any other keyword, or none, gives Miter, SVG's
                // default join.
                svg_val = svg_val.ToLowerInvariant().Trim();
                if (svg_val == "round")
                    return PenLineJoin.Round;
                if (svg_val == "bevel")
                    return PenLineJoin.Bevel;
            }

            return PenLineJoin.Miter;
        }
    }
}
