using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Templates;

namespace DYMO.Rhino.Common.Interfaces.Services
{
    /// <summary>
    /// The template packs of the label types, the template in use, and the user's saved defaults
    /// ("set as default") per label type.
    /// </summary>
    public interface ITemplateService
    {
        #region Properties

        List<ITemplatePack> TemplatePacks { get; set; }

        ObservableCollection<ITemplatePack> AllTemplates { get; }

        TemplatePack AvailableTemplates { get; }

        LabelTemplate CurrentTemplate { get; set; }

        LabelTemplate TemplateFromCurrentLabel { get; }

        /// <summary>
        /// The saved default of the current label type, or null when the user has not set one.
        /// </summary>
        EditorState SaveAsDefaultItem { get; }

        #endregion Properties

        #region Methods

        bool AreTemplatesAvailable(ILabelType labelType);

        ITemplatePack GetTemplates(ILabelType labelType);

        Version GetTemplateVersion(string labelTypeName);

        void SaveAsDefault();

        void ResetCustomDefaults(ILabelType labelType);

        void ApplySetAsDefaultTemplate(EditorState editorState);

        void UpdateTemplate();

        void UpdateColors();

        void UpdateColorsAfterCassetteChange();

        #endregion Methods
    }
}
