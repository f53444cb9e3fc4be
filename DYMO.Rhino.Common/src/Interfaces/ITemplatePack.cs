/*
 * A pack of label templates of one template type, with a version, a display mode, a default
 * template and a resource manager for its localized text.
 */
using System.Collections.ObjectModel;
using System.Resources;

using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Templates;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface ITemplatePack
    {
        #region Public Properties

        string Version { get; set; }

        ETemplateType TemplateType { get; }

        EDisplayType DisplayType { get; }

        /// <summary>
        /// Because this is an ObservableCollection, WPF bindings see templates as they are added or
        /// removed.
        /// </summary>
        ObservableCollection<LabelTemplate> Templates { get; }

        #endregion Public Properties

        #region Read Only Properties

        string LabelType { get; }

        #endregion Read Only Properties

        #region Public Methods

        /// <summary>
        /// Picks one template from the pack as the default.
        /// </summary>
        LabelTemplate GetDefaultTemplate();

        #endregion Public Methods

        ResourceManager ResourceManager { get; }
    }
}
