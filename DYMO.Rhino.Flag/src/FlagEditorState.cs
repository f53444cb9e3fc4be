/*
 * Holds the flag editor's settings. The cable diameter, outline and cable type live in the base
 * property store, while the flag length is kept only inside the total label length. The
 * FlagLengthDIPS and CableDiameter setters write that total as two flag lengths plus the cable
 * circumference. The FlagLengthDIPS getter reverses that sum, so changing either value rewrites
 * LabelLengthWithMargins. The other length properties derive from these values and from Leader and
 * Trailer, and the setters raise preview and changed notifications for what they affect.
 */
namespace DYMO.Rhino.Flag
{
    using DYMO.Common;
    using DYMO.Rhino.Common.EditorBaseClasses;
    using DYMO.WPFCommon.Controls;
    using System;

    [Serializable]
    public class FlagEditorState : ObjectLayoutEditorState, ICloneable
	{
#region Fields

        /// <summary>
        /// Limits are converted to twips, the unit in which the diameter and the total label length
        /// are stored.
        /// </summary>
        public static readonly double MIN_CABLE_DIAMETER = LengthConverters.DipsToTwips(CableDiameters.MinFlagDiameter);
        public static readonly double MAX_CABLE_DIAMETER = LengthConverters.DipsToTwips(CableDiameters.MaxFlagDiameter);
        public static readonly double MIN_FLAGLENGTH = LengthConverters.ToTWIPS(11.1, MeasureUnits.Millimeter);
        public static readonly double MAX_FLAGLENGTH = LengthConverters.ToTWIPS(10.0, MeasureUnits.Inch);
		#endregion Fields

		#region Constructors

		public FlagEditorState(): base("FlagEditor")
		{
			this.SymmetricLabel = false;
            // This goes through SetLabelLength, so it sets the starting total label length using
            // whatever diameter the store holds at this point.
            this.FlagLengthDIPS = LengthConverters.ToDIPS(1.25, MeasureUnits.Inch);
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source"></param>
		public FlagEditorState(EditorState source): this()
		{
			// Properties copied from the source overwrite the defaults set by this().
			source.CopyPropertiesToOther(this);
		}

		#endregion Constructors

		/// <summary>
		/// Initialize the settable properties for the core,
		/// this will initialize all the properties defined in it.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			this.AddProperty<bool>("ShowOutline");
			// The diameter default is the Large cable's associated value, read as millimetres,
			// stored in twips and compared with CompareTWIPS.
			this.AddProperty<ECableSize>("CableType", ECableSize.Large);
            this.AddProperty<double>("CableDiameter",
                LengthConverters.ToTWIPS(Tools.GetAssociatedValue(ECableSize.Large), MeasureUnits.Millimeter), 
                LengthConverters.CompareTWIPS);
		}

		public override void ResetValue(string propertyName, EditorState source)
		{
			base.ResetValue(propertyName, source);
			// The source must be a FlagEditorState or the cast throws. The flag length is copied
			// in addition to whatever the base resets.
			this.FlagLengthDIPS = ((FlagEditorState)source).FlagLengthDIPS;
		}

		#region Properties

		/// <summary>
		/// Gets or sets whether the shape of the die cut label is visible
		/// </summary>
		public bool ShowOutline
		{
			get
			{
				return GetValue<bool>("ShowOutline");
			}
			set
			{
				SetValue<bool>("ShowOutline", value);
			}
		}

		/// <summary>
		/// Gets or sets the current setting the size of the cable
		/// </summary>
		public ECableSize CableType
		{
			get
			{
				return GetValue<ECableSize>("CableType");
			}
			set
			{
				SetValue<ECableSize>("CableType", value);
				// Only LabelLength notifications are raised here; the diameter itself is not
				// changed.
				OnPreviewPropertyChanged(nameof(this.LabelLength));
                OnPropertyChanged(nameof(this.LabelLength));
            }
		}

