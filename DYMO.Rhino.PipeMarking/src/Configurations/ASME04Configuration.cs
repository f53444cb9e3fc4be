/*
 * Lays out a pipe label that carries arrows and no text. The arrows are stacked down a portrait
 * label whose length is the pipe's circumference minus the tape's leader and trailer. UpdateLabel
 * reads the tape width and colours from the current consumable, chooses left, right or
 * double-headed arrows from the flow direction, and repeats one arrow cell as many times as whole
 * arrow heights fit. Arrow bitmaps are loaded from application resources and decoded at fixed
 * pixel sizes for each tape width. This configuration reports no minimum length, which replaces
 * the inherited ANSI rule.
 */
namespace DYMO.Rhino.PipeMarking.Configurations
{
	using System;
	using System.Windows.Media.Imaging;

	using DYMO.CrossPlatform.Common.ServiceLocator;
	using DYMO.DLS.Runtime;
	using CellLayoutManager = DYMO.DLS.Runtime.CellLayoutManager;
	using Common;
	using DYMO.Common;
	using WPFCommon;
	using DYMO.CrossPlatform.Common;

	/// <summary>
	/// Registered as a single IPipeMarkingConfiguration export through the DYMOExport attribute.
	/// </summary>
	[DYMOExport(typeof(IPipeMarkingConfiguration), isMultiMEF: false)]
	public class ASME04Configuration : ANSIConfiguration
	{
		#region IPipeMarkingConfiguration implementation
		public override EPipeConfiguration Type
		{
			get { return EPipeConfiguration.ASME04; }
		}

		public override String ImageSource
		{
			get { return @"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/ASME04_Right.png"; }
		}

		public override PaperOrientation PaperOrientation
		{
			get
			{
				return PaperOrientation.Portrait;
			}
		}

		public override bool HasText
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true because the number of arrows depends on the pipe circumference.
		/// </summary>
		public override bool RequiresUpdateOnDiameter
		{
			get { return true; }
		}

		/// <summary>
		/// Does nothing when the consumable is not an IDZConsumable, because the tape width,
		/// colours and paper info all come from that interface.
		/// </summary>
		public override void UpdateLabel(ContinuousLabel label, TextObject textObj, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku)
		{
			var devSku = currentSku as IDZConsumable;
			if (devSku == null)
			{
				return;
			}

			label.PaperOrientation = this.PaperOrientation;

			// This bitmap is used only for its Height, which sets how many arrow cells fit.
			var arrow = flowDirection == EFlowDirection.Both
				? GetBothArrow(devSku.LabelWidth)
				: GetArrow(DYMO.Common.PaperOrientation.Portrait, devSku.LabelWidth);
			// Left flow uses the landscape arrow rotated 180 degrees, and right flow uses the same
			// arrow unrotated.
			var imgObj1 = new ImageObject(@"aasd", GetArrow(DYMO.Common.PaperOrientation.Landscape, devSku.LabelWidth));
			imgObj1.Rotation = DYMO.Common.WidgetRotation.Rotate180;
			imgObj1.ScaleMode = ScaleMode.UniformToFill;
			SetImageColors(imgObj1, devSku);
			var arrow1 = new CellLayoutManager.Cell(CellLayoutManager.Orientation.Horizontal, CellLayoutManager.LengthMode.Proportional, 1.0, imgObj1);

			var imgObj2 = new ImageObject(@"aasd", GetArrow(DYMO.Common.PaperOrientation.Landscape, devSku.LabelWidth));
			imgObj2.Rotation = DYMO.Common.WidgetRotation.Rotate0;
			imgObj2.ScaleMode = ScaleMode.UniformToFill;
			SetImageColors(imgObj2, devSku);
			var arrow3 = new CellLayoutManager.Cell(CellLayoutManager.Orientation.Horizontal, CellLayoutManager.LengthMode.Proportional, 1.0, imgObj2);

			// Existing cells are removed first, so repeated updates do not add to earlier arrows.
			label.RootCell.Subcells.Clear();
			label.RootCell.SubcellsOrientation = CellLayoutManager.Orientation.Vertical;

			var paperInfo = (ContinuousPaperInfo)devSku.InternalPaperInfo;

			var leader = paperInfo.Leader;
			var trailer = paperInfo.Trailer;

			// Converts the diameter from twips to DIPs, multiplies by pi to get the circumference,
			// and removes the tape's unprintable leader and trailer. For example, a 1 in pipe is
			// 1440 twips, or 96 DIPs, giving about 301.6 before the subtraction. If arrow.Height
			// were 32, the cast would truncate to 9 cells. A non-positive remainder gives zero or
			// fewer occurrences, so the loop adds nothing.
			var circumference = LengthConverters.TwipsToDips(pipeDiameter) * Math.PI;
			circumference -= leader + trailer;
			var occurences = (int)(circumference / arrow.Height);

			label.RootCell.LengthMode = CellLayoutManager.LengthMode.Fixed;
			label.RootCell.Length = circumference;

			// A Fit-length template that holds one arrow image, chosen below and copied once for
			// each occurrence.
			var singleArrowCell = new CellLayoutManager.Cell(
				CellLayoutManager.Orientation.Horizontal,
				CellLayoutManager.LengthMode.Fit, 0.0, null);
			switch (flowDirection)
			{
				case EFlowDirection.Left:
					singleArrowCell.Subcells.Add(arrow1);
					break;
				case EFlowDirection.Right:
					singleArrowCell.Subcells.Add(arrow3);
					break;
				// Both and any other direction use the double-headed arrow, drawn unscaled.
				default:
					var imgObj = new ImageObject(@"aasd", GetBothArrow(devSku.LabelWidth));
					imgObj.Rotation = DYMO.Common.WidgetRotation.Rotate0;
					imgObj.ScaleMode = ScaleMode.None;
					SetImageColors(imgObj, devSku);
					var arrow2 = new CellLayoutManager.Cell(CellLayoutManager.Orientation.Horizontal, CellLayoutManager.LengthMode.Proportional, 1.0, imgObj);
					singleArrowCell.Subcells.Add(arrow2);
					break;
			}

			for (int i = 0; i < occurences; i++)
			{
				// The template is cloned on each pass, so the root gets a separate cell per arrow
				// instead of one instance many times.
				label.RootCell.Subcells.Add(singleArrowCell.Clone() as CellLayoutManager.Cell);
			}
		}

