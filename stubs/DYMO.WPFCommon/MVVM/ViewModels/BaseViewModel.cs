// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): base class for MVVM view models.
namespace DYMO.WPFCommon.MVVM.ViewModels
{
    /// <summary>
    /// Base of the dialog view models; change notification comes from BasePropertyNotify.
    /// </summary>
    public class BaseViewModel : BasePropertyNotify
    {
    }
}
