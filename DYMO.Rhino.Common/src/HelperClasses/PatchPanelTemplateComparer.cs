/*
 * Orders LabelTemplate objects by the template property named in PropertyName, with Direction
 * choosing the order. RecommendedTapeWidth is compared as a fraction. Manufacturer, PartNumber and
 * OptionalNumber break ties using the other two of that trio in a fixed sequence. Any other
 * property is a plain string comparison. Each branch handles DESC by swapping the operands rather
 * than negating the result.
 */
using System;
using DYMO.Common;
using DYMO.Rhino.Common.Templates;
namespace DYMO.Rhino.Common.HelperClasses
{
    /// <summary>
    /// Comparator Class to sort the collection on the basis of property and direction
    /// </summary>
    public class PatchPanelTemplateComparer : TemplateComparer
    {
        /// <summary>
        /// Comparator for property and direction
        /// </summary>
        /// <param name="x">first template</param>
        /// <param name="y">second template</param>
        /// <returns></returns>
        public override int Compare(object x, object y)
        {
            
            // Both arguments must be LabelTemplate instances; otherwise the as-cast gives null and
            // the Properties lookup below throws NullReferenceException.
            LabelTemplate xProps = x as LabelTemplate;
            LabelTemplate yProps = y as LabelTemplate;
            string templval="";
            string val="";
            
            templval = xProps.Properties[this.PropertyName];
            val = yProps.Properties[this.PropertyName];
           
            if (this.PropertyName == "RecommendedTapeWidth")
            {              
                Fraction fraction, otherFraction;               
                // A trailing inch mark is stripped before parsing, so "1/2\"" becomes "1/2".
                fraction = new Fraction(templval.TrimEnd('"'));
                otherFraction = new Fraction(val.TrimEnd('"'));
                if (this.Direction == SortDirection.DESC)
                {
                    // Passing the second template's fraction first reverses the order for DESC.
                    return otherFraction.CompareTo(fraction);
                }
                else
                {
                    return fraction.CompareTo(otherFraction);
                }
            }
            else if (this.PropertyName == "Manufacturer")
            {
                // When manufacturers match, the order falls to part number, and then to optional
                // number if the part numbers also match.
                if (templval == val)
                {
                    string templpartnum = xProps.Properties["PartNumber"];
                    string partnum = yProps.Properties["PartNumber"];

                    if (templpartnum == partnum)
                    {
                        string tempoptnum = xProps.Properties["OptionalNumber"];
                        string optnum = yProps.Properties["OptionalNumber"];
                        if (this.Direction == SortDirection.DESC)
                        {
                            // Optional numbers are compared as strings in this tie-break, so under
                            // string comparison "10" sorts before "9".
                            return optnum.CompareTo(tempoptnum);
                        }
                        else
                        {
                            return tempoptnum.CompareTo(optnum);
                        }
                    }
                    if (this.Direction == SortDirection.DESC)
                    {
                        return partnum.CompareTo(templpartnum);
                    }
                    else
                    {
                        return templpartnum.CompareTo(partnum);
                    }
                }
                if (this.Direction == SortDirection.DESC)
                {
                    return val.CompareTo(templval);
                }
                else
                {
                    return templval.CompareTo(val);
                }
            }
            else if (this.PropertyName == "PartNumber")
            {
                // When part numbers match, the order falls to manufacturer, and then to optional
                // number if the manufacturers also match.
                if (templval == val)
                {
                    string tempmanu = xProps.Properties["Manufacturer"];
                    string manu = yProps.Properties["Manufacturer"];

                    if (tempmanu == manu)
                    {
                        string tempoptnum = xProps.Properties["OptionalNumber"];
                        string optnum = yProps.Properties["OptionalNumber"];
                        if (this.Direction == SortDirection.DESC)
                        {
                            return optnum.CompareTo(tempoptnum);
                        }
                        else
                        {
                            return tempoptnum.CompareTo(optnum);
                        }
                    }
                    if (this.Direction == SortDirection.DESC)
                    {
                        return manu.CompareTo(tempmanu);
                    }
                    else
                    {
                        return tempmanu.CompareTo(manu);
                    }
                }
                if (this.Direction == SortDirection.DESC)
                {
                    return val.CompareTo(templval);
                }
                else
                {
                    return templval.CompareTo(val);
                }
            }
            else if (this.PropertyName == "OptionalNumber")
            {

                  // Equal optional numbers fall back to manufacturer and then part number. Unequal
                  // ones are compared numerically in the else branch.
                  if (templval == val)
                  {
                      string tempmanu = xProps.Properties["Manufacturer"];
                      string manu = yProps.Properties["Manufacturer"];

                      if (tempmanu == manu)
                      {
                          string temppartnum = xProps.Properties["PartNumber"];
                          string partnum = yProps.Properties["PartNumber"];
                          if (this.Direction == SortDirection.DESC)
                          {
                              return partnum.CompareTo(temppartnum);
                          }
                          else
                          {
                              return temppartnum.CompareTo(partnum);
                          }
                      }
                      if (this.Direction == SortDirection.DESC)
                      {
                          return manu.CompareTo(tempmanu);
                      }
                      else
                      {
                          return tempmanu.CompareTo(manu);
                      }
                  }
                  else
                  {
                    // double.Parse uses the current culture and throws FormatException on
                    // non-numeric text. Parsing numerically makes "9" sort before "10" here,
                    // unlike in the string tie-breaks.
                    double templdVal = double.Parse(templval);
                    double olddVal = double.Parse(val);
                    if (this.Direction == SortDirection.DESC)
                    {
                        return olddVal.CompareTo(templdVal);
                    }
                    else
                    {
                        return templdVal.CompareTo(olddVal);
                    }
                  }                  

            }
            else
            {
                // For any other property name, the values are compared as culture-sensitive
                // strings.
                if (this.Direction == SortDirection.DESC)
                {
                    return val.CompareTo(templval);
                }
                else
                {
                    return templval.CompareTo(val);
                }
            }
            
        }
    }
}
