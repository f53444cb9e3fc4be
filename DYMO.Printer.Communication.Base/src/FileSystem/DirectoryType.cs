#region Includes
using DYMO.Printer.Communication.Base.Exceptions;
#endregion

namespace DYMO.Printer.Communication.Base.FileSystem;

/// <summary>
/// Represents a directory in the filesystem.
/// </summary>
public class DirectoryType : FileComponent
{
    #region Constructor

    /// <summary>
    /// Initializes a new, empty instance of the <see cref="DirectoryType"/> class.
    /// </summary>
    public DirectoryType()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DirectoryType"/> class.
    /// </summary>
    /// <param name="rootDir">The root dir.</param>
    /// <param name="directoriesOnly">if set to <c>true</c> [directories only].</param>
    /// <param name="levelsToRecurse">The levels to recurse.</param>
    public DirectoryType(string rootDir, bool directoriesOnly = false, int levelsToRecurse = 1)
    {
        // Both settings must be in place before ParseAndFill runs, because it reads them for this
        // node and passes them to the children.
        DirectoriesOnly = directoriesOnly;
        LevelsToRecurse = levelsToRecurse;

        // Get the name of this directory
        var dirNameParts = StripTrailingSlashes(rootDir).Split('\\');
        // Only backslash separators are split on, so the last segment is the folder name for
        // Windows-style paths.
        FileName = dirNameParts.Last();

        RootDirectory = rootDir;

        ModifiedTime = Directory.GetCreationTime(rootDir);

        // Fill the tree
        ParseAndFill(rootDir, this, levelsToRecurse);
        // Set after filling so that a freshly built tree always reports its children as not yet
        // expanded.
        ChildrenExpanded = false;
    }

    #endregion

    #region Properties

    public bool ChildrenExpanded { get; set; }

    public int LevelsToRecurse { get; set; }


    #endregion

    #region Methods

    protected void ParseAndFill(string path, DirectoryType parent, int recurseLevel)
    {
        // A LevelsToRecurse of 0 builds no children. Each child gets LevelsToRecurse minus the
        // current level, so the depth shrinks at every level; with the default 1 a node lists its
        // own contents and its subfolders start at 0, which leaves them empty.
        if (recurseLevel > LevelsToRecurse || LevelsToRecurse == 0)
        {
            return;
        }

        try
        {
            // Get directories
            foreach (var dir in DirectoryManager.GetDirectories(path, "*"))
            {
                var dirInfo = new DirectoryInfo(dir);

                // Skip the symbolic link and hidden directories.
                if ((dirInfo.Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
                {
                    continue;
                }
                if ((dirInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
                {
                    continue;
                }
                parent.AddChild(new DirectoryType(dir, DirectoriesOnly, LevelsToRecurse - recurseLevel));
            }
        }
        catch (UnauthorizedAccessException)
        {
            // We don't have access to that directory
        }

        // Folders are always added before files, so Children lists subfolders first.
        if (DirectoriesOnly)
        {
            return;
        }

        try
        {
            // Get the files now
            foreach (var file in DirectoryManager.GetFiles(path, "*"))
            {
                try
                {
                    parent.AddChild(new FileType(file));
                }
                catch (Exceptions.FileNotFoundException)
                {
                    /* If this guy throws an exception, just continue. 
                         * This can only happen because either the user has been
                         * quick enough to delete one of the files while doing this expand
                         * or the file has been added as a shortcut in the directory.
                         */
                }
                catch (System.IO.FileNotFoundException)
                {
                    // The file disappeared while the folder was being listed; skip it.
                }
            }
        }
        catch (UnauthorizedAccessException)
        {
            // We don't have access to that directory
        }
    }

    /// <summary>
    /// Refills each child folder by clearing its children and parsing it again, so repeated
    /// expansion never duplicates entries.
    /// </summary>
    public void Expand()
    {
        foreach (var dirType in Children.OfType<DirectoryType>())
        {
            dirType.Children.Clear();
            // This sets the parent's depth and not the child's; ParseAndFill reads it from this
            // instance.
            LevelsToRecurse = 2;

            if (dirType.RootDirectory != null)
            {
                ParseAndFill(dirType.RootDirectory, dirType, LevelsToRecurse);
            }
        }

        ChildrenExpanded = true;
    }

    #endregion

    /// <summary>
    /// Builds a new list on every read; subfolders are left out.
    /// </summary>
    public List<FileType> TopLevelFiles => Children.OfType<FileType>().ToList();
}
