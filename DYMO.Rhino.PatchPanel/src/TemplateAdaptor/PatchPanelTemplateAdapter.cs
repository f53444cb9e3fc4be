/*
 * Wraps a template pack so that a filter control can browse its templates. It exposes the pack's
 * templates as a collection view and builds three drop-down filters from the templates' property
 * values. Data and Filters are each created on first read and then cached, so both reflect the
 * pack and the measure-unit setting as they were at that moment. The remaining properties give the
 * filter control fixed settings: exclude mode, no step mode, part-number search and localized
 * headers. createIFilterData lets a single instance act as a factory for adapters over other
 * packs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DYMO.Common;
using DYMO.WPFCommon.Controls.FilterControl;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Misc;
using DYMO.Rhino.Common.Templates;
using DYMO.Rhino.Common.Resources.Localization;
using DYMO.Rhino.Common.Settings;
using DYMO.Rhino.PatchPanel.Resources.LocalizationResources;
using ServiceLocator = DYMO.CrossPlatform.Common.ServiceLocator.ServiceLocator;

namespace DYMO.Rhino.PatchPanel.TemplateAdaptor
{
    public class PatchPanelTemplateAdapter : IFilterData, INotifyPropertyChanged
    {

        /// <summary>
        /// Read from the settings service on every access; BuildFilters consults it while building
        /// the tape-width filter.
        /// </summary>
        public bool IsMetric
        {
            get { return SettingsService.GetValue<MeasureUnits>(SettingsKeys.MEASURE_UNIT) == MeasureUnits.Metric; }
        }

        private readonly ITemplatePack _adaptee;

        /// <summary>
        /// Resolved through the service locator only when SettingsService is first read.
        /// </summary>
        private readonly System.Lazy<IApplicationSettings> _applicationSettings = ServiceLocator.Instance.CreateServiceFromInterface<IApplicationSettings>();

        /// <summary>
        /// Leaves _adaptee null; createIFilterData uses this constructor when the given object is
        /// not an ITemplatePack.
        /// </summary>
        internal PatchPanelTemplateAdapter()
        {
        }

        public PatchPanelTemplateAdapter(ITemplatePack templatePack)
        {
            _adaptee = templatePack;
        }

        private IApplicationSettings SettingsService
        {
            get { return _applicationSettings.Value; }
        }

        private ICollectionView _data;

        public ICollectionView Data
        {
            // GetDefaultView returns the shared default view of the pack's Templates collection,
            // so sorting or filtering applied through it also shows in other bindings to that same
            // collection.
            get { return _data ?? (_data = System.Windows.Data.CollectionViewSource.GetDefaultView(_adaptee.Templates)); }
        }

        private List<IFilter> _filters;

        public List<IFilter> Filters
        {
            get { return _filters ?? (_filters = BuildFilters(_adaptee)); }
        }

        /// <summary>
        /// Each filter starts with a catch-all criterion whose value is "*", followed by one
        /// criterion per distinct property value; the filter's path names the Properties indexer
        /// entry that the criteria are matched against.
        /// </summary>
        private List<IFilter> BuildFilters(ITemplatePack templatePack)
        {
            List<IFilter> filters = new List<IFilter>();

            #region Manufacturer

            var rhinoFilter = new RhinoFilter(PatchpanelTemplateLoc.Manufacturer, "Properties[Manufacturer]");
            var criteria = new List<RhinoFilterCriteria>
                               {
                                   new RhinoFilterCriteria(PatchpanelTemplateLoc.AllManufacturers, "*")
                               };

            // Sorting before Distinct keeps the list alphabetical, since Distinct keeps the first
            // occurrence of each value in sequence order.
            var distinctList = templatePack.Templates.OrderBy(lt => lt.Properties["Manufacturer"])
                                           .Select(lt => lt.Properties["Manufacturer"])
                                           .Distinct();

            criteria.AddRange(
            distinctList.Select(s => new RhinoFilterCriteria(s, s)));

            rhinoFilter.Criteria = System.Windows.Data.CollectionViewSource.GetDefaultView(criteria);

            filters.Add(rhinoFilter);

            #endregion Manufacturer

            #region NumberOfPorts

            var portsFilter = new RhinoFilter(PatchpanelTemplateLoc.NumberOfPorts, "Properties[OptionalNumber]");
            var portsCriteria = new List<RhinoFilterCriteria>
                               {
                                   new RhinoFilterCriteria(PatchpanelTemplateLoc.AllNumberOfPorts, "*")
                               };

            // Values are parsed as integers so that they sort numerically and dedupe as numbers:
            // "24", "8", "12" give 8, 12, 24 rather than the string order 12, 24, 8. A value that
            // int.Parse rejects throws here.
            portsCriteria.AddRange(
                templatePack.Templates.OrderBy(lt => int.Parse(lt.Properties["OptionalNumber"]))
                                        .Select(lt => int.Parse(lt.Properties["OptionalNumber"]))
                                        .Distinct()
                                        .Select(s => new RhinoFilterCriteria(s.ToString(), s.ToString())));


            portsFilter.Criteria = System.Windows.Data.CollectionViewSource.GetDefaultView(portsCriteria);

            filters.Add(portsFilter);

            #endregion NumberOfPorts

            #region TapeWidth

            // The filter path and the shown values follow the metric setting, but the sort below
            // always uses the inch width.
            var widthFilter = new RhinoFilter(PatchpanelTemplateLoc.RecTapeWidth, IsMetric ? "Properties[RecommendedTapeWidthMetric]" : "Properties[RecommendedTapeWidth]");
            var widthCriteria = new List<RhinoFilterCriteria>
                               {
                                   new RhinoFilterCriteria(PatchpanelTemplateLoc.AllTapeWidth, "*")
                               };

            // The trailing inch mark is trimmed before the inch value is parsed as a Fraction for
            // ordering, so 1/2" sorts before 3/4". In metric mode the metric strings are then
            // listed in that inch order.
            var innerList = templatePack.Templates.OrderBy(lt => new Fraction(lt.Properties["RecommendedTapeWidth"].TrimEnd('"')))
                                                    .Select(lt => lt.Properties[IsMetric ? "RecommendedTapeWidthMetric" : "RecommendedTapeWidth"])
                                                    .Distinct();

            widthCriteria.AddRange(
                innerList.Select(s => new RhinoFilterCriteria(s, s)));

            widthFilter.Criteria = System.Windows.Data.CollectionViewSource.GetDefaultView(widthCriteria);

            filters.Add(widthFilter);

            #endregion TapeWidth

            return filters;
        }

        /// <summary>
        /// default(ESearchOrder) is the enum's zero value.
        /// </summary>
        public ESearchOrder SearchOrder
        {
            get { return default(ESearchOrder); }
        }

        public EFilterSelectionMode Mode
        {
            get { return EFilterSelectionMode.Exclude; }
        }

        public bool UseStepMode
        {
            get { return false; }
        }

        public string SearchFilterHeader
        {
            get { return PatchpanelTemplateLoc.Search; }
        }

        public string FilterHeader
        {
            get { return PatchpanelTemplateLoc.Show; }
        }

        public string SearchFilterPropertyHeader
        {
            get { return PatchpanelTemplateLoc.PartNum; }
        }

        public string SearchFilterPropertyName
        {
            get { return "Properties[PartNumber]"; }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// A pack gets a full adapter; any other object, including null, gets one built with the
        /// internal constructor.
        /// </summary>
        public IFilterData createIFilterData(object adaptee)
        {
            var templatePack = adaptee as ITemplatePack;
            if (templatePack == null)
            {
                return new PatchPanelTemplateAdapter();
            }
            return new PatchPanelTemplateAdapter(templatePack);
        }
    }
}
