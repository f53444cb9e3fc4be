using System;
using System.Windows;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.WPFCommon.Controls;

namespace DYMO.Rhino.CableWrap
{
   /// <summary>
   /// Holder class for Cable Wrap editor state. The state of the editor
   /// should be contained in this object as much as possible.
   /// </summary>
   [Serializable]
   public class CableWrapEditorState : AutoLayoutEditorState, ICloneable
   {
      #region Constants

      /// <summary>
      /// The minimum text repeat number for Rhino label
      /// </summary>
      private const int MIN_TEXT_REPEAT_NUMBER = 1;
      /// <summary>
      /// The maximum text repeat number for general label
      /// </summary>
      private const int MAX_TEXT_REPEAT_NUMBER = 20;

      /// <summary>
      /// The maximum text repeat number for Rhino label
      /// </summary>
      private const int MAX_TEXT_REPEAT_NUMBER_Rhino = 4;

      /// <summary>
      /// The minimum auto text repeat number for general label
      /// </summary>
      private const int MIN_TEXT_AUTO_REPEAT_NUMBER = 4;

      /// <summary>
      /// The minimum auto text repeat number for Rhino label
      /// </summary>
      private const int MIN_TEXT_AUTO_REPEAT_NUMBER_Rhino = 2;

      /// <summary>
      /// The maximum auto text repeat number for Rhino label
      /// </summary>
      private const int MAX_TEXT_AUTO_REPEAT_NUMBER = 20;


      #endregion

      #region PropertyNames

      private const string CABLE_TYPE = "CableType";
      private const string CABLE_DIAMETER = "CableDiameter";

      private const string TEXT_AUTO_REPEAT = "IsTextRepeatsAutoValue";
      private const string TEXT_REPEAT_NUMBER = "TextRepeats";

      #endregion

      #region Fields

      /// <summary>
      /// Whether the diameter comparison should be skipped when setting the cable diameter.
      /// </summary>
      public bool skipComparison;

      private readonly Lazy<IPrinterService> _printerService = ServiceLocator.Instance.CreateServiceFromInterface<IPrinterService>();

      #endregion

      #region Constructor
      /// <summary>
      /// Initializes a new instance of the <see cref="CableWrapEditorState"/> class.
      /// </summary>
      public CableWrapEditorState()
         : base("CableWrapEditor")
      {
         // Cable wrap layouts are not mirrored, so the symmetric layout of the base state is
         // switched off here.
         SymmetricLabel = false;
      }

      protected override void InitializeProperties()
      {
         base.InitializeProperties();

         AddProperty(CABLE_TYPE, ECableSize.ECable_G);
         // The default diameter comes from the value tied to ECable_G, read in points and kept in
         // TWIPS like every later diameter.
         AddProperty(CABLE_DIAMETER,
            LengthConverters.ToTWIPS((double)ECableSize.ECable_G.GetAssociatedValue(), MeasureUnits.Points),
            LengthConverters.CompareTWIPS);
         AddProperty(TEXT_AUTO_REPEAT, true);
         // The comparer here returns true when the new value equals the old one or is above 20, so
         // it is treated as no change.
         AddProperty(TEXT_REPEAT_NUMBER, MIN_TEXT_REPEAT_NUMBER,
            (newValue, oldValue) => (newValue == oldValue || newValue > MAX_TEXT_REPEAT_NUMBER));
      }

      /// Specifuc REQUIRED for RHINO
      public IPrinterService PrinterService
      {
         get { return _printerService.Value; }
      }
      #endregion

      #region Methods

      public override bool IsSuppressEventsOnReplace()
      {
         return true;
      }
      #endregion

      #region Properties

      /// <summary>
      /// Gets or sets the type of the cable size.
      /// </summary>
      /// <value>The type of the cable size.</value>
      public ECableSize CableType
      {
         get { return GetValue<ECableSize>(CABLE_TYPE); }
         set { SetValue(CABLE_TYPE, value); }
      }

