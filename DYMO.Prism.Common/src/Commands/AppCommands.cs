/*
 * Defines the application's shared WPF routed commands as static properties, each created once in
 * the static constructor, which runs before any property is first read. The commands hold no
 * behaviour of their own. A window or control must add a CommandBinding for a command to do
 * anything. Pressing a listed key gesture raises the command on the focused element, and nothing
 * happens unless a binding along the route handles it.
 */
using System.Windows.Input;


namespace DYMO.Prism.Common.Commands
{
    public static class AppCommands
    {
        #region Predefined Commands
        /// <summary>
        /// Setters are private, so only the static constructor assigns these properties, and every
        /// consumer binds against the same single instance of each command.
        /// </summary>
        public static RoutedUICommand ImportDataCommand { get; private set; }
        public static RoutedUICommand ExportDataCommand { get; private set; }
        public static RoutedUICommand PreviousLabelCommand { get; private set; }
        public static RoutedUICommand NextLabelCommand { get; private set; }
        public static RoutedUICommand PreviousLabelErrorCommand { get; private set; }
        public static RoutedUICommand NextLabelErrorCommand { get; private set; }
        public static RoutedUICommand FirstLabelWithErrorCommand { get; private set; }
        public static RoutedUICommand ESCCommand { get; private set; }
        public static RoutedUICommand PrintOptionCommand { get; private set; }
        public static RoutedUICommand PrintCommand { get; private set; }
        public static RoutedUICommand SaveAsCommand { get; private set; }
        #endregion

        static AppCommands()
        {
            // Ctrl+R raises import and Ctrl+E raises export. The first argument is the display
            // text, the second the command's name, and AppCommands is the owner type.
            ImportDataCommand = new RoutedUICommand("A command that signifies the user wishes to import data", "ImportDataCommand", typeof(AppCommands),
                                                    inputGestures: new InputGestureCollection() {new KeyGesture(Key.R, ModifierKeys.Control)});

            ExportDataCommand = new RoutedUICommand("A command that signifies the user wishes to export data", "ExportDataCommand", typeof(AppCommands),
                                                    inputGestures: new InputGestureCollection() {new KeyGesture(Key.E, ModifierKeys.Control)});

            // The label-navigation commands and FirstLabelWithErrorCommand get no key gestures, so
            // they run only from elements whose Command property is set to them.
            PreviousLabelCommand = new RoutedUICommand("A command that signifies the user wishes to see the previous label", "PreviousLabelCommand", typeof(AppCommands));

            NextLabelCommand = new RoutedUICommand("A command that signifies the user wishes to see the next label", "NextLabelCommand", typeof(AppCommands));

            PreviousLabelErrorCommand = new RoutedUICommand("A command that signifies the user wishes to see the previous label which has error", "PreviousLabelErrorCommand", typeof(AppCommands));

            NextLabelErrorCommand = new RoutedUICommand("A command that signifies the user wishes to see the next label which has error", "NextLabelErrorCommand", typeof(AppCommands));

            FirstLabelWithErrorCommand = new RoutedUICommand("A command that signifies the user wishes to see the First label which has error", "FirstLabelWithErrorCommand", typeof(AppCommands));

            // Escape is given with no modifier, so a plain Esc press matches this gesture.
            ESCCommand = new RoutedUICommand("A generic command for when the ESC key is pressed", "ESCCommand", typeof(AppCommands),
                                                    inputGestures: new InputGestureCollection() { new KeyGesture(Key.Escape) });

            // Ctrl+P goes to the print-options command; PrintCommand below has no gesture of its
            // own.
            PrintOptionCommand = new RoutedUICommand("A command that signifies the user wishes to see print options before printing", "PrintOptionCommand", typeof(AppCommands),
                                                    inputGestures: new InputGestureCollection() { new KeyGesture(Key.P, ModifierKeys.Control) });

            PrintCommand = new RoutedUICommand("A command that signifies the user wishes to see print options before printing", "PrintCommand", typeof(AppCommands));

            // The two modifier flags are combined with a bitwise OR, so Ctrl and Shift must both
            // be held with S.
            SaveAsCommand = new RoutedUICommand("A command that signifies the user wishes to save as file", "SaveAsCommand", typeof(AppCommands),
                                        inputGestures: new InputGestureCollection() { new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift) });
        }
    }
}
