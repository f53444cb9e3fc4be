/*
 * Keeps each flag object and its linked copy one flag-plus-gap apart. A copy is named after its
 * source plus "Copy" and carries the source's name in LinkedObjectName, which is how GetRanges and
 * FindObjectsLinkedTo pair them. CreateMirroredObject and UpdateMirroredObjectBounds place copies
 * from their sources. UpdateObjectBounds works the other way: it places sources from their copies
 * and moves every unpaired object to the label center. LabelObjectRect sizes the editor view from
 * the main window.
 */
namespace DYMO.Rhino.Flag
{
    using DYMO.Common;
    using DYMO.DLS.Runtime;
    using System;
    using System.Linq;

    using Rect = System.Windows.Rect;

    public static class FlagObjectCopiers
    {
        /// <summary>
        /// This equals the factory's PrintableArea.X when the flag length is not negative.
        /// </summary>
        private static double MirroredObjectLeftShift(FlagEditorState editorState)
        {
            return editorState.NoMarginsFlagLengthDIPS + editorState.CenterCableGapLengthDIPS;
        }

        public static void CreateMirroredObject(DieCutLabel label,
            DieCutLabel.ObjectInfo sourceObjectInfo, FlagEditorState editorState, Rect printableArea)
        {
            if(sourceObjectInfo == null)
                return;

            // The source stays in place; only the clone is renamed, linked and added.
            var objToMirror = sourceObjectInfo.LabelObject.Clone() as LabelObject;
            objToMirror.Name = objToMirror.Name + "Copy";
            objToMirror.LinkedObjectName = sourceObjectInfo.LabelObject.Name;

            Rect mirroredObjectLocation = MirroredObjectBounds(label, sourceObjectInfo, MirroredObjectLeftShift(editorState), printableArea);

            // Add mirrored copy to label
            DieCutLabel.ObjectInfo newObjectInfo =
                new DieCutLabel.ObjectInfo(objToMirror, mirroredObjectLocation);

            // The count is taken before insertion. With the center line at index 0, a first copy
            // goes to index 1.
            int mirrorCount = label.LinkedObjects.Count();

            label.ObjectInfos.Insert(mirrorCount + 1, newObjectInfo);
        }

        public static Rect MirroredObjectBounds(DieCutLabel label, DieCutLabel.ObjectInfo sourceObjectInfo, double circumferenceWithFlagLength, Rect printableArea)
        {
            // Only X changes, moving left by the shift; nothing is flipped, and Y and the size
            // stay as in the source.
            Rect bounds = sourceObjectInfo.Bounds.Clone();

            // Mirror it
            bounds.X = MirroredXLocation(bounds.X, circumferenceWithFlagLength);

            return bounds;
        }

        public static double MirroredXLocation(double source, double circumferenceWithFlagLength)
        {
            // Example: a source at X 180 with a shift of 150 gives 30.
            source = source - circumferenceWithFlagLength;

            return source;
        }

        public static void DeleteMirroredObject(DieCutLabel label, string sourceObjectName)
        {
            // Matches are copied to an array before any Remove call, so the loop runs over a fixed
            // set.
            DieCutLabel.ObjectInfo[] mirroredObjs =
                label.FindObjectsLinkedTo(sourceObjectName).ToArray();

            foreach(DieCutLabel.ObjectInfo mirroredObj in mirroredObjs)
            {
                label.Remove(mirroredObj.LabelObject);
            }
        }

        public static void UpdateMirroredObjectBounds(
            DieCutLabel label,
            DieCutLabel.ObjectInfo sourceObjectInfo,
            FlagEditorState editorState,
            Rect PrintableArea)
        {
            DieCutLabel.ObjectInfo[] mirroredObjs =
                label.FindObjectsLinkedTo(sourceObjectInfo.LabelObject.Name).ToArray();

            foreach(DieCutLabel.ObjectInfo mirroredObj in mirroredObjs)
            {
                // Every copy of the source receives the same bounds.
                Rect bounds = MirroredObjectBounds(
                    label,
                    sourceObjectInfo, MirroredObjectLeftShift(editorState), PrintableArea);

                label.Move(mirroredObj.LabelObject, bounds);
            }
        }

