/*
 * Base window content contract: a title and a learn-more link string.
 */
namespace DYMO.Prism.Common.Interfaces
{
    public interface IWindowContent
    {
        string Title { get; }
        string LearnMoreLink { get; }
    }
}
