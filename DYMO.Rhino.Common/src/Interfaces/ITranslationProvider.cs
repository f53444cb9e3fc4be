/*
 * Returns the text stored for a key in the named culture.
 */
namespace DYMO.Rhino.Common.Interfaces
{
    public interface ITranslationProvider
    {
        string GetString(string key, string culture);
    }
}
