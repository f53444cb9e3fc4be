namespace DYMO.Rhino.Common.Events
{
    using System;
    using System.Drawing.Printing;

    using DYMO.Common;
    using DYMO.DLS.Runtime;
    using DYMO.Printer.Communication.Base;
    using DYMO.Printer.Communication.Base.Enums;
    using DYMO.Printer.Communication.Base.Events;
    using DYMO.Rhino.Common.Interfaces;
    using DYMO.Rhino.Common.Templates;

    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Published before a label change, as opposed to LabelChangedEvent which follows it.
    /// </summary>
    public class LabelChangingEvent : CompositePresentationEvent<Label>
    {
    }
    /// <summary>
    /// LabelChangedEvent : Composite Presentation Event of Label
    /// </summary>
    public class LabelChangedEvent : CompositePresentationEvent<Label>
    {
    }

    /// <summary>
    /// LabelLayoutChangedEvent : Composite Presentation Event of Label
    /// /// </summary>
    public class LabelLayoutChangedEvent : CompositePresentationEvent<Label>
    {
    }  

    /// <summary>
    /// This Event is to signal the begining of a label Layout Bulk change due to operations like Option Apply,Option Cancel etc
    /// </summary>
    public class LabelLayoutBulkChangeBegin : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    ///  This Event is to signal the end of a label Layout Bulk change due to operations like Option Apply,Option Cancel etc
    /// </summary>
    public class LabelLayoutBulkChangeEnd : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// Label Cleared Event : Composite Presentation Event of bool
    /// </summary>
    public class LabelClearedEvent : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// Label Printed Event : Composite Presentation Event of Printer
    /// </summary>
    public class LabelPrintedEvent : CompositePresentationEvent<IGenericPrinter<IConsumable>>
    {
    }

    /// <summary>
    /// Inserted Cassette Changed Event: Composite Presentation Event of DZConsumable
    /// </summary>
    public class InsertedCassetteChangedEvent : CompositePresentationEvent<DZConsumable>
    {
    }

    /// <summary>
    /// Battery Charged Percentage Changed Event: Composite Presentation Event of Int32
    /// </summary>
    public class BatteryChargedPercentageChangedEvent : CompositePresentationEvent<int>
    {
    }

    /// <summary>
    /// Printer Status Changed Event: Composite Presentation Event of ECassetteDoorStatus, ECassettePresence, 
    /// ECutterStatus ,ELabelStatus,EPrinterStatus,EPowerStatus,ECassetteMemoryStatus,EExternalPowerSupplyStatus,
    /// EBatteryStatus,EPrinntHeadTemperature Enumerate values in a PrinterStatusItem 
    /// </summary>
    public class PrinterStatusChangedEvent :
        CompositePresentationEvent
            <System.Collections.Generic.List<PrinterStatusItem>>
    {
    }

    /// <summary>
    /// Chargingf Status Changed Event: Composite Presentation Event of EChargingStatus 
    /// </summary>
    public class ChargingStatusChangedEvent :
                 CompositePresentationEvent<EChargingStatus>
    {
    }
    /// <summary>
    /// Power Status Changed Event: Composite Presentation Event of EPowerStatus 
    /// </summary>
    public class PowerStatusChangedEvent : CompositePresentationEvent<EPowerStatus>
    {
    }

    /// <summary>
    /// Cassette Door Status Changed Event: Composite Presentation Event of ECassetteDoorStatus 
    /// </summary>
    public class CassetteDoorStatusChangedEvent :
        CompositePresentationEvent<ECassetteDoorStatus>
    {
    }

    /// <summary>
    /// Cassette Presence Status Changed Event: Composite Presentation Event of ECassettePresence 
    /// </summary>
    public class CassettePresenceStatusChangedEvent :
        CompositePresentationEvent<ECassettePresence>
    {
    }

    /// <summary>
    /// Print Head Temperature Status Changed Event: Composite Presentation Event of EPrinntHeadTemperature 
    /// </summary>
    public class PrintHeadTemperatureStatusChangedEvent :
        CompositePresentationEvent<EPrintHeadTemperature>
    {
    }

    /// <summary>
    /// Label Status Changed Event: Composite Presentation Event of ELabelStatus 
    /// </summary>
    public class LabelStatusChangedEvent :
        CompositePresentationEvent<ELabelStatus>
    {
    }

    /// <summary>
    /// Cassette Memory Status Changed Event: Composite Presentation Event of ECassetteMemoryStatus 
    /// </summary>
    public class CassetteMemoryStatusChangedEvent :
        CompositePresentationEvent<ECassetteMemoryStatus>
    {
    }

    /// <summary>
    /// Cutter Status Changed Event: Composite Presentation Event of ECutterStatus 
    /// </summary>
    public class CutterStatusChangedEvent :
            CompositePresentationEvent<ECutterStatus>
    {
    }

    /// <summary>
    /// Print Status Changed Event: Composite Presentation Event of EPrintStatus 
    /// </summary>
    public class PrintStatusChangedEvent :
        CompositePresentationEvent<EPrintStatus>
    {
    }

    /// <summary>
    /// Printing Interrupt Event: Composite Presentation Event of PrintInterruptEventArgs 
    /// </summary>
    public class PrintingInterruptEvent :
        CompositePresentationEvent<PrintInterruptEventArgs>
    {
    }

    /// <summary>
    /// External Power Supply Status Changed Event: Composite Presentation Event of EExternalPowerSupplyStatus 
    /// </summary>
    public class ExternalPowerSupplyStatusChangedEvent :
        CompositePresentationEvent<EExternalPowerSupplyStatus>
    {
    }

    /// <summary>
    /// Battery Status Changed Event: Composite Presentation Event of EBatteryStatus 
    /// </summary>
    public class BatteryStatusChangedEvent :
        CompositePresentationEvent<EBatteryStatus>
    {
    }

    /// <summary>
    /// Pre Printer Connected Event : Composite Presentation Event of IGenericPrinter
    /// </summary>
    public class PrePrinterConnectedEvent : CompositePresentationEvent<IGenericPrinter<IConsumable>>
    {
    }

    /// <summary>
    /// Printer Connected Event : Composite Presentation Event of IGenericPrinter
    /// </summary>
    public class PrinterConnectedEvent : CompositePresentationEvent<IGenericPrinter<IConsumable>>
    {
    }

    /// <summary>
    /// Printer Disconnected Event : Composite Presentation Event of IGenericPrinter
    /// </summary>
    public class PrinterDisconnectedEvent : CompositePresentationEvent<IGenericPrinter<IConsumable>>
    {
    }

    /// <summary>
    /// PrinterAdded Event : Composite Presentation Event of IGenericPrinter
    /// </summary>
    public class PrinterAddedEvent : CompositePresentationEvent<IGenericPrinter<IConsumable>>
    {
    }

    /// <summary>
    /// PrinterDeleted Event : Composite Presentation Event of IGenericPrinter
    /// </summary>
    public class PrinterDeletedEvent : CompositePresentationEvent<IGenericPrinter<IConsumable>>
    {
    }

    /// <summary>
    /// Printer Memory Changed Event : Composite Presentation Event of EPrinterFileType
    /// </summary>
    public class PrinterMemoryChangedEvent : CompositePresentationEvent<EPrinterFileType>
    {
    }

    /// <summary>
    /// Printer Properties Event : Composite Presentation Event of Serial Number
    /// </summary>
    public class DisplayPrinterPropertiesEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Printer legacy LoadFile Completed Event : Composite Presentation Event of bool
    /// </summary>
    public class LegacyPrinterLoadFileCompletedEvent : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// Template Changed Event: Gives notification about template change
    /// </summary>
    public class TemplateChangedEvent : CompositePresentationEvent<LabelTemplate>
    {
    }

    /// <summary>
    /// Template Pack Changed Event: Gives notification about template pack change
    /// </summary>
    public class TemplatePackChangedEvent : CompositePresentationEvent<TemplatePack>
    {
    }

    /// <summary>
    /// The string payload goes to the template creator as it is opened.
    /// </summary>
    public class OpenTemplateCreatorEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Carries the new count of undo steps, so undo controls can enable or disable themselves.
    /// </summary>
    public class UnDoCountChangedEvent : CompositePresentationEvent<int>
    {
    }

    /// <summary>
    /// Carries update information as a string.
    /// </summary>
    public class UpdatesChangedEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Published when the current label type changes.
    /// </summary>
    public class LabelTypeChangedEvent : CompositePresentationEvent<ILabelType>
    {
    }

    /// <summary>
    /// Published when the selected printer changes, as opposed to PrinterConnectedEvent or
    /// PrinterDisconnectedEvent.
    /// </summary>
    public class PrinterChangedEvent : CompositePresentationEvent<IGenericPrinter<IConsumable>>
    {
    }

    /// <summary>
    /// Published before the label editor switch; the string names the editor.
    /// </summary>
    public class LabelEditorChangeInitiatedEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Published after the label editor switch has completed.
    /// </summary>
    public class LabelEditorChangedEvent : CompositePresentationEvent<string>
    {
    }

    /// <summary>
    /// Carries the cassette chosen in the app's selection, which may differ from the inserted one.
    /// </summary>
    public class AppSelectionCassetteChangedEvent : CompositePresentationEvent<IConsumable>
    {
    }

    /// <summary>
    /// Published once the consumable has changed; ConsumableChangeInitiatedEvent comes before it.
    /// </summary>
    public class ConsumableChangedEvent : CompositePresentationEvent<IConsumable>
    {
    }

    public class ConsumableChangeInitiatedEvent : CompositePresentationEvent<IConsumable>
    {
    }

    /// <summary>
    /// Opens a group of consumable changes; each Begin should be matched by
    /// ConsumableBulkChangeEndEvent.
    /// </summary>
    public class ConsumableBulkChangeBeginEvent : CompositePresentationEvent<bool>
    {
    }

    public class ConsumableBulkChangeEndEvent : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// The bool carries the home page's new shown or hidden state.
    /// </summary>
    public class HomePageToggledEvent : CompositePresentationEvent<bool>
    {
    }

    public class HomePageClosedEvent : CompositePresentationEvent<bool>
    {
    }

    /// <summary>
    /// Carries the view model of the home page tab that is now selected.
    /// </summary>
    public class HomePageTabChangedEvent : CompositePresentationEvent<IHomePageViewModel>
    {
    }

    /// <summary>
    /// The payload is an untyped object, so subscribers must not rely on its type.
    /// </summary>
    public class CassetteSelectionClosedEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// Published when a mutex is released.
    /// </summary>
    public class MutexReleasedEvent : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Published while a connection to a legacy printer is in progress.
    /// </summary>
    public class LegacyPrinterConnectingEvent : CompositePresentationEvent<bool> { }
}
