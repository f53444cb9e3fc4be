using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Labels;
using DYMO.Rhino.Common.Labels.LabelFactories;
using DYMO.WPFCommon.HelperClasses;


namespace DYMO.Rhino.CableWrap
{
   /// <summary>
   /// Cable Wrap specific label factory
   /// </summary>
   public class CableWrapLabelFactory : AutoLayoutLabelFactory<CableWrapEditorState>
   {
      #region Private Fields

      private const int NumberOfTextObjects = 4;
      private const double GapBetweenTextObjectsPTs = 2.5;

      private Rect _printableArea; //from Rhino 8.5

      #endregion

      #region Constructor
      /// <summary>
      /// Initializes a new instance of the <see cref="CableWrapLabelFactory"/> class.
      /// </summary>
      public CableWrapLabelFactory()
      {
         OrientationMethod = EOrientationMethod.FitSignFeed;
      }
      #endregion

      #region Properties

 
      /// <summary>
      /// Gets the cable diameter.
      /// </summary>
      /// <value>The cable diameter in Total Width Points (TWIPS).</value>
      protected double CableDiameter
      {
         get { return EditorState.GetCableDiameter(MeasureUnits.TWIPS); }
      }

      /// <summary>
      /// Gets or sets the text repeats.
      /// </summary>
      /// <value>The text repeats.</value>
      protected int TextRepeats
      {
         get
         {
            return EditorState.TextRepeats;
         }
         private set
         {
            EditorState.TextRepeats = value;
         }
      }

      protected bool IsTextRepeatsAutoValue
      {
         get
         {
            return EditorState.IsTextRepeatsAutoValue;
         }
      }
      public override Rect PrintableArea //From Rhino V8.5
      {
      get
         {
            return _printableArea;
         }
      }

      protected double ObjectLength
      {
         get
         {
            int minRepeat = IsTextRepeatsAutoValue ? EditorState.MinTextAutoRepeatNumber : this.TextRepeats;
            int maxRepeat = IsTextRepeatsAutoValue ? EditorState.MaxTextAutoRepeatNumber : this.TextRepeats;

            double gapTwips = LengthConverters.DipsToTwips(Utils.PointsToDip(GapBetweenTextObjectsPTs));
            double textSizeTwips = LengthConverters.DipsToTwips(Utils.PointsToDip(FontSize));

            // min object length for 1 “word” - note old formula had this same function
            return GetObjectHeightTwipsAndCount(
                 gapTwips, this.LabelLength, minRepeat, maxRepeat, textSizeTwips).Item1;
         }
      }
      #endregion

      #region Methods

      private static Tuple<double, int> GetObjectHeightTwipsAndCount(
          double gapTwips, double labelHeightTwips, int minTextRepeats, int maxTextRepeats,
          double textBoundsHeightTwips)
      {
         Debug.Assert(gapTwips >= 0);

         // When min equals max (manual mode) the count is fixed, and only the height per object is
         // worked out.
         var objectCount = maxTextRepeats;
         if (minTextRepeats != maxTextRepeats)
         {
            // In auto mode, the first copy takes one text height and each further copy takes one
            // text height plus one gap. Example: label 3000, text 400, gap 50 gives (3000-400)/450
            // = 5.77, so 5 + 1 = 6 copies, then clamped to the min and max.
            objectCount = (int)((labelHeightTwips - textBoundsHeightTwips) / (textBoundsHeightTwips + gapTwips)) + 1;
            // round down to integer and clamp to min + max
            objectCount = Math.Min(Math.Max(objectCount, minTextRepeats), maxTextRepeats);
         }
         // The gaps are spread evenly and each object gets an equal share. Example: 3000 with 6
         // copies and a gap of 50 gives (3000-250)/6 = 458.3 TWIPS each.
         double objectHeightTwips = (labelHeightTwips - gapTwips * (objectCount - 1)) / objectCount;

         // The height never drops below 4 TWIPS, so the heights can add up to more than the label
         // when there are many copies.
         objectHeightTwips = Math.Max(objectHeightTwips, 4);
         return Tuple.Create(objectHeightTwips, objectCount);
      }

      /// <summary>
      /// Gets the label length, the circumference of the cable, in TWIPS.
      /// </summary>
      protected override double LabelLength
      {
         // The label wraps once around the cable, so its length is the circumference, π times the
         // diameter. Units stay in TWIPS.
         get { return LengthConverters.ToTWIPS(CableDiameter * Math.PI, MeasureUnits.TWIPS); }
      }

      /// <summary>
      /// Gets the font size of the cable wrap.
      /// </summary>
      /// <value>The font size.</value>
      protected override double FontSize
      {
         get
         {
            return EditorState.FontSize;
         }
      }
      /// <summary>
      /// Creates the font style for the label text.
      /// </summary>
      /// <value>The font style.</value>
      protected override FontInfo.Style FontStyle
      {
         get
         {
            return EditorState.FontStyle;
         }
      }
      #endregion

