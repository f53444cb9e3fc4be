// Stand-in for the maker's DYMO.DLS.Runtime label engine: die-cut and continuous labels that hold, clone, save and load their objects; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using DYMO.Common;
using DYMO.DLS.Runtime.CellLayoutManager;

namespace DYMO.DLS.Runtime
{
    public class LabelChangedEventArgs : EventArgs
    {
        public LabelChangedEventArgs(ELabelChangeType changeType, string labelObjectName, string propertyName)
        {
            ChangeType = changeType;
            LabelObjectName = labelObjectName;
            PropertyName = propertyName;
        }

        public ELabelChangeType ChangeType { get; }

        /// <summary>
        /// Name of the object concerned; null for a change of the label itself.
        /// </summary>
        public string LabelObjectName { get; }

        public string PropertyName { get; }
    }

    public class DimensionChangedEventArgs : EventArgs
    {
        public DimensionChangedEventArgs(DimensionChangeType type)
        {
            Type = type;
        }

        public DimensionChangeType Type { get; }
    }

    /// <summary>
    /// A label: its orientation, description and objects. Saved as XML through XmlSerializer or Save.
    /// </summary>
    public abstract class Label : IXmlSerializable
    {
        private PaperOrientation _paperOrientation;
        private bool _isOutlined;
        private bool _fireAllChangeEvents = true;

        public delegate void DimensionChangedHandler(object sender, DimensionChangedEventArgs e);

        protected Label(PaperOrientation paperOrientation)
        {
            _paperOrientation = paperOrientation;
        }

        public event DimensionChangedHandler DimensionChanged;

        public event EventHandler<LabelChangedEventArgs> LabelChanged;

        public PaperOrientation PaperOrientation
        {
            get { return _paperOrientation; }
            set
            {
                if (_paperOrientation == value)
                {
                    return;
                }
                _paperOrientation = value;
                DimensionChanged?.Invoke(this, new DimensionChangedEventArgs(DimensionChangeType.Orientation));
                OnLabelChanged(ELabelChangeType.ChangeLabel, null, nameof(PaperOrientation));
            }
        }

        public bool IsOutlined
        {
            get { return _isOutlined; }
            set
            {
                if (_isOutlined == value)
                {
                    return;
                }
                _isOutlined = value;
                OnLabelChanged(ELabelChangeType.ChangeProperty, null, nameof(IsOutlined));
            }
        }

        /// <summary>
        /// While false, LabelChanged is not raised; setting it back to true raises one ChangeLabel.
        /// </summary>
        public bool FireAllChangeEvents
        {
            get { return _fireAllChangeEvents; }
            set
            {
                bool resumed = value && !_fireAllChangeEvents;
                _fireAllChangeEvents = value;
                if (resumed)
                {
                    OnLabelChanged(ELabelChangeType.ChangeLabel, null, null);
                }
            }
        }

        public abstract LabelInfo Info { get; }

        public abstract IEnumerable<LabelObject> LabelObjects { get; }

        /// <summary>
        /// Feed offset of the label's paper, in DIPs; 0 when the paper is not known.
        /// </summary>
        public abstract double LabelOffset { get; }

        /// <summary>
        /// A deep copy of the label, without event subscribers.
        /// </summary>
        public abstract Label Clone();

        /// <summary>
        /// Prints this label alone, as a job of one page.
        /// </summary>
        public void Print(IDYMOPrinter printer, DZPrintParams printParams)
        {
            var job = new PrintJob(printer);
            job.Add(this, printParams);
            job.Print();
        }

