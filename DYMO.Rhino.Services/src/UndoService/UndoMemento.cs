/*
 * Holds a snapshot of up to five editor parts: editor state, label, data mapping, data table and
 * consumable. Each setter ignores null; otherwise it stores a clone (the consumable is kept by
 * reference) and records the part's type in MementoTypes. HasType, GetItem and EqualItem let
 * callers compare one part across mementos, and Merge fills parts this memento lacks from another
 * one. Only the five-argument constructor marks a memento as a base snapshot.
 */
using DYMO.Common.Exceptions;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.WPFCommon.DataSourceClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.Services.UndoService
{
    public class UndoMemento
    {
        private EditorState _editorState;
        private Label _label;
        private DataMappingListCollection _dataMapping;
        private DYMO.Rhino.Common.Data.DataAggregator _dataTable;
        private IConsumable _cassette;

        /// <summary>
        /// Lists which parts this memento carries; a type can be present while its item is null, as
        /// the typed constructors and the list constructor show.
        /// </summary>
        public List<EMementoType> MementoTypes { get; private set; }

        /// <summary>
        /// Skips types already listed, so setting the same part twice records it once.
        /// </summary>
        private void AddType(EMementoType eType)
        {
            if (!MementoTypes.Contains(eType))
            {
                MementoTypes.Add(eType);
            }
        }

        public EditorState EditorState
        {
            get
            {
                return _editorState;
            }

            set
            {
                // A null value leaves both the field and MementoTypes unchanged, so the previous
                // item stays.
                if (value != null)
                {
                    _editorState = (EditorState)value.Clone();
                    AddType(EMementoType.State);
                }
            }
        }

        public Label Label
        {
            get
            {
                return _label;
            }

            set
            {
                if (value != null)
                {
                    _label = value.Clone();
                    AddType(EMementoType.Layout);
                }
            }
        }

        public DataMappingListCollection DataMapping
        {
            get
            {
                return _dataMapping;
            }

            set
            {
                if (value != null)
                {
                    _dataMapping = (DataMappingListCollection)value.Clone();
                    AddType(EMementoType.Mapping);
                }
            }
        }

        public DYMO.Rhino.Common.Data.DataAggregator DataTable
        {
            get
            {
                return _dataTable;
            }
            set
            {
                if (value != null)
                {
                    _dataTable = (DYMO.Rhino.Common.Data.DataAggregator)value.Clone();
                    AddType(EMementoType.Data);
                }
            }
        }

        public IConsumable Cassette
        {
            get
            {
                return _cassette;
            }

            set
            {
                if (value != null)
                {
                    // Stored without cloning, so later changes to the consumable object are
                    // visible through this memento.
                    _cassette = value;
                    AddType(EMementoType.Cassette);
                }
            }
        }

        public bool IsBase { get; private set; }

        public UndoMemento()
        {
            MementoTypes =  new List<EMementoType>();
        }

        public UndoMemento(EditorState state) : this()
        {
            // The type is added before the setter runs, so it stays listed even when state is null
            // and the item is left empty.
            MementoTypes.Add(EMementoType.State);
            EditorState = state;
        }

        public UndoMemento(Label label) : this()
        {
            MementoTypes.Add(EMementoType.Layout);
            Label = label;
        }

        public UndoMemento(DataMappingListCollection mapping) : this()
        {
            MementoTypes.Add(EMementoType.Mapping);
            DataMapping = mapping;
        }

        public UndoMemento(DYMO.Rhino.Common.Data.DataAggregator table) : this()
        {
            MementoTypes.Add(EMementoType.Data);
            DataTable = table;
        }

        /// <summary>
        /// Accepts only IDZConsumable, though the Cassette property takes any IConsumable.
        /// </summary>
        public UndoMemento(IDZConsumable sku) : this()
        {
                MementoTypes.Add(EMementoType.Cassette);
                Cassette = sku;
        }
        
        /// <summary>
        /// Copies the type list but sets no items, so every listed part reads as null until
        /// assigned, for example through Merge.
        /// </summary>
        public UndoMemento(List<EMementoType> types) : this()
        {
            MementoTypes = new List<EMementoType>(types.ToArray());
        }

        /// <summary>
        /// Lists all five types even for null arguments, and sets IsBase, which is the check the
        /// push strategies use to decide whether to build a fresh snapshot.
        /// </summary>
        public UndoMemento(EditorState state, Label label, DataMappingListCollection mapping, DYMO.Rhino.Common.Data.DataAggregator table, IConsumable cassette)
        {
            MementoTypes = new List<EMementoType>() { EMementoType.Data, EMementoType.State, EMementoType.Mapping, EMementoType.Layout, EMementoType.Cassette };
            EditorState = state;
            Label = label;
            DataMapping = mapping;
            DataTable = table;
            Cassette = cassette;
            IsBase = true;
        }

        public bool HasType(EMementoType type)
        {
            return MementoTypes.Contains(type);
        }

        /// <summary>
        /// Any type not matched above, including State, falls through to the editor state.
        /// </summary>
        public object GetItem(EMementoType type)
        {
            if (type == EMementoType.Data)
            {
                return DataTable;
            }
            if (type == EMementoType.Layout)
            {
                return Label;
            }
            if (type == EMementoType.Mapping)
            {
                return DataMapping;
            }
            if (type == EMementoType.Cassette)
            {
                return Cassette;
            }
            return EditorState;
        }

        //checks if this's item is equal current item
        public bool EqualItem(EMementoType eType, UndoMemento other)
        {
            // A part that either memento lacks is never equal, so a missing type counts as a
            // difference.
            if (!HasType(eType) || !other.HasType(eType))
            {
                return false;
            }
            var item = GetItem(eType);
            var otherItem = other.GetItem(eType);
            return item.Equals(otherItem);
        }

        /// <summary>
        /// Appends all of the other memento's types with Add, so a type can appear twice, then
        /// copies the other's item only where this memento's item is null; existing items win.
        /// Example: this {Layout} with label L1 merged with {State, Layout} holding S2 and L2 gives
        /// types {Layout, State, Layout}, keeps L1 and sets a clone of S2.
        /// </summary>
        public UndoMemento Merge(UndoMemento memento)
        {
            foreach (var type in memento.MementoTypes)
            {
                MementoTypes.Add(type);
            }
            // The setters' AddType finds every type already present after the first loop, so the
            // list is not modified while it is being enumerated.
            foreach (var type in MementoTypes)
            {
                if (type == EMementoType.Data && DataTable == null)
                {
                    DataTable = memento.DataTable;
                }
                else if (type == EMementoType.Layout && Label == null)
                {
                    Label = memento.Label;
                }
                else if (type == EMementoType.Mapping && DataMapping == null)
                {
                    DataMapping = memento.DataMapping;
                }
                else if (type == EMementoType.State && EditorState == null)
                {
                    EditorState = memento.EditorState;
                }
                else if (type == EMementoType.Cassette && Cassette == null)
                {
                    Cassette = memento.Cassette;
                }
            }
       
            // Returns this same instance, changed in place, not a new memento.
            return this;
        }
    }
}
