// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): the data file link stored in a job file.
using System;

namespace DYMO.WPFCommon.DataSourceClasses
{
    /// <summary>
    /// Names the data file a job is linked to; saved in the job file as XML
    /// (&lt;LinkFile&gt;&lt;FileName&gt;...&lt;/FileName&gt;&lt;/LinkFile&gt;).
    /// </summary>
    [Serializable]
    public class LinkFile
    {
        public string FileName { get; set; }

        public override bool Equals(object obj)
        {
            LinkFile other = obj as LinkFile;
            return other != null && string.Equals(FileName, other.FileName, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return (FileName ?? string.Empty).ToLowerInvariant().GetHashCode();
        }
    }
}
