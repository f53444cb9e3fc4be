/*
 * Holds the distribution-panel settings. Only NumberOfConnectors and GroupDistance are stored; the
 * center-to-center distance is derived as GroupDistance divided by NumberOfConnectors, in twips.
 * The constructor wires two handlers that share a captured cache. Before the connector count
 * changes, the preview handler saves the current center-to-center value; after the change,
 * GroupDistance is rescaled so that spacing stays the same. Changes to GroupDistance re-raise
 * notifications for the derived distance and the connector image.
 */
using System;
using DYMO.Common;
using DYMO.Rhino.Common.EditorBaseClasses;

using System.ComponentModel;
using System.Windows.Media.Imaging;

namespace DYMO.Rhino.DistributionPanel
{
    [Serializable]
    public class DistPanelEditorState : AutoLayoutEditorState, ICloneable
    {
        /// <summary>
        /// These limits are in twips. MinGroupSize and MaxGroupSize convert them to DIPs and scale
        /// them by the connector count.
        /// </summary>
        public static readonly double MIN_C2C_DISTANCE = LengthConverters.ToTWIPS(3.8, MeasureUnits.Millimeters);
        public static readonly double MAX_C2C_DISTANCE = LengthConverters.ToTWIPS(508, MeasureUnits.Millimeters);

        public DistPanelEditorState()
            : base("DistributionPanelEditor")
        {
            // Worked case: with the defaults of 24 connectors and a GroupDistance of 21048, the
            // spacing is 877. On a change to 12 connectors, the preview caches 877 and
            // GroupDistance becomes 877 × 12 = 10524, so the spacing stays 877. The cache starts
            // at zero, so the rescale relies on the preview event having run first.
            double c2cCache = 0;

            SymmetricLabel = false;

            PropertyChanged += (a, e) =>
            {
                switch (e.PropertyName)
                {
                    case "GroupDistance":
                        OnPropertyChanged("CenterToCenterDistance");
                        OnPropertyChanged("ImagePath");
                        return;
                    case "NumberOfConnectors":
                        OnPropertyChanged("MinGroupSize");
                        OnPropertyChanged("MaxGroupSize");
                        // Assigning GroupDistance here raises its own PropertyChanged, which
                        // re-enters this handler through the GroupDistance case.
                        GroupDistance = c2cCache * NumberOfConnectors;
                        return;
                }
            };

            PreviewPropertyChanged += (a, e) =>
            {
                if (e.PropertyName == "NumberOfConnectors")
                {
                    c2cCache = CenterToCenterDistance;
                }
            };
        }

        public const string imageConnector = "pack://application:,,,/DYMO.Rhino.DistributionPanel;component/Resources/Images/distrPanelPort.png";
        public const string imageMiniConnector = "pack://application:,,,/DYMO.Rhino.DistributionPanel;component/Resources/Images/distrPanelPort_small.png";

        public object Clone()
        {
            DistPanelEditorState editorState = new DistPanelEditorState();
            // Building the clone through the parameterless constructor wires its handlers before
            // the values are copied over.
            CopyPropertiesToOther(editorState);
            return editorState;
        }

        public DistPanelEditorState(EditorState source)
            : this()
        {
            // The chained constructor runs first, so the defaults and handlers exist before the
            // source values overwrite them.
            source.CopyPropertiesToOther(this);
        }

        #region Initialize

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            AddProperty("NumberOfConnectors", 24);
            // Relies on NumberOfConnectors having just been added: 877 twips per connector × 24 =
            // 21048 twips in total.
            AddProperty("GroupDistance", 877.0 * NumberOfConnectors, LengthConverters.CompareTWIPS64);
        }

        #endregion

        #region Editor state properties

        public int NumberOfConnectors
        {
            get { return GetValue<int>("NumberOfConnectors"); }
            set { SetValue("NumberOfConnectors", value); }
        }

        /// <summary>
        /// Gets or sets C2C distance in twpis
        /// </summary>
        public double CenterToCenterDistance
        {
            // The division is done in double, so a connector count of zero gives infinity or NaN,
            // not an exception.
            get { return (GroupDistance / NumberOfConnectors); }
            set
            {
                // The spacing is stored as a total, e.g. 1000 twips × 24 connectors = 24000. The
                // GroupDistance handler already raises this notification, and it is raised again
                // here.
                GroupDistance = (value * NumberOfConnectors);
                OnPropertyChanged("CenterToCenterDistance");
            }
        }

        /// <summary>
        /// Gets C2C distance in specified measure units
        /// </summary>
        public double GetCenterToCenterDistance(MeasureUnits units)
        {
            return LengthConverters.FromTWIPS(CenterToCenterDistance, units);
        }

        /// <summary>
        /// Sets C2C distance in specified measure units (unit is converted internally to twips)
        /// </summary>
        public void SetCenterToCenterDistance(double value, MeasureUnits units)
        {
            CenterToCenterDistance = LengthConverters.ToTWIPS(value, units);
        }

        /// <summary>
        /// Gets or sets the totel distance between the outer labels on
        /// the sheet
        /// </summary>
        public double GroupDistance
        {
            get { return GetValue<double>("GroupDistance"); }
            set { SetValue("GroupDistance", value); }
        }

        public double MinGroupSize
        {
            // The result is in DIPs, while GroupDistance is in twips.
            get { return LengthConverters.TwipsToDips(MIN_C2C_DISTANCE) * NumberOfConnectors; }
        }

        public double MaxGroupSize
        {
            get { return LengthConverters.TwipsToDips(MAX_C2C_DISTANCE) * NumberOfConnectors; }
        }
        public BitmapImage ImagePath
        {
            get
            {
                // A new image is built on every read: the small connector image when the spacing
                // is below 500 twips, the normal one otherwise.
                BitmapImage x = new BitmapImage();
                x.BeginInit();
                x.UriSource = CenterToCenterDistance < minC2CDistance
                    ? new System.Uri(imageMiniConnector)
                    : new System.Uri(imageConnector);
                x.EndInit();
                return x;
            }
        }
        #endregion

        /// <summary>
        /// In twips, the same unit as CenterToCenterDistance, which it is compared with.
        /// </summary>
        public const double minC2CDistance = 500d;
    }
}
