using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.Labels
{
    /// <summary>
    /// The margin of the current cassette as the SKU service keeps it; the service is resolved on
    /// first use.
    /// </summary>
    public class ServiceMarginSource : ICurrentMarginSource
    {
        private ISKUService _skuService;

        public Thickness CurrentMargin
        {
            get
            {
                if (_skuService == null)
                {
                    _skuService = ServiceLocator.Current.GetInstance<ISKUService>();
                }
                return _skuService.CurrentMargin;
            }
        }
    }
}
