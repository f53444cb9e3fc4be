// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): base class for MVVM models.
namespace DYMO.WPFCommon.MVVM.Models
{
    /// <summary>
    /// Base of the editor models; change notification comes from BasePropertyNotify.
    /// </summary>
    public class BaseModel : BasePropertyNotify
    {
    }
}
