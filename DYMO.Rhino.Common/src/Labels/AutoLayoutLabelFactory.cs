using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels.LabelFactories;

namespace DYMO.Rhino.Common.Labels
{
    /// <summary>
    /// Base of the factories that lay out all objects of a label themselves from an auto-layout
    /// state (ports, connectors, breakers...), on a length worked out from the state. Landscape
    /// unless a subclass chooses otherwise; every update lays the objects out again.
    /// </summary>
    public abstract class AutoLayoutLabelFactory<T> : VariableLengthLabelFactory<T> where T : AutoLayoutEditorState
    {
        protected AutoLayoutLabelFactory()
        {
            OrientationMethod = EOrientationMethod.Landscape;
        }

        /// <summary>
        /// The objects of the label being laid out.
        /// </summary>
        protected DieCutObjectInfoCollection LabelObjects { get; set; }

        protected virtual double FontSize
        {
            get { return EditorState.FontSize; }
        }

        protected virtual FontInfo.Style FontStyle
        {
            get { return EditorState.FontStyle; }
        }

        /// <summary>
        /// The label length plus leader and trailer, in twips; a symmetric label has the leader at
        /// both ends.
        /// </summary>
        protected override double LabelLengthWithMargins
        {
            get
            {
                double trailer = EditorState.SymmetricLabel ? Leader : Trailer;
                return LabelLength + LengthConverters.DipsToTwips(Leader) + LengthConverters.DipsToTwips(trailer);
            }
        }

        /// <summary>
        /// Text in the label font at the factory's size and style, in the cassette's text colour.
        /// </summary>
        protected StyledText StyledText(string text)
        {
            return new StyledText(text, new TextStyle(new FontInfo(RhinoFonts.LabelFontName, FontSize, FontStyle), ForegroundColor), null);
        }

        public override void Update(Label label)
        {
            base.Update(label);
            AddDefaultObjects(label);
        }

        /// <summary>
        /// Updates the label for the given state and cassette instead of the current ones.
        /// </summary>
        public virtual void Update(Label label, EditorState state, IDZConsumable sku)
        {
            ILabelFactorySource<T> originalSource = SourceStrategy;
            SourceStrategy = new ParameterFactorySource<T>(ToFactoryState(state), sku);
            try
            {
                Update(label);
            }
            finally
            {
                SourceStrategy = originalSource;
            }
        }

        /// <summary>
        /// The layout does not depend on the mapped data, so a preview label needs nothing more.
        /// </summary>
        public virtual void UpdateLabelAfterMapDataForPreview(Label label, AutoLayoutEditorState state, IDZConsumable sku)
        {
        }
    }
}
