/*
 * Sheet variant of the editor model that exposes the editor state's StartCell as a bindable pair.
 * After the base handler refreshes the cable info, it raises a StartCell notification whenever an
 * editor state change lists that property.
 */
using DYMO.Rhino.Common.Events;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace DYMO.Rhino.SelfLam.Models
{
    public class SheetSelfLamEditorModel : BaseSelfLamEditorModel<SheetSelfLamEditorState>
    {
        // This was taken from the appviewmodel
        public KeyValuePair<int, int> StartCell
        {
            get
            {
                return EditorState.StartCell;
            }
            set
            {
                // Writes straight to the editor state without raising a notification here.
                EditorState.StartCell = value;
            }
        }

        // This was taken from the appviewmodel
        protected override void HandleStatePropertyChanged(EditorStateChanges changes)
        {
            base.HandleStatePropertyChanged(changes);
            // Property names other than "StartCell" are ignored after the base refresh.
            foreach (string changedProp in changes.ChangedProperties)
            {
                switch (changedProp)
                {
                    case "StartCell":
                        OnPropertyChanged("StartCell");
                        break;
                }
            }
        }
    }
}
