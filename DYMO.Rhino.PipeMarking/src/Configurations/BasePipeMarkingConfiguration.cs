/*
 * Base for every pipe-marking configuration, with defaults for the IPipeMarkingConfiguration
 * members: landscape orientation, one label with text, no rebuild when the diameter changes, no
 * minimum length, and no recommendations. Subclasses supply Type and ImageSource, and the display
 * name is derived from Type. Protected helpers turn a tape width into a size string, build black
 * 12-point styled text, load arrow and outline-arrow bitmaps from application resources, and copy
 * the consumable's colours onto an image.
 */
namespace DYMO.Rhino.PipeMarking.Configurations
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;

	using DLS.Runtime;
	using Common;
	using DYMO.Common;
	using WPFCommon;

    public abstract class BasePipeMarkingConfiguration : IPipeMarkingConfiguration
    {
        #region IPipeMarkingConfiguration implementation
        public abstract String ImageSource { get; }

        public abstract EPipeConfiguration Type { get; }

        /// <summary>
        /// Looked up from Type each time, so it always matches the subclass's Type value.
        /// </summary>
        public String Name
        {
            get { return Tools.GetLocalizedDescription(Type); }
        }

        public virtual PaperOrientation PaperOrientation
        {
            get
            {
                return PaperOrientation.Landscape;
            }
        }

        public virtual bool IsMultiLabel
        {
            get { return false; }
        }

        public virtual bool HasText
        {
            get { return true; }
        }

        public virtual bool RequiresUpdateOnDiameter
        {
            get { return false; }
        }

        /// <summary>
        /// Returns a new one-element list holding the given label, for configurations that produce
        /// a single label.
        /// </summary>
        public virtual List<Label> AllLabelsInOrder(Label label)
        {
            return new List<Label>{label};
        }

        /// <summary>
        /// Does nothing by default, so a configuration that does not override it leaves the label
        /// unchanged.
        /// </summary>
        public virtual void UpdateLabel(ContinuousLabel label, TextObject textObj, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku)
        {
        }

        /// <summary>
        /// Null means no advice. The ANSI and additional configurations override this with diameter
        /// tiers.
        /// </summary>
        public virtual string GetRecommendedTapeSize(double pipeDiameter, ELabelWidth labelWidth, MeasureUnits units)
        {
            return null;
        }

        public virtual string GetRecommendedFontSize(double pipeDiameter, ELabelWidth labelWidth, MeasureUnits units, double fontSize)
        {
            return null;
        }
        #endregion
		/// <summary>
		/// English units give the nominal width in inches as a fraction string, and other units
		/// give millimetres. Any width not listed returns an empty string, which the recommendation
		/// strings then embed.
		/// </summary>
		protected string ELabelWidthToSizeString (ELabelWidth labelWidth, MeasureUnits units)
        {
            string ret = string.Empty;
            if (units == MeasureUnits.English)
            {
                switch (labelWidth)
                {
                    case ELabelWidth.Width6mm:
                        ret = "1/4";
                        break;
                    case ELabelWidth.Width9mm:
                        ret = "3/8";
                        break;
                    case ELabelWidth.Width12mm:
                        ret = "1/2";
                        break;
                    case ELabelWidth.Width19mm:
                        ret = "3/4";
                        break;
                    case ELabelWidth.Width24mm:
                        ret = "1";
                        break;
                    case ELabelWidth.Width41mm:
                        ret = "1 1/2";
                        break;
                    case ELabelWidth.Width53mm:
                        ret = "2";
                        break;
                }
            }
            else
            {
                switch (labelWidth)
                {
                    case ELabelWidth.Width6mm:
                        ret = "6";
                        break;
                    case ELabelWidth.Width9mm:
                        ret = "9";
                        break;
                    case ELabelWidth.Width12mm:
                        ret = "12";
                        break;
                    case ELabelWidth.Width19mm:
                        ret = "19";
                        break;
                    case ELabelWidth.Width24mm:
                        ret = "24";
                        break;
                    case ELabelWidth.Width41mm:
                        ret = "41.1";
                        break;
                    case ELabelWidth.Width53mm:
                        ret = "53.8";
                        break;
                }
            }

            return ret;
        }

		/// <summary>
		/// Always uses the label font at size 12 in black, whatever the tape width.
		/// </summary>
		protected StyledText GetStyledText(string text)
        {
            var textStyle =
                new TextStyle(
                    new FontInfo(DYMO.Rhino.Common.RhinoFonts.LabelFontName, 12, FontInfo.Style.Normal),
                    System.Windows.Media.Colors.Black);

            return new StyledText(text, textStyle);
        }

        /// <summary>
        /// Unlike the ASME04 override, no decode size is set, so the bitmap loads at the resource's
        /// own pixel size. Width53mm and unlisted widths fall to the 53 mm file.
        /// </summary>
        protected virtual BitmapSource GetArrow(DYMO.Common.PaperOrientation orientation, ELabelWidth labelWidth)
        {
            string path;
			if(orientation == PaperOrientation.Landscape)
			{
				switch (labelWidth)
				{
					case ELabelWidth.Width6mm:
						path = "Arrow6mm.png";
						break;
					case ELabelWidth.Width9mm:
						path = "Arrow9mm.png";
						break;
					case ELabelWidth.Width12mm:
						path = "Arrow12mm.png";
						break;
					case ELabelWidth.Width19mm:
						path = "Arrow19mm.png";
						break;
					case ELabelWidth.Width24mm:
						path = "Arrow24mm.png";
						break;
					case ELabelWidth.Width41mm:
						path = "Arrow41mm.png";
						break;
					default:
						path = "Arrow53mm.png";
						break;
				}
			}
			else
			{
				switch (labelWidth)
				{
					case ELabelWidth.Width6mm:
						path = "Arrow6mm.png";
						break;
					case ELabelWidth.Width9mm:
						path = "Arrow9mm.png";
						break;
					case ELabelWidth.Width12mm:
						path = "Arrow12mm.png";
						break;
					case ELabelWidth.Width19mm:
						path = "Arrow19mm.png";
						break;
					case ELabelWidth.Width24mm:
						path = "Arrow24mm.png";
						break;
					case ELabelWidth.Width41mm:
						path = "Arrow41mm.png";
						break;
					default:
						path = "Arrow53mm.png";
						break;
				}
			}
            BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(@"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/Arrows/" + path);
            bitmap.EndInit();
            return bitmap;
        }
        
        /// <summary>
        /// Loads the outline arrow for the tape width, at the resource's own size, with the 53 mm
        /// file as the fallback.
        /// </summary>
        protected BitmapSource GetOutlineArrow(ELabelWidth labelWidth)
        {
            string path;
			switch (labelWidth)
			{
				case ELabelWidth.Width6mm:
					path = "ArrowOutline6mm.png";
					break;
				case ELabelWidth.Width9mm:
					path = "ArrowOutline9mm.png";
					break;
				case ELabelWidth.Width12mm:
					path = "ArrowOutline12mm.png";
					break;
				case ELabelWidth.Width19mm:
					path = "ArrowOutline19mm.png";
					break;
				case ELabelWidth.Width24mm:
					path = "ArrowOutline24mm.png";
					break;
				case ELabelWidth.Width41mm:
					path = "ArrowOutline41mm.png";
					break;
				default:
					path = "ArrowOutline53mm.png";
					break;
			}

			BitmapImage bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.UriSource = new Uri(@"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/Arrows/" + path);
            bitmap.EndInit();
            return bitmap;
        }

        /// <summary>
        /// Returns 0 for configurations that do not override it.
        /// </summary>
        public virtual double GetMinLength(ELabelWidth labelWidth, double pipeDiameter)
        {
            return 0;
        }

        /// <summary>
        /// The consumable's background colour goes to the image border, and its foreground colour
        /// goes to the image foreground.
        /// </summary>
        protected void SetImageColors (ImageObject imgObj, IDZConsumable currentSku)
        {
            imgObj.ForegroundColor = currentSku.Colors.ForegroundColor;
            imgObj.BorderColor = currentSku.Colors.BackgroundColor;
        }
    }
}
