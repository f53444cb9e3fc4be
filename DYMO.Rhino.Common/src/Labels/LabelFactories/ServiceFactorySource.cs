using System.Linq;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using Microsoft.Practices.ServiceLocation;
using DYMO.Rhino.Common.Interfaces.Services;

namespace DYMO.Rhino.Common.Labels.LabelFactories
{
    /// <summary>
    /// Supplies the current editor state and SKU from the registered services,
    /// resolving the services when they're first requested.
    /// </summary>
    public class ServiceFactorySource<T> : ILabelFactorySource<T> where T : EditorState
    {
        /// <summary>
        /// Instance to our EditorStateService, which keeps track
        /// of the current editor state.
        /// </summary>
        private IEditorStateService _editorStateService = null;
        /// <summary>
        /// Resolved lazily on first use, so the service locator only has to be ready by the first
        /// access, not at construction.
        /// </summary>
        protected IEditorStateService EditorStateService
        {
            get
            {
                if (_editorStateService == null)
                {
                    _editorStateService = ServiceLocator.Current.GetInstance<IEditorStateService>();
                }

                return _editorStateService;
            }
        }

        private ISKUService _skuService = null;
        protected ISKUService SKUService
        {
            get
            {
                if (_skuService == null)
                {
                    _skuService = ServiceLocator.Current.GetInstance<ISKUService>();
                }
                return _skuService;
            }
        }
        public T EditorState
        {
            get 
            {
                // Throws InvalidCastException if the current editor state is not a T.
                return (T)EditorStateService.CurrentEditorState;
            }
        }

        public IConsumable CurrentDZSKU
        {
            get 
            {
                return SKUService.CurrentSKU;
            }
        }
    }
}
