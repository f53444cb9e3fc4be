/*
 * Holds one shared font reference, in WPF location#family form, for label text.
 */
using DYMO.Rhino.Common.Enums;

namespace DYMO.Rhino.Common
{
    public static class RhinoFonts
    {
        public static string LabelFontName = "./#Dymo Swiss";
    }
}
