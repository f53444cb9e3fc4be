/*
 * Keeps the current label's text objects in step with the editor state and re-applies data-row
 * values after layout changes. A cassette change is passed on only when its layout type fits the
 * current label type, and it then triggers UpdateLabelLayout. UpdateLabelLayout refreshes the
 * label, runs auto-mapping with data-mapping handling suspended, and then maps the current row.
 * During mapping, imported data can switch off font auto-size. UpdateAutoLayoutLabel copies the
 * editor settings onto every text object of the given labels.
 */
namespace DYMO.Rhino.Common.EditorBaseClasses
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Linq;
    using System.Data;
    using DYMO.DLS.Runtime;
    using DYMO.Rhino.Common.HelperClasses;
    using DYMO.WPFCommon.HelperClasses;

    public class AutoLayoutEditorModel<T> : BaseLabelEditorModel<T>
        where T : AutoLayoutEditorState,new()
    {
        /// <summary>
        /// Helper that performs auto-mapping; its event subscriptions are released in
        /// UnSubscribeToEvents.
        /// </summary>
        AutoMappingHelper _autoMappingHelper = new AutoMappingHelper(true);

        public AutoLayoutEditorModel()
        {
        }

        protected override void PreLabelInitialization()
        {
            base.PreLabelInitialization();
        }

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();
        }

        protected override void UnSubscribeToEvents()
        {
            base.UnSubscribeToEvents();
            _autoMappingHelper.UnSubscribeToEvents();
        }

        protected override void HandleCassetteChanged(IConsumable cassette)
        {
            // A non-null cassette whose layout type shares no flag with the current label type's
            // layout is ignored entirely. A null cassette still reaches the base handler but does
            // not trigger a layout update.
            if(cassette != null && ! DYMO.Common.EnumExtension.ValueInCommon(LabelTypeService.CurrentLabelType.LabelLayout,cassette.LabelLayoutType))
                return ;

            base.HandleCassetteChanged(cassette);
            if(cassette != null)
            {
                this.UpdateLabelLayout();
            }
        }

        protected override void MapData()
        {
            // Maps the current row directly, then again through the overridable overload, which
            // also syncs the font state for imported data.
            DataMappingService.MapData(this.CurrentLabel, DataService.CurrentRow);
            MapData(DataService.CurrentRow);
        }

        protected virtual void MapData(DataRow row)
        {
            if (this.CurrentLabel != null)
            {
                DataMappingService.MapData(this.CurrentLabel, row);
                if (DataMappingService.IsImportedData)
                {
                    // Auto-size is off when any text object has FitMode None; with no text objects
                    // it stays on. For example, three text objects with one set to None give
                    // false.
                    EditorState.FontAutoSize = CurrentLabel.LabelObjects.Where(o => o is TextObject && ((TextObject)o).FitMode == TextFitMode.None).Count() > 0 ? false : true;
                    if (!EditorState.FontAutoSize)
                    {
                        // The set cannot be empty here, because auto-size is off only if at least
                        // one None object exists. For example, objects at 10 and 14 points give
                        // 10.
                        double minFontsize = CurrentLabel.LabelObjects.Where(o => o is TextObject && ((TextObject)o).FitMode == TextFitMode.None).Min(o => ((TextObject)o).FontSizeInPoints);
                        if (EditorState.FontSize != minFontsize)
                        {
                            EditorState.FontSize = minFontsize;
                            EditorState.refreshFormattingModel();
                        }
                    }
                }
            }
        }

        protected virtual void AutoMap()
        {
            try
            {
                // Handling stays suspended while the mapping changes; the finally block resumes it
                // even if AutoMap throws.
                SuspendDataMappingHandling();
                _autoMappingHelper.AutoMap();
            }
            finally
            {
                ResumeDataMappingHandling();
            }
        }

        protected override void UpdateLabelLayout()
        {
            if(LabelService.CurrentLabel == null)
                return;

            LabelService.UpdateLabel();
            // Order matters: the label is refreshed first, then re-mapped, and only then is the
            // current row applied to the result.
            AutoMap();
            MapData();
        }

        /// <summary>
        /// Same refresh as UpdateLabelLayout but keeps the existing mapping instead of
        /// auto-mapping.
        /// </summary>
        protected virtual void UpdateLabelLayoutNoAutoMap()
        {
            if (LabelService.CurrentLabel == null)
                return;
            LabelService.UpdateLabel();
            MapData();
        }

        protected virtual void UpdateAutoLayoutLabel()
        {
            if (LabelService.CurrentLabel == null)
                return;

            this.UpdateByAutoLayout(LabelService.CurrentLabel);
        }

        protected virtual void UpdateAutoLayoutLabel(ObservableCollection<Label> Labels)
        {
            // Does nothing if either is null. Otherwise each listed label is updated, and then the
            // current label, even when it is also in the list.
            if (LabelService.CurrentLabel == null || Labels == null)
                return;
            foreach (Label label in Labels)
            {
                this.UpdateByAutoLayout(label);
            }
            this.UpdateByAutoLayout(LabelService.CurrentLabel);

        }

        private void UpdateByAutoLayout(Label label)
        {
            label.IsOutlined = EditorState.OutlineLabel;
            
            foreach (TextObject to in label.LabelObjects.Where(o => o is TextObject))
            {

                to.IsOutlined = this.EditorState.OutlineObject;
                to.HorizontalAlignment = TextEditorHelper.getRunTimeHAlignmentFromAlignment(this.EditorState.HorizontalAlignment);
                to.VerticalAlignment = TextEditorHelper.getRunTimeVAlignmentFromAlignment(this.EditorState.VerticalAlignment);
                to.FitMode = this.EditorState.FontAutoSize ? TextFitMode.AlwaysFit : TextFitMode.None;
                to.Rotation = TextEditorHelper.getWidgetfromAngle(EditorState.TextRotation);
                to.ForegroundColor = CassetteService.CurrentSKU.Colors.ForegroundColor;
                string text = to.TextData.Text;
                if (to.Verticalized != this.EditorState.TextVertical)
                {
                    // Line breaks are stripped only when vertical text is being turned off, so
                    // "A\r\nB" becomes "AB". Turning vertical on leaves the text unchanged.
                    if (to.Verticalized && !this.EditorState.TextVertical && to.TextData.Text.Contains("\r\n"))
                    {
                        text = to.TextData.Text.Replace("\r\n", "");
                    }
                    to.Verticalized = this.EditorState.TextVertical;
                }
                // Replaces the styled text with one style built from the editor font and the
                // foreground colour blended toward the background by ForeColorHueScale.
                to.StyledText = new StyledText(text,
                       new TextStyle(this.EditorState.FontInfo,
                           DYMO.Common.Tools.BlendWithColor(CassetteService.CurrentSKU.Colors.ForegroundColor,
                               CassetteService.CurrentSKU.Colors.BackgroundColor,
                               this.EditorState.ForeColorHueScale),
                               this.EditorState.ForeColorHueScale), null);
            }
        }
    }
}