      #region ILabelFactory Members

      public override void UpdateLabelAfterMapDataForPreview(Label label, AutoLayoutEditorState state  , IDZConsumable sku)
      {
         UpdateImpl(label, state, sku);
      }

      // replaces UpdateCableWrapLabel - - creates kids...  adapted from UpdateLabelText
      public override void Update(Label label, EditorState state, IDZConsumable sku)
      {
         UpdateImpl(label, state, sku);
      }
      // Note we are using Kids here - unlike Nametape, Dialcode, Shrink wrap - which are single objects
      private void UpdateImpl(Label label, EditorState state  , IDZConsumable sku)
      {
         // Replace the SourceStrategy with the instance source factory.
         // Revert to the original strategy at the end.
         var originalSourceStrategy = SourceStrategy;
         // Update(label) reads its source from SourceStrategy, so this state and SKU are swapped
         // in only for the call. The finally block puts the old strategy back even if the update
         // throws.
         SourceStrategy = new ParameterFactorySource<CableWrapEditorState>((CableWrapEditorState)state, sku);

         try
         {
            Update(label);
         }
         finally { SourceStrategy = originalSourceStrategy; }
      }
      #endregion


      //RHINO ONLY
      protected override void AddDefaultObjects(Label label)
      {
         // LabelObjects is the label's own collection, so any add or remove below changes the
         // label directly.
         LabelObjects = ((DieCutLabel)label).ObjectInfos;

         double width = this.PrintableWidth;
         double height = this.PrintableLength;
         double fontSize = FontSize;

         // currently we use only the first label object to get the default font size
         // by rendering a FormattedText instance
         double overflowFontSizeInPts = double.NaN;

         // clone the first TextObject in the collection - to get the font, formatting etc (to use for all children)
         // - OR - create a new default TextObject
         List<TextObject> textObjects = LabelObjects.Select(oi => oi.LabelObject).OfType<TextObject>().ToList();
         TextObject titleTextObject;
         if (textObjects.Count > 0)
         {
            // A clone keeps the first object's font and formatting without changing the object
            // that is still on the label.
            titleTextObject = (TextObject)textObjects[0].Clone();
            SetTextObjectProperties(titleTextObject, EditorState, CurrentSKU, fontSize);
         }
         else
         {
            titleTextObject = new TextObject();
         }
         Size expectedFontSize = new Size();
         Rect printableArea = new Rect(0, 0, width, height);

         // calculate the label object font size and bounds
         if (EditorState.FontAutoSize)
         {
            fontSize = titleTextObject.GetAutolayoutAutoFitInPoints(FlowDirection.LeftToRight, printableArea, titleTextObject.Rotation, fontSize, ref expectedFontSize);
            if (!expectedFontSize.IsEmpty)
               overflowFontSizeInPts = Utils.DipToPoints(expectedFontSize.Height);
         }
         else
         {
            DymoTextBlock dymoTextBlock = (DymoTextBlock)titleTextObject.DymoTextBlock;
            var originalFormattedText = dymoTextBlock.GetFormattedText(FlowDirection.LeftToRight, '.', '|');
            if (originalFormattedText != null && !string.IsNullOrEmpty(originalFormattedText.Text))
            {
               expectedFontSize = dymoTextBlock.GetNaturalSize(originalFormattedText);
               if (titleTextObject.Rotation == WidgetRotation.Degrees90 || titleTextObject.Rotation == WidgetRotation.Degrees270)
               {
                  expectedFontSize = new Size(expectedFontSize.Height, expectedFontSize.Width);
               }
               overflowFontSizeInPts = Utils.DipToPoints(expectedFontSize.Height);
            }
         }

         // no text?
         if (double.IsNaN(overflowFontSizeInPts))
            overflowFontSizeInPts = Utils.DipToPoints(titleTextObject.Rotation == WidgetRotation.Degrees0 || titleTextObject.Rotation == WidgetRotation.Degrees180 ? printableArea.Height : printableArea.Width);

         bool oldChangeEventEnabled = label.FireAllChangeEvents;
         // Change events stay off while the objects are rebuilt, so listeners do not see a
         // half-built layout.
         label.FireAllChangeEvents = false;
         try
         {
            int minRepeat = IsTextRepeatsAutoValue ? EditorState.MinTextAutoRepeatNumber : this.TextRepeats;
            int maxRepeat = IsTextRepeatsAutoValue ? EditorState.MaxTextAutoRepeatNumber : this.TextRepeats;

            double gapTwips = LengthConverters.DipsToTwips(Utils.PointsToDip(GapBetweenTextObjectsPTs));
            double textSizeTwips = LengthConverters.DipsToTwips(Utils.PointsToDip(overflowFontSizeInPts));

            // note - for non-auto - length stays the same: (number * objectHeight = labelLength)
            var objectHeightTwipsAndCount = GetObjectHeightTwipsAndCount(
               gapTwips, LengthConverters.DipsToTwips(height), minRepeat, maxRepeat, textSizeTwips);

            // This is for Automatic length setting which we can set the object length here
            // we need to do so to be consistent with the renderring from the CE
            double objectHeight = LengthConverters.TwipsToDips(objectHeightTwipsAndCount.Item1);

            // Update the real REPEAT counter, for auto check
            if (IsTextRepeatsAutoValue)
               TextRepeats = objectHeightTwipsAndCount.Item2;

            int count = LabelObjects.Count;
            // Extra objects are removed from the end first. If the count is the same or larger,
            // nothing is removed.
            RemoveLabelObjects(label, count - objectHeightTwipsAndCount.Item2);

            double gap = Utils.PointsToDip(GapBetweenTextObjectsPTs);
            double currentVerticalPosition = 0;
            for (int i = 0, c = objectHeightTwipsAndCount.Item2; i < c; i++)
            {
               TextObject textObject;
               bool updateMode;
               // Existing objects are reused and moved. New ones are created only for indexes past
               // the old count.
               if (i < count)
               {
                  textObject = (TextObject)LabelObjects[i].LabelObject;
                  updateMode = true;
               }
               else
               {
                  var styledText = StyledText("");
                  textObject = new TextObject($"CableWrap_{i + 1}", styledText);
                  updateMode = false;
               }

               Rect objectBounds = new Rect(TopMargin, currentVerticalPosition, width, objectHeight);

               if (i == 0)
                  _printableArea = objectBounds;
               else textObject.LinkedObjectName = LabelObjects.First().LabelObject.Name;

               if (updateMode)
               {
                  LabelObjects[i].SetNewBounds(objectBounds);
                  SetTextObjectProperties(textObject, EditorState, CurrentSKU, fontSize);
                  LabelObjects[i].UpdateLabelObject();
               }
               else
               {
                  SetTextObjectProperties(textObject, EditorState, CurrentSKU, fontSize);
                  LabelObjects.Add(new DieCutLabel.ObjectInfo(textObject, objectBounds));
               }
               // Each copy starts one object height plus one gap below the one before it.
               currentVerticalPosition += objectHeight + gap;
            }
         }
         finally { label.FireAllChangeEvents = oldChangeEventEnabled; }
      }

