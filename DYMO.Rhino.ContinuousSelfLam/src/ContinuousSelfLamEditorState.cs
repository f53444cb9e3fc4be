/*
 * Serializable state for the continuous self-lamination editor, built on ObjectLayoutEditorState,
 * which starts with the symmetric label setting on and can be copied from another state or cloned.
 */
using System;
using DYMO.Rhino.Common.EditorBaseClasses;

#region ContinuousSelfLamEditorState

namespace DYMO.Rhino.ContinuousSelfLam
{
    /// <summary>
    /// Holds the serializable state of the <see cref="ContinuousSelfLamEditorState"/>
    /// </summary>
    [Serializable]
    public class ContinuousSelfLamEditorState : ObjectLayoutEditorState, ICloneable
    {
        public ContinuousSelfLamEditorState() : base("ContinuousSelfLamEditor")
        {
            SetSymmetricLabel(true);
        }

        public ContinuousSelfLamEditorState(EditorState source) : this()
        {
            // This runs after this(), so the copied values are applied after the defaults set
            // there.
            source.CopyPropertiesToOther(this);
        }

        public object Clone()
        {
            ContinuousSelfLamEditorState clonedState = new ContinuousSelfLamEditorState();
            CopyPropertiesToOther(clonedState);
            return clonedState;
        }

    }
}

#endregion ContinuousSelfLamEditorState
