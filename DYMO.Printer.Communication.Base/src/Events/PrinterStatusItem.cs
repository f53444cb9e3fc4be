#region Includes
using System;
using DYMO.Printer.Communication.Base.Enums;
#endregion

namespace DYMO.Printer.Communication.Base.Events;

/// <summary>
/// Helper class to easily pass a printer status item status.
/// </summary>
public class PrinterStatusItem
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the PrinterStatusItem
    /// class.
    /// </summary>
    /// <param name="item">The item.</param>
    /// <param name="enumValue">The enum value.</param>
    public PrinterStatusItem(EPrintStatusItem item, Enum enumValue)
    {
        // enumValue should be of the status enum that matches item; this is not checked.
        StatusItem = item;
        EnumValue = enumValue;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the status item.
    /// </summary>
    /// <value>The status item.</value>
    public EPrintStatusItem StatusItem { get; set; }

    /// <summary>
    /// Gets or sets the enum value.
    /// </summary>
    /// <value>The enum value.</value>
    public Enum EnumValue { get; set; }
    #endregion

    #region

    /// <summary>
    /// Determines whether the current value is the specified type.
    /// </summary>
    /// <param name="enumValue">The value to test.</param>
    public bool MatchesType(Enum enumValue)
    {
        // Compares types only; the values themselves may differ.
        return MatchesType(enumValue.GetType());
    }

    /// <summary>
    /// Determines whether [is type] [the specified type].
    /// </summary>
    /// <param name="type">The type.</param>
    public bool MatchesType(Type type)
    {
        return EnumValue.GetType() == type;
    }

    /// <summary>
    /// Determines whether [is type] [the specified type].
    /// </summary>
    /// <param name="type">The type.</param>
    public bool MatchesType(string type)
    {
        // Compares against the full type name including its namespace, and the comparison is
        // case-sensitive.
        return EnumValue.GetType().ToString().Equals(type);
    }

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to compare with this instance.</param>
    public bool Equals(Enum obj)
    {
        // Equal when the enum type and the value name both match; flag combinations are compared
        // by their text form.
        return (MatchesType(obj.GetType()) && EnumValue.ToString().Equals(obj.ToString()));
    }

    /// <summary>
    /// Returns the string representation of the inner enum value.
    /// </summary>
    public override string ToString()
    {
        return EnumValue.ToString();
    }

    #endregion
}
