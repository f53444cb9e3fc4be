/*
 * Gives access to one template pack through a read-only property; that getter is the whole
 * contract.
 */
using System.Windows;
using DYMO.Common;
using DYMO.Rhino.Common.Enums;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Misc;
using DYMO.WPFCommon.Controls.FilterControl;
using DYMO.Rhino.Common.Templates;
using DYMO.DLS.Runtime;
using DYMO.WPFCommon.DataSerialization;
using System.Windows.Controls;

namespace DYMO.Rhino.Common.Interfaces
{
    public interface ITemplatePackReader
    {
        ITemplatePack TemplatePack { get; }
    }
}
