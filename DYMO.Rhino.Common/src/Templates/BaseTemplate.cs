using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Settings;
using DYMO.WPFCommon.MVVM;
using Microsoft.Practices.ServiceLocation;
using System.Collections.ObjectModel;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Base class for templates.
    /// </summary>
    public abstract class BaseTemplate : BasePropertyNotify, ITemplate
    {
        /// <summary>
        /// Set only by Initialize; every member that reads it throws until Initialize has run.
        /// </summary>
        private IDZConsumable _currentCassette;
        private LabelTemplate _labelTemplate;
        private List<ELabelWidth> _supportedContinuousWidths;
        private List<ELabelWidth> _supportedDieCutWidths;
        private List<string> _supportedDieCutCassettes; 

        private Label _displayLabel;

        /// <summary>
        /// Indicates that the app culture is metric
        /// </summary>
        public bool IsMetric
        {
            get
            {
                // Read from the settings on each access, so a change of measure unit shows up
                // without rebuilding the template.
                IApplicationSettings appSettings = ServiceLocator.Current.GetInstance<IApplicationSettings>();

                return appSettings.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT) == MeasureUnits.Metric;
            }
        }

        /// <summary>
        /// ID for this template
        /// </summary>
        public Guid ID
        {
            get { return _labelTemplate.GUID; }
        }

        /// <summary>
        /// The underlying <see cref="LabelTemplate"/> in the <see cref="ITemplate"/>.
        /// </summary>
        public LabelTemplate LabelTemplate
        {
            get { return _labelTemplate; }
            
        }

        /// <summary>
        /// Gets the label image source.
        /// </summary>
        /// <value>The label image source.</value>
        public ImageSource LabelImageSource
        {
            // Comes from the current cassette, not from the template, so the image follows
            // whatever cassette was passed to Initialize.
            get { return _currentCassette.LabelImageSource; }
        }

        /// <summary>
        /// Gets the supported die cut cassettes.
        /// </summary>
        /// <value>The supported die cut cassettes.</value>
        protected List<string> SupportedDieCutCassettes
        {
            get { return _supportedDieCutCassettes; }
        }

        /// <summary>
        /// Whether this template will be displayed in the Templates tab or not.
        /// </summary>
        public bool ForManagementScreen { get; set; }

        /// <summary>
        /// Gets the label to use for display purposes
        /// </summary>
        public Label DisplayLabel
        {
            get
            {
                // Computed once and cached; later changes to LabelTemplate.Labels do not change
                // the display label.
                if(_displayLabel == null)
                {
                    // To be more consistent in labels presented to the user always choose
                    // the 2 inch version of die cut labels.
                    DieCutLabel dc = LabelTemplate.Labels.Cast<DieCutLabel>().Where(label => label.LabelInfo.Id.Contains("53.8")).FirstOrDefault();

                    if (dc == null)
                    {
                        // if there is no 2" label, use the largest one
                        dc = LabelTemplate.Labels.Cast<DieCutLabel>().OrderByDescending(label => label.LabelInfo.GetLabelShapeSize().Width).FirstOrDefault();
                    }

                    _displayLabel = dc;       
                }

                return _displayLabel;
            }
        }

        /// <summary>
        /// Offset from the left side of die cut labels
        /// to the label art area.
        /// </summary>
        public double LabelOffset
        {
            get { return DisplayLabel.LabelOffset; }
        }

        /// <summary>
        /// The list of <see cref="Label"/>s supported by this template.
        /// </summary>
        public List<Label> Labels
        {
            get { return _labelTemplate.Labels; }
        }

        private ObservableCollection<string> _fixedObjectNames;
        /// <summary>
        /// The list of names of fixed objects in this template. These names can be bound to in Xaml.
        /// </summary>
        public ObservableCollection<string> FixedObjectNames
        {
            get { return _fixedObjectNames; }
            set
            {
                _fixedObjectNames = value;
                OnPropertyChanged("FixedObjectNames");
            }
        }
        
        /// <summary>
        /// All <see cref="ELabelWidth"/>s supported by this template
        /// </summary>
        public List<ELabelWidth> AllLabelWidths
        {
            get
            {
                // A new list on each call; duplicates are kept when a width appears in both the
                // continuous and the die cut lists.
                List<ELabelWidth> supportedWidths = new List<ELabelWidth>();
                supportedWidths.AddRange(_supportedContinuousWidths);
                supportedWidths.AddRange(_supportedDieCutWidths);

                return supportedWidths;
            }
        }

        private bool? _isDurableOnly;
        /// <summary>
        /// Whether this template should only be shown when using a durable die cut cassette, like the 1929564 polyester labels.
        /// </summary>
        public bool IsDurableOnly
        {
            get
            {
                // Parsed once and cached. Boolean.Parse accepts only "True" or "False" in any case
                // and throws on any other value.
                if (!_isDurableOnly.HasValue)
                {
                    if (this.LabelTemplate.Properties.ContainsKey("IsDurableOnly"))
                    {
                        _isDurableOnly = Boolean.Parse(this.LabelTemplate.Properties["IsDurableOnly"]);
                    }
                    else
                    {
                        _isDurableOnly = false;
                    }
                }

                return _isDurableOnly.Value;
            }
        }

        #region Supported label width properties

        /// <summary>
        /// Whether this template supports <see cref="ELabelWidth.ThreeEighths"/> labels
        /// </summary>
        public bool SupportsThreeEighths
        {
            get
            {
                // Die cut cassettes are checked against the die cut width list and all others
                // against the continuous list, so the same width can be supported for one kind and
                // not the other.
                if(_currentCassette.IsDieCut)
                {
                    return _supportedDieCutWidths.Contains(ELabelWidth.ThreeEighths);
                }
                return _supportedContinuousWidths.Contains(ELabelWidth.ThreeEighths);
            }
        }

        /// <summary>
        /// Whether this template supports <see cref="ELabelWidth.OneHalf"/> labels
        /// </summary>
        public bool SupportsOneHalf
        {
            get
            {
                if(_currentCassette.IsDieCut)
                {
                    return _supportedDieCutWidths.Contains(ELabelWidth.OneHalf);
                }
                return _supportedContinuousWidths.Contains(ELabelWidth.OneHalf);
            }
        }

        /// <summary>
        /// Whether this template supports <see cref="ELabelWidth.ThreeQuarters"/> labels
        /// </summary>
        public bool SupportsThreeQuarters
        {
            get
            {
                if(_currentCassette.IsDieCut)
                {
                    return _supportedDieCutWidths.Contains(ELabelWidth.ThreeQuarters);
                }
                return _supportedContinuousWidths.Contains(ELabelWidth.ThreeQuarters);
            }
        }

        /// <summary>
        /// Whether this template supports <see cref="ELabelWidth.One"/> labels
        /// </summary>
        public bool SupportsOne
        {
            get
            {
                if(_currentCassette.IsDieCut)
                {
                    return _supportedDieCutWidths.Contains(ELabelWidth.One);
                }
                return _supportedContinuousWidths.Contains(ELabelWidth.One);
            }
        }

        /// <summary>
        /// Whether this template supports <see cref="ELabelWidth.OneAndAHalf"/> labels
        /// </summary>
        public bool SupportsOneAndAHalf
        {
            get
            {
                if(_currentCassette.IsDieCut)
                {
                    return _supportedDieCutWidths.Contains(ELabelWidth.OneAndAHalf);
                }
                return _supportedContinuousWidths.Contains(ELabelWidth.OneAndAHalf);
            }
        }

        /// <summary>
        /// Whether this template supports <see cref="ELabelWidth.Two"/> labels
        /// </summary>
        public bool SupportsTwo
        {
            get
            {
                if(_currentCassette.IsDieCut)
                {
                    return _supportedDieCutWidths.Contains(ELabelWidth.Two);
                }
                return _supportedContinuousWidths.Contains(ELabelWidth.Two);
            }
        }
        #endregion

        #region Text for cassettes

        /// <summary>
        /// Gets whether the text to use for tape displayed with file browser grid. "3/8in" or "9mm"
        /// </summary>
        /// <value>The txt 3/8in.</value>
        public string txtThreeEighths
        {
            get
            {
                // The inch caption holds a literal double quote, so 3/8 inch shows as 3/8".
                string txtValue = "3/8\"";
                if (IsMetric)
                {
                    txtValue = "9mm";
                }
                return txtValue;
            }
        }

        /// <summary>
        /// Gets whether the text to use for tape displayed with file browser grid. "1/2in" or "12mm"
        /// </summary>
        /// <value>The txt 1/2in.</value>
        public string txtOneHalf
        {
            get
            {
                string txtValue = "1/2\"";
                if (IsMetric)
                {
                    txtValue = "12mm";
                }
                return txtValue;
            }
        }


        /// <summary>
        /// Gets whether the text to use for tape displayed with file browser grid. "3/4in" or "19mm"
        /// </summary>
        /// <value>The txt 3/4in.</value>
        public string txtThreeQuarters
        {
            get
            {
                string txtValue = "3/4\"";
                if (IsMetric)
                {
                    txtValue = "19mm";
                }
                return txtValue;
            }
        }

        /// <summary>
        /// Gets whether the text to use for tape displayed with file browser grid. "1in" or "24mm"
        /// </summary>
        /// <value>The txt 1in.</value>
        public string txtOne
        {
            get
            {
                string txtValue = "1\"";
                if (IsMetric)
                {
                    txtValue = "24mm";
                }
                return txtValue;
            }
        }

        /// <summary>
        /// Gets whether the text to use for tape displayed with file browser grid. "1in" or '41.1mm'
        /// </summary>
        /// <value>The txt 1 and a Half in.</value>
        public string txtOneAndAHalf
        {
            get
            {
                // The inch caption is "1\"" even though the metric caption for this width is
                // 41.1mm.
                string txtValue = "1\"";
                if (IsMetric)
                {
                    txtValue = "41.1mm";
                }
                return txtValue;
            }
        }

        /// <summary>
        /// Gets whether the text to use for tape displayed with file browser grid. "2in" or "53.8mm"
        /// </summary>
        /// <value>The txt 2in.</value>
        public string txtTwo
        {
            get
            {
                string txtValue = "2\"";
                if (IsMetric)
                {
                    txtValue = "53.8mm";
                }
                return txtValue;
            }
        }

        #endregion

        /// <summary>
        /// Initializes this template with the seed values contained in the specified <paramref name="template"/>.
        /// </summary>
        /// <param name="template">The <see cref="LabelTemplate" /> which to initialize this template with.</param>
        /// <param name="currentCassette">The current cassette which is used for choosing the label images when available.</param>
        public void Initialize(LabelTemplate template, IDZConsumable currentCassette)
        {
            // Every list is rebuilt here, so calling Initialize again drops the widths and
            // cassettes parsed before.
            _currentCassette = currentCassette;
            _labelTemplate = template;
            _supportedContinuousWidths = new List<ELabelWidth>();
            _supportedDieCutWidths = new List<ELabelWidth>();
            _supportedDieCutCassettes = new List<string>();
            
            BaseParseTemplate(template);
        }

        /// <summary>
        /// Determines if this is compatible with the current cassette
        /// Checks, forward, backward compatibility to make sure the label supported current cassette
        /// </summary>
        /// <returns>true if the label supports current cassette</returns>
        public bool IsCompatibleWithCurrentCassette()
        {
            // Die cut cassettes match by exact label id against the SupportedDieCutCassettes
            // property. Continuous cassettes match by width only.
            if (_currentCassette.IsDieCut)
            {
               return _supportedDieCutCassettes.Contains(_currentCassette.LabelID);
            }
               
            return _supportedContinuousWidths.Contains(_currentCassette.LabelWidth);
        }

        /// <summary>
        /// To be implemented by non-base classes to extract platform specific template data and populate Xaml elements
        /// </summary>
        /// <param name="labelTemplate">the template from which to extract information.</param>
        protected virtual void ParseTemplate(LabelTemplate labelTemplate)
        { 
        }

        /// <summary>
        /// Extracts platform independent template data and populates Xaml elements
        /// </summary>
        /// <param name="template">Template from which to extract data</param>
        private void BaseParseTemplate(LabelTemplate template)
        {
            // Needs _labelTemplate, so it must run after Initialize has stored the template.
            UpdateLabelWidths();
            
            if (template.Properties.ContainsKey("SupportedDieCutCassettes"))
            {
                // Comma separated with no trimming, so "a, b" stores " b" with its leading space.
                // Empty entries such as those from a trailing comma are skipped.
                foreach (string labelID in template.Properties["SupportedDieCutCassettes"].Split(','))
                {
                    if (!String.IsNullOrEmpty(labelID))
                    {
                        _supportedDieCutCassettes.Add(labelID);
                    }
                }
            }

            // Calculate the dynamic objects
            this.FixedObjectNames = new ObservableCollection<string>();
            // Only the first label's shape objects are used. First throws when the template has no
            // labels.
            foreach (ShapeObject shape in template.Labels.First().LabelObjects.Where(p => p is ShapeObject))
            {
                this.FixedObjectNames.Add(shape.Name);
            }
            
            // Now add any additional names from the properties property.
            if (template.Properties.ContainsKey("FixedObjectNames"))
            {
                // Unlike the cassette list, empty entries are not filtered here, and names already
                // added from shapes can be added twice.
                foreach (string name in template.GetProperty("FixedObjectNames").Split(','))
                {
                    this.FixedObjectNames.Add(name);
                }
            }

            // Called last so derived classes see the widths, cassettes and fixed names already
            // filled in.
            ParseTemplate(template);
        }

        /// <summary>
        /// Updates the label widths.
        /// </summary>
        private void UpdateLabelWidths()
        {
            string supportedContinuousWidths = _labelTemplate.GetProperty("SupportedContinuousWidths");
            // Get list of continuous widths supported by this template...
            if (!string.IsNullOrEmpty(supportedContinuousWidths))
            {
                foreach (string width in supportedContinuousWidths.Split(','))
                {
                    if (!String.IsNullOrEmpty(width))
                    {
                        // Enum.Parse is case sensitive and throws on an unknown name; it also
                        // accepts numeric strings, even ones outside the defined values.
                        _supportedContinuousWidths.Add((ELabelWidth)Enum.Parse(typeof(ELabelWidth), width));
                    }
                }
            }

            // Get list of die cut widths supported by this template...
            string supportedDieCutWidths = _labelTemplate.GetProperty("SupportedDieCutWidths");
            if (!string.IsNullOrEmpty(supportedDieCutWidths))
            {
                foreach (string width in supportedDieCutWidths.Split(','))
                {
                    if (!String.IsNullOrEmpty(width))
                    {
                        _supportedDieCutWidths.Add((ELabelWidth)Enum.Parse(typeof(ELabelWidth), width));
                    }
                }
            }
        }
    }
}