      /// <summary>
      /// Gets or sets the cable diameter in Total Width Points (TWIPS).
      /// </summary>
      /// <value>The cable diameter.</value>
      public double CableDiameter
      {
         get { return GetValue<double>(CABLE_DIAMETER); }
         // When skipComparison is true the diameter is stored even if it matches the current value
         // under CompareTWIPS.
         set { SetValue(CABLE_DIAMETER, value, skipComparison); } //sets whether the diameter comparison should be skipped or not
      }

      /// <summary>
      /// Gets the cable diameter.
      /// </summary>
      /// <param name="units">The units to return the cable diameter measure.</param>
      /// <returns>The cable diameter in a specified measure units.</returns>
      public double GetCableDiameter(MeasureUnits units)
      {
         return LengthConverters.FromTWIPS(CableDiameter, units);
      }

      /// <summary>
      /// Sets the cable diameter.
      /// </summary>
      /// <param name="value">The value of the cable diameter in specified measure units.</param>
      /// <param name="units">The measure units of the value parameter.</param>
      public void SetCableDiameter(double value, MeasureUnits units)
      {
         CableDiameter = LengthConverters.ToTWIPS(value, units);
      }
      #endregion

      #region Text Auto Repeats and Text Repeat number Properties

      public bool IsTextRepeatsAutoValue
      {
         get { return GetValue<bool>(TEXT_AUTO_REPEAT); }
         set { SetValue(TEXT_AUTO_REPEAT, value); }
      }

      public int TextRepeats
      {
         get { return GetValue<int>(TEXT_REPEAT_NUMBER); }
         set { SetValue(TEXT_REPEAT_NUMBER, value); }
      }
      #endregion

      #region Specific Overrides from AutoLayoutEditorState

      public int MinTextRepeatNumber
      {
         get
         {
            return MIN_TEXT_REPEAT_NUMBER;
         }
      }

      public int MaxTextRepeatNumber
      {
         get  //maximum number of wraps locked to printer!
         {
            IPrinterCommunication printerComms = PrinterService.CurrentPrinter as IPrinterCommunication;
            // With no communicating printer, or one that needs no lock, the general limit of 20
            // applies; otherwise the cap drops to 4.
            if ((printerComms == null) || (!printerComms.IsRequiredToLock))
               return MAX_TEXT_REPEAT_NUMBER;
            else
               return MAX_TEXT_REPEAT_NUMBER_Rhino;
         }
      }

      public int MinTextAutoRepeatNumber
      {
         get
         {
            IPrinterCommunication printerComms = PrinterService.CurrentPrinter as IPrinterCommunication;
            // The automatic minimum is 4 in general and 2 when the printer requires locking,
            // keeping it inside that printer's cap of 4.
            if ((printerComms == null) || (!printerComms.IsRequiredToLock))
               return MIN_TEXT_AUTO_REPEAT_NUMBER;
            else
               return MIN_TEXT_AUTO_REPEAT_NUMBER_Rhino;
         }
      }

      public int MaxTextAutoRepeatNumber
      {
         get //maximum number of wraps (non printed)
         {
            return MAX_TEXT_AUTO_REPEAT_NUMBER;
         }
      }

      #endregion

      #region RHINO Specific Page Constraints
      public static readonly double MIN_CABLE_DIAMETER = LengthConverters
       .DipsToTwips(CableDiameters.MinDiameter);
      public static readonly double MAX_CABLE_DIAMETER = LengthConverters
         .DipsToTwips(CableDiameters.MaxDiameter);
      #endregion

      public CableWrapEditorState(EditorState source)
          : this()
      {
         // The new state starts from its own defaults, and then every property the source holds
         // overwrites them.
         source.CopyPropertiesToOther(this);
      }

      public object Clone()
      {
         CableWrapEditorState clone = new CableWrapEditorState();
         // Only the properties are copied, so public fields such as skipComparison go back to
         // their defaults in the clone.
         base.CopyPropertiesToOther(clone);
         return clone;
      }
   }
}
