/*
 * Pairs a status category with the enum value reported for it. Items compare by the value's enum
 * type and name, not by reference.
 */
namespace DYMO.Printer.Communication.Base
{
    using System;

    public class PrinterStatusItem
    {
        public PrinterStatusItem(EPrintStatusItem item, Enum enumValue)
        {
            this.StatusItem = item;
            this.EnumValue = enumValue;
        }

        public EPrintStatusItem StatusItem { get; set; }
        public Enum EnumValue { get; set; }

        public bool MatchesType(Enum enumValue)
        {
            return this.MatchesType(enumValue.GetType());
        }

        public bool MatchesType(Type type)
        {
            // The runtime types must match exactly.
            return this.EnumValue.GetType().Equals(type);
        }

        public bool MatchesType(string type)
        {
            // Compares against the full type name, for example
            // DYMO.Printer.Communication.Base.ELabelStatus.
            return this.EnumValue.GetType().ToString().Equals(type);
        }

        /// <summary>
        /// This overload takes an Enum and does not override object.Equals; StatusItem plays no
        /// part in the comparison.
        /// </summary>
        public bool Equals(Enum obj)
        {
            bool result = false;

            if (this.MatchesType(obj.GetType()))
            {
                // Values of the same enum type compare by name, so ELabelStatus.Low matches only
                // Low.
                result = this.EnumValue.ToString().Equals(obj.ToString());
            }
            return result;
        }

        public override string ToString()
        {
            return this.EnumValue.ToString();
        }
    }
}
