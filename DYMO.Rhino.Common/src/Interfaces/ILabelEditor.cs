/*
 * A label editor, disposable through IEventedDisposable, with an explicit Initialize step.
 */
using DYMO.Common;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface ILabelEditor : IEventedDisposable
    {
        void Initialize();
    }
}
