/*
 * A shared MEF service that records hidden help balloons, toggles the in-context help overlay, and
 * opens help content. Balloon queries and updates go through a HelpBalloonCache that is built
 * lazily from the imported application settings on first use. Setting ShowInContextHelp applies or
 * removes a lightbox through the user interaction service and publishes the new state. LaunchHelp
 * builds a URL from a settings template and probes it with an HTTP HEAD request. If the probe
 * fails, it falls back to locally installed help pages or PDFs.
 */
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Services.Resources.LocalizationResources;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;

namespace DYMO.Rhino.Services.HelpService
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IHelpService))]
    public class HelpService : IHelpService
    {
        #region Constructor

        [ImportingConstructor]
        public HelpService()
        {
        }

        #endregion

        #region Private Member Variables
        IEventAggregator _eventAggregator;

        /// <summary>
        /// Created on first access to Cache rather than in the constructor, because MEF assigns
        /// ApplicationSettings only after construction.
        /// </summary>
        HelpBalloonCache _cache;
        bool _showInContextHelp=false;
        #endregion

        #region ServiceLayer
        [Import]
        IEventAggregator EventAggregator
        {
            get { return this._eventAggregator; }
            set
            {
                _eventAggregator = value;
                // The event object is fetched once, when the aggregator is injected, and reused by
                // the ShowInContextHelp setter.
                InContextHelpDisplayChangeEvent = _eventAggregator.GetEvent<InContextHelpDisplayChangeEvent>();
            }
        }

        InContextHelpDisplayChangeEvent InContextHelpDisplayChangeEvent
        {
            get;
            set;
        }

        [Import]
        IRhinoUserInteractionService UserInteractionService { get; set; }
        [Import]
        IApplicationSettings ApplicationSettings { get; set; }

        [Import]
        protected ILoggerFacade Logger { get; set; }
        #endregion

        #region Properties
        HelpBalloonCache Cache
        {
            get
            {
                if (_cache == null)
                {
                    _cache = new HelpBalloonCache(ApplicationSettings);
                }
                return _cache;
            }
        }
        #endregion

        #region Public Methods

        public void HideHelpBalloon(string parent, string element)
        {
            HelpBalloonItem item = new HelpBalloonItem() {Parent = parent, Element = element};
            Cache.AddToCache(item);
        }

        public void ClearHelpBalloonCache()
        {
            Cache.ClearTheCache();
        }

        public bool IsBalloonHidden()
        {
            //no parameters means:  has *any* bubble been hidden
            if (Cache._list.Count > 0)
            {
                return true;
            }
            return false;
        }

        public bool IsBalloonHidden(string parent, string element)
        {
            HelpBalloonItem item = new HelpBalloonItem() { Parent = parent, Element = element };
            return Cache.ItemInCache(item);
        }

        public bool ShowInContextHelp
        {
            get
            {
                return _showInContextHelp;
            }
            set
            {
                // Assigning the current value again does nothing, so no extra lightbox call or
                // event is raised.
                if (value != _showInContextHelp)
                {
                    Window window = (from Window p in Application.Current.Windows
                                     where p.IsActive == true
                                     select p).FirstOrDefault();

                    if (value == true)
                    {
                        UserInteractionService.ApplyLightboxEffect();
                    }
                    else
                    {
                        UserInteractionService.RemoveLightboxEffect();
                    }

                    _showInContextHelp = value;
                    // The field is updated before publishing, so subscribers that read
                    // ShowInContextHelp see the new value.
                    InContextHelpDisplayChangeEvent.Publish(value);
                }
            }
        }

        public void DisableLightBoxingFromWindow(Window winObj)
        {
            UserInteractionService.RemoveLightboxEffect(winObj);
        }

        public void LaunchHelp(string contentType)
        {
            LaunchHelp(contentType, string.Empty);
        }

        public void LaunchHelp(string contentType, string topicID)
        {
            // The setting named by contentType is used as a format string: placeholder 0 receives
            // the UI language and placeholder 1 receives topicID. For example, culture en-US
            // becomes en, so a template ending in {0}/{1} with topic 42 gives en/42. Other
            // cultures, such as de-DE or en-GB, keep their full name.
            string urlBase = ApplicationSettings.GetValue<string>(contentType);
            string language = Thread.CurrentThread.CurrentUICulture.Name.Replace("en-US", "en");
            string url = string.Format(urlBase, language, topicID);

            bool useIE = false;
            if (!CheckWebHelpConnection(url))
            {
                // Fallbacks are located beside the application's resource assembly. Both help
                // content types use HTML help in a language folder, and the guides use English
                // PDFs. A guide requested in any other language shows the no-internet message. An
                // English request for an unlisted content type keeps the unreachable web URL and
                // still tries to open it.
                string appPath = Path.GetDirectoryName(Application.ResourceAssembly.Location);
                if (contentType == "ContentHelp")
                {
                    url = appPath + "/Help/" + language + "/DYMO_ID.htm";
                }
                else if (contentType == "ContentHelpTopic")
                {
                    url = appPath + "/Help/" + language + "/DYMO_ID_CSH.htm#" + topicID;
                    useIE = true;	// local .htm in DYMO ID will launch in MsEdge which cannot load CSH content, so must use IE for local .htm
                }
                else if (language == "en")
                {
                    if (contentType == "UserGuide")
                    {
                        url = appPath + "/User Guides/DYMO_ID_UserGuide.en.pdf";
                    }
                    else if (contentType == "XTL300Guide")
                    {
                        url = appPath + "/User Guides/XTL300_UserGuide.en.pdf";
                    }
                    else if (contentType == "XTL500Guide")
                    {
                        url = appPath + "/User Guides/XTL500_UserGuide.en.pdf";
                    }
                    else if (contentType == "RHINO6000Guide")
                    {
                        url = appPath + "/User Guides/R6000+_UserGuide_en.pdf";
                    }
                }
                else
                {
                    MessageBoxResult result = UserInteractionService.ShowErrorInfoMessage(MiscLoc.NoInternetMessage, MiscLoc.NoInternetCaption, MessageBoxButton.OK);

                    // Only an OK button is offered, so an OK result ends the method without
                    // launching anything; any other result falls through and tries to open the web
                    // URL.
                    if (result == MessageBoxResult.OK) return;
                }
            }

            try
            {
                // Process.Start with a bare URL or path opens it through the shell's default
                // handler. IExplore.exe is started explicitly only for the local context-sensitive
                // help page. Any failure is logged together with the URL and reported with the
                // no-internet message.
                if (useIE)
                {
                    Process.Start("IExplore.exe", url);
                }
                else
                {
                    Process.Start(url);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("HELP_EX:" + ex.Message, Category.Info, Priority.High);
                Logger.Log("HELP_URL:" + url, Category.Info, Priority.High);

                UserInteractionService.ShowErrorInfoMessage(MiscLoc.NoInternetMessage, MiscLoc.NoInternetCaption, MessageBoxButton.OK);
            }
        }
        #endregion

        #region Private Methods

        private bool CheckWebHelpConnection(string url)
        {
            HttpWebResponse objResponse = null;
            bool result = false;

            // These ServicePointManager settings apply to the whole process. Each probe therefore
            // sets TLS 1.1 and 1.2 only and a very high per-host connection limit for every later
            // HTTP request in the application.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.DefaultConnectionLimit = 9999;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            try
            {
                // Backslashes become forward slashes before the request is created. A HEAD request
                // fetches headers only. Any exception, including error status codes that
                // HttpWebRequest raises as WebException, counts as unreachable, and only 200 OK
                // counts as available.
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url.Replace("\\", "/"));
                req.Method = "HEAD";
                req.UseDefaultCredentials = true;
                req.Proxy.Credentials = CredentialCache.DefaultCredentials;
                objResponse = (HttpWebResponse)req.GetResponse();
                result = (objResponse.StatusCode == HttpStatusCode.OK);
            }
            catch (Exception ex)
            {
                string errMsg = ex.Message;
                result = false;
            }
            finally
            {
                // The response is closed on both the success and failure paths so its connection
                // is released.
                if (objResponse != null)
                {
                    objResponse.Close();
                }

            }
            return result;
        }

        #endregion

    }
}
