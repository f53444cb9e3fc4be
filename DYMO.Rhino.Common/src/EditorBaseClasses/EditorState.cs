using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    /// <summary>
    /// The settings of a label editor, kept as named, typed properties (IEditorProperty) so that
    /// states of different editors can be compared, copied into each other and saved in job files
    /// and templates. The properties are the core properties: a change to one is previewed
    /// (PreviewPropertyChanged) before it is made and announced (PropertyChanged) after.
    /// </summary>
    [Serializable]
    public class EditorState : INotifyPropertyChanged, IXmlSerializable, ICloneable
    {
        #region Constants

        public const string ORIENTATION = "Orientation";
        public const string SYMMETRICLABEL = "SymmetricLabel";

        private const string EDITOR_NAME = "EditorName";
        private const string PROPERTY = "Property";
        private const string NAME = "Name";
        private const string TYPE = "Type";

        #endregion Constants

        #region Nested Types

        private abstract class EditorProperty : IEditorProperty
        {
            public string PropertyName { get; set; }

            public abstract Type PropertyType { get; }

            /// <summary>
            /// False for a property that is held and saved but is not a core property.
            /// </summary>
            public bool IsCore { get; set; } = true;

            public abstract object Value { get; set; }

            /// <summary>
            /// Compares with the property's own comparer; a value of another type is never equal.
            /// </summary>
            public abstract bool ValueEquals(object other);

            public static EditorProperty Create(Type type, string name, object value, bool isCore = true)
            {
                var property = (EditorProperty)Activator.CreateInstance(typeof(EditorProperty<>).MakeGenericType(type), name, null);
                property.Value = value;
                property.IsCore = isCore;
                return property;
            }
        }

        private class EditorProperty<T> : EditorProperty
        {
            private readonly Func<T, T, bool> _comparer;

            public EditorProperty(string name, Func<T, T, bool> comparer)
            {
                PropertyName = name;
                _comparer = comparer ?? ((a, b) => EqualityComparer<T>.Default.Equals(a, b));
            }

            public T TypedValue { get; set; }

            public override Type PropertyType => typeof(T);

            public override object Value
            {
                get { return TypedValue; }
                set { TypedValue = value == null ? default(T) : value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
            }

            public override bool ValueEquals(object other)
            {
                if (other != null && !(other is T))
                {
                    return false;
                }
                // Comparers take the new value first, then the current one.
                return _comparer(other == null ? default(T) : (T)other, TypedValue);
            }
        }

        #endregion Nested Types

        #region Fields

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;

        [NonSerialized]
        private PropertyChangedEventHandler _previewPropertyChanged;

        private readonly Dictionary<string, EditorProperty> _properties = new Dictionary<string, EditorProperty>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A state with no editor name; used when a saved state is read back before it is
        /// converted by its label type.
        /// </summary>
        public EditorState() : this(string.Empty)
        {
        }

        public EditorState(string editorName)
        {
            EditorName = editorName;
            InitializeProperties();
        }

        #endregion Constructors

        #region Events

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        public event PropertyChangedEventHandler PreviewPropertyChanged
        {
            add { _previewPropertyChanged += value; }
            remove { _previewPropertyChanged -= value; }
        }

        #endregion Events

        #region Properties

        public string EditorName { get; set; }

        public bool SymmetricLabel
        {
            get { return GetValue<bool>(SYMMETRICLABEL); }
            set { SetValue(SYMMETRICLABEL, value); }
        }

        #endregion Properties

        #region Property Bag

        protected virtual void InitializeProperties()
        {
            AddProperty<bool>(SYMMETRICLABEL);
        }

        protected void SetSymmetricLabel(bool symmetric)
        {
            SymmetricLabel = symmetric;
        }

        protected void AddProperty<T>(string name)
        {
            AddProperty(name, default(T), null);
        }

        protected void AddProperty<T>(string name, T defaultValue)
        {
            AddProperty(name, defaultValue, null);
        }

        /// <summary>
        /// Adds a property, or replaces one of the same name; the comparer decides when a new value
        /// counts as a change.
        /// </summary>
        protected void AddProperty<T>(string name, T defaultValue, Func<T, T, bool> comparer)
        {
            _properties[name] = new EditorProperty<T>(name, comparer) { TypedValue = defaultValue };
        }

        /// <summary>
        /// Adds a property that is not a core property when isCoreProperty is false: it is held,
        /// compared, copied and saved like the others, but IsCoreProperty answers false for it.
        /// </summary>
        protected void AddProperty<T>(string name, T defaultValue, bool isCoreProperty)
        {
            _properties[name] = new EditorProperty<T>(name, null) { TypedValue = defaultValue, IsCore = isCoreProperty };
        }

        public T GetValue<T>(string name)
        {
            if (_properties.TryGetValue(name, out var property) && property.Value is T value)
            {
                return value;
            }
            return default(T);
        }

        /// <summary>
        /// Sets a property and raises PreviewPropertyChanged and PropertyChanged, unless the
        /// property's comparer finds the value unchanged. An unknown name adds the property.
        /// </summary>
        public void SetValue<T>(string name, T value)
        {
            SetValue(name, value, false);
        }

        /// <summary>
        /// As SetValue; with skipComparison the value is set and announced even when the
        /// property's comparer finds it unchanged.
        /// </summary>
        public void SetValue<T>(string name, T value, bool skipComparison)
        {
            if (!_properties.TryGetValue(name, out var property))
            {
                _properties[name] = new EditorProperty<T>(name, null) { TypedValue = value };
                OnPropertyChanged(name);
                return;
            }
            if (!skipComparison && property.ValueEquals(value))
            {
                return;
            }
            _previewPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            property.Value = value;
            OnPropertyChanged(name);
        }

        public bool IsCoreProperty(string name)
        {
            return name != null && _properties.TryGetValue(name, out var property) && property.IsCore;
        }

        public List<string> GetPropertyNames()
        {
            return _properties.Keys.ToList();
        }

        /// <summary>
        /// Sets the named property to the value it has in the source state.
        /// </summary>
        public virtual void ResetValue(string name, EditorState source)
        {
            if (source._properties.TryGetValue(name, out var sourceProperty))
            {
                SetValue(name, sourceProperty.Value);
            }
        }

        /// <summary>
        /// Copies every property of this state into the other one, adding those it lacks.
        /// </summary>
        public void CopyPropertiesToOther(EditorState other)
        {
            foreach (var property in _properties.Values)
            {
                if (other._properties.TryGetValue(property.PropertyName, out var target) && target.PropertyType == property.PropertyType)
                {
                    target.Value = property.Value;
                }
                else
                {
                    other._properties[property.PropertyName] = EditorProperty.Create(property.PropertyType, property.PropertyName, property.Value, property.IsCore);
                }
            }
        }

        public virtual bool IsSuppressEventsOnReplace()
        {
            return false;
        }

        /// <summary>
        /// Releases the subscriptions a state makes to things outside itself; the editor model calls
        /// it when it is disposed. This base state makes none.
        /// </summary>
        public virtual void UnsubscibeFromEvents()
        {
        }

        /// <summary>
        /// Compares the properties of both states; the names of the ones that differ, or that only
        /// one state has, come back in differences.
        /// </summary>
        public bool EqualWithDetails(EditorState other, out List<string> differences)
        {
            differences = new List<string>();
            foreach (var property in _properties.Values)
            {
                if (!other._properties.TryGetValue(property.PropertyName, out var otherProperty) ||
                    !property.ValueEquals(otherProperty.Value))
                {
                    differences.Add(property.PropertyName);
                }
            }
            differences.AddRange(other._properties.Keys.Where(name => !_properties.ContainsKey(name)));
            return differences.Count == 0;
        }

        public override bool Equals(object obj)
        {
            return obj is EditorState other && other.EditorName == EditorName && EqualWithDetails(other, out _);
        }

        public override int GetHashCode()
        {
            return (EditorName ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// A new state of the same type holding copies of this state's properties.
        /// </summary>
        public object Clone()
        {
            var clone = (EditorState)Activator.CreateInstance(GetType());
            clone.EditorName = EditorName;
            CopyPropertiesToOther(clone);
            return clone;
        }

        protected void OnPropertyChanged(string propertyName)
        {
            _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Announces, before it is made, a change of a value derived from the stored properties.
        /// </summary>
        protected void OnPreviewPropertyChanged(string propertyName)
        {
            _previewPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Property Bag

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Writes the editor name and each property with its type, so that a state read back as a
        /// plain EditorState keeps every value.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(EDITOR_NAME, EditorName);
            foreach (var property in _properties.Values)
            {
                writer.WriteStartElement(PROPERTY);
                writer.WriteAttributeString(NAME, property.PropertyName);
                writer.WriteAttributeString(TYPE, $"{property.PropertyType.FullName}, {property.PropertyType.Assembly.GetName().Name}");
                WriteValue(writer, property.PropertyType, property.Value);
                writer.WriteEndElement();
            }
        }

        public void ReadXml(XmlReader reader)
        {
            EditorName = reader.GetAttribute(EDITOR_NAME) ?? string.Empty;
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                string name = reader.GetAttribute(NAME);
                Type type = Type.GetType(reader.GetAttribute(TYPE), true);
                _properties[name] = EditorProperty.Create(type, name, ReadValue(reader, type));
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                   type == typeof(DateTime) || type == typeof(Guid) || type == typeof(TimeSpan);
        }

        private static void WriteValue(XmlWriter writer, Type type, object value)
        {
            if (value == null)
            {
                return;
            }
            if (IsSimple(type))
            {
                writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else
            {
                var serializer = new XmlSerializer(type);
                serializer.Serialize(writer, value);
            }
        }

        private static object ReadValue(XmlReader reader, Type type)
        {
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (IsSimple(type))
            {
                string text = reader.ReadElementContentAsString();
                if (type.IsEnum)
                {
                    return Enum.Parse(type, text);
                }
                if (type == typeof(Guid))
                {
                    return Guid.Parse(text);
                }
                if (type == typeof(TimeSpan))
                {
                    return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
                }
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            object value = new XmlSerializer(type).Deserialize(reader);
            reader.MoveToContent();
            reader.ReadEndElement();
            return value;
        }

        #endregion IXmlSerializable Members
    }
}
