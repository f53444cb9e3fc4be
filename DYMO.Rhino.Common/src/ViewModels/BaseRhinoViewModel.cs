using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.Common.ViewModels
{
    /// <summary>
    /// Base of the suite's view-models: property change notification for the views.
    /// </summary>
    public class BaseRhinoViewModel : BasePropertyNotify
    {
    }
}
