/*
 * Die-cut SelfLam editor view model, registered under "SelfLamEditor". It hides the sheet viewer
 * and the label edit frame and swaps to a sheet job. On initialization it merges its view's
 * resource dictionary into the application resources.
 */
using System;
using System.Windows;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.JobFile;
using DYMO.Rhino.SelfLam.Models;
using DYMO.Rhino.SelfLam.Resources.LocalizationResources;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.EditorBaseClasses;

namespace DYMO.Rhino.SelfLam.ViewModels
{
    [LabelEditorExport("SelfLamEditor", ELabelLayoutType.DieCut)]
    public class SelfLamEditorViewModel : BaseSelfLamViewModel<SelfLamEditorState, SelfLamEditorModel>
    {

        public override void Initialize()
        {
            base.Initialize();

            // The relative pack URI points at the editor view XAML in this assembly. Merging it
            // app-wide makes its resources available to the view.
            ResourceDictionary resourceDictionary = new ResourceDictionary { Source = new Uri("/DYMO.Rhino.SelfLam;component/Views/SelfLamEditorView.xaml", UriKind.Relative) };
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionary);
        }

        public override bool ShowSheetViewer
        {
            get
            {
                return false;
            }
        }

        public override bool ShowLabelEditFrame
        {
            get
            {
                return false;
            }
        }
        #region Swap Label support

        protected override EJobFileConversionType JobFileConversionParameters
        {
            get
            {
                return EJobFileConversionType.SwapToSheet;
            }
        }
        #endregion

        protected override bool CanSwap()
        {
            // Swapping is enabled only when the current cassette has more than one linked
            // consumable. A count of 1 disables it; a count of 2 enables it.
            return _model.ConsumableService.GetLinkedComsumableListWithCurrentCassette<IConsumable>().Count > 1;
        }
    }
}
