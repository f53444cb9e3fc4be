/*
 * Records undo steps on the service's stack in two ways. Push starts a fresh baseline when the
 * stack is empty or when its last memento lacks the incoming memento's first type, and otherwise
 * stacks the memento. SuspendStarted copies the current editor state, mapping, data and the latest
 * layout and cassette items into fields. SuspendCompleted compares the live values against those
 * fields and pushes, through Service.Push, one memento holding only the parts that differ.
 * SuspendStarted must therefore run before SuspendCompleted, and each part is guarded separately
 * so a NullReferenceException in one part skips only that part.
 */
using DYMO.DLS.Runtime;
using DYMO.WPFCommon;
using DYMO.WPFCommon.DataSourceClasses;
using System.Linq;

using System;

namespace DYMO.Rhino.Services.UndoService
{
    using System;
    using System.Linq;

    public class PushStrategy : IStrategy
    {
        /// <summary>
        /// Snapshot taken by SuspendStarted and read by SuspendCompleted; each field keeps its last
        /// assigned value until a later SuspendStarted overwrites it.
        /// </summary>
        private DYMO.Rhino.Common.EditorBaseClasses.EditorState _suspendedEditorState;
        private DYMO.WPFCommon.DataSourceClasses.DataMappingListCollection _suspendedMapping;
        private DYMO.DLS.Runtime.Label _suspendLabel;
        private DYMO.Rhino.Common.Data.DataAggregator _suspendedTable;
        private DYMO.DLS.Runtime.IConsumable _suspendCassette;

        public UnDoService Service { get; set; }

        /// <summary>
        /// Shortcut to the owning service's stack, so Service must be set before any other member
        /// is used.
        /// </summary>
        public UndoMementoStack Stack { get { return Service._stack; } }

        public void Push(UndoMemento memento)
        {
            // Example: the last memento holds {Layout} and the new one holds {State}, so the stack
            // is cleared and a full snapshot replaces it; if the last holds {State, Layout}, a
            // {Layout} memento is simply pushed.
            if (StackNeedsBaseline(memento))
            {
                Stack.Clear();
                if (!memento.IsBase)
                {
                    // A non-base memento is replaced by a full snapshot so the baseline covers
                    // every part, not just the one that changed.
                    memento = new UndoMemento(Service.EditorStateService.CurrentEditorState, Service.LabelService.CurrentLabel, Service.DataMappingService.CurrentDataMapping, Service.DataService.CurrentDataAggregator, Service.ConsumableService.CurrentSKU);
                }
                Stack.Push(memento);
            }
            else
            {
                Stack.Push(memento);
            }
        }

