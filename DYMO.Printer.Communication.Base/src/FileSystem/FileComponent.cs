#region Includes
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using DYMO.Printer.Communication.Base.Enums;
#endregion

namespace DYMO.Printer.Communication.Base.FileSystem;

/// <summary>
/// Base node of the local file tree. Children is an observable collection so that bound views
/// update when nodes are added or cleared.
/// </summary>
public class FileComponent : INotifyPropertyChanged
{
    #region Member Variables

    /// <summary>
    /// Created lazily on first access to Children, so leaf files never allocate a collection.
    /// </summary>
    private ObservableCollection<FileComponent> _children;
    private bool _isExpanded;
    private bool _isSelected = false;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the name of the file.
    /// </summary>
    /// <value>The name of the file.</value>
    public string FileName { get; set; }

    /// <summary>
    /// Gets or sets the root directory.
    /// </summary>
    /// <value>The root directory.</value>
    public string RootDirectory { get; set; }

    /// <summary>
    /// Gets or sets the device type.
    /// </summary>
    /// <value>The device type.</value>
    public EDeviceType DeviceType { get; set; } = EDeviceType.PC;

    /// <summary>
    /// Gets or sets the file modified time.
    /// </summary>
    /// <value>The file modified time.</value>
    public DateTime ModifiedTime { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [directories only].
    /// </summary>
    /// <value><c>true</c> if [directories only]; otherwise, <c>false</c>.</value>
    public bool DirectoriesOnly { get; set; }

    /// <summary>
    /// Gets the children.
    /// </summary>
    /// <value>The children.</value>
    public ObservableCollection<FileComponent> Children => _children ?? (_children = new ObservableCollection<FileComponent>());

    #endregion

    #region Methods

    /// <summary>
    /// Adds the child.
    /// </summary>
    /// <param name="child">The child.</param>
    public virtual void AddChild(FileComponent child)
    {
        // Adds without any duplicate or type check; callers decide what belongs under a node.
        Children.Add(child);
    }

    /// <summary>
    /// Strips the trailing slashes.
    /// </summary>
    /// <param name="name">The name.</param>
    /// <returns>The directory name with no trailing slashes.</returns>
    protected string StripTrailingSlashes(string name)
    {
        // Only trailing backslashes are removed; forward slashes stay as they are.
        return name.TrimEnd('\\');
    }

    /// <summary>
    /// CallerMemberName fills in the name when a property setter calls this without an argument.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsExpanded
    {
        get { return _isExpanded; }
        set
        {
            _isExpanded = value;
            // Raised on every set, including when the value is unchanged.
            OnPropertyChanged("IsExpanded");
        }
    }

    public bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
            OnPropertyChanged("IsSelected");
        }
    }

    #endregion
}
