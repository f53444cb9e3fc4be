/*
 * Holds the patch-panel editor settings as named properties in the base state's store: port count,
 * ports per group, center-to-center pitch and group gap (both in twips), and a single-label flag.
 * Group count, leftover ports, group span and span limits are not stored; they are computed from
 * the stored values on each read. Because of that, the constructor's PropertyChanged handler
 * re-raises notifications for them whenever a source property changes, so bound views refresh.
 * Unit-aware getters and setters convert through LengthConverters, and both Clone and the copy
 * constructor duplicate state by copying properties into a fresh instance.
 */
using System;
using DYMO.Common;
using DYMO.Rhino.Common;
using DYMO.Rhino.Common.EditorBaseClasses;
using RhinoEnums = DYMO.Rhino.Common.Enums;

namespace DYMO.Rhino.PatchPanel
{
    [Serializable]
    public class PatchPanelEditorState : AutoLayoutEditorState, ICloneable
    {
        /// <summary>
        /// Pack URIs of the two port images that ImagePath chooses between.
        /// </summary>
        public const string imagePort = @"pack://application:,,,/DYMO.Rhino.PatchPanel;component/Resources/Images/Port.png";
        public const string imageMiniPort = @"pack://application:,,,/DYMO.Rhino.PatchPanel;component/Resources/Images/MiniPort.png";

        /// <summary>
        /// Compared against CenterToCenterDistance, so it is in the same twips unit; pitches below
        /// it make ImagePath show the mini-port image.
        /// </summary>
        public const double minC2CDistance = 700;

        /// <summary>
        /// Group gap limits in twips; the _DIPS pair below gives the same 0.15 to 20 inch range in
        /// device-independent pixels.
        /// </summary>
        public static readonly double MIN_GROUP_GAP = LengthConverters.ToTWIPS(0.15, MeasureUnits.Inch);
        public static readonly double MAX_GROUP_GAP = LengthConverters.ToTWIPS(20, MeasureUnits.Inch);

        public static readonly double MIN_GROUP_GAP_DIPS = LengthConverters.ToDIPS(0.15, MeasureUnits.Inch);
        public static readonly double MAX_GROUP_GAP_DIPS = LengthConverters.ToDIPS(20, MeasureUnits.Inch);

        /// <summary>
        /// Per-port pitch limits in twips; MinGroupDistance and MaxGroupDistance multiply these by
        /// ports per group, so 6 per group gives six times each limit.
        /// </summary>
        public static readonly double MIN_C2C_DISTANCE = LengthConverters.ToTWIPS(0.15, MeasureUnits.Inch);
        public static readonly double MAX_C2C_DISTANCE = LengthConverters.ToTWIPS(20, MeasureUnits.Inch);


        public PatchPanelEditorState() : base("PatchPanelEditor")
        {
            // The derived properties are not stored, so this handler raises their notifications. A
            // pitch change moves the group span and may switch the port image. A change to either
            // port count alters group count, leftover ports, span limits and span.
            PropertyChanged += (a, e) =>
            {
                string propertyName = e.PropertyName;

                if (propertyName != "CenterToCenterDistance" &&
                    propertyName != "NumberOfPortsPerGroup" &&
                    propertyName != "NumberOfPorts")
                {
                    return;
                }

                if (propertyName == "CenterToCenterDistance")
                {
                    OnPropertyChanged("GroupDistance");
                    OnPropertyChanged("ImagePath");
                }
                else
                {
                    OnPropertyChanged("NumberOfGroups");
                    OnPropertyChanged("MinGroupDistance");
                    OnPropertyChanged("MaxGroupDistance");
                    OnPropertyChanged("NumberOfExcessPorts");
                    OnPropertyChanged("GroupDistance");
                }
            };

            SetSymmetricLabel(false);
        }

        /// <summary>
        /// Starts from the defaults set by this(), then lets source copy its properties onto this
        /// instance.
        /// </summary>
        public PatchPanelEditorState(EditorState source) : this()
        {
            source.CopyPropertiesToOther(this);
        }

        /// <summary>
        /// Registers the stored properties and their defaults: 24 ports in groups of 6, with pitch
        /// and gap in twips. The pitch uses CompareForC2C and the gap uses
        /// LengthConverters.CompareTWIPS as the comparison passed to AddProperty.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            AddProperty("NumberOfPorts", 24);
            AddProperty("NumberOfPortsPerGroup", 6);
            AddProperty("CenterToCenterDistance", 877.5, CompareForC2C);
            AddProperty("GroupGap", 720d, LengthConverters.CompareTWIPS);
            AddProperty("SingleLabel", false);
        }