        /// <summary>
        /// Only the first type of the incoming memento is checked, so it must have at least one
        /// type or First() throws.
        /// </summary>
        private bool StackNeedsBaseline(UndoMemento memento)
        {
            bool ret = false;
            if (Stack.Count == 0)
            {
                ret = true;
            }
            else if (!Stack.Last().MementoTypes.Contains(memento.MementoTypes.First()))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// When target already holds the new memento's first type, a differing item is pushed as a
        /// new step and an equal item is dropped; when target lacks that type, the memento is
        /// passed to Stack.Merge instead.
        /// </summary>
        public void MergeOrPush(UndoMemento newMemento, UndoMemento target)
        {
            var mementoType = newMemento.MementoTypes.First();
            if (target.MementoTypes.Contains(mementoType))
            {
                if (!newMemento.EqualItem(mementoType, target))
                {
                    Stack.Push(newMemento);
                }
                //skip if same
            }
            else
            {
                Stack.Merge(newMemento);
            }
        }

        /// <summary>
        /// Each copy is a clone, so later edits to the live objects don't change what
        /// SuspendCompleted compares against.
        /// </summary>
        public void SuspendStarted()
        {
            try
            {
                var state = Service.EditorStateService.CurrentEditorState;
                if (state != null)
                {
                    _suspendedEditorState = (DYMO.Rhino.Common.EditorBaseClasses.EditorState)state.Clone();
                }
            } catch (NullReferenceException)
            {
                //ignore
            }

            try
            {
                _suspendedMapping = (DataMappingListCollection)Service.DataMappingService.CurrentDataMapping.Clone();
            } catch (NullReferenceException)
            {
                //ignore
            }

            try
            {
                // The label is taken from the newest layout memento on the stack, not from the
                // label service, so the comparison is against the last recorded layout.
                var latestLayoutMemento = Service._stack.FindLatest(EMementoType.Layout);
                if (latestLayoutMemento != null)
                {
                    // is only row changed
                    try
                    {
                        // At this point _suspendLabel still holds the previous suspension's label,
                        // which isOnlyRowChanged compares with the current one.
                        if (isOnlyRowChanged())
                        {
                            // Overwrites the stored layout in place (the setter clones), so a
                            // change that only altered text is folded into the existing step
                            // instead of becoming a new one.
                            latestLayoutMemento.Label = Service.LabelService.CurrentLabel;
                        }
                    }
                    catch (NullReferenceException)
                    {
                        //ignore
                    }
                    _suspendLabel = latestLayoutMemento.Label;
                }
            } catch (NullReferenceException)
            {
                //ignore
            }

            try
            {
                var tbl = Service.DataService.CurrentDataAggregator;
                if (tbl != null)
                {
                    _suspendedTable = (DYMO.Rhino.Common.Data.DataAggregator)tbl.Clone();
                }
            }
            catch (NullReferenceException)
            {
                //ignore
            }

            try
            {
                // Unlike the other parts, the cassette is taken by reference from the latest
                // cassette memento.
                var latestCassetteMemento = Stack.FindLatest(EMementoType.Cassette);
                if (latestCassetteMemento?.Cassette != null)
                {
                    _suspendCassette = latestCassetteMemento.Cassette;
                }
            }
            catch (NullReferenceException)
            {
                //ignore
            }
        }

        /// <summary>
        /// Checks if something changed and only pushes if changes occurred
        /// </summary>
        /// <param name="skipLabelChanged">not used on push, but in Begin/End mergeStrategy
        /// the label is updated already and pushing it will cause an extra undo step
        /// </param>
        public void SuspendCompleted(bool skipLabelChanged)
        {
            // Starts empty; each setter below adds its type only when given a non-null value, so
            // the memento lists just the changed parts.
            var me = new UndoMemento();
            try
            {
                if (_suspendedEditorState != null && !_suspendedEditorState.Equals(Service.EditorStateService.CurrentEditorState))
                {
                    me.EditorState = Service.EditorStateService.CurrentEditorState;
                }
            } catch (NullReferenceException)
            {
            }

            try
            {
                MappingChanges changes = null;
                // The mapping is also recorded when the consumable changed, so a cassette step
                // carries the mapping that goes with it.
                if (!_suspendedMapping.EqualWithDetails(Service.DataMappingService.CurrentDataMapping, out changes) || (_suspendCassette != null && !_suspendCassette.Equals(Service.ConsumableService.CurrentSKU)))
                {
                    me.DataMapping = Service.DataMappingService.CurrentDataMapping;
                }
            }
            catch (NullReferenceException)
            {
                //ignore
            }

            // Set by callers whose label is already updated; recording it again would add an extra
            // undo step.
            if (!skipLabelChanged)
            {
                try
                {
                    if (_suspendLabel != null && !_suspendLabel.Equals(Service.LabelService.CurrentLabel))
                    {
                        me.Label = Service.LabelService.CurrentLabel;
                    }
                } catch (NullReferenceException)
                {
                    //ignore
                }
            }

            try
            {
                if (_suspendedTable != null && !_suspendedTable.Equals(Service.DataService.CurrentDataAggregator))
                {
                    me.DataTable = Service.DataService.CurrentDataAggregator;
                }
            }
            catch (NullReferenceException)
            {
                //ignore
            }

            try
            {
                if (_suspendCassette != null && !_suspendCassette.Equals(Service.ConsumableService.CurrentSKU))
                {
                    me.Cassette = Service.ConsumableService.CurrentSKU;
                }
            } catch (NullReferenceException)
            {
                //ignore
            }

            // Nothing is pushed when no part differs, which also keeps Push from calling First()
            // on an empty type list.
            if (me.MementoTypes.Count > 0)
            {
                Service.Push(me);
            }
        }

        /// <summary>
        /// Returns false as soon as state, mapping or consumable differ from the snapshot;
        /// otherwise the answer depends only on the labels, and two null labels count as true.
        /// </summary>
        private bool isOnlyRowChanged()
        {
            bool isOnlyRowChanged = true;
            // is state not changed
            if (_suspendedEditorState != null && !_suspendedEditorState.Equals(Service.EditorStateService.CurrentEditorState))
            {
                isOnlyRowChanged = false;
            }

            // is mapping not changed
            MappingChanges changes = null;
            if (!_suspendedMapping.EqualWithDetails(Service.DataMappingService.CurrentDataMapping, out changes))
            {
                isOnlyRowChanged = false;
            }

            // is consumable not changed
            if (_suspendCassette != null && !_suspendCassette.Equals(Service.ConsumableService.CurrentSKU))
            {
                isOnlyRowChanged = false;
            }

            // is consumable not changed
            if (_suspendCassette != null && !_suspendCassette.Equals(Service.ConsumableService.CurrentSKU))
            {
                isOnlyRowChanged = false;
            }

            if (isOnlyRowChanged)
            {
                if (_suspendLabel == null && Service.LabelService.CurrentLabel == null)
                {
                    return true;
                } else if (_suspendLabel == null || Service.LabelService.CurrentLabel == null)
                {
                    // Exactly one side null means the layout changed in a way not limited to text.
                    return false;
                } else
                {
                    return EqualsWithLabelDetails(_suspendLabel, Service.LabelService.CurrentLabel);
                }
            }
            else
            {
                return isOnlyRowChanged;
            }
        }

        /// <summary>
        /// Returns true only when orientation and object count match, both labels are die-cut, and
        /// at least one text object in the current label sits at the same bounds as a suspended
        /// object but shows different text.
        /// </summary>
        private bool EqualsWithLabelDetails(DYMO.DLS.Runtime.Label suspendLabel, DYMO.DLS.Runtime.Label CurrentLabel)
        {
            bool ret = false;
            // is PaperOrientation not changed
            if (!suspendLabel.PaperOrientation.Equals(CurrentLabel.PaperOrientation))
            {
                return false;
            }

            // is Label Objects not changed
            if (!suspendLabel.LabelObjects.Count().Equals(CurrentLabel.LabelObjects.Count()))
            {
                return false;
            }

            if (suspendLabel is DieCutLabel && CurrentLabel is DieCutLabel)
            {
               
                // Example: the suspended label has an object at bounds B with text "A" and the
                // current label has a text object at B with text "C", so the match sets ret to
                // true; if every text at matching bounds is the same, ret stays false.
                foreach (var lblObj in ((DieCutLabel)suspendLabel).ObjectInfoCollection)
                {
                    // selected obj is changed
                    if (((DieCutLabel)CurrentLabel).ObjectInfoCollection
                                                      .Where(o =>
                                                            o.LabelObject is TextObject &&
                                                            o.Bounds == lblObj.Bounds &&
                                                            o.LabelObject.TextData.Text != lblObj.LabelObject.TextData.Text)
                                                      .FirstOrDefault() != null)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            else
            {
                // Labels of any other type are never treated as a text-only change.
                return false;
            }

            return ret;
        }
    }
}
