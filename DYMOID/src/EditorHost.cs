using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using Microsoft.Practices.Prism.Events;
using Locator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

namespace DYMOID
{
    /// <summary>
    /// Holds the editor of the current label type and changes it when the user picks another type
    /// on the home page or opens a job of another type.
    /// </summary>
    public class EditorHost : INotifyPropertyChanged
    {
        private readonly Locator _locator;
        private object _currentEditor;

        public EditorHost(Locator locator)
        {
            _locator = locator;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The view-model of the current editor, drawn by the DataTemplate its plug-in merged.
        /// </summary>
        public object CurrentEditor
        {
            get { return _currentEditor; }
            private set
            {
                _currentEditor = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurrentEditor)));
            }
        }

        /// <summary>
        /// Makes the type current and shows its editor. When the type stays as it was (the user
        /// cancelled the save prompt, or picked the current type), the current editor stays.
        /// </summary>
        public void ChangeEditor(ILabelType type)
        {
            var labelTypeService = _locator.GetInstance<ILabelTypeService>();
            ILabelType previous = labelTypeService.CurrentLabelType;
            labelTypeService.SetLabelType(type, true);
            if (labelTypeService.CurrentLabelType != previous)
            {
                ShowEditor(type);
            }
        }

        /// <summary>
        /// Announces the change, disposes the old editor, creates and initializes a new one of the
        /// type's editor, and closes the home page. The services' state is left as it is.
        /// </summary>
        public void ShowEditor(ILabelType type)
        {
            var aggregator = _locator.GetInstance<IEventAggregator>();
            aggregator.GetEvent<LabelEditorChangeInitiatedEvent>().Publish(type.Editor);

            Call(CurrentEditor, "Dispose");
            CurrentEditor = null;
            object editor = CreateEditor(type.Editor);
            Call(editor, "Initialize");
            CurrentEditor = editor;

            aggregator.GetEvent<LabelEditorChangedEvent>().Publish(type.Editor);
            aggregator.GetEvent<HomePageToggledEvent>().Publish(false);
            aggregator.GetEvent<HomePageClosedEvent>().Publish(false);
        }

        /// <summary>
        /// A new instance of the view-model exported under the editor's name.
        /// </summary>
        private object CreateEditor(string editorName)
        {
            var definition = new ContractBasedImportDefinition(editorName, null, null,
                ImportCardinality.ExactlyOne, false, false, CreationPolicy.NonShared);
            return _locator.Container.GetExports(definition).Single().Value;
        }

        /// <summary>
        /// Editors implement ILabelEditor (IDisposable and Initialize) or declare the two methods
        /// themselves.
        /// </summary>
        private static void Call(object editor, string method)
        {
            if (editor is ILabelEditor labelEditor)
            {
                if (method == "Dispose")
                {
                    labelEditor.Dispose();
                }
                else
                {
                    labelEditor.Initialize();
                }
                return;
            }
            editor?.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(editor, null);
        }
    }
}
