/*
 * A home page view model that is initialized, later uninitialized, and reports its height.
 */
namespace DYMO.Rhino.Common.Interfaces
{
    public interface IHomePageViewModel
    {
        void Initialize();

        void Uninitialize();
     
        double Height { get; } 
    }
}
