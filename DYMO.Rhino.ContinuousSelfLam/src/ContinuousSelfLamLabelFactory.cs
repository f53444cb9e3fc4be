using System.Windows;
using DYMO.Rhino.Common.Labels;

namespace DYMO.Rhino.ContinuousSelfLam
{
    /// <summary>
    /// Contains the label factory for <see cref="ContinuousSelfLamLabelType"/>
    /// </summary>
    public class ContinuousSelfLamLabelFactory : ObjectLayoutLabelFactory
    {
        /// <summary>
        /// Returns the Prinatblearea to be used by ObjectLayouteditorstate tocalulate label length
        /// </summary>
        public override Rect PrintableArea
        {
            get
            {
                Rect rect = base.PrintableArea;                

                // Keeps the X and width, moves the top down by one unit and uses half the height
                // less the original Y. Example: a base area at Y=2 with height 40 gives Y=3 and
                // height 18.
                return (new Rect(rect.X, rect.Y + 1, rect.Width, rect.Height / 2 - rect.Y));
            }
        }
    }
}
