/*
 * Turns a sheet-editor job file into a self-lam one when a conversion asks to swap to cassette,
 * replacing its editor state with a new self-lam state filled from the old one and clearing the
 * consumable type.
 */
using System;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.JobFile;
using DYMO.DLS.Runtime;

namespace DYMO.Rhino.SelfLam.JobFileConverters
{
    [DYMOExport(typeof(IJobFileConverter))]
    public class SheetToSelfLamConverter : IJobFileConverter
    {
        public void Transform(JobFile jf, EJobFileConversionType parameters)
        {
            // HasFlag tests a single bit, so the swap still runs when other conversion flags are
            // set alongside SwapToCassette.
            if (!parameters.HasFlag(EJobFileConversionType.SwapToCassette))
                return;

            Swap(jf);
        }

        private void Swap(JobFile jf)
        {
            // Exact, case-sensitive match; job files from any other editor are returned unchanged.
            if (!jf.EditorState.EditorName.Equals("SheetEditor"))
                return;

            EditorState selfLamState = new SelfLamEditorState();
            jf.EditorState.CopyPropertiesToOther(selfLamState);
            jf.EditorState = selfLamState;

            jf.ConsumableType = EConsumableType.NotSet;
        }
    }
}
