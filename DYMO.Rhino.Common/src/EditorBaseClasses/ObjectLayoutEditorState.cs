/*
 * Editor state for object-layout labels. It registers orientation and label length as state
 * properties and derives leader and trailer margins from the current SKU. The SKU service comes
 * from the service locator on first use and is cached. The label length defaults to a continuous
 * length minus the margins, or to the die-cut height. LabelLengthWithMargins converts between the
 * two forms through CurrentLeaderTrailerValue.
 */
using DYMO.Common;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.DLS.Runtime;
using Microsoft.Practices.ServiceLocation;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    public class ObjectLayoutEditorState : EditorState
    {
        #region Private Fields

        private ISKUService _skuService;

        #endregion Private Fields

        #region Protected Properties

        protected ISKUService SKUService
        {
            get
            {
                // Resolved once and cached, so the service locator must be configured before the
                // first access.
                if (_skuService == null)
                {
                    _skuService = ServiceLocator.Current.GetInstance<ISKUService>();
                }
                return _skuService;
            }
        }

        protected IConsumable CurrentSKU
        {
            get { return SKUService.CurrentSKU; }
        }

        #endregion Protected Properties

        #region Public Constructors

        public ObjectLayoutEditorState(string editorName) : base(editorName)
        {
            Orientation = PaperOrientation.Portrait;
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            AddProperty<PaperOrientation>(ORIENTATION);

            // 2 inches is 2880 TWIPS. With a 24 DIP leader (360 TWIPS) and a symmetric label, the
            // margin is 720, giving a default length of 2160.
            double label_length = DEFAULT_CONTINUOUS_LENGTH - CurrentLeaderTrailerValue();

            // Die-cut labels take the SKU height directly, and their margin value is 0.
            if (CurrentSKU.IsDieCut)
            {
                label_length = CurrentSKU.Dimensions.Height;
            }

            // CompareTWIPS is passed as this property's comparison.
            AddProperty<double>(LABEL_LENGTH, label_length, LengthConverters.CompareTWIPS);
        }

        #endregion Protected Methods

        #region Public Properties

        /// <summary>
        /// 1 and 20 inches, stored in TWIPS.
        /// </summary>
        public static readonly double MIN_DISTANCE = LengthConverters.ToTWIPS(1, MeasureUnits.Inch);
        public static readonly double MAX_DISTANCE = LengthConverters.ToTWIPS(20, MeasureUnits.Inch);
        public static readonly double DEFAULT_CONTINUOUS_LENGTH = LengthConverters.ToTWIPS(2, MeasureUnits.Inch);
        public static string LABEL_LENGTH = "LabelLength";

        protected double Leader
        {
            get { return SKUService.CurrentMargin.Left; }
        }

        protected double Trailer
        {
            get { return SKUService.CurrentMargin.Right; }
        }

        public double LabelLength
        {
            get { return GetValue<double>(LABEL_LENGTH); }
            set { SetValue<double>(LABEL_LENGTH, value); }
        }

        /// <summary>
        /// The label length with the margins.
        /// </summary>
        public double LabelLengthWithMargins
        {
            get { return LabelLength + CurrentLeaderTrailerValue(); }
            set
            {
                double val = value - CurrentLeaderTrailerValue();
                // A negative result clamps to 1, not 0. For example, 300 - 720 gives 1; an exact 0
                // is kept.
                if (val < 0)
                {
                    val = 1;
                }

                LabelLength = val;
            }
        }

        public double CurrentLeaderTrailerValue()
        {
            // Die-cut labels carry no leader or trailer.
            if (CurrentSKU.IsDieCut)
            {
                return 0.0d;
            }
            // Margins come in DIPs and are converted to TWIPS, 15 TWIPS per DIP.
            double total = DYMO.Common.LengthConverters.DipsToTwips(Leader);
            // A symmetric label uses the leader on both ends; otherwise the total is leader plus
            // trailer.
            if (SymmetricLabel)
            {
                total *= 2;
            }
            else
            {
                total += DYMO.Common.LengthConverters.DipsToTwips(Trailer);
            }
            return total;
        }

        public PaperOrientation Orientation
        {
            get { return GetValue<PaperOrientation>(ORIENTATION); }
            set { SetValue(ORIENTATION, value); }
        }

        /// <summary>
        /// A plain field rather than a registered state property; it defaults to true.
        /// </summary>
        private bool _isAutoResize = true;
        public bool IsAutoResize
        {
            get { return _isAutoResize; }
            set
            {
                _isAutoResize = value;
                OnPropertyChanged("IsAutoResize");
            }
        }

        /// <summary>
        /// Derived states can override this to keep mappings when orientation changes.
        /// </summary>
        public virtual bool ClearMappingsOnOrientationChange
        {
            get { return true; }
        }
        #endregion Public Properties
    }
}