		/// <summary>
		/// Returns 0, so this layout sets no minimum length and ignores the ANSI diameter tiers.
		/// </summary>
		public override double GetMinLength(ELabelWidth labelWidth, double pipeDiameter)
		{
			return 0;
		}
		#endregion

		/// <summary>
		/// Chooses the resource file and decode pixel sizes from the tape width alone, and
		/// orientation does not affect the result. Width53mm and any unlisted width use the largest
		/// image.
		/// </summary>
		protected override BitmapSource GetArrow(DYMO.Common.PaperOrientation orientation, ELabelWidth labelWidth)
		{
			string path;
			int h;
			int w;
			switch (labelWidth)
			{
				case ELabelWidth.Width6mm:
					path = "Arrow6mm.png";
					h = 18;
					w = 18;
					break;
				case ELabelWidth.Width9mm:
					path = "Arrow9mm.png";
					h = 29;
					w = 30;
					break;
				case ELabelWidth.Width12mm:
					path = "Arrow12mm.png";
					h = 32;
					w = 32;
					break;
				case ELabelWidth.Width19mm:
					path = "Arrow19mm.png";
					h = 58;
					w = 58;
					break;
				case ELabelWidth.Width24mm:
					path = "Arrow24mm.png";
					h = 77;
					w = 78;
					break;
				case ELabelWidth.Width41mm:
					path = "Arrow41mm.png";
					h = 142;
					w = 142;
					break;
				default:
					path = "Arrow53mm.png";
					h = 190;
					w = 190;
					break;
			}

			BitmapImage bitmap = new BitmapImage();
			bitmap.BeginInit();
			bitmap.DecodePixelWidth = h;
			bitmap.DecodePixelHeight = w;
			bitmap.UriSource = new Uri(@"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/Arrows/" + path);
			bitmap.EndInit();
			return bitmap;
		}

		/// <summary>
		/// Same width-to-file mapping and decode sizes as GetArrow, but loads the double-headed
		/// arrow images.
		/// </summary>
		private BitmapSource GetBothArrow(ELabelWidth labelWidth)
		{
			string path;
			int h;
			int w;
			switch (labelWidth)
			{
				case ELabelWidth.Width6mm:
					path = "ArrowBoth6mm.png";
					h = 18;
					w = 18;
					break;
				case ELabelWidth.Width9mm:
					path = "ArrowBoth9mm.png";
					h = 29;
					w = 30;
					break;
				case ELabelWidth.Width12mm:
					path = "ArrowBoth12mm.png";
					h = 32;
					w = 32;
					break;
				case ELabelWidth.Width19mm:
					path = "ArrowBoth19mm.png";
					h = 58;
					w = 58;
					break;
				case ELabelWidth.Width24mm:
					path = "ArrowBoth24mm.png";
					h = 77;
					w = 78;
					break;
				case ELabelWidth.Width41mm:
					path = "ArrowBoth41mm.png";
					h = 142;
					w = 142;
					break;
				default:
					path = "ArrowBoth53mm.png";
					h = 190;
					w = 190;
					break;
			}

			BitmapImage bitmap = new BitmapImage();
			bitmap.BeginInit();
			bitmap.DecodePixelWidth = h;
			bitmap.DecodePixelHeight = w;
			bitmap.UriSource = new Uri(@"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/Arrows/" + path);
			bitmap.EndInit();
			return bitmap;
		}
	}
}
