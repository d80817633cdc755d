/*
 * Plain data holders for chart settings: bar entries with category, value, tooltip and hex colour,
 * a chart-kind string, bar options and pie options. They carry no logic, and initializers set
 * every default.
 */
using Avalonia;
using Avalonia.Media;
using System.Collections.Generic;

namespace Is3.UserControls.UcGelismisGrafikler
{
    public struct BarDataForEchart
    {
        public string Category; //bu categories dizinin içindeki
        public int SeriesValue; // ve bu series dizisinin içindeki
        public string Tooltip;
        public string BarColorHex;
    }

    public class EChart_WrapField
    {
        // bar, pie, line,...
        public string EchartType { get; set; }
    }

    public class EChart_barfield
    {
        // je veux barres horizontales
        public bool IsHorizontalBars { get; set; }

        public bool rightBottomLegend { get; set; } = true;

        /// <summary>
        /// A public field rather than a property, created as an empty list so bars can be added
        /// straight away.
        /// </summary>
        public List<BarDataForEchart> barDatas = new List<BarDataForEchart>();
    }

    public class EChart_pieField
    {
        public EChart_pieField() { }

        public List<PieDataValue> PieDataValues { get; set; } = new();
        public List<PieDataValue_for_legend> PieDataValues_for_legends { get; set; } = new();

        /// <summary>
        /// Defaults to false here, while the bar settings default the same flag to true.
        /// </summary>
        public bool rightBottomLegend { get; set; } = false;

        public int pieDiameter { get; set; } = 300;

        public double rightFromCenter { get; set; } = 0.5;
        public double bottomFromCenter { get; set; } = 0.2;
    }
}
