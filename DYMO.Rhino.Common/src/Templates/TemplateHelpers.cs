using System.Linq;
using System.Reflection;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Interfaces;

namespace DYMO.Rhino.Common.Templates
{
    /// <summary>
    /// Common operations with Templates
    /// </summary>
    public static class TemplateHelpers
    {
        /// <summary>
        /// Processes a template's label objects and applies the correct translation to their corresponding text objects.
        /// </summary>
        /// <param name="template">The template containing the labels.</param>
        /// <param name="lang">Language to use when translating.</param>
        /// <param name="provider">Provider to get the translation from.</param>
        public static void TranslateLabelObjects(LabelTemplate template, string lang, ITranslationProvider provider)
        {
            // Cassette specific template information
            if (template.Labels != null && template.Labels.Count > 0)
            {
                foreach (var lbl in template.Labels)
                {
                    // Only text objects are translated. The original text itself is used as the
                    // lookup key.
                    foreach (var txt in lbl.LabelObjects.Cast<LabelObject>().Where(obj => obj is TextObject))
                    {
                        var textObj = txt as TextObject;
                        string translation = provider.GetString(textObj.StyledText.String, lang);

                        if (!string.IsNullOrEmpty(translation))
                        {
                            // Keeps the hue scale of the first text element. First throws when the
                            // styled text has no elements.
                            int hueScale = textObj.StyledText.Elements.First().Attributes.HueScale;
                            var translationColor = Tools.BlendWithColor(textObj.ForegroundColor, textObj.BackgroundColor, hueScale);
                            // Replaces the whole styled text, so any formatting per element is
                            // lost and only the font and the blended color remain.
                            textObj.StyledText = new DLS.Runtime.StyledText(translation, 
                                new DLS.Runtime.TextStyle(textObj.StyledText.FontInfo, translationColor, hueScale));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes a template's properties and translates the appropriate ones.
        /// </summary>
        /// <param name="template">The template object</param>
        /// <param name="lang">The language to use for the translation.</param>
        /// <param name="provider">The translation provider to use.</param>
        public static void TranslateTemplateProperties(LabelTemplate template, string lang, ITranslationProvider provider)
        {
            foreach (string prop in template.PropertiesNeedingTranslation)
            {
                // Reflection is tried first, so a CLR property shadows a dictionary entry with the
                // same name. A non-string CLR property makes the cast throw.
                PropertyInfo dotNetProperty = template.GetType().GetProperty(prop);

                // For properties that are members of the class, update them
                // based on type.  Otherwise, we assume it's in the generic Properties collection.
                if (dotNetProperty != null)
                {
                    string strValue = (string)dotNetProperty.GetValue(template, null);
                    // Whatever the provider returns is written back as is, with no empty check,
                    // unlike TranslateLabelObjects.
                    dotNetProperty.SetValue(template, provider.GetString(strValue, lang), null);
                }
                else if (template.Properties.ContainsKey(prop))
                {
                    template.Properties[prop] = provider.GetString(template.Properties[prop], lang);
                }
            }
        }

    }
}