		public static void UpdateObjectBounds(
			DieCutLabel label,
			DieCutLabel.ObjectInfo sourceObjectInfo,
			FlagEditorState editorState)
		{
			var processedObjBoundsNames = new System.Collections.Generic.List<string>();
			var linkedObjectInfos = label.LinkedObjects.ToList();

			foreach (var linkedObjectInfo in linkedObjectInfos)
			{
				// The source is found through the copy's LinkedObjectName, and First throws if no
				// object has that name.
				var lblObjInfo = label.ObjectInfos.First(oi => oi.LabelObject.Name == linkedObjectInfo.LabelObject.LinkedObjectName);
				// The shift is the reverse of the mirroring. Example: a copy at X 30 with a shift
				// of 150 puts the source at 180.
				var bounds = UpdatedObjectBounds(linkedObjectInfo.Bounds, MirroredObjectLeftShift(editorState));
				label.Move(lblObjInfo.LabelObject, bounds);

                // Keep track of which objects we moved
                processedObjBoundsNames.Add(linkedObjectInfo.LabelObject.Name);
                processedObjBoundsNames.Add(lblObjInfo.LabelObject.Name);
			}

            // Make sure all other objects are in the center.
            var otherObjectInfos = label.ObjectInfos.Where(oi => processedObjBoundsNames.IndexOf(oi.LabelObject.Name) == -1).ToArray();

            foreach (var objInfo in otherObjectInfos)
            {
                // Objects outside any pair, such as the center line, get their left edge on the
                // middle of the cable wrap.
                var labelCenter = editorState.LeftFlagLengthDIPS + editorState.CableCircumferenceDIPS / 2.0;
                var bounds = UpdatedObjectBoundsToCenter(objInfo.Bounds, labelCenter); 
                label.Move(objInfo.LabelObject, bounds);
            }
		}

        public static Rect UpdatedObjectBounds(Rect sourceBounds, double circumferenceWithFlagLength)
        {
            Rect bounds = new Rect(sourceBounds.X, sourceBounds.Y, sourceBounds.Width, sourceBounds.Height);
            bounds.X = bounds.X + circumferenceWithFlagLength;

            return bounds;
        }

        public static Rect UpdatedObjectBoundsToCenter(Rect sourceBounds, double labelCenter)
        {
            // The left edge is placed on the center rather than centering the object on it; Y and
            // size are kept.
            return new Rect(labelCenter, sourceBounds.Y, sourceBounds.Width, sourceBounds.Height);
        }

        public static Rect LabelObjectRect(DieCutLabel dcl, Rect printableArea, double leader, bool isHowFullLabel = false)
        {
            // Needs Application.Current.MainWindow. The view is 70% of the window height. Example:
            // a window 1000 high gives 700, with Y at -233.3.
            double labelEditorHeight = System.Windows.Application.Current.MainWindow.ActualHeight * 0.7;
            double labelEditorWidth = System.Windows.Application.Current.MainWindow.ActualWidth;

            System.Windows.Size labelShapeSize = dcl.LabelInfo.GetLabelShapeSize();

            if(!isHowFullLabel)
            {
                // The view starts at the printable X less the leader and is as wide as the longest
                // allowed flag plus 20.
                return new Rect(printableArea.X - leader,
                                -(labelEditorHeight / 3.0),
                                LengthConverters.TwipsToDips(FlagEditorState.MAX_FLAGLENGTH) + 20.0,
                                labelEditorHeight);
            }
            else
            {
                // The full-label view starts at 0 and uses the label shape's own size.
                return new Rect(0.0,
                    -(labelEditorHeight / 3.0),
                    labelShapeSize.Width,
                    labelShapeSize.Height);
            }
        }
    }
}
