using System;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace ZenviNia
{
    /// <summary>
    /// Shared helpers: messages to the command line, number formats and colour conversions.
    /// </summary>
    public class ggBasic
    {
        public const double TWOPI = 2 * Math.PI;
        public const double DEGREES_TO_RADIANS = Math.PI / 180;
        public const double RADIANS_TO_DEGREES = 180 / Math.PI;
        public static readonly string GG_LINE_TERM = Environment.NewLine;
        public static readonly NumberFormatInfo niDOT = new NumberFormatInfo { NumberDecimalSeparator = ".", NumberGroupSeparator = "" };
        public static readonly NumberFormatInfo niCOMMA = new NumberFormatInfo { NumberDecimalSeparator = ",", NumberGroupSeparator = "" };
        // The format numbers are written and read with; callers switch it and put it back.
        public static NumberFormatInfo ni = niDOT;

        public static void printMessage(string message)
        {
            Rhino.RhinoApp.WriteLine(message);
        }
        // The analysis program's busy warnings are the host's own; there is nothing to switch here.
        public static void warningsOLE(bool enable)
        {
        }
        // Colours are exchanged with the analysis program as Windows RGB integers (red in the low byte).
        public static int ToRGB(Color color)
        {
            return ColorTranslator.ToWin32(color);
        }
        public static Color ColorFromRGB(int rgb)
        {
            return ColorTranslator.FromWin32(rgb);
        }
        public static void SetClipboardText(string text)
        {
            System.Windows.Forms.Clipboard.SetText(text);
        }
        // Drops accents and any character outside ASCII: "Béton" gives "Beton".
        public static string ASCII(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text.Normalize(NormalizationForm.FormD))
                if (c < 128)
                    sb.Append(c);
            return sb.ToString();
        }
    }
}
