/*
 * Wraps each label template of a template pack in an ArcFlashTemplate and exposes the set as a
 * filterable WPF collection view. Each ArcFlashTemplate is initialized from its LabelTemplate and
 * the current cassette, then matches its supported die-cut cassette IDs against the SKU service's
 * full SKU list. The adapter builds the list once and installs a filter that hides templates
 * incompatible with the current cassette, unless compatibility checking is off. It also refreshes
 * the view whenever it raises its own PropertyChanged.
 */
namespace DYMO.Rhino.ArcFlash.Templates
{
    using System.Collections.Generic;
    using System.Linq;
    using DYMO.CrossPlatform.Common.ServiceLocator;
    using DYMO.DLS.Runtime;
    using DYMO.Rhino.Common.Cassettes;
    using DYMO.Rhino.Common.Interfaces.Services;
    using DYMO.Rhino.Common.Templates;
    using DYMO.Rhino.ArcFlash.Resources.LocalizationResources;
    using DYMO.WPFCommon.MVVM;
    using System.ComponentModel;
    using System.Windows.Data;
    using System;
    using System.Windows.Resources;
    using System.Windows;


    public class ArcFlashTemplate: BaseTemplate
    {
        public List<CassetteDescriptor> SupportedDieCuts { get; private set; }
        /// <summary>
        /// The SKU service is resolved lazily, so the service locator is first consulted when
        /// InitSkus reads AllSKUs.
        /// </summary>
        readonly System.Lazy<ISKUService> _consumableService = ServiceLocator.Instance.CreateServiceFromInterface<ISKUService>();
        private ISKUService ConsumableService
        {
            get
            {
                return _consumableService.Value;
            }
        }


        public ArcFlashTemplate(LabelTemplate template, IDZConsumable currentCassette)
        {
            Initialize(template, currentCassette);
            InitSkus();
        }

        private void InitSkus()
        {
            // The list is rebuilt from scratch and ends up holding only the IDs that resolve to
            // die-cut DZ cassettes.
            SupportedDieCuts = new List<CassetteDescriptor>();

            foreach (string item in this.SupportedDieCutCassettes)
            {

                // Takes the first SKU whose LabelID matches. An ID with no match yields null.
                IConsumable dieCutSKU =
                        ConsumableService.AllSKUs.FirstOrDefault(p => p.LabelID == item);

                // Unknown IDs and SKUs that are not die-cut are skipped.
                if (dieCutSKU == null || dieCutSKU.ConsumableType != EConsumableType.DieCut)
                    continue;

                // A die-cut SKU that does not implement IDZConsumable becomes null here and is
                // dropped. For example, IDs "A" and "B", where A is a die-cut DZ SKU and B is
                // unknown, give one descriptor for A.
                IDZConsumable dieCutDZSku = dieCutSKU as IDZConsumable;

                if (dieCutDZSku != null)
                {
                    SupportedDieCuts.Add(new CassetteDescriptor(dieCutDZSku, false));
                }
            }

        }
    }


    public class ArcFlashTemplateAdapter : BasePropertyNotify, DYMO.Rhino.Common.Templates.ITemplateAdapter
    {
        private readonly IDZConsumable _currentCassette;
        /// <summary>
        /// Defaults to true; only the full constructor can change it.
        /// </summary>
        private readonly bool _checkCompatibility = true;

        public ArcFlashTemplateAdapter()
        {
            // Every PropertyChanged raised by this adapter refreshes the view, which re-runs the
            // filter over all templates.
            base.PropertyChanged += this.ArcFlashTemplateAdapter_PropertyChanged;
        }

        public ArcFlashTemplateAdapter(DYMO.Rhino.Common.Interfaces.ITemplatePack templatePack, IDZConsumable currentCassette, bool checkCompatibility = true)
            : this()
        {
            _currentCassette = currentCassette;
            BuildTemplates(templatePack);
            // This is assigned before the filter is installed on the next line, so the filter's
            // first pass already sees the final value.
            _checkCompatibility = checkCompatibility;
            Templates.Filter = Filter;
        }

        private bool Filter(object obj)
        {
            // The direct cast holds because BuildTemplates puts only ArcFlashTemplate instances in
            // the view.
            ArcFlashTemplate template = (ArcFlashTemplate)obj;
            // With checking off, every template passes; otherwise only those compatible with the
            // current cassette are shown.
            return !_checkCompatibility || template.IsCompatibleWithCurrentCassette();
        }

        private void BuildTemplates(DYMO.Rhino.Common.Interfaces.ITemplatePack templatePack)
        {
            List<ArcFlashTemplate> templates = new List<ArcFlashTemplate>();
            foreach (var template in templatePack.Templates)
            {
                ArcFlashTemplate t = new ArcFlashTemplate(template, _currentCassette);
                templates.Add(t);
            }

            // The list itself is not kept, so this view is the only handle to the built templates.
            Templates = CollectionViewSource.GetDefaultView(templates);
        }
        
        void ArcFlashTemplateAdapter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Templates.Refresh();
        }
        #region ITemplateAdapter Members

        /// <summary>
        /// The ArcFlash template collection.
        /// </summary>
        public ICollectionView Templates
        { get; private set; }

        #endregion
        /// <summary>
        /// Builds a separate, unfiltered view for any pack and cassette, leaving Templates and the
        /// filter untouched.
        /// </summary>
        public ICollectionView getITemplateAdapter(DYMO.Rhino.Common.Interfaces.ITemplatePack templatePack, IDZConsumable currentCassette)
        {
            return CollectionViewSource.GetDefaultView(
                templatePack.Templates.Select<LabelTemplate, ITemplate>(lt => new ArcFlashTemplate(lt, currentCassette)).ToList());
        }
    }


}
