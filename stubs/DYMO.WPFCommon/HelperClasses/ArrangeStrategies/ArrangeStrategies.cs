// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): z-order arrangement of label objects.
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.Controls;

namespace DYMO.WPFCommon.HelperClasses.ArrangeStrategies
{
    /// <summary>Z-order moves offered by the editor.</summary>
    public enum ELabelObjectArrangeType
    {
        BringToFront,
        Forward,
        Backward,
        SendToBack
    }

    /// <summary>
    /// Decides whether and how a label object moves in the z-order.
    /// </summary>
    public interface IArrangeStrategy
    {
        void Arrange(DieCutLabel label, LabelObject toArrange, ELabelObjectArrangeType type);

        bool CanArrange(ELabelObjectArrangeType param, EditObjectFrameList frameList);
    }

    /// <summary>
    /// A run of Length consecutive indexes starting at Location.
    /// </summary>
    public struct Range
    {
        public Range(int location, int length)
            : this()
        {
            Location = location;
            Length = length;
        }

        public int Location { get; private set; }

        public int Length { get; private set; }

        /// <summary>First index after the range.</summary>
        public int NextIndex
        {
            get { return Location + Length; }
        }
    }
}
