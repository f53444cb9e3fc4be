/*
 * Keeps a cable-wrap label in step with its editor state and its data sources. It subscribes to
 * the shared editor-state event, and for each changed core property it either rebuilds the layout
 * without auto mapping and refreshes the current label, or runs an auto-layout update. Data
 * mapping, table, row and cell changes each run the base handling first, then have the label
 * service update the label. Cassette changes are handled only for continuous label layouts, and
 * the cable type list is built on first read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DYMO.Common;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Events;
using DYMO.CrossPlatform.Services.ServiceImplementations.EventService;
using DYMO.WPFCommon.HelperClasses;

namespace DYMO.Rhino.CableWrap.Models
{
    public class CableWrapEditorModel : AutoLayoutEditorModel<CableWrapEditorState>
    {
        /// <summary>
        /// Ticket from Subscribe, kept so UnSubscribeToEvents can remove the same handler that
        /// SubscribeToEvents registered.
        /// </summary>
        private object _editorStatePropertyChangedEventTicket;
        /// <summary>
        /// Backing field for CableTypes; it stays null until the property is first read.
        /// </summary>
        private List<CableTypeWrapper> _cableTypes;

        #region model lifecycle

        protected override void InitialCreateLabel()
        {
            LabelService.CreateLabel();
        }

        #endregion

        #region EditorState event

        protected EditorStatePropertyChangedEvent EditorStatePropertyChangedEvent { get; set; }

        /// <summary>
        /// Base subscriptions run first, then the editor-state handler is added and its ticket
        /// stored for later removal.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            // editor state property changed event subscription
            EditorStatePropertyChangedEvent = EventAggregator.GetEvent<EditorStatePropertyChangedEvent>();
            _editorStatePropertyChangedEventTicket = EditorStatePropertyChangedEvent.Subscribe(this.HandleEditorStatePropertyChanged);
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();

            // editor state property changed event unsubscription
            this.EditorStatePropertyChangedEvent.Unsubscribe(this._editorStatePropertyChangedEventTicket);
        }

        /// <summary>
        /// Properties are examined in batch order. The first one in the listed set ends the handler
        /// after a single rebuild, so later properties in the batch are not examined. Other core
        /// properties each call UpdateAutoLayoutLabel, and the loop continues. Non-core properties
        /// are ignored. Example: a batch of FontBold then CableType gives one rebuild at FontBold
        /// and a return, while two unlisted core properties give two auto-layout updates.
        /// </summary>
        private void HandleEditorStatePropertyChanged(EditorStateChanges changes)
        {
            if (changes.ChangedProperties.Count == 0)
            {
                return;
            }

            foreach (var property in changes.ChangedProperties)
            {
                // NonAutoFitObjectFontSize passes the outer check even when IsCoreProperty rejects
                // it.
                bool isNonAutoFitFontSize = property == "NonAutoFitObjectFontSize";

                if (EditorState.IsCoreProperty(property) || isNonAutoFitFontSize)
                {
                    if (isNonAutoFitFontSize ||
                        property == "CableType" || property == "CableDiameter" ||
                        property == "TextRepeats" || property == "IsTextRepeatsAutoValue" ||
                        property == "FontSize" || property == "FontAutoSize" ||
                        property == "FontBold" || property == "FontItalic" || property == "FontUnderline")
                    {
                        if (property == "TextRepeats" && EditorState.IsTextRepeatsAutoValue)
                        {
                            // While repeats are automatic, a TextRepeats change does not rebuild
                            // the layout, and the loop goes on to any later properties in this
                            // batch.
                            continue;
                        }

                        // update label layout and data mapping
                        UpdateLabelLayoutNoAutoMap();

                        // update current label
                        OnPropertyChanged("CurrentLabel");

                        // update object info collection
                        ((DieCutLabel)(object)CurrentLabel).ObjectInfoCollection.ForceNotifyCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                        // One rebuild covers the whole batch, so returning here avoids rebuilding
                        // again for later properties.
                        return;
                    }
                    else
                    {
                        // Core properties outside the listed set get an auto-layout update instead
                        // of a rebuild.
                        UpdateAutoLayoutLabel();
                    }
                }
            }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// For a non-continuous cassette it returns before the base handler, so neither the
        /// printable area nor CurrentLabel is updated.
        /// </summary>
        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            if (!cassette.LabelLayoutType.IsContinuous())
                return;

            // update printable area front and overlay
            base.HandleCassetteChanged(cassette);

            // update current label
            OnPropertyChanged("CurrentLabel");
        }

        /// <summary>
        /// Unlike the table, row and cell handlers below, this one also raises CurrentLabel after
        /// the label update.
        /// </summary>
        protected override void HandleDataMappingChanged(DataMappingChanges mappingChanges)
        {
            base.HandleDataMappingChanged(mappingChanges);

            // update label layout and data mapping
            LabelService.UpdateLabel();

            // update current label
            OnPropertyChanged("CurrentLabel");
        }

        protected override void HandleDataTableChanged(DataTableChanges changes)
        {
            base.HandleDataTableChanged(changes);

            // update label layout and data mapping
            LabelService.UpdateLabel();
        }

        protected override void HandleRowChanged(DataRow row)
        {
            base.HandleRowChanged(row);

            // update label layout and data mapping
            LabelService.UpdateLabel();
        }

        protected override void HandleCellChanged(DataColumnChangeEventArgs row)
        {
            base.HandleCellChanged(row);

            // update label layout and data mapping
            LabelService.UpdateLabel();
        }
        #endregion

        #region model properties

        /// <summary>
        /// Created once on first read; every later read returns the same list instance.
        /// </summary>
        public List<CableTypeWrapper> CableTypes => _cableTypes ?? (_cableTypes = CableTypeHelper.CreateCableTypeList());

        #endregion
    }
}
