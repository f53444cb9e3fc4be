/*
 * Lists files and subdirectories lazily and ends the listing quietly on path, I/O, access or
 * security errors instead of throwing to the caller. GetFiles and GetDirectories wrap the platform
 * enumerators in Defer and pass them to GetEntries, which guards each step. GetAllDirectories
 * walks the tree depth first by recursion.
 */
namespace DYMO.Printer.Communication.Base.FileSystem;

public static class DirectoryManager
{
    public static IEnumerable<string> GetFiles(string path, string searchPattern)
    {
        return GetEntries(Defer(() => Directory.EnumerateFiles(path, searchPattern)));
    }

    public static IEnumerable<string> GetDirectories(string path, string searchPattern)
    {
        return GetEntries(Defer(() => Directory.EnumerateDirectories(path, searchPattern)));
    }

    /// <summary>
    /// Being an iterator, this calls factory only on the first MoveNext, so errors from starting
    /// the enumeration, such as a missing path, are raised inside GetEntries' try block.
    /// </summary>
    private static IEnumerable<string> Defer(Func<IEnumerable<string>> factory)
    {
        foreach (var entry in factory())
        {
            yield return entry;
        }
    }

    private static IEnumerable<string> GetEntries(IEnumerable<string> entries)
    {
        using var enumerator = entries.GetEnumerator();

        while (true)
        {
            bool moveNext;

            // A failing step ends the whole listing, so entries already yielded are kept and any
            // later ones are lost.
            try
            {
                moveNext = enumerator.MoveNext();
            }
            catch (ArgumentException)
            {
                break;
            }
            catch (IOException)
            {
                break;
            }
            catch (UnauthorizedAccessException)
            {
                break;
            }
            catch (System.Security.SecurityException)
            {
                break;
            }

            if (!moveNext)
            {
                break;
            }

            yield return enumerator.Current;
        }
    }

    public static IEnumerable<string> GetAllDirectories(string path)
    {
        foreach (var directory in GetDirectories(path, "*"))
        {
            if (directory == ".." || directory == ".")
            {
                continue;
            }

            // The enumerated entries already include the parent path, so they are used as they are.
            var rDirectory = directory;
            yield return rDirectory;

            // Each directory's subtree follows it directly, so the order is a, a\x, a\x\y, b.
            foreach (var inner in GetAllDirectories(rDirectory))
            {
                yield return inner;
            }
        }
    }
}