        /// <summary>
        /// Treats two pitches as equal when they differ by less than one twip. For example, 877.5
        /// and 878.2 compare equal, but 877.5 and 878.5 do not, because the difference of 1 is not
        /// below 1.
        /// </summary>
        private bool CompareForC2C(double d1, double d2)
        {
            return Math.Abs(d1 - d2) < 1;
        }

        // Public Props
        public int NumberOfPorts
        {
            get { return GetValue<int>("NumberOfPorts"); }
            set { SetValue("NumberOfPorts", value); }
        }

        public bool SingleLabel
        {
            get { return GetValue<bool>("SingleLabel"); }
            set { SetValue("SingleLabel", value); }
        }

        /// <summary>
        /// Integer division, so a partial last group is not counted: 26 ports in groups of 6 give
        /// 4.
        /// </summary>
        public int NumberOfGroups
        {
            get { return NumberOfPorts / NumberOfPortsPerGroup; }
        }

        public int NumberOfPortsPerGroup
        {
            get { return GetValue<int>("NumberOfPortsPerGroup"); }
            set { SetValue("NumberOfPortsPerGroup", value); }
        }

        /// <summary>
        /// This takes the remainder by the ports per group, e.g. 26 ports in groups of 6 gives 2.
        /// </summary>
        public int NumberOfExcessPorts
        {
            get
            {
                // With fewer ports than one group, for example 4 ports in groups of 6, there is no
                // full group, so the result is 0 rather than 4.
                if (NumberOfGroups == 0)
                {
                    return 0;
                }

                return NumberOfPorts % NumberOfPortsPerGroup;
            }
        }

        /// <summary>
        /// Span of one group is pitch times ports per group. Setting it divides back into a pitch:
        /// 5265 with 6 per group stores 877.5.
        /// </summary>
        public double GroupDistance
        {
            get { return CenterToCenterDistance * NumberOfPortsPerGroup; }
            set
            {
                CenterToCenterDistance = value / NumberOfPortsPerGroup;
                OnPropertyChanged("GroupDistance");
            }
        }

        public double MinGroupDistance
        {
            get { return NumberOfPortsPerGroup * MIN_C2C_DISTANCE; }
        }

        public double MaxGroupDistance
        {
            get { return NumberOfPortsPerGroup * MAX_C2C_DISTANCE; }
        }

        public double CenterToCenterDistance
        {
            get { return GetValue<double>("CenterToCenterDistance"); }
            set { SetValue("CenterToCenterDistance", value); }
        }

        /// <summary>
        /// Returns the stored twips value converted to the requested unit;
        /// SetCenterToCenterDistance does the reverse conversion.
        /// </summary>
        public double GetCenterToCenterDistance(MeasureUnits units)
        {
            return LengthConverters.FromTWIPS(CenterToCenterDistance, units);
        }

        public void SetCenterToCenterDistance(double value, MeasureUnits units)
        {
            CenterToCenterDistance = LengthConverters.ToTWIPS(value, units);
        }

        public double GroupGap
        {
            get { return GetValue<double>("GroupGap"); }
            set { SetValue("GroupGap", value); }
        }

        public double GetGroupGap(MeasureUnits units)
        {
            return LengthConverters.FromTWIPS(GroupGap, units);
        }

        public void SetGroupGap(double value, MeasureUnits units)
        {
            GroupGap = LengthConverters.ToTWIPS(value, units);
        }

        /// <summary>
        /// Builds a new BitmapImage on every read. The handler raises ImagePath on pitch changes so
        /// that bindings re-read it and pick the mini or full port image.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage ImagePath
        {
            get
            {
                var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
                // UriSource is set between BeginInit and EndInit, so the image loads from it when
                // initialisation ends.
                bitmapImage.BeginInit();
                bitmapImage.UriSource = CenterToCenterDistance < minC2CDistance ? new System.Uri(imageMiniPort) : new System.Uri(imagePort);
                bitmapImage.EndInit();
                return bitmapImage;
            }
        }

        /// <summary>
        /// Copies through the same property mechanism as the copy constructor, starting from a
        /// default instance.
        /// </summary>
        public object Clone()
        {
            var newEditorState = new PatchPanelEditorState();
            CopyPropertiesToOther(newEditorState);
            return newEditorState;
        }
    }
}
