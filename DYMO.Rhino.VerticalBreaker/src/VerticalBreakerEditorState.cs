using System;
using DYMO.Common;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Misc;

namespace DYMO.Rhino.VerticalBreaker
{
    /// <summary>
    /// Editor state class for vertical breakers.
    /// Keep track of breaker list, break length, breaker height and other properties
    /// that are specific for vertical breaker label.
    /// </summary>
    [Serializable]
    public class VerticalBreakerEditorState : BaseBreakerEditorState, ICloneable
    {
        /// <summary>
        /// Five breakers are laid out when no other count is given by the base state's
        /// initialization.
        /// </summary>
        public const int DEFAULT_BREAKER_NUMBER = 5;

        public static readonly int MIN_NUMBER_OF_BREAKERS = 1;
        public static readonly int MAX_NUMBER_OF_BREAKERS = 99;
        /// <summary>
        /// Heights are kept in twips, so 0.25 in is 360 twips and 5 in is 7200 twips.
        /// </summary>
        public static readonly double MIN_BREAKER_HEIGHT = LengthConverters.ToTWIPS(0.25);
        public static readonly double MAX_BREAKER_HEIGHT = LengthConverters.ToTWIPS(5);
        public static readonly int MAX_NUMBER_OF_POLES = 3; // Currently, maximum pole number is 3. But, it can be increased if it is needed.

        /// <summary>
        /// Every breaker starts one inch (1440 twips) tall; the name passed to base matches the
        /// editor key used by the label type and view model.
        /// </summary>
        public VerticalBreakerEditorState()
            : base("VerticalBreakerEditor")
        {
            BreakerLength = LengthConverters.ToTWIPS(1);
        }

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            InitDefaultBreakerList(DEFAULT_BREAKER_NUMBER);
        }

        #region ICloneable implementation

        public object Clone()
        {
            // The clone is built with the default constructor, so its defaults are overwritten by
            // the copied properties below.
            var clone = new VerticalBreakerEditorState();

            // copy all base properties
            CopyPropertiesToOther(clone);

            // create new breaker dictionary
            CreateBreakerList();
            // The breaker list is cloned rather than shared, so edits to the copy leave this
            // state's breakers untouched.
            clone.BreakerList = BreakerList.Clone() as BreakerList;

            return clone;
        }

        #endregion // ICloneable implementation
    }
}
