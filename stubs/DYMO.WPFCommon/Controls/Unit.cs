// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): unit of the editor rulers.
namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Unit the ruler ticks are labelled in.
    /// </summary>
    public enum Unit
    {
        Inch,
        Cm
    }
}
