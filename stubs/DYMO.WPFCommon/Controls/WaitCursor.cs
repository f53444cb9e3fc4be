// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): scoped wait cursor.
using System;
using System.Windows.Input;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Shows the wait cursor until disposed, then restores the previous override cursor.
    /// </summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor _previous;
        private bool _disposed;

        public WaitCursor()
        {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        public void Dispose()
        {
            if (!_disposed)
            {
                _disposed = true;
                Mouse.OverrideCursor = _previous;
            }
        }
    }
}
