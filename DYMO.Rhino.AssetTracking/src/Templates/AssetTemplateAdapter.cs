/*
 * Turns a template pack into a filterable, sortable collection view of AssetTemplate objects for
 * the template picker. The bound filter flags raise PropertyChanged through their setters, and the
 * adapter's own handler refreshes the view on every change except the more-filter switch. Filter
 * combines the optional size and die-cut filters, a cassette compatibility or durable-only check,
 * a header choice and a content match. The cassette constructor builds the view, installs the
 * filter and then preselects the cassette's width and die-cut state.
 */
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.MVVM;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.Common.Templates;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using DYMO.Common;


namespace DYMO.Rhino.AssetTracking.Templates
{
    public class AssetTemplateAdapter : BasePropertyNotify, ITemplateAdapter
    {
        #region Properties

        /// <summary>
        /// This is null for adapters made with the parameterless constructor and is set once by
        /// BuildTemplates.
        /// </summary>
        public ICollectionView Templates { get; private set; }

        private IApplicationSettings SettingsService => _applicationSettings.Value;
        /// <summary>
        /// True when the stored measure unit setting is metric; the settings service is resolved on
        /// first use through the lazy field below.
        /// </summary>
        public bool IsMetric => SettingsService.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT) == MeasureUnits.Metric;

        #region Filters
        private readonly Lazy<IApplicationSettings> _applicationSettings = ServiceLocator.Instance.CreateServiceFromInterface<IApplicationSettings>();

        public bool IscheckMoreFilter
        {
            get
            {
                return _isCheckMoreFilter;
            }
            set
            {
                // Enabling the filter clears all width flags and the die-cut flag, while disabling
                // it leaves them as they are. The flag setters called there are what refresh the
                // view, because the handler ignores this property.
                _isCheckMoreFilter = value;
                if (_isCheckMoreFilter)
                {
                    SetDefaultValueForMoreFilterProperties(false);
                }
                OnPropertyChanged(nameof(IscheckMoreFilter));
            }
        }
        private bool _isCheckMoreFilter;

        public bool HasHeader
        {
            get
            {
                return _hasHeader;
            }
            set
            {
                _hasHeader = value;
                OnPropertyChanged(nameof(HasHeader));
            }
        }
        private bool _hasHeader;

        /// <summary>
        /// Filter pairs this with HasHeader. A template without a header fails only when HasHeader
        /// is checked and this is not; a template with a header fails only when this alone is
        /// checked. With both checked or neither checked, every template passes that test.
        /// </summary>
        public bool HasNoHeader
        {
            get
            {
                return _hasNoHeader;
            }
            set
            {
                _hasNoHeader = value;
                OnPropertyChanged(nameof(HasNoHeader));
            }
        }
        private bool _hasNoHeader;

        public bool Has1DBarcode
        {
            get
            {
                return _has1DBarcode;
            }
            set
            {
                _has1DBarcode = value;
                OnPropertyChanged(nameof(Has1DBarcode));
            }
        }
        private bool _has1DBarcode;

        public bool Has2DBarcode
        {
            get
            {
                return _has2DBarcode;
            }
            set
            {
                _has2DBarcode = value;
                OnPropertyChanged(nameof(Has2DBarcode));
            }
        }
        private bool _has2DBarcode;

        public bool HasText
        {
            get
            {
                return _hasText;
            }
            set
            {
                _hasText = value;
                OnPropertyChanged(nameof(HasText));
            }
        }
        private bool _hasText;

        public bool HasImage
        {
            get
            {
                return _hasImage;
            }
            set
            {
                _hasImage = value;
                OnPropertyChanged(nameof(HasImage));
            }
        }
        private bool _hasImage;

        /// <summary>
        /// This is read only while the more filter is on: true keeps templates that support
        /// die-cut, and false keeps those that support continuous media.
        /// </summary>
        public bool IsDieCut
        {
            get
            {
                return _isDieCut;
            }
            set
            {
                _isDieCut = value;
                OnPropertyChanged(nameof(IsDieCut));
            }
        }
        private bool _isDieCut;

