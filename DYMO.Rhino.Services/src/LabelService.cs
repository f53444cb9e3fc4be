using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Events;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.HelperClasses.ClipboardHelpers;
using static DYMO.DLS.Runtime.DieCutLabel;

namespace DYMO.Rhino.Services
{
    /// <summary>
    /// Holds the label being edited, built by the current label type's factory, with its selection
    /// and clipboard. Replacing the label publishes LabelChangingEvent (old label) and
    /// LabelChangedEvent (new label); a change inside the label publishes LabelLayoutChangedEvent,
    /// once at the end of a bulk change. A bulk change is announced by LabelLayoutBulkChangeBegin
    /// and End, which the undo service records as one step.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ILabelService))]
    public class LabelService : ILabelService
    {
        #region Private Variables

        private IEventAggregator _aggregator;
        private Label _label;
        private LabelObject _currentSelectedObject;
        private readonly ClipboardHelper _clipboardHelper = new ClipboardHelper();

        // The selection is made on first use, like the clipboard.
        private SelectedObjectInfoCollection _selectedObjects;
        private SelectedTextInfoCollection _selectedText;

        /// <summary>
        /// Copies of the objects last cut or copied, with their bounds; null until then. The
        /// clipboard helper stand-in carries no objects, so the service keeps them.
        /// </summary>
        private List<ObjectInfo> _clipboard;

        private int _bulkDepth;
        private bool _layoutChangedInBulk;
        private bool _updating;

        #endregion

        #region MEF Imports

        [Import]
        private IEventAggregator EventAggregator
        {
            get { return _aggregator; }
            set
            {
                _aggregator = value;
                LabelChangingEvent = _aggregator.GetEvent<LabelChangingEvent>();
                LabelChangedEvent = _aggregator.GetEvent<LabelChangedEvent>();
                LabelLayoutChangedEvent = _aggregator.GetEvent<LabelLayoutChangedEvent>();
                LabelLayoutBulkChangeBegin = _aggregator.GetEvent<LabelLayoutBulkChangeBegin>();
                LabelLayoutBulkChangeEnd = _aggregator.GetEvent<LabelLayoutBulkChangeEnd>();
                LabelClearedEvent = _aggregator.GetEvent<LabelClearedEvent>();
            }
        }

        /// <summary>
        /// Lazy, so that the label type service (which imports the job file service, which imports
        /// this one) is only built when a label is made.
        /// </summary>
        [Import]
        private Lazy<ILabelTypeService> LabelTypeService { get; set; }

        private LabelChangingEvent LabelChangingEvent { get; set; }
        private LabelChangedEvent LabelChangedEvent { get; set; }
        private LabelLayoutChangedEvent LabelLayoutChangedEvent { get; set; }
        private LabelLayoutBulkChangeBegin LabelLayoutBulkChangeBegin { get; set; }
        private LabelLayoutBulkChangeEnd LabelLayoutBulkChangeEnd { get; set; }
        private LabelClearedEvent LabelClearedEvent { get; set; }

        #endregion

        #region Label

        public Label CurrentLabel
        {
            get { return _label; }
            set
            {
                if (value == _label)
                {
                    return;
                }
                LabelChangingEvent.Publish(_label);
                if (_label != null)
                {
                    _label.LabelChanged -= Label_LabelChanged;
                }
                if (_selectedObjects != null)
                {
                    ClearSelection();
                }

                _label = value;
                if (_label != null)
                {
                    _label.LabelChanged += Label_LabelChanged;
                }
                LabelChangedEvent.Publish(_label);
            }
        }

        /// <summary>
        /// Replaces the label with a new one from the current label type; nothing happens while no
        /// type is chosen.
        /// </summary>
        public void CreateLabel()
        {
            ILabelType type = LabelTypeService.Value.CurrentLabelType;
            if (type != null)
            {
                CurrentLabel = type.Create();
            }
        }

        /// <summary>
        /// Brings the label in line with the current label type's settings (editor state,
        /// cassette); its changes are told as one LabelLayoutChangedEvent.
        /// </summary>
        public void UpdateLabel()
        {
            ILabelType type = LabelTypeService.Value.CurrentLabelType;
            if (type == null || _label == null)
            {
                return;
            }
            _updating = true;
            try
            {
                type.Update(_label);
            }
            finally
            {
                _updating = false;
            }
            OnLayoutChanged();
        }

        /// <summary>
        /// Starts again from a new label of the current type, as one undo step.
        /// </summary>
        public void ClearLabel()
        {
            BeginBulkChange();
            try
            {
                CreateLabel();
            }
            finally
            {
                EndBulkChange();
            }
            LabelClearedEvent.Publish(true);
        }

        public bool ReadyToClear
        {
            get { return _label != null && _label.LabelObjects.Any(); }
        }

        /// <summary>
        /// Only the outermost pair is announced; an End without a Begin is ignored. Changes made
        /// inside the label meanwhile are told once, before the End.
        /// </summary>
        public void BeginBulkChange()
        {
            _bulkDepth++;
            if (_bulkDepth == 1)
            {
                _layoutChangedInBulk = false;
                LabelLayoutBulkChangeBegin.Publish(true);
            }
        }

        public void EndBulkChange()
        {
            if (_bulkDepth == 0)
            {
                return;
            }
            _bulkDepth--;
            if (_bulkDepth == 0)
            {
                if (_layoutChangedInBulk)
                {
                    _layoutChangedInBulk = false;
                    LabelLayoutChangedEvent.Publish(_label);
                }
                LabelLayoutBulkChangeEnd.Publish(true);
            }
        }

