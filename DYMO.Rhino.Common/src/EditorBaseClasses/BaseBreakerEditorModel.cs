using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Misc;
using DYMO.WPFCommon.Controls;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    /// <summary>
    /// Model of the breaker panel editors: changes the breakers and keeps the data table (one
    /// column per breaker) and the label in step with the editor state.
    /// </summary>
    public class BaseBreakerEditorModel<T> : AutoLayoutEditorModel<T> where T : BaseBreakerEditorState, new()
    {
        private EditorStatePropertyChangedEvent _editorStatePropertyChangedEvent;

        public BaseBreakerEditorModel()
        {
            DataService.UpdateDataTableStructure(EditorState.BreakerList.Count);
        }

        public bool SymmetricLabel
        {
            get { return EditorState.SymmetricLabel; }
            set
            {
                BeginBulkEditorStateChanges();
                EditorState.SymmetricLabel = value;
                OnPropertyChanged("SymmetricLabel");
                EndBulkEditorStateChanges();
            }
        }

        /// <summary>
        /// Adds single-pole breakers at the end, or removes breakers from the end, until there are
        /// the given number.
        /// </summary>
        public void AdjustNumber(int numberOfBreakers)
        {
            BreakerList list = EditorState.CreateTemporaryBreakerList();
            while (list.Count < numberOfBreakers)
            {
                list.Add(new BreakerDescriptor { NumberOfPoles = 1 });
            }
            while (list.Count > numberOfBreakers)
            {
                list.RemoveAt(list.Count - 1);
            }
            EditorState.BreakerList = list;
        }

        /// <summary>
        /// Gives every breaker the same number of poles, as one change of the state.
        /// </summary>
        public void ApplyValueToAllBreakers(double numberOfPoles)
        {
            BreakerList list = EditorState.CreateTemporaryBreakerList();
            foreach (BreakerDescriptor breaker in list)
            {
                breaker.NumberOfPoles = numberOfPoles;
            }
            EditorState.BreakerList = list;
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
            _editorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEvent.Subscribe(HandleEditorStatePropertyChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            _editorStatePropertyChangedEvent.Unsubscribe(HandleEditorStatePropertyChanged);
        }

        /// <summary>
        /// Other breakers mean another data table and a new layout; lengths, separators and
        /// outlines a new layout keeping the mapping; any other core property only restyles the
        /// objects.
        /// </summary>
        private void HandleEditorStatePropertyChanged(EditorStateChanges changes)
        {
            foreach (string property in changes.ChangedProperties)
            {
                if (!EditorState.IsCoreProperty(property))
                {
                    continue;
                }
                if (property == BaseBreakerEditorState.BREAKER_LIST_STRING)
                {
                    DataService.UpdateDataTableStructure(EditorState.BreakerList.Count);
                    UpdateLabelLayout();
                }
                else if (property == BaseBreakerEditorState.BREAKER_LENGTH ||
                         property == AutoLayoutEditorState.SEPARATORS ||
                         property == AutoLayoutEditorState.OUTLINE_LABEL ||
                         property == EditorBaseClasses.EditorState.SYMMETRICLABEL)
                {
                    UpdateLabelLayoutNoAutoMap();
                }
                else
                {
                    UpdateAutoLayoutLabel();
                }
                OnPropertyChanged("CurrentLabel");
            }
        }
    }
}
