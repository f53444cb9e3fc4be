/*
 * Controls in-context help balloons for each parent and element, a cache of hidden balloons,
 * lightboxing on a window, and launching help by content type with an optional topic.
 */
using System.Windows;


namespace DYMO.Rhino.Common.Interfaces.Services
{
    public interface IHelpService
    {
        #region Public Methods

        void HideHelpBalloon(string parent, string element);
        void ClearHelpBalloonCache();
        bool IsBalloonHidden(string parent, string element);
        /// <summary>
        /// The overload without arguments asks about balloons in general instead of one element.
        /// </summary>
        bool IsBalloonHidden();

        bool ShowInContextHelp { get; set; }

        #endregion Public Methods

        void DisableLightBoxingFromWindow(Window winObj);

        void LaunchHelp(string contentType);
        void LaunchHelp(string contentType, string topicID);
    }
}
