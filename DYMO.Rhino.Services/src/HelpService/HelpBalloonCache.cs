/*
 * Keeps the list of help balloons the user has hidden, persisted as an XML string under one
 * application setting. The constructor loads the list. Each add or clear then rewrites the whole
 * serialized list to that setting at once, so the stored value follows the in-memory list.
 */
using DYMO.Common;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Settings;
using System.Collections.Generic;
using System.Linq;

namespace DYMO.Rhino.Services.HelpService
{
    #region HelpBalloonCache
    public class HelpBalloonCache
    {
        #region Constructor
        public HelpBalloonCache(IApplicationSettings settings)
        {
            Settings = settings;
            LoadFromCache();
        }
        #endregion

        #region Properties
        IApplicationSettings Settings { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Public, so HelpService reads its count directly. It is replaced wholesale on load, and
        /// AddToCache does not stop the same item from being added twice.
        /// </summary>
        public List<HelpBalloonItem> _list;
        #endregion

        #region Helpers

        public void ClearTheCache()
        {
            _list.Clear();
            SaveToCache();
        }

        public void AddToCache(HelpBalloonItem item)
        {
            _list.Add(item);
            SaveToCache();
        }

        public bool ItemInCache(HelpBalloonItem item)
        {
            bool result = true;

            try
            {
                // First throws InvalidOperationException when nothing matches, and that is turned
                // into false. Matching uses HelpBalloonItem.Equals, which compares Parent and
                // Element.
                _list.First(a => a.Equals(item));
            }
            catch (System.InvalidOperationException)
            {
                result = false;
            }
            return result;
        }
        #endregion

        #region Protected Methods
        protected void LoadFromCache()
        {
            string xmllist = Settings.GetStringValue(SettingsKeys.HELP_BALLOON_CACHE);
            // A missing or empty setting starts a fresh empty list instead of attempting
            // deserialization.
            if (!string.IsNullOrEmpty(xmllist))
            {
                _list = XMLSerializationHelpers.DeserializeFromString<List<HelpBalloonItem>>(xmllist);
            }
            else
            {
                _list = new List<HelpBalloonItem>();
            }
        }

        protected void SaveToCache()
        {
            string xmlstring = XMLSerializationHelpers.SerializeToString<List<HelpBalloonItem>>(_list);
            Settings.SetStringValue(SettingsKeys.HELP_BALLOON_CACHE, xmlstring);
        }
        #endregion
    }
    #endregion
}