        /// <summary>
        /// EX: 3/8"
        /// </summary>
        public bool IsThreeEighths
        {
            get
            {
                return _isThreeEighths;
            }
            set
            {
                _isThreeEighths = value;
                OnPropertyChanged(nameof(IsThreeEighths));
            }
        }
        private bool _isThreeEighths = false;

        /// <summary>
        /// EX: 1/2"
        /// </summary>
        public bool IsOneHalf
        {
            get
            {
                return _isOneHalf;
            }
            set
            {
                _isOneHalf = value;
                OnPropertyChanged(nameof(IsOneHalf));
            }
        }
        private bool _isOneHalf = false;

        /// <summary>
        /// EX: 3/4"
        /// </summary>
        public bool IsThreeQuarters
        {
            get
            {
                return _isThreeQuarters;
            }
            set
            {
                _isThreeQuarters = value;
                OnPropertyChanged(nameof(IsThreeQuarters));
            }
        }
        private bool _isThreeQuarters = false;

        /// <summary>
        /// EX: 1"
        /// </summary>
        public bool IsOne
        {
            get
            {
                return _isOne;
            }
            set
            {
                _isOne = value;
                OnPropertyChanged(nameof(IsOne));
            }
        }
        private bool _isOne = false;

        /// <summary>
        /// EX: 1 1/2"
        /// </summary>
        public bool IsOneAndAHalf
        {
            get
            {
                return _isOneAndAHalf;
            }
            set
            {
                _isOneAndAHalf = value;
                OnPropertyChanged(nameof(IsOneAndAHalf));
            }
        }
        private bool _isOneAndAHalf;

        /// <summary>
        /// EX: 2"
        /// </summary>
        public bool IsTwo
        {
            get
            {
                return _isTwo;
            }
            set
            {
                _isTwo = value;
                OnPropertyChanged(nameof(IsTwo));
            }
        }
        private bool _isTwo;

        #endregion
        #endregion

        #region Members
        private readonly IDZConsumable _currentCassette;
        /// <summary>
        /// Defaults to true; the cassette constructor assigns its argument after building the view.
        /// </summary>
        private readonly bool _checkCompatibility = true;
        #endregion

        #region Constructors
        public AssetTemplateAdapter()
        {
            // This goes through the setter with false, so SetDefaultValueForMoreFilterProperties
            // is not called and no cassette is needed. The notification fires before the handler
            // below is attached.
            this.IscheckMoreFilter = false;
            this.PropertyChanged += new PropertyChangedEventHandler(AssetTrackingTemplateAdapter_PropertyChanged);
        }

        public AssetTemplateAdapter(ITemplatePack templatePack, IDZConsumable currentCassette, bool checkCompatibility = true)
            : this()
        {
            _currentCassette = currentCassette;
            // The view must exist before the filter is installed and before the default flags are
            // set, because each flag setter triggers the refresh handler.
            BuildTemplates(templatePack);
            _checkCompatibility = checkCompatibility;
            Templates.Filter = Filter;
            // With the default argument, the width flag that matches the cassette becomes true,
            // and so does IsDieCut if the cassette is die-cut; every setter refreshes the view.
            SetDefaultValueForMoreFilterProperties();
        }

        /// <summary>
        /// Update the CollectionView sort
        /// </summary>
        public void UpdateSort(ListSortDirection? direction)
        {
            // Sort descriptions apply only when the view is a ListCollectionView, which WPF
            // returns as the default view for a List; the refresh runs either way.
            if (Templates is ListCollectionView view)
            {
                view.SortDescriptions.Clear();
                // A null direction leaves the view unsorted, in the order in which the pack listed
                // its templates.
                if (direction.HasValue)
                {
                    view.SortDescriptions.Add(new SortDescription("SortIndex", direction.Value));
                }
            }

            Templates.Refresh();
        }
        #endregion
        #region MoreFilter DefaultValues

