#region Includes
using System;
using DYMO.Printer.Communication.Base.Enums;
#endregion

namespace DYMO.Printer.Communication.Base.FileSystem;

/// <summary>
/// Represents a filesystem file.
/// </summary>
public class FileType : FileComponent
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="FileType"/> class.
    /// </summary>
    /// <param name="fileFullPath">The file full path.</param>
    public FileType(string fileFullPath)
    {
        // FileInfo reads the file lazily; Length throws if the file is gone by the time it is
        // read.
        var fileInfo = new FileInfo(fileFullPath);
        FileName = fileFullPath;
        ModifiedTime = fileInfo.LastWriteTime;
        // Size is rounded to the nearest kilobyte; for example 1536 bytes gives 1.5, which becomes
        // 2, and files under 512 bytes report 0.
        SizeKB = (long)Math.Round(fileInfo.Length / 1024.0, 0);
        IsCompatible = true;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileType"/> class.
    /// </summary>
    /// <param name="deviceType">The device type.</param>
    /// <param name="fileFullPath">The file full path.</param>
    /// <param name="sizeKB">The size KB.</param>
    public FileType(EDeviceType deviceType, string fileFullPath, double sizeKB)
    {
        DeviceType = deviceType;
        FileName = fileFullPath;
        // Same rounding as the path constructor, for sizes reported by a device; ModifiedTime
        // keeps its default.
        SizeKB = (long)Math.Round(sizeKB, 0);
        IsCompatible = true;
    }

    #endregion

    #region Properties

    public bool IsCompatible { get; set; }

    /// <summary>
    /// The extension includes the leading dot, so FileNameNoPath rebuilds the bare name, for
    /// example "a.txt".
    /// </summary>
    public string FileExtension => Path.GetExtension(FileName);

    public string FileNameNoPath => FileNameWithoutExtension + FileExtension;

    public string FileNameWithoutExtension => Path.GetFileNameWithoutExtension(FileName);

    public long SizeKB { get; set; }

    #endregion
}
