namespace DYMO.Rhino.Common.EditorBaseClasses
{
    /// <summary>
    /// Values the label editors share.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The step of the editors' length sliders, in twips: 1/16 inch, or 1 mm in metric units.
        /// </summary>
        public const double INCREMENT_ENGLISH_TWIPS = 1440.0 / 16;
        public const double INCREMENT_METRIC_TWIPS = 1440.0 / 25.4;
    }
}
