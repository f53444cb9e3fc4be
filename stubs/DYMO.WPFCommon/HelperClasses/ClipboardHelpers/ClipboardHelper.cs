// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): clipboard helper of the label editor.
namespace DYMO.WPFCommon.HelperClasses.ClipboardHelpers
{
    /// <summary>
    /// The label service exposes its clipboard helper through this type; the callers use no member
    /// of it.
    /// </summary>
    public class ClipboardHelper
    {
    }
}
