/*
 * Marks a type that exposes a UI element for lightbox use.
 */
using System.Windows;

namespace DYMO.Prism.Common.Interfaces
{
    public interface ILightboxable
    {
        UIElement LightboxElement { get; }
    }
}
