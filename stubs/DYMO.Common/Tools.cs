// Stand-in for the maker's DYMO.Common library: enum description and value helpers and colour blending.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Media;

namespace DYMO.Common
{
    /// <summary>
    /// Names the resource class and key that hold the display text of an enum value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedDescriptionAttribute : Attribute
    {
        public LocalizedDescriptionAttribute(Type resourceType, string resourceKey)
        {
            ResourceType = resourceType;
            ResourceKey = resourceKey;
        }

        public Type ResourceType { get; }

        public string ResourceKey { get; }
    }

    /// <summary>
    /// Ties a number to an enum value; read with Tools.GetAssociatedValue.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal class AssociatedValueAttribute : Attribute
    {
        public AssociatedValueAttribute(double value)
        {
            Value = value;
        }

        public double Value { get; }
    }

    public static class Tools
    {
        /// <summary>
        /// The text named by the value's LocalizedDescriptionAttribute, read from the resource class's
        /// ResourceManager; else its DescriptionAttribute; else the value's name.
        /// </summary>
        public static string GetLocalizedDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return value.ToString();
            }
            var localized = field.GetCustomAttribute<LocalizedDescriptionAttribute>();
            if (localized != null)
            {
                PropertyInfo managerProperty = localized.ResourceType.GetProperty("ResourceManager",
                    BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                var manager = managerProperty?.GetValue(null) as ResourceManager;
                string text = manager?.GetString(localized.ResourceKey);
                return text ?? localized.ResourceKey;
            }
            var description = field.GetCustomAttribute<DescriptionAttribute>();
            return description != null ? description.Description : value.ToString();
        }

        /// <summary>
        /// The number tied to the value by its AssociatedValueAttribute, or 0 when it has none.
        /// </summary>
        public static double GetAssociatedValue(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var associated = field?.GetCustomAttribute<AssociatedValueAttribute>();
            return associated != null ? associated.Value : 0.0;
        }

        /// <summary>
        /// Mixes the two colours: hueScale 100 gives the foreground, 0 the background.
        /// </summary>
        public static Color BlendWithColor(Color foreground, Color background, int hueScale)
        {
            double f = Math.Max(0, Math.Min(100, hueScale)) / 100.0;
            return Color.FromArgb(
                Mix(foreground.A, background.A, f),
                Mix(foreground.R, background.R, f),
                Mix(foreground.G, background.G, f),
                Mix(foreground.B, background.B, f));
        }

        public static T StringToEnum<T>(string value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// The value's name, as StringToEnum reads it back.
        /// </summary>
        public static string EnumToString(this Enum value)
        {
            return value.ToString();
        }

        /// <summary>
        /// A copy of the rectangle.
        /// </summary>
        public static Rect Clone(this Rect rect)
        {
            return new Rect(rect.Location, rect.Size);
        }

        private static byte Mix(byte fore, byte back, double f)
        {
            return (byte)Math.Round(back + (fore - back) * f);
        }
    }

    public static class EnumExtension
    {
        /// <summary>
        /// True when the two flag values share at least one flag.
        /// </summary>
        public static bool ValueInCommon(this ELabelLayoutType value, ELabelLayoutType other)
        {
            return (value & other) != 0;
        }

        /// <summary>
        /// True for layouts on continuous tape.
        /// </summary>
        public static bool IsContinuous(this ELabelLayoutType value)
        {
            return (value & (ELabelLayoutType.Continuous | ELabelLayoutType.ContinuousSelfLamination)) != 0;
        }
    }

    public static class ExceptionUtils
    {
        /// <summary>
        /// The exception's type, message and stack trace, with those of its inner exceptions.
        /// </summary>
        public static string GetExceptionTraceInfo(Exception exception)
        {
            return exception == null ? string.Empty : exception.ToString();
        }
    }
}
