using System;
using System.Windows;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels.LabelFactories;

namespace DYMO.Rhino.Common.Labels
{
    /// <summary>
    /// Base of the label factories. The editor state and cassette come from SourceStrategy: the
    /// current ones of the services unless SetLabelFactory or a subclass puts in others.
    /// </summary>
    public abstract class BaseLabelFactory<T> : ILabelFactory where T : EditorState
    {
        private ILabelFactorySource<T> _sourceStrategy = new ServiceFactorySource<T>();

        protected BaseLabelFactory()
        {
            OrientationMethod = EOrientationMethod.EditorState;
        }

        protected ILabelFactorySource<T> SourceStrategy
        {
            get { return _sourceStrategy; }
            set { _sourceStrategy = value; }
        }

        protected T EditorState
        {
            get { return SourceStrategy.EditorState; }
        }

        protected IConsumable CurrentSKU
        {
            get { return SourceStrategy.CurrentDZSKU; }
        }

        /// <summary>
        /// How Orientation is chosen.
        /// </summary>
        protected EOrientationMethod OrientationMethod { get; set; }

        /// <summary>
        /// The orientation new labels get. Taken from the editor state's Orientation property when
        /// the method says so; a state without one falls back to the cassette's default.
        /// </summary>
        protected virtual PaperOrientation Orientation
        {
            get
            {
                switch (OrientationMethod)
                {
                    case EOrientationMethod.Portrait:
                    case EOrientationMethod.CenteredRightInTextOrientation:
                    case EOrientationMethod.FitSignFeed:
                        return PaperOrientation.Portrait;
                    case EOrientationMethod.Landscape:
                        return PaperOrientation.Landscape;
                    default:
                        if (EditorState.IsCoreProperty(EditorBaseClasses.EditorState.ORIENTATION))
                        {
                            return EditorState.GetValue<PaperOrientation>(EditorBaseClasses.EditorState.ORIENTATION);
                        }
                        return CurrentSKU.DefaultOrientation;
                }
            }
        }

        /// <summary>
        /// Text colour of the cassette.
        /// </summary>
        protected Color ForegroundColor
        {
            get { return CurrentSKU.Colors.ForegroundColor; }
        }

        protected abstract IPaperInfo PaperInfo { get; }

        protected abstract LabelInfo LabelInfo { get; }

        public abstract Rect PrintableArea { get; }

        public abstract Label Create();

        public abstract void Update(Label label);

        /// <summary>
        /// Puts the objects a new label starts with onto it.
        /// </summary>
        protected abstract void AddDefaultObjects(Label label);

        /// <summary>
        /// Builds from the given state and cassette from now on. A state of another type (such as
        /// the plain state read from a job file) is copied into a new state of type T first.
        /// </summary>
        public virtual void SetLabelFactory(EditorState editorState, IConsumable sku)
        {
            SourceStrategy = new ParameterFactorySource<T>(ToFactoryState(editorState), sku);
        }

        protected static T ToFactoryState(EditorState state)
        {
            T typed = state as T;
            if (typed != null || state == null)
            {
                return typed;
            }
            // States with a parameterless constructor know their editor name; the others are
            // given the source's.
            typed = typeof(T).GetConstructor(Type.EmptyTypes) != null
                ? (T)Activator.CreateInstance(typeof(T))
                : (T)Activator.CreateInstance(typeof(T), state.EditorName);
            state.CopyPropertiesToOther(typed);
            return typed;
        }
    }
}
