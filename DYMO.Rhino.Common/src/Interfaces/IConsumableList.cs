/*
 * Describes an enumerable list of consumables with lookups by paper, SKU and label name, and with
 * the layout and consumable types it supports. Because T is covariant, a list of a narrower
 * consumable type can be used as a list of IConsumable.
 */
using System.Collections.Generic;

using DYMO.Common;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface IConsumableList<out T> : IEnumerable<T>
        where T : IConsumable
    {
        #region Public Methods

        bool IsPaperSupported(string drivername, string paperName);
        bool IsSKUCompatible(string sku);

        T GetCompatibleLabelByName(string labelName);
        /// <summary>
        /// This overload narrows the name lookup to one consumable type.
        /// </summary>
        T GetCompatibleLabelByName(string labelName, EConsumableType type);
        #endregion Public Methods

        #region Properties
        ELabelLayoutType LabelLayoutTypesSupported { get; }
        EConsumableType ConsumableTypesSupported { get; }

        #endregion Properties
    }
}
