using System.ComponentModel;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Presents the templates of a template pack to the template views of a label type.
    /// </summary>
    public interface ITemplateAdapter
    {
        ICollectionView Templates { get; }

        /// <summary>
        /// The templates of the pack as a view, each wrapped for the current cassette.
        /// </summary>
        ICollectionView getITemplateAdapter(ITemplatePack templatePack, IDZConsumable currentCassette);
    }

    /// <summary>
    /// A template as the template views show it.
    /// </summary>
    public interface ITemplate
    {
        LabelTemplate LabelTemplate { get; }
    }
}
