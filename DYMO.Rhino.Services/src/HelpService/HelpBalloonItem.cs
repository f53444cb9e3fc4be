/*
 * Identifies a hidden help balloon by its parent and element names. It is serialized to XML as
 * part of HelpBalloonCache's list and compared field by field when the cache is searched.
 */
using System;

namespace DYMO.Rhino.Services.HelpService
{
    [Serializable]
    public class HelpBalloonItem : IEquatable<HelpBalloonItem>
    {
        #region Properties

        public string Parent { get; set; }
        public string Element { get; set; }

        #endregion

        #region IEquatable<HelpBalloonItem> Members
        public bool Equals(HelpBalloonItem other)
        {
            bool result = false;
            if (this.Parent == other.Parent && this.Element == other.Element)
                result = true;
            return result;
        }
        #endregion
    }
}