      private static void RemoveLabelObjects(Label label, int count)
      {
         var labelObjectsInfos = ((DieCutLabel)label).ObjectInfos;

         // The removal count is kept between 0 and the number of objects there are, so a negative
         // or too-large request is safe to pass.
         count = Math.Max(0, Math.Min(count, labelObjectsInfos.Count));
         if (count == 0)
            return;

         bool oldfireEvent = label.FireAllChangeEvents;
         label.FireAllChangeEvents = false;
         try
         {
            for (int i = 0; i < count; i++)
            {
               int lastObjectInfoIndex = labelObjectsInfos.Count - 1;
               // Each object is unsubscribed before removal, so the removed one no longer sends
               // events to this object info.
               labelObjectsInfos[lastObjectInfoIndex].UnsubscribeFromLabelObject();
               labelObjectsInfos.RemoveAt(lastObjectInfoIndex);
            }
         }
         finally { label.FireAllChangeEvents = oldfireEvent; }
      }

      private static void SetTextObjectProperties(TextObject textObj, CableWrapEditorState editorState, IConsumable sku, double fontSizePts)
      {
         textObj.IsAutoLayout = true;
         textObj.UseFullFontHeight = false;
         textObj.VerticalAlignment = editorState.VerticalAlignment.DLSVerticalAlignment();
         textObj.HorizontalAlignment = editorState.HorizontalAlignment.DLSHorizontalAlignment();
         // Auto font size shrinks the text to fit, while a fixed size cuts off text that
         // overflows.
         textObj.FitMode = editorState.FontAutoSize ? TextFitMode.ShrinkToFit : TextFitMode.Truncate;
         textObj.FontStyle = editorState.FontStyle;
         textObj.FontSizeInPoints = fontSizePts;
         textObj.FontName = RhinoFonts.LabelFontName;
         textObj.Rotation = TextEditorHelper.getWidgetfromAngle(editorState.TextRotation);
         textObj.Verticalized = editorState.TextVertical;
         textObj.IsOutlined = editorState.OutlineObject;
         textObj.ForegroundColor = sku.Colors.ForegroundColor;
         // The background takes the SKU's colour with alpha set to 0, which leaves the text
         // background transparent.
         Color tempBackground = sku.Colors.BackgroundColor; tempBackground.A = 0;
         textObj.BackgroundColor = tempBackground;
      }
   }
}
