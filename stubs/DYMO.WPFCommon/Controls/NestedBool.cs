// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): a flag that counts nested true sets.
using System;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// Setting Value to true increments a depth, setting it to false decrements it; Value is true
    /// while the depth is above zero. InitialTrueSet fires on 0 -> 1, FinalFalseSet on 1 -> 0.
    /// </summary>
    public class NestedBool
    {
        private int _depth;

        public event EventHandler InitialTrueSet;

        public event EventHandler FinalFalseSet;

        public bool Value
        {
            get { return _depth > 0; }
            set
            {
                if (value)
                {
                    _depth++;
                    if (_depth == 1 && InitialTrueSet != null)
                    {
                        InitialTrueSet(this, EventArgs.Empty);
                    }
                }
                else if (_depth > 0)
                {
                    _depth--;
                    if (_depth == 0 && FinalFalseSet != null)
                    {
                        FinalFalseSet(this, EventArgs.Empty);
                    }
                }
            }
        }
    }
}
