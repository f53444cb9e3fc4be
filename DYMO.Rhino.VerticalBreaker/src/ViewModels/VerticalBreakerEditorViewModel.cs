/*
 * Editor view model for vertical breakers, exported under the same editor name that the label type
 * sets. It merges the vertical view's XAML resources before base initialization, opens popups
 * vertically and to the left, and maps the shared editor's limits onto the state's constants.
 * Label length limits scale the per-breaker height limits by the pole-weighted breaker count.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.VerticalBreaker.Models;
using DYMO.Common;
using System;

namespace DYMO.Rhino.VerticalBreaker.ViewModels
{
    [LabelEditorExport("VerticalBreakerEditor", ELabelLayoutType.Vertical)]
    public class VerticalBreakerEditorViewModel : BaseBreakerEditorViewModel<VerticalBreakerEditorState, VerticalBreakerEditorModel>
    {
        public override void Initialize()
        {
            InitializeModel();
            // Each call adds another merged dictionary, placed before base.Initialize runs so the
            // resources exist during base setup.
            var resources = new ResourceDictionary() { Source = new Uri("/DYMO.Rhino.VerticalBreaker;component/Views/VerticalBreakerEditorView.xaml", UriKind.Relative) };
            Application.Current.Resources.MergedDictionaries.Add(resources);
            base.Initialize();
        }

        public override Orientation AllBreakerPopupOrientation
        {
            get
            {
                return Orientation.Vertical;
            }
        }

        public override PlacementMode PopupPlacement { get { return PlacementMode.Left; } }

        protected override void InitValidPoleSelectionValues()
        {
            this.ValidPoleSelectionList = new List<double>();
            // Gives the pole choices 1, 2 and 3, stored as doubles.
            for (double i = 1; i <= VerticalBreakerEditorState.MAX_NUMBER_OF_POLES; i++)
            {
                this.ValidPoleSelectionList.Add(i);
            }
        }

        public override int MinNumberOfBreakers
        {
            get
            {
                return VerticalBreakerEditorState.MIN_NUMBER_OF_BREAKERS;
            }
        }

        public override int MaxNumberOfBreakers
        {
            get
            {
                return VerticalBreakerEditorState.MAX_NUMBER_OF_BREAKERS;
            }
        }

        public override double MinBreakerLength
        {
            get
            {
                return VerticalBreakerEditorState.MIN_BREAKER_HEIGHT;
            }
        }

        public override double MaxBreakerLength
        {
            get
            {
                return VerticalBreakerEditorState.MAX_BREAKER_HEIGHT;
            }
        }

        public override double MinLabelLength
        {
            get
            {
                // With BreakerNumberWithPoles at 4, the minimum is four times MIN_BREAKER_HEIGHT;
                // the maximum below scales the same way.
                return VerticalBreakerEditorState.MIN_BREAKER_HEIGHT * BreakerNumberWithPoles;
            }
        }

        public override double MaxLabelLength
        {
            get
            {
                return VerticalBreakerEditorState.MAX_BREAKER_HEIGHT * BreakerNumberWithPoles;
            }
        }
    }
}
