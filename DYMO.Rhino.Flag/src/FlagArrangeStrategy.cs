/*
 * Keeps z-order changes on a flag label paired. The label's objects are split into originals,
 * which have no LinkedObjectName, and linked copies, and each arrange step moves an object and its
 * counterpart, each within its own side. GetRanges finds both sides for Arrange and CanArrange.
 * Arrange then makes one MoveObjectIndex call per side, and CanArrange decides from where the
 * selected object sits among the originals. A ShapeObject named CenterLine belongs to neither
 * side.
 */
namespace DYMO.Rhino.Flag
{
	using DYMO.Common;
	using DYMO.DLS.Runtime;
	using DYMO.WPFCommon.Controls;
	using DYMO.WPFCommon.HelperClasses.ArrangeStrategies;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Handles arranging for a flag label
	/// </summary>
	public class FlagArrangeStrategy : IArrangeStrategy
	{
		/// <summary>
		/// Each side is taken as one block that starts at the index of its first matching object,
		/// with the number of matches as its length. Example: [CenterLine, A, B, ACopy, BCopy]
		/// gives left (1, 2) and right (3, 2). If the counts differ or there are no originals, both
		/// ranges are (0, 0), and callers treat that as nothing to arrange.
		/// </summary>
		private static void GetRanges(IList<LabelObject> labelObjects,
			out Range leftRange, out Range rightRange)
		{
			LabelObject[] leftRangeObjects =
				labelObjects.Where(lo => (string.IsNullOrEmpty(lo.LinkedObjectName)) & !(lo is ShapeObject && lo.Name == "CenterLine")).ToArray();

			LabelObject[] rightRangeObjects =
				labelObjects.Where(lo => (!string.IsNullOrEmpty(lo.LinkedObjectName)) & !(lo is ShapeObject && lo.Name == "CenterLine")).ToArray();

			if (leftRangeObjects.Length > 0 && leftRangeObjects.Length == rightRangeObjects.Length)
			{
				leftRange = new Range(labelObjects.IndexOf(leftRangeObjects[0]), leftRangeObjects.Length);
				rightRange = new Range(labelObjects.IndexOf(rightRangeObjects[0]), rightRangeObjects.Length);
			}
			else
			{
				leftRange = new Range(0, 0);
				rightRange = new Range(0, 0);
			}
		}

        public void Arrange(DieCutLabel label, LabelObject toArrange, ELabelObjectArrangeType type)
        {
            List<LabelObject> lblObj = label.LabelObjects.ToList();

            Range leftRange, rightRange;
            GetRanges(lblObj, out leftRange, out rightRange);
            if (leftRange.Length == 0)
                return;

            List<LabelObject> leftList = lblObj.GetRange(leftRange.Location, leftRange.Length);
            List<LabelObject> rigthList = lblObj.GetRange(rightRange.Location, rightRange.Length);

            // A selected copy is resolved to its original by name. The counterpart is then the
            // object whose LinkedObjectName equals the original's name. If either lookup fails,
            // the call ends without moving anything.
            LabelObject leftObject = string.IsNullOrEmpty(toArrange.LinkedObjectName) ? toArrange : leftList.FirstOrDefault(obj => obj.Name == toArrange.LinkedObjectName);
            int leftIndex = leftList.IndexOf(leftObject);
            int rigthIndex = rigthList.FindIndex(obj => leftObject != null && obj.LinkedObjectName == leftObject.Name);
            if (leftIndex < 0 || rigthIndex < 0)
                return;

            // Both moves stay inside their own range, so the first move does not shift the indices
            // used by the second.
            switch (type)
            {
                case ELabelObjectArrangeType.BringToFront:
                    label.MoveObjectIndex(leftRange.Location + leftIndex, leftRange.Location);
                    label.MoveObjectIndex(rightRange.Location + rigthIndex, rightRange.Location);
					break;
                case ELabelObjectArrangeType.Forward:
                    // Forward moves one step toward the range start (the front) and is clamped at
                    // the first slot of the range, so it never crosses into the other side.
                    label.MoveObjectIndex(leftRange.Location + leftIndex, System.Math.Max(leftRange.Location + leftIndex - 1, leftRange.Location));
                    label.MoveObjectIndex(rightRange.Location + rigthIndex, System.Math.Max(rightRange.Location + rigthIndex - 1, rightRange.Location));
                    break;
                case ELabelObjectArrangeType.SendToBack:
                    // NextIndex - 1 is used as the last slot of the range.
                    label.MoveObjectIndex(leftRange.Location + leftIndex, leftRange.NextIndex - 1);
                    label.MoveObjectIndex(rightRange.Location + rigthIndex, rightRange.NextIndex - 1);
                    break;
                case ELabelObjectArrangeType.Backward:
                    // Backward moves one step toward the back and is clamped to the last slot of
                    // the range.
                    label.MoveObjectIndex(leftRange.Location + leftIndex, System.Math.Min(leftRange.Location + leftIndex + 1, leftRange.NextIndex - 1));
                    label.MoveObjectIndex(rightRange.Location + rigthIndex, System.Math.Min(rightRange.Location + rigthIndex + 1, rightRange.NextIndex - 1));
                    break;
            }
        }
        
        /// <summary>
        /// Determines whether or not an object can be arranged
        /// </summary>
        /// <param name="param"></param>
        /// <param name="frameList">The Object Edit Frame list</param>
        /// <returns>true if can arrage</returns>
        public bool CanArrange(ELabelObjectArrangeType param, EditObjectFrameList frameList)
        {
            bool canArrange = true;

            if (frameList.CurrentLabel == null)
                return false;

            List<IObjectEditFrame<LabelObject>> selected = frameList.ObjectEditFramList.Where(oef => oef.IsSelected).ToList();

            // Only a single selected object can be arranged.
            if (selected.Count != 1)
            {
                canArrange = false;
            }
            else
            {
                LabelObject oToArrange = selected.First().LabelObject;
                List<LabelObject> lblObjs = frameList.CurrentLabel.LabelObjects.ToList();
                Range leftRange, rightRange;
                GetRanges(lblObjs, out leftRange, out rightRange);
                // Only the original side is checked. A selected copy has IndexOf -1, so both
                // branches give false, and with (0, 0) ranges leftList is empty, which also gives
                // false.
                List<LabelObject> leftList = lblObjs.GetRange(leftRange.Location, leftRange.Length);

                if (param == ELabelObjectArrangeType.BringToFront || param == ELabelObjectArrangeType.Forward)
                {
                    // Front and Forward need a slot in front (an index above 0). Back and Backward
                    // need one behind (an index below the last).
                    canArrange = leftList.IndexOf(oToArrange) > 0;
                }
                else
                {
                    canArrange = leftList.IndexOf(oToArrange) < (leftList.Count - 1);
                }
            }
            return canArrange;
        }
    }
}
