using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using DYMO.WPFCommon.Controls;
using DYMO.WPFCommon.MVVM;

namespace DYMO.Rhino.Common.Misc
{
    /// <summary>
    /// The breakers of a breaker panel label, top to bottom, numbered from 1. Written as the pole
    /// counts joined by '|', e.g. "1|2|1" for three breakers, the middle one of two poles.
    /// </summary>
    public class BreakerList : RangeObservableCollection<BreakerDescriptor>, ICloneable
    {
        public const char SEPARATOR = '|';

        /// <summary>
        /// A list of the given number of single-pole breakers.
        /// </summary>
        public static BreakerList CreateDefault(int numberOfBreakers)
        {
            var list = new BreakerList();
            list.AddRange(Enumerable.Range(0, numberOfBreakers).Select(i => new BreakerDescriptor { NumberOfPoles = 1 }));
            return list;
        }

        /// <summary>
        /// The list written by ToString; an empty or null text gives an empty list.
        /// </summary>
        public static BreakerList Parse(string text)
        {
            var list = new BreakerList();
            if (!string.IsNullOrEmpty(text))
            {
                list.AddRange(text.Split(SEPARATOR).Select(poles =>
                    new BreakerDescriptor { NumberOfPoles = double.Parse(poles, CultureInfo.InvariantCulture) }));
            }
            return list;
        }

        public override string ToString()
        {
            return string.Join(SEPARATOR.ToString(), this.Select(b => b.NumberOfPoles.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// A list of new breakers with the same pole counts.
        /// </summary>
        public object Clone()
        {
            return Parse(ToString());
        }

        /// <summary>
        /// Keeps the breaker numbers equal to the positions, counted from 1.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].BreakerNumber = i + 1;
            }
            base.OnCollectionChanged(e);
        }
    }
}
