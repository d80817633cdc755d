/*
 * Collects what an SVG parse produced: the built document, warnings, element counts and
 * unsupported tag names compared case-insensitively. HasRiskyOmissions becomes true once any
 * warning or skipped element is recorded.
 */
using System;
using System.Collections.Generic;

namespace AvaCommon.SVG
{
    public sealed class SvgParseResult
    {
        public VectorDocument Document { get; } = new VectorDocument();
        public HashSet<string> UnsupportedTagsEncountered { get; } = new(StringComparer.OrdinalIgnoreCase);
        public List<string> Warnings { get; } = new List<string>();
        public int RenderedElementsCount { get; set; }
        public int SkippedElementsCount { get; set; }
        public bool HasRiskyOmissions => Warnings.Count > 0 || SkippedElementsCount > 0;
    }
}
