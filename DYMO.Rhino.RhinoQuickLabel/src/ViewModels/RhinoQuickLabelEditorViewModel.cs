/*
 * View model for the quick-label editor, exported under the same editor key and the QUICK layout.
 * The undo and label services are resolved lazily, on first use. Initialize sets up the model and
 * then merges the editor's XAML resources into the application resources. BeginDrag turns undo
 * off, and EndDrag turns it back on and then makes a begin and end bulk-change call on the label
 * service.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.RhinoQuickLabel.Models;

namespace DYMO.Rhino.RhinoQuickLabel.ViewModels
{
    [LabelEditorExport("RhinQuickLabelEditor", DYMO.Common.ELabelLayoutType.QUICK)]
    [SuppressMessage("ReSharper", "BadControlBracesIndent")]
    public class RhinoQuickLabelEditorViewModel : BaseLabelEditorViewModel<RhinoQuickLabelEditorState, RhinoQuickLabelEditorModel>, ILabelEditor
    {
        /// <summary>
        /// The Lazy wrappers put off resolving each service until its property is first read.
        /// </summary>
        private readonly Lazy<IUndoService> _undoService = ServiceLocator.Instance.CreateServiceFromInterface<IUndoService>();
        private readonly Lazy<ILabelService> _labelService = ServiceLocator.Instance.CreateServiceFromInterface<ILabelService>();

        private IUndoService UndoService
        {
            get { return _undoService.Value; }
        }

        private ILabelService LabelService
        {
            get { return _labelService.Value; }
        }

        #region IService Methods >>>>>> Overrides

        /// <summary>
        /// Because this uses new instead of override, a call made through a base-class reference
        /// runs the base Initialize, not this one.
        /// </summary>
        public new void Initialize()
        {
            InitializeModel();
            //Adding the xaml with similar layout and features as Autolayout labels
            var ladelEditorControls = new ResourceDictionary { Source = new Uri("/DYMO.Rhino.RhinoQuickLabel;component/Views/RhinoQuickLabelEditorView.xaml", UriKind.Relative) };
            // Each call adds another dictionary, so calling Initialize twice merges the view
            // resources twice.
            Application.Current.Resources.MergedDictionaries.Add(ladelEditorControls);
        }

        #endregion

        public Action BeginDrag
        {
            get
            {
                // Each read returns a new delegate, and running it turns undo off for the edits
                // made during the drag.
                return () =>
                    {
                        UndoService.IsEnabled = false;
                    };
            }
        }

        public Action EndDrag
        {
            get
            {
                return () =>
                    {
                        // Undo is re-enabled before the bulk-change pair, and the finally block
                        // makes sure EndBulkChange runs even if BeginBulkChange throws.
                        UndoService.IsEnabled = true;
                        try
                        {
                            LabelService.BeginBulkChange();
                        }
                        finally
                        {
                            LabelService.EndBulkChange();
                        }
                    };
            }
        }
    }
}
