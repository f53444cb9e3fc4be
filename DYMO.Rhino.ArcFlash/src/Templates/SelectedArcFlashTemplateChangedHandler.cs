namespace DYMO.Rhino.ArcFlash.Templates
{
    /// <summary>
    /// Receives the template just selected in the template view; null when the selection is cleared.
    /// </summary>
    public delegate void SelectedArcFlashTemplateChangedHandler(ArcFlashTemplate newTemplate);
}
