using System;
using System.Collections.Specialized;
using System.ComponentModel;
using DYMO.Common;
using DYMO.Rhino.Common.Misc;
using DYMO.WPFCommon.Controls;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    /// <summary>
    /// Editor state of breaker panel labels: the breakers with their pole counts and the length of
    /// one pole. The breakers are kept in the property bag as BreakerListString; BreakerList is
    /// the live list made from it, and every change to that list is written back.
    /// </summary>
    [Serializable]
    public class BaseBreakerEditorState : AutoLayoutEditorState
    {
        public const string BREAKER_LENGTH = "BreakerLength";
        public const string BREAKER_LIST_STRING = "BreakerListString";

        [NonSerialized]
        private BreakerList _breakerList;

        /// <summary>
        /// The BreakerListString the live list was made from or last wrote.
        /// </summary>
        [NonSerialized]
        private string _breakerListSource;

        public BaseBreakerEditorState(string editorName) : base(editorName)
        {
        }

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            AddProperty(BREAKER_LENGTH, LengthConverters.ToTWIPS(1), LengthConverters.CompareTWIPS);
            AddProperty(BREAKER_LIST_STRING, string.Empty);
        }

        /// <summary>
        /// Length of one pole, in twips.
        /// </summary>
        public double BreakerLength
        {
            get { return GetValue<double>(BREAKER_LENGTH); }
            set { SetValue(BREAKER_LENGTH, value); }
        }

        public double GetBreakerLength(MeasureUnits units)
        {
            return LengthConverters.FromTWIPS(BreakerLength, units);
        }

        public string BreakerListString
        {
            get { return GetValue<string>(BREAKER_LIST_STRING); }
            set { SetValue(BREAKER_LIST_STRING, value); }
        }

        /// <summary>
        /// The live breaker list. It is made again when BreakerListString was changed by other
        /// means (a copied or loaded state); setting it stores the given list's breakers.
        /// </summary>
        public BreakerList BreakerList
        {
            get
            {
                if (_breakerList == null || _breakerListSource != BreakerListString)
                {
                    CreateBreakerList();
                }
                return _breakerList;
            }
            set
            {
                Attach(value);
                BreakerListString = value.ToString();
                OnPropertyChanged("BreakerList");
            }
        }

        /// <summary>
        /// Makes the live list again from BreakerListString.
        /// </summary>
        public void CreateBreakerList()
        {
            Attach(CreateTemporaryBreakerList());
        }

        /// <summary>
        /// A new list of the stored breakers, not tied to this state.
        /// </summary>
        public BreakerList CreateTemporaryBreakerList()
        {
            return BreakerList.Parse(BreakerListString);
        }

        /// <summary>
        /// Stores the given number of single-pole breakers.
        /// </summary>
        protected void InitDefaultBreakerList(int numberOfBreakers)
        {
            BreakerList = BreakerList.CreateDefault(numberOfBreakers);
        }

        private void Attach(BreakerList list)
        {
            if (_breakerList != null)
            {
                _breakerList.CollectionChanged -= BreakerList_CollectionChanged;
                foreach (BreakerDescriptor breaker in _breakerList)
                {
                    breaker.PropertyChanged -= Breaker_PropertyChanged;
                }
            }
            _breakerList = list;
            _breakerListSource = list.ToString();
            list.CollectionChanged += BreakerList_CollectionChanged;
            foreach (BreakerDescriptor breaker in list)
            {
                breaker.PropertyChanged += Breaker_PropertyChanged;
            }
        }

        private void BreakerList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (BreakerDescriptor breaker in e.OldItems)
                {
                    breaker.PropertyChanged -= Breaker_PropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (BreakerDescriptor breaker in e.NewItems)
                {
                    breaker.PropertyChanged += Breaker_PropertyChanged;
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A reset does not say which breakers came; hook them all again.
                foreach (BreakerDescriptor breaker in _breakerList)
                {
                    breaker.PropertyChanged -= Breaker_PropertyChanged;
                    breaker.PropertyChanged += Breaker_PropertyChanged;
                }
            }
            StoreBreakerList();
        }

        private void Breaker_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NumberOfPoles")
            {
                StoreBreakerList();
            }
        }

        private void StoreBreakerList()
        {
            _breakerListSource = _breakerList.ToString();
            BreakerListString = _breakerListSource;
        }
    }
}
