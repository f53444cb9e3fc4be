/*
 * Wraps a label template for the Right to Know picker. After the base initialization it resolves
 * each supported die-cut cassette ID to a consumable from the SKU service and keeps the matches as
 * cassette descriptors.
 */
using System.Collections.Generic;
using System.Linq;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Cassettes;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.Templates;
using DYMO.CrossPlatform.Common.ServiceLocator;
using System;

namespace DYMO.Rhino.RightToKnow.Templates
{
    public class RTKTemplate : BaseTemplate
    {
        /// <summary>
        /// Lazy, so the SKU service is resolved only when InitSkus first reads it.
        /// </summary>
        private readonly Lazy<ISKUService> _consumableService = ServiceLocator.Instance.CreateServiceFromInterface<ISKUService>();
       
        public RTKTemplate(LabelTemplate template, IDZConsumable currentCassette) {
            Initialize(template, currentCassette);

            InitSkus();
        }

        public List<CassetteDescriptor> SupportedDieCuts { get; private set; }

        private ISKUService ConsumableService => _consumableService.Value;

        private void InitSkus() {

            SupportedDieCuts = new List<CassetteDescriptor>();
            foreach (var sku in SupportedDieCutCassettes)
            {
                // IDs with no matching SKU, or whose match is not an IDZConsumable, are skipped
                // without error.
                IDZConsumable consumable = ConsumableService.AllSKUs.FirstOrDefault(p => p.LabelID == sku) as IDZConsumable;
                if (consumable != null)
                    SupportedDieCuts.Add(new CassetteDescriptor(consumable, false));
            }
        }
    }
}