		/// <summary>
		/// Gets or sets the calculated value of the diameter
		/// </summary>
		public double CableDiameter
		{
			get
			{
				return GetValue<double>("CableDiameter");
			}
			set
			{
                // The flag length is read before the new diameter is stored. FlagLengthDIPS is
                // derived from the total minus the circumference, so reading it afterwards would
                // give a different flag length. Capturing it first keeps the flags the same length
                // while the total grows or shrinks with the circumference.
                double currentFlagLengthTWIPS = NoMarginsFlagLengthTWIPS + CurrentLeaderTrailerValue();

                OnPreviewPropertyChanged(nameof(this.CableDiameter));

                SetValue<double>("CableDiameter", value);

                SetLabelLength(currentFlagLengthTWIPS, CableCircumference);

                OnPropertyChanged(nameof(this.CableDiameter));

                OnPreviewPropertyChanged(nameof(this.CableCircumference));
                OnPropertyChanged(nameof(this.CableCircumference));
                OnPreviewPropertyChanged(nameof(this.CableCircumferenceDIPS));
                OnPropertyChanged(nameof(this.CableCircumferenceDIPS));
			}
		}
        protected double CableCircumference
        {
            get 
            {
                // The result is in twips, because the diameter is stored in twips.
                return this.CableDiameter * Math.PI;
            }
        }

		public double CableCircumferenceDIPS
		{
			get 
            {
                return LengthConverters.TwipsToDips(this.CableCircumference);
			}
        }

        public double NoMarginsFlagLengthDIPS
        {
            get
            {
                // Example: FlagLengthDIPS 120 with Leader 10 and Trailer 5 gives 105. Leader and
                // Trailer are subtracted as if they were DIPs.
                return this.FlagLengthDIPS - (double)this.Leader - (double)this.Trailer;
            }
        }

        public double NoMarginsFlagLengthTWIPS
        {
            get
            {
                return LengthConverters.DipsToTwips(NoMarginsFlagLengthDIPS);
            }
        }

        public double LeftFlagLengthDIPS
        {
            get
            {
                return this.FlagLengthDIPS - (double)this.Leader;
            }
        }

        public double RightFlagLengthDIPS
        {
            get
            {
                return this.FlagLengthDIPS - (double)this.Trailer;
            }
        }

        public double CenterCableGapLengthDIPS
        {
            get
            {
                // The gap between the two flags is the circumference plus the leader/trailer
                // value, converted from twips.
                return this.CableCircumferenceDIPS + LengthConverters.TwipsToDips(this.CurrentLeaderTrailerValue());
            }
        }

        public double FlagLengthDIPS
        {
            get
            {
                // This inverts SetLabelLength. Example: a total of 300 DIPs with a 60 DIP
                // circumference gives (300 - 60) / 2 = 120.
                return (LengthConverters.TwipsToDips(this.LabelLengthWithMargins) - this.CableCircumferenceDIPS) / 2.0;
            }
            set
            {                
                SetLabelLength(LengthConverters.DipsToTwips(value), CableCircumference);

                OnPreviewPropertyChanged(nameof(this.FlagLengthDIPS));
                OnPropertyChanged(nameof(this.FlagLengthDIPS));
            }
        }

        private void SetLabelLength(double fullFlagLength, double cableCircumference)
        {
            // Both flags get the same length, with the cable wrap between them.
            this.LabelLengthWithMargins = fullFlagLength + fullFlagLength + cableCircumference;
        }

		#endregion Properties

		/// <summary>
		/// Makes a clone of the editor state and returns it.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
            // FlagLengthDIPS is applied using the clone's diameter at that moment, before the
            // source's properties are copied in.
            FlagEditorState cobj = new FlagEditorState() { FlagLengthDIPS = this.FlagLengthDIPS };
			this.CopyPropertiesToOther(cobj);

			return cobj;
		}
	}
}