        private void SetDefaultValueForMoreFilterProperties(bool isDefaultValue = true)
        {
            // Because && short-circuits, passing false sets every flag to false without reading
            // _currentCassette, while passing true needs a cassette. For example, a continuous 1/2
            // inch cassette leaves only IsOneHalf true.
            IsThreeEighths = isDefaultValue && _currentCassette.LabelWidth == ELabelWidth.Size3p8;
            IsOneHalf = isDefaultValue && _currentCassette.LabelWidth == ELabelWidth.Size1p2;
            IsThreeQuarters = isDefaultValue && _currentCassette.LabelWidth == ELabelWidth.Size3p4;
            IsOneHalf = isDefaultValue && _currentCassette.LabelWidth == ELabelWidth.Size1p2;
            IsOne = isDefaultValue && _currentCassette.LabelWidth == ELabelWidth.Size1p0;
            IsOneAndAHalf = isDefaultValue && _currentCassette.LabelWidth == ELabelWidth.Size1p5;
            IsTwo = isDefaultValue && _currentCassette.LabelWidth == ELabelWidth.Size2p0;
            IsDieCut = isDefaultValue && _currentCassette.IsDieCut;
        }
        #endregion

        #region Methods

        private bool Filter(object obj)
        {
            // BuildTemplates fills the view only with AssetTemplate items, so the cast matches
            // every item.
            AssetTemplate template = (AssetTemplate)obj;

            // Do more filtering if more flag is checked
            if (IscheckMoreFilter)
            {
                // The die-cut choice is checked first, and then each checked width must be
                // supported; checking two widths keeps only templates that support both.
                if (IsDieCut && !template.SupportsDieCut)
                {
                    return false;
                }
                if (!IsDieCut && !template.SupportsContinuous)
                {
                    return false;
                }

                //Inch filter 
                if (IsThreeEighths && !template.SupportsThreeEighths)
                {
                    return false;
                }
                if (IsOneHalf && !template.SupportsOneHalf)
                {
                    return false;
                }
                if (IsThreeQuarters && !template.SupportsThreeQuarters)
                {
                    return false;
                }
                if (IsOne && !template.SupportsOne)
                {
                    return false;
                }
                if (IsOneAndAHalf && !template.SupportsOneAndAHalf)
                {
                    return false;
                }
                if (_isTwo && !template.SupportsTwo)
                {
                    return false;
                }
            }

            // Check compatibility if enabled
            if (_checkCompatibility)
            {
                // With compatibility on, the template must match the current cassette; with it
                // off, durable-only templates are dropped instead.
                if (!template.IsCompatibleWithCurrentCassette())
                {
                    return false;
                }
            }
            else if (template.IsDurableOnly)
            {
                return false;
            }

            // Exclusive choice
            if (HasHeader != template.HasHeader && HasNoHeader != !template.HasHeader) return false;

            // At least one of these must be checked
            if (Has1DBarcode || Has2DBarcode || HasText || HasImage)
            {
                // This is reached only when a content flag is checked, and the template then needs
                // at least one matching checked feature. For example, checking 1D barcode and
                // image keeps a template that has text and an image.
                if (!(Has1DBarcode && template.Has1DBarcode ||
                    Has2DBarcode && template.Has2DBarcode ||
                    HasText && template.HasText ||
                    HasImage && template.HasImage))
                {
                    return false;
                }
            }

            return true;
        }

        private void BuildTemplates(ITemplatePack templatePack)
        {
            // Each template is parsed against the adapter's cassette, so _currentCassette must be
            // set before this runs.
            var templates = templatePack.Templates.Select(lt => new AssetTemplate(lt, _currentCassette)).ToList();
            Templates = CollectionViewSource.GetDefaultView(templates);
        }

        private void AssetTrackingTemplateAdapter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(IscheckMoreFilter))
            {
                // The null-conditional is needed because the parameterless constructor never
                // builds a view.
                Templates?.Refresh();
            }
        }
        #endregion

        /// <summary>
        /// Builds a separate default view for the given pack and cassette; it neither replaces
        /// Templates nor installs the filter.
        /// </summary>
        public ICollectionView getITemplateAdapter(ITemplatePack templatePack, IDZConsumable currentCassette)
        {
            List<ITemplate> templates = templatePack.Templates.Select(lt => (ITemplate)new AssetTemplate(lt, currentCassette)).ToList();
            return CollectionViewSource.GetDefaultView(templates);
        }
    }
}
