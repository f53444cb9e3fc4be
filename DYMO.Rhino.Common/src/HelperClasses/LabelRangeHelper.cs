/*
 * Converts a comma-separated list of 1-based numbers and ranges into zero-based indexes.
 * LabelRangeRegex checks the text's form, and ProcessList splits it on commas and has
 * ProcessSubstring expand each piece. For example, "1-3,5" yields 0, 1, 2, 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;

namespace DYMO.Rhino.Common.HelperClasses
{
  public static class LabelRangeHelper
    {
        public static Regex LabelRangeRegex
        {
            // A new Regex is built on each get. It accepts digits or digit ranges joined by commas
            // with no spaces, so "2-4,7" matches and "2,,3" does not.
            get { return new Regex(@"^((\d+\-\d+|\d+)|(\,\d+\-\d+|\,\d+))+$"); }
        }

        public static List<int> ProcessList(string range)
        {
            var result = range.Split(',').SelectMany(s => ProcessSubstring(s)).ToList();
            return result;
        }

        private static IEnumerable<int> ProcessSubstring(String rangeString)
        {
            string[] rangeArray = rangeString.Split('-');
            if (rangeArray.Length > 1)
            {
                short from, to;
                // Pieces that fail to parse as short, including values above 32767, are skipped,
                // and "1-2-3" reads only "1-2".
                if (short.TryParse(rangeArray[0], System.Globalization.NumberStyles.Any, CultureInfo.CurrentCulture, out from) &&
                    short.TryParse(rangeArray[1], System.Globalization.NumberStyles.Any, CultureInfo.CurrentCulture, out to) && from >= 1)
                {
                    if (to < 1)
                        yield break;

                    // A reversed range yields only its start, so "5-2" gives 4.
                    if (from > to)
                        yield return from - 1;
                    else
                        foreach (var i in Enumerable.Range((int)from - 1, (int)to - (int)from + 1))
                            yield return i;
                }
            }
            else
            {
                short result;
                if (short.TryParse(rangeArray[0], System.Globalization.NumberStyles.Any, CultureInfo.CurrentCulture, out result))
                {
                    // Zero and negative values are dropped.
                    if (result < 1)
                        yield break;

                    yield return result - 1;
                }

            }
        }
    }
}
