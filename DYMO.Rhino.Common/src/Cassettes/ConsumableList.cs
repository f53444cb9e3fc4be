using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Cassettes
{
    /// <summary>
    /// Consumables together with the printer drivers that take them. Built from driver names, it
    /// holds the papers the label engine lists for each driver. A consumable several drivers take
    /// is listed once.
    /// </summary>
    public class ConsumableList<T> : IConsumableList<T> where T : IConsumable
    {
        private readonly List<KeyValuePair<string, T>> _entries = new List<KeyValuePair<string, T>>();

        public ConsumableList()
        {
        }

        public ConsumableList(IEnumerable<string> driverNames)
        {
            foreach (string driverName in driverNames)
            {
                foreach (T consumable in DZPrinter.CreateDummyPrinter(driverName, driverName).CompatiblePapers.OfType<T>())
                {
                    _entries.Add(new KeyValuePair<string, T>(driverName, consumable));
                }
            }
        }

        private ConsumableList(IEnumerable<KeyValuePair<string, T>> entries)
        {
            _entries.AddRange(entries);
        }

        public int Count
        {
            get { return Consumables.Count(); }
        }

        private IEnumerable<T> Consumables
        {
            get { return _entries.Select(entry => entry.Value).Distinct(); }
        }

        #region IConsumableList Members

        /// <summary>
        /// The paper name is matched against the label id and the engine's paper name.
        /// </summary>
        public bool IsPaperSupported(string drivername, string paperName)
        {
            return EntriesOfDriver(drivername).Any(entry => entry.Value.LabelID == paperName
                || (entry.Value.InternalPaperInfo != null && entry.Value.InternalPaperInfo.Name == paperName));
        }

        public bool IsSKUCompatible(string sku)
        {
            return Consumables.Any(consumable => consumable.SKU == sku);
        }

        /// <summary>
        /// The name is a label id or a SKU; null when no consumable has it.
        /// </summary>
        public T GetCompatibleLabelByName(string labelName)
        {
            return Consumables.FirstOrDefault(consumable => consumable.LabelID == labelName || consumable.SKU == labelName);
        }

        public T GetCompatibleLabelByName(string labelName, EConsumableType type)
        {
            return Consumables.FirstOrDefault(consumable => consumable.ConsumableType == type
                && (consumable.LabelID == labelName || consumable.SKU == labelName));
        }

        /// <summary>
        /// Every layout at least one of the consumables takes.
        /// </summary>
        public ELabelLayoutType LabelLayoutTypesSupported
        {
            get
            {
                ELabelLayoutType layouts = 0;
                foreach (T consumable in Consumables)
                {
                    layouts |= consumable.LabelLayoutType;
                }
                return layouts;
            }
        }

        /// <summary>
        /// The type all the consumables share; NoneDefined when the list is empty or mixed.
        /// </summary>
        public EConsumableType ConsumableTypesSupported
        {
            get
            {
                List<EConsumableType> types = Consumables.Select(consumable => consumable.ConsumableType).Distinct().ToList();
                return types.Count == 1 ? types[0] : EConsumableType.NoneDefined;
            }
        }

        #endregion

        /// <summary>
        /// The consumables of type U that share the label id, e.g. the same label for every
        /// printer that takes it.
        /// </summary>
        public List<U> GetLinkedComsumableListWithCurrentCassette<U>(string labelId) where U : IConsumable
        {
            return Consumables.OfType<U>().Where(consumable => consumable.LabelID == labelId).ToList();
        }

        /// <summary>
        /// The consumables of type U that a driver takes. The driver name may carry more or less
        /// than the list's own, e.g. "RHINO 6000+" takes what "RHINO 6000" takes.
        /// </summary>
        public IConsumableList<U> GetComsumableListbyDriverName<U>(string driverName) where U : IConsumable
        {
            return new ConsumableList<U>(EntriesOfDriver(driverName)
                .Where(entry => entry.Value is U)
                .Select(entry => new KeyValuePair<string, U>(entry.Key, (U)(object)entry.Value)));
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Consumables.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<KeyValuePair<string, T>> EntriesOfDriver(string driverName)
        {
            if (string.IsNullOrEmpty(driverName))
            {
                return Enumerable.Empty<KeyValuePair<string, T>>();
            }
            return _entries.Where(entry => driverName.IndexOf(entry.Key, StringComparison.OrdinalIgnoreCase) >= 0
                || entry.Key.IndexOf(driverName, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