        /// <summary>
        /// Writes the label to an XML file, as XmlSerializer writes it.
        /// </summary>
        public void Save(string fileName)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                new XmlSerializer(GetType()).Serialize(writer, this, namespaces);
            }
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            var element = (XElement)XNode.ReadFrom(reader);
            _paperOrientation = LabelXml.ParseEnum<PaperOrientation>(element.Attribute("PaperOrientation"));
            _isOutlined = (bool)element.Attribute("IsOutlined");
            ReadContent(element);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            var element = new XElement("Label",
                new XAttribute("PaperOrientation", PaperOrientation),
                new XAttribute("IsOutlined", IsOutlined));
            WriteContent(element);
            foreach (XAttribute attribute in element.Attributes())
            {
                writer.WriteAttributeString(attribute.Name.LocalName, attribute.Value);
            }
            foreach (XElement child in element.Elements())
            {
                child.WriteTo(writer);
            }
        }

        protected void OnLabelChanged(ELabelChangeType changeType, string labelObjectName, string propertyName)
        {
            if (_fireAllChangeEvents)
            {
                LabelChanged?.Invoke(this, new LabelChangedEventArgs(changeType, labelObjectName, propertyName));
            }
        }

        protected void CopyStateTo(Label copy)
        {
            copy._isOutlined = _isOutlined;
        }

        internal abstract void WriteContent(XElement element);

        internal abstract void ReadContent(XElement element);
    }

    public class DieCutObjectInfoCollection : ObservableCollection<DieCutLabel.ObjectInfo>
    {
        /// <summary>
        /// Tells the listeners again about the whole collection: Add and Remove list every item,
        /// other actions are told as a reset.
        /// </summary>
        public void ForceNotifyCollectionChanged(NotifyCollectionChangedAction action)
        {
            if (action == NotifyCollectionChangedAction.Add || action == NotifyCollectionChangedAction.Remove)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, Items.ToList(), 0));
            }
            else
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }

    /// <summary>
    /// A label of fixed size whose objects are placed by bounds (in DIPs).
    /// </summary>
    public class DieCutLabel : Label
    {
        private DieCutObjectInfoCollection _objectInfos;

        /// <summary>
        /// An object of the label and where it is placed.
        /// </summary>
        public class ObjectInfo
        {
            public ObjectInfo(LabelObject labelObject, Rect bounds)
            {
                LabelObject = labelObject;
                Bounds = bounds;
            }

            public LabelObject LabelObject { get; }

            public Rect Bounds { get; internal set; }

            /// <summary>
            /// Places the object at new bounds (in DIPs).
            /// </summary>
            public void SetNewBounds(Rect bounds)
            {
                Bounds = bounds;
            }

            /// <summary>
            /// Lays the object out again after its properties changed; nothing is rendered here, so
            /// there is nothing to redo.
            /// </summary>
            public void UpdateLabelObject()
            {
            }

            /// <summary>
            /// This stand-in does not follow an object's own changes, so there is nothing to detach.
            /// </summary>
            public void UnsubscribeFromLabelObject()
            {
            }
        }

        public DieCutLabel(PaperOrientation orientation, DieCutLabelInfo labelInfo)
            : this(orientation, labelInfo, null)
        {
        }

        public DieCutLabel(PaperOrientation orientation, DieCutLabelInfo labelInfo, DieCutObjectInfoCollection objectInfos)
            : this(orientation, labelInfo, objectInfos, null, false)
        {
        }

        /// <param name="name">Name of the label; may be null.</param>
        /// <param name="isOutlined">Whether the label outline is shown.</param>
        public DieCutLabel(PaperOrientation orientation, DieCutLabelInfo labelInfo, DieCutObjectInfoCollection objectInfos,
            string name, bool isOutlined)
            : base(orientation)
        {
            LabelInfo = labelInfo;
            Name = name;
            IsOutlined = isOutlined;
            SetObjectInfos(objectInfos ?? new DieCutObjectInfoCollection());
        }

        private DieCutLabel()
            : base(PaperOrientation.Portrait)
        {
            SetObjectInfos(new DieCutObjectInfoCollection());
        }

        public string Name { get; private set; }

        public DieCutLabelInfo LabelInfo { get; set; }

        public override LabelInfo Info
        {
            get { return LabelInfo; }
        }

        public DieCutObjectInfoCollection ObjectInfoCollection
        {
            get { return _objectInfos; }
        }

        public DieCutObjectInfoCollection ObjectInfos
        {
            get { return _objectInfos; }
        }

        public override IEnumerable<LabelObject> LabelObjects
        {
            get { return _objectInfos.Select(info => info.LabelObject); }
        }

        /// <summary>
        /// The objects that are linked copies of another object.
        /// </summary>
        public IEnumerable<ObjectInfo> LinkedObjects
        {
            get { return _objectInfos.Where(info => !string.IsNullOrEmpty(info.LabelObject.LinkedObjectName)); }
        }

        public override double LabelOffset
        {
            get { return LabelInfo?.PaperInfo?.Offset ?? 0.0; }
        }

        public void Add(ObjectInfo objectInfo)
        {
            _objectInfos.Add(objectInfo);
        }

        public void Remove(LabelObject labelObject)
        {
            ObjectInfo info = _objectInfos.FirstOrDefault(i => i.LabelObject == labelObject);
            if (info != null)
            {
                _objectInfos.Remove(info);
            }
        }

        /// <summary>
        /// Places the object at the given bounds.
        /// </summary>
        public void Move(LabelObject labelObject, Rect bounds)
        {
            ObjectInfo info = _objectInfos.First(i => i.LabelObject == labelObject);
            info.Bounds = bounds;
            OnLabelChanged(ELabelChangeType.ChangeProperty, labelObject.Name, nameof(ObjectInfo.Bounds));
        }

        /// <summary>
        /// Moves the object at one index of the object list to another index.
        /// </summary>
        public void MoveObjectIndex(int oldIndex, int newIndex)
        {
            if (oldIndex != newIndex)
            {
                _objectInfos.Move(oldIndex, newIndex);
            }
        }

        /// <summary>
        /// The object of that name; throws ArgumentOutOfRangeException when there is none.
        /// </summary>
        public ObjectInfo FindObjectByName(string name)
        {
            ObjectInfo info = _objectInfos.FirstOrDefault(i => i.LabelObject.Name == name);
            if (info == null)
            {
                throw new ArgumentOutOfRangeException(nameof(name), name, "The label has no object of this name.");
            }
            return info;
        }

        public IEnumerable<ObjectInfo> FindObjectsLinkedTo(string name)
        {
            return _objectInfos.Where(i => i.LabelObject.LinkedObjectName == name);
        }

        public override Label Clone()
        {
            var objects = new DieCutObjectInfoCollection();
            foreach (ObjectInfo info in _objectInfos)
            {
                objects.Add(new ObjectInfo((LabelObject)info.LabelObject.Clone(), info.Bounds));
            }
            var copy = new DieCutLabel(PaperOrientation, (DieCutLabelInfo)LabelInfo?.CloneInfo(), objects, Name, IsOutlined);
            CopyStateTo(copy);
            return copy;
        }

        internal override void WriteContent(XElement element)
        {
            if (Name != null)
            {
                element.Add(new XAttribute("Name", Name));
            }
            if (LabelInfo != null)
            {
                element.Add(LabelInfo.ToXml());
            }
            var objects = new XElement("Objects");
            foreach (ObjectInfo info in _objectInfos)
            {
                XElement objectElement = LabelXml.RectToXml("Object", info.Bounds);
                objectElement.Add(info.LabelObject.ToXml());
                objects.Add(objectElement);
            }
            element.Add(objects);
        }

        internal override void ReadContent(XElement element)
        {
            Name = (string)element.Attribute("Name");
            XElement info = element.Element(nameof(DieCutLabelInfo));
            LabelInfo = info == null ? null : (DieCutLabelInfo)DYMO.DLS.Runtime.LabelInfo.FromXml(info);
            var objects = new DieCutObjectInfoCollection();
            XElement objectsElement = element.Element("Objects");
            if (objectsElement != null)
            {
                foreach (XElement objectElement in objectsElement.Elements("Object"))
                {
                    objects.Add(new ObjectInfo(LabelObject.FromXml(objectElement.Elements().First()), LabelXml.RectFromXml(objectElement)));
                }
            }
            SetObjectInfos(objects);
        }

        private void SetObjectInfos(DieCutObjectInfoCollection objectInfos)
        {
            if (_objectInfos != null)
            {
                _objectInfos.CollectionChanged -= ObjectInfosChanged;
            }
            _objectInfos = objectInfos;
            _objectInfos.CollectionChanged += ObjectInfosChanged;
        }

        private void ObjectInfosChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (ObjectInfo info in e.NewItems)
                    {
                        OnLabelChanged(ELabelChangeType.Add, info.LabelObject.Name, null);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ObjectInfo info in e.OldItems)
                    {
                        OnLabelChanged(ELabelChangeType.Remove, info.LabelObject.Name, null);
                    }
                    break;
                case NotifyCollectionChangedAction.Move:
                    OnLabelChanged(ELabelChangeType.ChangeProperty, ((ObjectInfo)e.NewItems[0]).LabelObject.Name, "Index");
                    break;
                default:
                    OnLabelChanged(ELabelChangeType.ChangeLabel, null, null);
                    break;
            }
        }
    }

    /// <summary>
    /// A label on continuous tape whose objects sit in a tree of cells.
    /// </summary>
    public class ContinuousLabel : Label
    {
        public ContinuousLabel(PaperOrientation orientation, ContinuousLabelInfo labelInfo, LabelLengthMode lengthMode, double length)
            : base(orientation)
        {
            LabelInfo = labelInfo;
            LengthMode = lengthMode;
            RootCell = new Cell(Orientation.Horizontal,
                lengthMode == LabelLengthMode.Fixed ? CellLayoutManager.LengthMode.Fixed : CellLayoutManager.LengthMode.Dynamic,
                length, null);
        }

        private ContinuousLabel()
            : this(PaperOrientation.Portrait, null, LabelLengthMode.Auto, 0)
        {
        }

        public ContinuousLabelInfo LabelInfo { get; set; }

        public override LabelInfo Info
        {
            get { return LabelInfo; }
        }

        public LabelLengthMode LengthMode { get; private set; }

        public Cell RootCell { get; private set; }

        /// <summary>
        /// Shortest length the label may have, in DIPs.
        /// </summary>
        public double MinLengthOverride { get; set; }

        /// <summary>
        /// The objects of all cells, depth first.
        /// </summary>
        public override IEnumerable<LabelObject> LabelObjects
        {
            get { return RootCell.AllObjects(); }
        }

        public override double LabelOffset
        {
            get { return LabelInfo?.CustomPaperInfo?.Offset ?? 0.0; }
        }

        public override Label Clone()
        {
            var copy = new ContinuousLabel(PaperOrientation, (ContinuousLabelInfo)LabelInfo?.CloneInfo(), LengthMode, RootCell.Length)
            {
                MinLengthOverride = MinLengthOverride,
                RootCell = RootCell.CloneCell()
            };
            CopyStateTo(copy);
            return copy;
        }

        internal override void WriteContent(XElement element)
        {
            element.Add(new XAttribute("LengthMode", LengthMode),
                new XAttribute("MinLengthOverride", LabelXml.Format(MinLengthOverride)));
            if (LabelInfo != null)
            {
                element.Add(LabelInfo.ToXml());
            }
            element.Add(RootCell.ToXml());
        }

        internal override void ReadContent(XElement element)
        {
            LengthMode = LabelXml.ParseEnum<LabelLengthMode>(element.Attribute("LengthMode"));
            MinLengthOverride = LabelXml.ParseDouble(element.Attribute("MinLengthOverride"));
            XElement info = element.Element(nameof(ContinuousLabelInfo));
            LabelInfo = info == null ? null : (ContinuousLabelInfo)DYMO.DLS.Runtime.LabelInfo.FromXml(info);
            RootCell = Cell.FromXml(element.Element(nameof(Cell)));
        }
    }
}
