/*
 * Builds a filtered, sortable collection view of RTK templates from a template pack for a given
 * cassette. The filter hides templates that are incompatible with that cassette unless
 * compatibility checking was turned off. Any property change raised on the adapter refreshes the
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;
using DYMO.WPFCommon.MVVM;
using DYMO.Rhino.Common.Templates;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public class RTKTemplateAdapter : BasePropertyNotify, ITemplateAdapter
    {
        private readonly IDZConsumable _currentCassette;
        private readonly bool _checkCompatibility = true;

        public ICollectionView Templates { get; private set; }

        public RTKTemplateAdapter() => this.PropertyChanged += new PropertyChangedEventHandler(this.RTKTemplateAdapter_PropertyChanged);

        public RTKTemplateAdapter(ITemplatePack templatePack, IDZConsumable currentCassette, bool checkCompatibility = true)
        : this()
        {
            this._currentCassette = currentCassette;
            BuildTemplates(templatePack);
            this._checkCompatibility = checkCompatibility;
            this.Templates.Filter = new Predicate<object>(this.Filter);
        }

        public void UpdateSort(ListSortDirection? direction)
        {
            // The cast relies on GetDefaultView returning a ListCollectionView for a List. Passing
            // null leaves the view unsorted; otherwise templates are ordered by SortIndex.
            ListCollectionView templates = (ListCollectionView)this.Templates;
            templates.SortDescriptions.Clear();
            if (direction.HasValue)
                templates.SortDescriptions.Add(new SortDescription("SortIndex", direction.Value));
            this.Templates.Refresh();
        }

        private bool Filter(object obj) {
            RTKTemplate rtkTemplate = (RTKTemplate) obj;
            return !this._checkCompatibility || rtkTemplate.IsCompatibleWithCurrentCassette();
        }

        private void BuildTemplates(ITemplatePack templatePack) {
            List<RTKTemplate> list = templatePack.Templates.Select(lt => new RTKTemplate(lt, this._currentCassette)).ToList();
            // GetDefaultView returns the view shared by all bindings to this list instance, and
            // each new list gets a new view.
            this.Templates = CollectionViewSource.GetDefaultView(list);
        }

        private void RTKTemplateAdapter_PropertyChanged(object sender, PropertyChangedEventArgs e) => this.Templates.Refresh();

        /// <summary>
        /// Builds a separate, unfiltered view over new templates and leaves this adapter's
        /// Templates unchanged.
        /// </summary>
        public ICollectionView getITemplateAdapter(ITemplatePack templatePack, IDZConsumable currentCassette) {
            return CollectionViewSource.GetDefaultView(templatePack.Templates.Select(lt => new RTKTemplate(lt, currentCassette)).Cast<ITemplate>().ToList());
        }
    }
}
