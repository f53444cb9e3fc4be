// Stand-in for the maker's DYMO.Common library: small value holders and interfaces shared by the suite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Media;

namespace DYMO.Common
{
    /// <summary>
    /// Foreground and background colours of a consumable.
    /// </summary>
    public class LabelColors
    {
        public Color ForegroundColor { get; set; }

        public Color BackgroundColor { get; set; }
    }

    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public TFirst First { get; set; }

        public TSecond Second { get; set; }
    }

    public class OldNewValuePair<T>
    {
        public T OldValue { get; set; }

        public T NewValue { get; set; }
    }

    /// <summary>
    /// String-keyed dictionary of values.
    /// </summary>
    public class TDictionary : Dictionary<string, object>
    {
    }

    /// <summary>
    /// Payload of the data table changed event.
    /// </summary>
    public class DataTableChanges
    {
    }

    /// <summary>
    /// A disposable object that tells when it is being disposed.
    /// </summary>
    public interface IEventedDisposable : IDisposable
    {
        event EventHandler<EventArgs> Disposing;
    }

    /// <summary>
    /// Sets the thread cultures to en-US until disposed, then restores the previous ones.
    /// </summary>
    public sealed class ScopeUSLocale : IDisposable
    {
        private readonly CultureInfo _culture;
        private readonly CultureInfo _uiCulture;

        public ScopeUSLocale()
        {
            _culture = Thread.CurrentThread.CurrentCulture;
            _uiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }
    }

    /// <summary>
    /// Maps CLR type names to platform neutral type names and back.
    /// </summary>
    public static class UniversalType
    {
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
        {
            { "string", typeof(string) },
            { "boolean", typeof(bool) },
            { "int", typeof(int) },
            { "long", typeof(long) },
            { "short", typeof(short) },
            { "byte", typeof(byte) },
            { "double", typeof(double) },
            { "float", typeof(float) },
            { "decimal", typeof(decimal) },
            { "dateTime", typeof(DateTime) },
            { "duration", typeof(TimeSpan) },
            { "guid", typeof(Guid) },
            { "char", typeof(char) }
        };

        /// <summary>
        /// The CLR type of a neutral type name; unknown names give string.
        /// </summary>
        public static Type ToWinType(string universalName)
        {
            Type type;
            return Types.TryGetValue(universalName, out type) ? type : typeof(string);
        }

        /// <summary>
        /// The neutral name of a CLR type name such as "Int32"; unknown names give "string".
        /// </summary>
        public static string ToUniversal(string clrTypeName)
        {
            foreach (KeyValuePair<string, Type> entry in Types)
            {
                if (entry.Value.Name == clrTypeName)
                {
                    return entry.Key;
                }
            }
            return "string";
        }
    }

    /// <summary>
    /// A fraction such as 3/4 or 1 1/2, compared by value.
    /// </summary>
    public class Fraction : IComparable<Fraction>, IComparable
    {
        /// <summary>
        /// Parses "3/4", "1 1/2", "1-1/2" or a decimal number such as "0.5".
        /// </summary>
        public Fraction(string text)
        {
            string s = text.Trim().Replace('-', ' ');
            long whole = 0;
            string part = s;
            int space = s.LastIndexOf(' ');
            if (space > 0)
            {
                whole = long.Parse(s.Substring(0, space).Trim(), CultureInfo.InvariantCulture);
                part = s.Substring(space + 1);
            }
            int slash = part.IndexOf('/');
            if (slash > 0)
            {
                Numerator = long.Parse(part.Substring(0, slash), CultureInfo.InvariantCulture);
                Denominator = long.Parse(part.Substring(slash + 1), CultureInfo.InvariantCulture);
                Numerator += whole * Denominator;
            }
            else
            {
                double value = double.Parse(part, CultureInfo.InvariantCulture) + whole;
                Numerator = (long)Math.Round(value * 1000000);
                Denominator = 1000000;
            }
            Reduce();
        }

        /// <summary>
        /// The value rounded to the nearest 1/denominator.
        /// </summary>
        public Fraction(double value, int denominator)
        {
            Numerator = (long)Math.Round(value * denominator);
            Denominator = denominator;
            Reduce();
        }

        public long Numerator { get; private set; }

        public long Denominator { get; private set; }

        public static explicit operator double(Fraction fraction)
        {
            return (double)fraction.Numerator / fraction.Denominator;
        }

        public int CompareTo(Fraction other)
        {
            if (other == null)
            {
                return 1;
            }
            return ((double)this).CompareTo((double)other);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as Fraction);
        }

        /// <summary>
        /// Mixed-number text, e.g. "1 1/2", "3/4" or "2".
        /// </summary>
        public override string ToString()
        {
            long whole = Numerator / Denominator;
            long rest = Math.Abs(Numerator % Denominator);
            if (rest == 0)
            {
                return whole.ToString(CultureInfo.InvariantCulture);
            }
            string fraction = rest + "/" + Denominator;
            return whole == 0 ? (Numerator < 0 ? "-" : "") + fraction : whole + " " + fraction;
        }

        private void Reduce()
        {
            long a = Math.Abs(Numerator);
            long b = Math.Abs(Denominator);
            while (b != 0)
            {
                long t = a % b;
                a = b;
                b = t;
            }
            if (a > 1)
            {
                Numerator /= a;
                Denominator /= a;
            }
        }
    }
}

namespace DYMO.Common
{
    /// <summary>
    /// Names for the sort directions that grid comparers are given.
    /// </summary>
    public static class SortDirection
    {
        public const System.ComponentModel.ListSortDirection DESC = System.ComponentModel.ListSortDirection.Descending;
    }
}
