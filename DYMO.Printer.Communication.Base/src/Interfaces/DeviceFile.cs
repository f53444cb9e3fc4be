#region Includes
using System.Diagnostics.CodeAnalysis;
using DYMO.Printer.Communication.Base.Enums;
#endregion

namespace DYMO.Printer.Communication.Base.Interfaces;

/// <summary>
/// Describes a file that is on the device.
/// </summary>
[SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
public struct DeviceFile
{
    #region Member Variables

    /// <summary>
    /// The name and path of the file on the device.
    /// </summary>
    public string DeviceFilename;
        
    /// <summary>
    /// The title of the file. Should be the name without extension.
    /// </summary>
    public string FileTitle;

    /// <summary>
    /// The file type of the file on the device.
    /// </summary>
    public EPrinterFileType FileType;

    #endregion

    #region Methods

    /// <summary>
    /// Checks for equality of this object to the passed object.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <returns><c>True</c> if the objects are equal.</returns>
    public override bool Equals(object obj)
    {
        // Only another DeviceFile can be equal; a boxed value of any other type, or null, falls
        // through to false.
        if (obj is DeviceFile comparison)
        {
            // Return true if the fields match:
            return(FileType == comparison.FileType) &&
                  DeviceFilename.Equals(comparison.DeviceFilename) &&
                  FileTitle.Equals(comparison.FileTitle);
        }

        return false;
    }

    /// <summary>
    /// Gets the hash code based on the content of the fields.
    /// </summary>
    /// <returns>The hash code.</returns>
    public override int GetHashCode()
    {
        // XOR of the three hashes keeps equal values on equal hash codes, as Equals compares the
        // same three fields; a null name or title throws here as it does in Equals.
        return DeviceFilename.GetHashCode() ^ FileTitle.GetHashCode() ^ FileType.GetHashCode();
    }
        
    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="left">The object to the left.</param>
    /// <param name="right">The object to the right.</param>
    /// <returns><c>True</c> if the objects are not equal.</returns>
    public static bool operator !=(DeviceFile left, DeviceFile right)
    {
        // Defined through == so that the two operators can never disagree.
        return !(left == right);
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="left">The object to the left.</param>
    /// <param name="right">The object to the right.</param>
    /// <returns><c>True</c> if the objects are equal.</returns>
    public static bool operator ==(DeviceFile left, DeviceFile right)
    {
        // Both operands are values, so there is no null case; comparison goes through the
        // field-by-field Equals override.
        return left.Equals(right);
    }

    #endregion
}
