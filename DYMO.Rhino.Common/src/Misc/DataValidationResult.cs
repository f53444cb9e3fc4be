namespace DYMO.Rhino.Common.Misc
{
    /// <summary>
    /// The outcome of checking a data table against a label type: whether it is valid, the message
    /// to show when it is not, and whether automatic mapping stays on.
    /// </summary>
    public class DataValidationResult
    {
        /// <summary>
        /// A valid table with nothing to report; automatic mapping stays on.
        /// </summary>
        public static DataValidationResult Default
        {
            get { return new DataValidationResult(true, string.Empty, string.Empty); }
        }

        public DataValidationResult(bool isValid, string caption, string message)
            : this(isValid, caption, message, true, true)
        {
        }

        public DataValidationResult(bool isValid, string caption, string message, bool autoMappingState, bool canContinue)
        {
            IsValid = isValid;
            Caption = caption;
            Message = message;
            AutoMappingState = autoMappingState;
            CanContinue = canContinue;
        }

        public bool IsValid { get; private set; }

        public string Caption { get; private set; }

        public string Message { get; private set; }

        public bool AutoMappingState { get; private set; }

        /// <summary>
        /// Whether the data may still be used once the message has been shown.
        /// </summary>
        public bool CanContinue { get; private set; }
    }
}
