/*
 * Supplies a confirmation dialog's texts and its always-enabled action through IDialogContent.
 * Only LabelEditorName is settable; every other member is computed from localized resources.
 */
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Resources.Localization;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.Common.ViewModels
{
    /// <summary>
    /// Asks the user to confirm that the current label becomes the default of its label editor.
    /// </summary>
    public class SetAsDefaultViewModel : BasePropertyNotify, IDialogContent
    {
        private string _labelEditorName;

        /// <summary>
        /// Setting the name also raises Message, because Message formats the name into the
        /// localized SetAsDefault_Message; a null name formats as an empty string.
        /// </summary>
        public string LabelEditorName
        {
            get { return _labelEditorName; }
            set
            {
                _labelEditorName = value;
                OnPropertyChanged(nameof(LabelEditorName));
                OnPropertyChanged(nameof(Message));
            }
        }

        public string Message
        {
            get { return string.Format(Loc.SetAsDefault_Message, LabelEditorName); }
        }

        public string Title
        {
            get { return Loc.SetAsDefault_Title; }
        }

        public string LearnMoreLink
        {
            get { return string.Empty; }
        }

        public string ActionName
        {
            get { return Loc.SetAsDefault_Action; }
        }

        public string CancelName
        {
            get { return Loc.Cancel; }
        }

        /// <summary>
        /// Always true, so this content never disables the dialog's action button.
        /// </summary>
        public bool CanExecute()
        {
            return true;
        }
    }
}
