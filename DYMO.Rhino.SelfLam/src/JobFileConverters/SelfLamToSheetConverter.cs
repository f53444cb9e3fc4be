/*
 * Registers a job file converter that, when SwapToSheet is among the requested flags, turns a job
 * from the editor named "SelfLamEditor" into a sheet job. It copies the editor state's properties
 * into a new SheetSelfLamEditorState, swaps that state in, and sets the consumable type to Sheets.
 */
using System;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.JobFile;

namespace DYMO.Rhino.SelfLam.JobFileConverters
{
    [DYMOExport(typeof(IJobFileConverter))]
    public class SelfLamToSheetConverter : IJobFileConverter
    {
        public void Transform(JobFile jf, EJobFileConversionType parameters)
        {
            // HasFlag lets SwapToSheet arrive combined with other conversion flags.
            if (!parameters.HasFlag(EJobFileConversionType.SwapToSheet))
                return;

            Swap(jf);
        }

        private void Swap(JobFile jf)
        {
            // Jobs from any other editor pass through untouched.
            if (!jf.EditorState.EditorName.Equals("SelfLamEditor"))
                return;

            SheetSelfLamEditorState editorState = new SheetSelfLamEditorState();
            jf.EditorState.CopyPropertiesToOther(editorState);
            jf.EditorState = editorState;
            jf.ConsumableType = EConsumableType.Sheets;
         }
    }
}
