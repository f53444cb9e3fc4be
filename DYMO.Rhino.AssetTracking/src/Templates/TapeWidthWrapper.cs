/*
 * A tape width as an entry of the creator window's preview list. It holds the width text shown,
 * its label width and its width in twips, the label previewed for it, and whether it is picked.
 * IsSelected and PreviewLabel raise PropertyChanged on each set, so a bound list redraws.
 */
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.AssetTracking.Templates
{
    public class TapeWidthWrapper : BasePropertyNotify, ILabelPreview
    {
        private bool _isSelected;
        private Label _previewLabel;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }
        
        public string TapeWidth { get; set; }

        public ELabelWidth LabelWidth { get; private set; }

        public double WidthTwips { get; private set; }
        
        public Label PreviewLabel
        {
            get { return _previewLabel; }
            set
            {
                _previewLabel = value;
                OnPropertyChanged("PreviewLabel");
            }
        }

        public TapeWidthWrapper(string width, ELabelWidth labelWidth, double widthTwips)
        {
            TapeWidth = width;
            LabelWidth = labelWidth;
            WidthTwips = widthTwips;
        }

        /// <summary>
        /// The list shows the width text exactly as the constructor received it.
        /// </summary>
        public override string ToString()
        {
            return TapeWidth;
        }
    }
}
