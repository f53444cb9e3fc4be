/*
 * Base view model for the SelfLam editors. Initialize creates the model, relays selected model
 * property changes to the view, and triggers a first label update. The swap command converts the
 * current job file, saves it to a temporary file and reopens it with a mismatch type chosen by the
 * concrete view model. Derived classes supply the conversion type and may restrict when swapping
 * is allowed.
 */
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.JobFile;
using DYMO.Rhino.SelfLam.Models;
using DYMO.WPFCommon.MVVM;
using System;
using System.IO;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;

namespace DYMO.Rhino.SelfLam.ViewModels
{
    public abstract class BaseSelfLamViewModel<T, U> : ObjectLayoutEditorViewModel<T, U>
        where T : ObjectLayoutEditorState, new()
        where U : BaseSelfLamEditorModel<T>, new()
    {
        /// <summary>
        /// The job file service is resolved on first use through JobFileService, not when the view
        /// model is constructed.
        /// </summary>
        private readonly Lazy<IJobFileService> _jobFileService = ServiceLocator.Instance.CreateServiceFromInterface<IJobFileService>();

        protected BaseSelfLamViewModel()
        {
            
        }

        public override void Initialize()
        {
            // The model must exist before base initialization and before the handler below, which
            // dereferences _model.
            InitializeModel();

            base.Initialize();

            // Model property names are mapped to view-model names. A CurrentLabel change raises
            // PrintableArea and LabelImageOrigin, since both depend on the current label. Any
            // other name is ignored.
            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case "CableSize":
                        OnPropertyChanged("CableSize");
                        break;
                    case "CableName":
                        OnPropertyChanged("CableName");
                        break;
                    case "LabelImageSource":                        
                        OnPropertyChanged("LabelImageSource");
                        break;
                    case "CurrentLabel":
                        OnPropertyChanged("PrintableArea");
                        OnPropertyChanged("LabelImageOrigin");
                        break;
                    case "CurrentDropType":
                        OnPropertyChanged("CurrentDropType");
                        break;
                }
            };

            // This update runs after the subscription, so any model changes it causes reach the
            // view.
            _model.LabelService.UpdateLabel();
        }

        private IJobFileService JobFileService
        {
            get { return _jobFileService.Value; }
        }

        public string CableSize
        {
            get { return _model.CableSize; }
            set
            {
                _model.CableSize = value;
                OnPropertyChanged("SelfLamCabelSize");
            }
        }

        public string CableName
        {
            get { return _model.CableName; }
            set
            {
                _model.CableName = value;
                OnPropertyChanged("CableName");
            }
        }

        public Point LabelImageOrigin
        {
            // The origin is read from the related SKU on every access and is not cached.
            get { return _model.ConsumableService.RelatedDZSKU.LabelImageOrigin; }            
        }

        /// <summary>
        /// The base getters throw NotImplementedException, so each concrete view model whose view
        /// reads these must override them.
        /// </summary>
        public virtual bool ShowSheetViewer
        {
            get { throw new NotImplementedException(); }
        }

        public virtual bool ShowLabelEditFrame
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        
        #region Swap Label support

        private DelegateCommand _swapCommand;
        public ICommand SwapCommand
        {
            // The command is created once on first access, with CanSwap as its enable check.
            get { return _swapCommand ?? (_swapCommand = new DelegateCommand(Swap, CanSwap)); }
        }

        private void Swap()
        {
            JobFile jobFile = JobFileService.CurrentJobFile;
            // The job is converted using the derived class's conversion type before it is saved.
            JobFileConversionHelper.Transform(jobFile, JobFileConversionParameters);

            // GetTempFileName creates a unique empty file, which the serialized job then
            // overwrites.
            string fileName = Path.GetTempFileName();

            XMLSerializationHelpers.Serialize<JobFile>(fileName, jobFile);

            EPrinterMismatchType origJobFileOpenType = JobFileService.JobFileOpenType;
            // The open type is changed just for this reopen and then restored. A
            // SelfLamEditorViewModel opens as SwapToSheet; any other subclass opens as
            // SwapToCartridge.
            JobFileService.JobFileOpenType = this is SelfLamEditorViewModel
                ? EPrinterMismatchType.SwapToSheet
                : EPrinterMismatchType.SwapToCartridge;
            JobFileService.OpenJobFile(fileName, true);
            JobFileService.JobFileOpenType = origJobFileOpenType;
        }

        protected abstract EJobFileConversionType JobFileConversionParameters { get; }
        #endregion

        /// <summary>
        /// Swapping is always allowed here; subclasses may narrow it.
        /// </summary>
        protected virtual bool CanSwap()
        {
            return true;
        }

    }
}
