/*
 * Builds the ASME03 layout, which spans three labels. The main label carries only the text, while
 * two separate portrait labels, exposed as LeftLabel and RightLabel, are filled with arrows along
 * a length equal to the pipe circumference. UpdateLabel resets the main label and then calls
 * UpdateMultiLabels. UpdateMultiLabels derives the circumference from the diameter, counts how
 * many whole arrows fit after the leader and trailer, builds both side labels and raises
 * PropertyChanged for each. AllLabelsInOrder returns the three labels left to right, and GetArrow
 * is overridden to pick an arrow bitmap and decode size by label width.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.DLS.Runtime.CellLayoutManager;

namespace DYMO.Rhino.PipeMarking.Configurations
{
    [DYMOExportAttribute(typeof(IPipeMarkingConfiguration))]
    public class ASME03Configuration : ANSIConfiguration, INotifyPropertyChanged
    {
        public override EPipeConfiguration Type { get { return EPipeConfiguration.ASME03; } }

        public override string ImageSource
        {
            get { return @"pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/LabelPropertyImages/ASME03_Right.png"; }
        }

        public override bool IsMultiLabel
        {
            get { return true; }
        }

        /// <summary>
        /// True because the number of arrows on the side labels depends on the pipe diameter.
        /// </summary>
        public override bool RequiresUpdateOnDiameter { get { return true; } }

        public Label LeftLabel { get; private set; }
        public Label RightLabel { get; private set; }

        /// <summary>
        /// LeftLabel and RightLabel stay null until UpdateLabel has run with an IDZ consumable, so
        /// before then the list holds nulls around the given label.
        /// </summary>
        public override List<Label> AllLabelsInOrder(Label label)
        {
            return new List<Label>() { this.LeftLabel, label, this.RightLabel };
        }

        public override void UpdateLabel(ContinuousLabel label, TextObject textObj, EFlowDirection flowDirection, double pipeDiameter, IConsumable currentSku)
        {
            if (!(currentSku is IDZConsumable idzConsumable))
                return;

            label.PaperOrientation = PaperOrientation;

            Cell textCell = new Cell(Orientation.Vertical, LengthMode.MaximumFromSiblings, 1, textObj);

            label.RootCell.LengthMode = LengthMode.Dynamic;
            label.RootCell.SubcellsOrientation = Orientation.Vertical;
            label.RootCell.Subcells.Clear();

            // The main label gets the text cell only; the arrows live on the side labels.
            label.RootCell.Subcells.Add(textCell);

            this.UpdateMultiLabels(pipeDiameter, flowDirection, idzConsumable);
        }

        private void UpdateMultiLabels(double pipeDiameter, EFlowDirection flowDirection, IDZConsumable currentSku)
        {
            ContinuousPaperInfo paperInfo = (ContinuousPaperInfo)currentSku.InternalPaperInfo;
            double leaderSize = paperInfo.Leader;
            double trailerSize = paperInfo.Trailer;
            double tapeWidth = paperInfo.PrintableWidth;

            var arrowTemp = GetArrow(PaperOrientation.Portrait, currentSku.LabelWidth);
            // The portrait arrow is scaled to fill the printable tape width, so its height grows
            // by the same factor; for example, a 32×32 arrow on a 64-pixel tape counts as 64
            // pixels tall.
            var arrowTempHeight = arrowTemp.PixelHeight * (tapeWidth / arrowTemp.PixelWidth);

            // LEFT: Arrow (allign center), correct directon, center horizontal
            ContinuousLabelInfo info = new ContinuousLabelInfo("", currentSku.InternalPaperInfo.Name, ECassettePlatform.Rhinoceros);
            // Circumference in DIPs, used both as each side label's length and as the span to fill
            // with arrows.
            double diameter = pipeDiameter.TwipsToDips() * Math.PI;
            // Whole arrows that fit after the leader and trailer, truncated. For example, a
            // circumference of 314.16, a leader and trailer of 20 each and an arrow height of 64
            // give (314.16 - 40) / 64 = 4.28, so 4 arrows. A circumference at or below leader plus
            // trailer gives zero or less, and the loops below then add no arrows.
            int amountOfArrowsNeededForDiameter = (int)((diameter - leaderSize - trailerSize) / arrowTempHeight);
            // MinLengthOverride keeps the auto-length label at least one circumference long even
            // when the arrows alone are shorter.
            ContinuousLabel labelLeft = new ContinuousLabel(PaperOrientation.Portrait, info, LabelLengthMode.Auto, diameter) { MinLengthOverride = diameter };

            // The left side is 0 only for Right flow and 180 otherwise; the right side below is
            // 180 only for Left flow, so Both turns the two sides opposite ways.
            WidgetRotation finalRotation = flowDirection == EFlowDirection.Right ? WidgetRotation.Rotate0 : WidgetRotation.Rotate180;
            ImageObject imageObjectLeft = new ImageObject("aasd", GetArrow(PaperOrientation.Landscape, currentSku.LabelWidth));
            imageObjectLeft.Rotation = finalRotation;
            // NoScaling keeps each arrow at its decoded bitmap size inside the dynamic cells.
            imageObjectLeft.ScaleMode = ScaleMode.NoScaling;
            SetImageColors(imageObjectLeft, currentSku);

            Cell CellImageLeft = new Cell(Orientation.Horizontal, LengthMode.Dynamic, 0, imageObjectLeft);
            // The one arrow cell is added once per arrow counted above.
            for (int i = 0; i < amountOfArrowsNeededForDiameter; i++)
            {
                labelLeft.RootCell.Subcells.Add(CellImageLeft);
            }

            // RIGHT: Arrow (allign center), center horizontal
            ContinuousLabel labelRight = new ContinuousLabel(PaperOrientation.Portrait, info, LabelLengthMode.Auto, diameter) { MinLengthOverride = diameter };

            WidgetRotation finalRotation2 = flowDirection == EFlowDirection.Left ? WidgetRotation.Rotate180 : WidgetRotation.Rotate0;
            ImageObject imageObjectRight = new ImageObject("aasd", GetArrow(PaperOrientation.Landscape, currentSku.LabelWidth));
            imageObjectRight.Rotation = finalRotation2;
            imageObjectRight.ScaleMode = ScaleMode.NoScaling;
            SetImageColors(imageObjectRight, currentSku);

            Cell CellImageRight = new Cell(Orientation.Horizontal, LengthMode.Dynamic, 0, imageObjectRight);
            for (int i = 0; i < amountOfArrowsNeededForDiameter; i++)
            {
                labelRight.RootCell.Subcells.Add(CellImageRight);
            }

            // The side labels are replaced, not updated, on every call; both share the one
            // ContinuousLabelInfo built from the consumable's paper name.
            this.LeftLabel = labelLeft;
            this.RightLabel = labelRight;
            // Names are passed explicitly because CallerMemberName would otherwise supply
            // UpdateMultiLabels.
            this.OnPropertyChanged("LeftLabel");
            this.OnPropertyChanged("RightLabel");
        }

        protected override BitmapSource GetArrow(PaperOrientation orientation, ELabelWidth labelWidth)
        {
            string uriString;
            int pixelWidth, pixelHeight;

            // Maps the label width to an arrow image and decode size; any width not listed falls
            // through to the largest arrow.
            switch (labelWidth)
            {
                case ELabelWidth.INCHES_0_23:
                    uriString = @"Arrow6mm.png";
                    pixelWidth = 18;
                    pixelHeight = 18;
                    break;

                case ELabelWidth.INCHES_0_35:
                    uriString = @"Arrow9mm.png";
                    pixelWidth = 29;
                    pixelHeight = 30;
                    break;

                case ELabelWidth.INCHES_0_47:
                    uriString = @"Arrow12mm.png";
                    pixelWidth = 32;
                    pixelHeight = 32;
                    break;

                case ELabelWidth.INCHES_0_75:
                    uriString = @"Arrow19mm.png";
                    pixelWidth = 58;
                    pixelHeight = 58;
                    break;

                case ELabelWidth.INCHES_0_94:
                    uriString = @"Arrow24mm.png";
                    pixelWidth = 77;
                    pixelHeight = 78;
                    break;

                case ELabelWidth.INCHES_1_29:
                    uriString = @"Arrow41mm.png";
                    pixelWidth = 142;
                    pixelHeight = 142;
                    break;

                default:
                    uriString = @"Arrow53mm.png";
                    pixelWidth = 190;
                    pixelHeight = 190;
                    break;
            }

            // BitmapImage only accepts the decode sizes and source between BeginInit and EndInit;
            // with both width and height set, the image is decoded to exactly those pixel
            // dimensions.
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.DecodePixelWidth = pixelWidth;
            bitmapImage.DecodePixelHeight = pixelHeight;
            bitmapImage.UriSource = new System.Uri("pack://application:,,,/DYMO.Rhino.PipeMarking;component/Resources/Images/Arrows/" + uriString);
            bitmapImage.EndInit();
            return bitmapImage;
        }


        #region INotifyPropertyChanged Members
        /// <summary>
        /// Raised for LeftLabel and RightLabel after each rebuild of the side labels.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that was changed.</param>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
