/*
 * Describes one editable property by its name, its runtime type and its current value.
 */
using System;

namespace DYMO.Rhino.Common.EditorBaseClasses
{
    public interface IEditorProperty
    {
        string PropertyName { get; set; }
        Type PropertyType { get; }
        object Value { get; set; }
    }
}
