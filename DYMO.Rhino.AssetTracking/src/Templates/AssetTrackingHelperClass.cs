/*
 * Holds helper types for the asset template dialogs: an empty subclass fixing the template style
 * helper to AssetTemplate, and a wrapper pairing a die-cut consumable with a selection flag and
 * its generated preview label, raising change notifications for both.
 */
using System.Windows;
using DYMO.Common;
using DYMO.DLS;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.HelperClasses;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.JobFile;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Main.Misc;
using DYMO.WPFCommon.MVVM;
namespace DYMO.Rhino.AssetTracking.Templates
{
    /// <summary>
    /// Adds nothing of its own; all behavior comes from TemplateStyleHelper&lt;AssetTemplate&gt;.
    /// </summary>
    public class AssetTrackingHelperClass : TemplateStyleHelper<AssetTemplate>
    {
        public AssetTrackingHelperClass()
        {
        }
    }
    public class DieCutWrapper : BasePropertyNotify, ILabelPreview
    {
        private bool _isSelected;
        /// <summary>
        /// Set only by the constructor; the creator window passes it to the label transformer and
        /// reads its width and label ID when saving.
        /// </summary>
        public IDZConsumable Consumable { get; private set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        public DieCutWrapper(IDZConsumable consumable)
        {
            Consumable = consumable;
        }
        private Label _previewLabel;
        public Label PreviewLabel
        {
            get { return _previewLabel; }
            set
            {
                _previewLabel = value;
                OnPropertyChanged("PreviewLabel");
            }
        }
        public override string ToString()
        {
            // The consumable's paper name serves as the wrapper's display text.
            return Consumable.InternalPaperInfo.Name;
        }
    }
}
