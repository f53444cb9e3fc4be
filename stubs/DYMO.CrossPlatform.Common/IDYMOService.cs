// Stand-in for the maker's DYMO.CrossPlatform.Common: the marker of the services that the locator hands out.
namespace DYMO.CrossPlatform.Common.Interfaces
{
    public interface IDYMOService
    {
    }
}