        private void Label_LabelChanged(object sender, LabelChangedEventArgs e)
        {
            if (!_updating)
            {
                OnLayoutChanged();
            }
        }

        private void OnLayoutChanged()
        {
            if (_bulkDepth > 0)
            {
                _layoutChangedInBulk = true;
            }
            else
            {
                LabelLayoutChangedEvent.Publish(_label);
            }
        }

        #endregion

        #region Selection and clipboard

        /// <summary>
        /// The selection belongs to the objects of the label it was made on.
        /// </summary>
        private void ClearSelection()
        {
            _selectedObjects.Clear();
            _selectedText.Clear();
            _currentSelectedObject = null;
        }

        /// <summary>
        /// The objects selected on the label; the label edit frame fills it.
        /// </summary>
        public SelectedObjectInfoCollection SelectedObjects
        {
            get
            {
                MakeSelection();
                return _selectedObjects;
            }
        }

        public SelectedTextInfoCollection SelectedTextContent
        {
            get
            {
                MakeSelection();
                return _selectedText;
            }
        }

        private void MakeSelection()
        {
            if (_selectedObjects == null)
            {
                _selectedObjects = new SelectedObjectInfoCollection();
                _selectedText = new SelectedTextInfoCollection();
            }
        }

        /// <summary>
        /// The object the user works on, among the selected ones.
        /// </summary>
        public LabelObject CurrentSelectedObject
        {
            get { return _currentSelectedObject; }
            set { _currentSelectedObject = value; }
        }

        public ClipboardHelper CurrentClipboardHelper
        {
            get { return _clipboardHelper; }
        }

        /// <summary>
        /// Objects are cut, copied and pasted on die-cut labels, where each has its own bounds.
        /// </summary>
        public bool ReadyToCutCopy
        {
            get { return _label is DieCutLabel && _selectedObjects != null && _selectedObjects.Count > 0; }
        }

        public bool ReadyToPaste
        {
            get { return _label is DieCutLabel && _clipboard != null && _clipboard.Count > 0; }
        }

        public void CopyObjectsToClipBoard()
        {
            if (ReadyToCutCopy)
            {
                DieCutLabel label = (DieCutLabel)_label;
                _clipboard = label.ObjectInfos.Where(info => _selectedObjects.Contains(info.LabelObject))
                    .Select(info => new ObjectInfo((LabelObject)info.LabelObject.Clone(), info.Bounds))
                    .ToList();
            }
        }

        public void CutObjectsFromClipBoard()
        {
            if (!ReadyToCutCopy)
            {
                return;
            }
            CopyObjectsToClipBoard();
            DieCutLabel label = (DieCutLabel)_label;
            List<LabelObject> cut = _selectedObjects.ToList();
            BeginBulkChange();
            try
            {
                _selectedObjects.Clear();
                _currentSelectedObject = null;
                foreach (LabelObject labelObject in cut)
                {
                    label.Remove(labelObject);
                }
            }
            finally
            {
                EndBulkChange();
            }
        }

        /// <summary>
        /// Adds copies of the clipboard's objects, renamed where the label already has the name,
        /// and selects those that fit.
        /// </summary>
        public void PasteObjectsFromClipBoard()
        {
            if (!ReadyToPaste)
            {
                return;
            }
            DieCutLabel label = (DieCutLabel)_label;
            List<ObjectInfo> copies = new List<ObjectInfo>();
            foreach (ObjectInfo info in _clipboard)
            {
                LabelObject copy = (LabelObject)info.LabelObject.Clone();
                copy.Name = FreeName(label, copy.Name, copies);
                copies.Add(new ObjectInfo(copy, info.Bounds));
            }
            BeginBulkChange();
            try
            {
                AddObjectsThatFit(copies);
                SelectedObjects.Clear();
                foreach (ObjectInfo info in copies.Where(i => label.ObjectInfos.Contains(i)))
                {
                    SelectedObjects.Add(info.LabelObject);
                }
                _currentSelectedObject = SelectedObjects.FirstOrDefault();
            }
            finally
            {
                EndBulkChange();
            }
        }

        /// <summary>
        /// Adds the objects whose bounds lie inside the printable area of the current label type;
        /// the others are left out. Only die-cut labels place objects by bounds.
        /// </summary>
        public void AddObjectsThatFit(IEnumerable<ObjectInfo> objectInfos)
        {
            DieCutLabel label = _label as DieCutLabel;
            ILabelType type = LabelTypeService.Value.CurrentLabelType;
            if (label == null || type == null)
            {
                return;
            }
            Rect area = type.PrintableArea;
            BeginBulkChange();
            try
            {
                foreach (ObjectInfo info in objectInfos.Where(i => area.Contains(i.Bounds)))
                {
                    label.Add(info);
                }
            }
            finally
            {
                EndBulkChange();
            }
        }

        /// <summary>
        /// The name itself when no object of the label or of those pasted with it has it, else the
        /// name with the first free number appended ("Text" gives "Text_1").
        /// </summary>
        private static string FreeName(DieCutLabel label, string name, List<ObjectInfo> pasted)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            HashSet<string> taken = new HashSet<string>(label.LabelObjects.Concat(pasted.Select(i => i.LabelObject)).Select(o => o.Name));
            string free = name;
            for (int i = 1; taken.Contains(free); i++)
            {
                free = string.Format("{0}_{1}", name, i);
            }
            return free;
        }

        #endregion
    }
}
