/*
 * Gives the folder path of the image file library.
 */
namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface ILibraryService
    {
        #region Read Only Properties

        string ImageFileLibraryPath { get; }

        #endregion Read Only Properties
    }
}
