/*
 * Holds the pipe-marking editor's settings on top of the shared auto-layout editor state: the
 * chosen label configuration, the flow direction and the pipe diameter. Both enum settings are
 * kept as their names in the base class's named property store and parsed back on every read,
 * while the diameter is kept in TWIPS. The current configuration is found by matching each entry's
 * Type against the stored name, and Clone gives the label factory a snapshot to compare later
 * edits with.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.PipeMarking.Configurations;

namespace DYMO.Rhino.PipeMarking
{
	[Serializable]
    public class PipeMarkingEditorState : AutoLayoutEditorState, ICloneable
    {
		/// <summary>
		/// Diameter limits of 0.75 to 10 inches, given in both DIPS and TWIPS.
		/// </summary>
		public static readonly double MIN_PIPE_DIAMETER_DIPS = LengthConverters.ToDIPS(0.75, MeasureUnits.Inches);

		public static readonly double MAX_PIPE_DIAMETER_DIPS = LengthConverters.ToDIPS(10, MeasureUnits.Inches);

        public static readonly double MIN_PIPE_DIAMETER_TWIPS = LengthConverters.ToTWIPS(0.75, MeasureUnits.Inches);

        public static readonly double MAX_PIPE_DIAMETER_TWIPS = LengthConverters.ToTWIPS(10, MeasureUnits.Inches);

        private ObservableCollection<IPipeMarkingConfiguration> _labelConfigurations;
        /// <summary>
        /// Built on first access with one instance per configuration, four ASME entries then two
        /// others; later reads return the same collection.
        /// </summary>
        public ObservableCollection<IPipeMarkingConfiguration> LabelConfigurations =>
            _labelConfigurations ?? (_labelConfigurations = new ObservableCollection<IPipeMarkingConfiguration>
            {
                new ASME01Configuration(),
                new ASME02Configuration(),
                new ASME03Configuration(),
                new ASME04Configuration(),
                new Other01Configuration(),
                new Other02Configuration()
            });

        public IPipeMarkingConfiguration CurrentLabelConfiguration
        {
            // Returns null when no entry's Type equals the stored value. The setter stores only
            // value.Type, so a null value throws NullReferenceException.
            get { return LabelConfigurations.FirstOrDefault(pipe => pipe.Type == LabelConfiguration); }
            set
            {
                LabelConfiguration = value.Type;
                OnPropertyChanged("CurrentLabelConfiguration");
            }
        }

        public EPipeConfiguration LabelConfiguration
        {
            // Enum.Parse throws if the stored string is not a member name; storing
            // value.ToString() in the setter keeps the round trip valid.
            get { return (EPipeConfiguration)Enum.Parse(typeof(EPipeConfiguration), GetValue<string>("LabelConfiguration")); }
            set { SetValue("LabelConfiguration", value.ToString()); }
        }

        public EFlowDirection FlowDirection
        {
            get { return (EFlowDirection) Enum.Parse(typeof (EFlowDirection), GetValue<string>("FlowDirection")); }
            set { SetValue("FlowDirection", value.ToString()); }
        }

        public double PipeDiameter
        {
            get { return GetValue<double>("PipeDiameter"); }
            set { SetValue("PipeDiameter", value); }
        }

        public PipeMarkingEditorState() : base("PipeMarkingEditor") { }

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            AddProperty("LabelConfiguration", EPipeConfiguration.ASME01.ToString());
            AddProperty("FlowDirection", EFlowDirection.Right.ToString());
            // The default diameter of 0.75 inch is stored in TWIPS, the same unit as
            // MIN_PIPE_DIAMETER_TWIPS, and compared with LengthConverters.CompareTWIPS64.
            AddProperty("PipeDiameter", LengthConverters.ToTWIPS(0.75, MeasureUnits.Inches), LengthConverters.CompareTWIPS64);
        }

        #region ICloneable
		public object Clone()
		{
			// The clone starts with the same editor name as any new instance and then receives
			// this instance's property values.
			var clone = new PipeMarkingEditorState();
            CopyPropertiesToOther(clone);
			return clone;
		}
		#endregion 
    }
}
