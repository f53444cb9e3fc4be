// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): the per-object edit frames of a label.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using DYMO.DLS.Runtime;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Edit frame around one label object.
    /// </summary>
    public interface IObjectEditFrame<T>
    {
        T LabelObject { get; }

        bool IsSelected { get; set; }
    }

    /// <summary>
    /// Holds one edit frame for each object of CurrentLabel. Drawing the frames is not rebuilt.
    /// </summary>
    public class EditObjectFrameList : Control
    {
        private readonly ObservableCollection<IObjectEditFrame<LabelObject>> _frames = new ObservableCollection<IObjectEditFrame<LabelObject>>();

        public DYMO.DLS.Runtime.Label CurrentLabel { get; set; }

        public IList<IObjectEditFrame<LabelObject>> ObjectEditFramList
        {
            get { return _frames; }
        }
    }
}
