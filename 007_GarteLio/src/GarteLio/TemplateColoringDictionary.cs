using System.Collections.Generic;
namespace GarteLio
{
    public static class TemplateColoringDictionary
    {
        /// <summary>
        /// FromArgb with three arguments sets alpha to 255, so every tint is fully opaque.
        /// </summary>
        private static System.Drawing.Color[] colorWheel = new System.Drawing.Color[]
       {
            System.Drawing.Color.FromArgb(141, 255, 146), // Light green
            System.Drawing.Color.FromArgb(105, 224, 242), // Light cyan
            System.Drawing.Color.FromArgb(0xE0, 0x9D, 0xFF), // Light purple
            System.Drawing.Color.FromArgb(0xFF, 0xAB, 0x78), // Light orange
       };
        /// <summary>
        /// Static and shared by all callers. A Dictionary with default settings compares keys
        /// case-sensitively and rejects null keys.
        /// </summary>
        static Dictionary<string, System.Drawing.Color> colors = new Dictionary<string, System.Drawing.Color>();
        /// <summary>
        /// Each new template name takes the next tint of the wheel, going round; a name keeps its tint.
        /// </summary>
        public static System.Drawing.Color GetColor(string templateName)
        {
            System.Drawing.Color color;
            if (!colors.TryGetValue(templateName, out color))
            {
                color = colorWheel[colors.Count % colorWheel.Length];
                colors[templateName] = color;
            }
            return color;
        }
    }
}
