// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): how imported data is laid out over labels.
namespace DYMO.WPFCommon.DataSerialization
{
    /// <summary>
    /// Direction in which data records are serialized onto labels. The members are the ones the
    /// label types name.
    /// </summary>
    public enum ESerializationDirection
    {
        TopToBottom_LeftToRight,
        topToBottom,
        Horizontally,
        Down,
        Download,
        RowByRow,
        Subset,
        Symmetrical,
        Binary,
        FromObject,
        ObjectToLabel,
        ObjectToXml,
        ManyLabelToSingleSeries,
        SourceAndTargetToSave
    }
}
