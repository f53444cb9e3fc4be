/*
 * Converts a saved job file into label files from the command line: one label file per data row,
 * or only the first row, written to a LabelFiles folder next to the job file. Main creates a WPF
 * Application and passes the arguments to GetArgument. For a valid two-argument command,
 * GetArgument fills the static AllSKUs and AllAvailableTypes collections, and then
 * OpenAndReadJobFile deserializes and validates the job and hands it to SaveLabelFiles, which
 * reads both collections, so the loads must come first. For each row, SaveLabelFiles maps the
 * data, recolours the objects, rewrites font family names and saves the label. The three Null
 * classes at the end carry service export attributes and live in the executing assembly, which
 * InitServices adds to the service locator; they answer settings, data and job-file calls with
 * stored or fixed results.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Controls;
using DYMO.Common;
using DYMO.CrossPlatform.Common.ServiceLocator;
using DYMO.DLS.Runtime;
using DYMO.Prism.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces;
using DYMO.Rhino.Common.Interfaces.Services;
using DYMO.Rhino.Common.JobFile;
using DYMO.Rhino.Common.Cassettes;
using DYMO.WPFCommon.DataSourceClasses;
using DYMO.WPFCommon.HelperClasses;
using DYMO.Rhino.Common.Data;
using DYMO.Rhino.Common.Enums;
using Label = DYMO.DLS.Runtime.Label;


namespace AlreRex
{
    public class JobFileConversion
    {
        /// <summary>
        /// Filled by LoadAllSKUs. SaveLabelFiles and UpdateSymmetricLabelLength search it for the
        /// entry whose LabelID equals the job's Cassette. It stays null until LoadAllSKUs succeeds.
        /// </summary>
        public static ObservableCollection<IConsumable> AllSKUs;
        /// <summary>
        /// Filled by LoadAllAvailableTypes; GetLabelType searches it by the Editor name stored in
        /// the job's editor state.
        /// </summary>
        public static ObservableCollection<ILabelType> AllAvailableTypes;
        /// <summary>
        /// WPF requires the thread that creates the Application and WPF objects to be
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Creating the Application sets Application.Current for the process. Run is never
            // called, so no message loop starts, and the program ends when GetArgument returns.
            new Application();
            GetArgument(args);
        }

        // Validates arguments passed
        public static void GetArgument(string[] args)
        {
            // Exceptions not handled further down the conversion path land in the catch below.
            // There the message is printed, and ReadLine keeps the console open until Enter is
            // pressed.
            try
            {
                // Only one argument (help) or two arguments (flag and path) lead anywhere. For
                // example, "-h" shows the help, "-a path" converts, and three arguments do nothing
                // and print nothing.
                if (args.Length > 0)
                {
                    // To display Help
                    if (args.Length == 1 && HelpRequired(args[0]))
                    {
                        DisplayHelp();
                    }
                    // To convert file
                    if (args.Length == 2 && FileConversionRequired(args))
                    {
                        // Both collections are loaded before the job is read, because
                        // SaveLabelFiles looks up the SKU and the label type in them.
                        // LoadAllAvailableTypes also registers the service assemblies that the
                        // label factories resolve through the locator.
                        LoadAllSKUs();
                        LoadAllAvailableTypes();
                        OpenAndReadJobFile(args[0], args[1]);
                    }
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine("GetArgument() :- Please enter valid command and try again," + exc.Message);
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Compares against lower-cased input, so "-H" and "-Help" are also accepted.
        /// </summary>
        public static bool HelpRequired(string param)
        {
            return param.ToLower().Equals("-h") || param.ToLower().Equals("-help");
        }

        /// <summary>
        /// Accepts "-a" or "-f" only when the second argument names an existing file; File.Exists
        /// returns false for a missing or malformed path instead of throwing. Both flags pass the
        /// same check here, and SaveLabelFiles is where they differ. Any other flag or a missing
        /// file prints a message, waits for Enter and returns false, so GetArgument skips the
        /// conversion.
        /// </summary>
        public static bool FileConversionRequired(string[] param)
        {
            try
            {
                // The flag is lower-cased first, so "-A" and "-F" match as well.
                switch (param[0].ToLower())
                {
                    case "-a":
                        if (File.Exists(param[1]))
                            return true;
                        break;
                    case "-f":
                        if (File.Exists(param[1]))
                            return true;
                        break;
                }
                Console.WriteLine("FileConversionRequired() :- Please enter valid command or job file path and try again.");
                Console.ReadLine();
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine("FileConversionRequired() : Not valid parameter for conversion, " + ex.Message);
                Console.ReadLine();
                return false;
            }
        }

        /// <summary>
        /// Prints the usage text and waits for Enter before the program exits.
        /// </summary>
        public static void DisplayHelp()
        {
            Console.WriteLine("This application use below commands:-");
            Console.WriteLine("-a \"JobFilePath\" -> Creates number of label files as per datarows in job file");
            Console.WriteLine("-f \"JobFilePath\" -> It creates only one file as per first datarow in job file");
            Console.WriteLine("All label files will be stored in LabelFile folder under same directory of job file");
            Console.ReadLine();
        }

        //Opens a JobFile
        public static void OpenAndReadJobFile(string commandArg, string filePath)
        {
            // Starts as null, so a job that fails deserialization never reaches SaveLabelFiles.
            JobFile jobFile = null;
            try
            {
                // An exception from either deserialization or validation is treated as an unusable
                // job file.
                jobFile = XMLSerializationHelpers.Deserialize<JobFile>(filePath);
                JobFileValidation.ValidateJobFile( jobFile);
            }
            catch (Exception ex)
            {
                Console.WriteLine("OpenAndReadJobFile() : Please select valid jobfile and try again, " + ex.Message);
                Console.ReadLine();
                // Also clears a job that deserialized but then failed validation, so a partly
                // valid job is not converted.
                jobFile = null;
            }
            // Conversion runs only when the job was read and validated without an exception.
            if (jobFile != null)
                SaveLabelFiles(filePath, jobFile,commandArg);
        }

        /// <summary>
        /// Produces files named after the job file plus a zero-based row index. A job file named
        /// orders.xml gives LabelFiles/orders_0.label, orders_1.label and so on in the job's own
        /// directory.
        /// </summary>
        public static void SaveLabelFiles(string filePath, JobFile job, string commandArgs)
        {
            string newDirectoryName = Path.GetDirectoryName(filePath);
            Label currentLabel = null;
            DataTable dataRows = job.DataTable.DataTable;
            DataMappingListCollection dmList = job.DataMappings;

            // A label stored in the layout is used first, and the die-cut label wins when both
            // kinds are present. Work then continues on the result of Clone().
            if (job.LabelLayout.DieCutLabel != null || job.LabelLayout.ContinuousLabel != null)
            {

                if (job.LabelLayout.DieCutLabel != null)
                {
                    currentLabel = job.LabelLayout.DieCutLabel.Clone();
                }
                else
                {
                    currentLabel = job.LabelLayout.ContinuousLabel.Clone();
                }
            }
            else
            {
                // Without a stored label, one is built by the single label type whose editor
                // matches the job. If no type matches, or more than one does, GetLabelType returns
                // null; GetCurrentLabel then fails inside its try, prints the error and returns
                // null.
                var labelType = GetLabelType(job.EditorState.EditorName);

                // The SKU is the first entry whose LabelID equals the job's Cassette. The 'as'
                // cast gives null when none matches or the entry is not an IDZConsumable, and that
                // null is passed on to the factory as it is.
                IDZConsumable jobSku = AllSKUs.FirstOrDefault(p => p.LabelID.Equals(job.Cassette)) as IDZConsumable;

                currentLabel = GetCurrentLabel(labelType, job, jobSku);
            }

            // With no label, nothing is written and no success message is shown.
            if (currentLabel != null)
            {
                try
                {
                    // The length adjustment applies only when the editor state marks the label
                    // symmetric and the label is a die-cut label on custom paper.
                    if (job.EditorState.SymmetricLabel)
                    {
                        var diecutInfo = currentLabel.Info as DieCutLabelInfo;

                        if (diecutInfo != null && diecutInfo.IsCustomPaper)
                        {
                            UpdateSymmetricLabelLength(job, currentLabel);
                        }
                    }
                    string newFileDirectory = Path.Combine(newDirectoryName, "LabelFiles");
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    // Count is both the row index in the output file name and the counter that
                    // stops "-f" after the first row.
                    int count = 0;

                    foreach (DataRow row in dataRows.Rows.Cast<DataRow>().ToList())
                    {
                        // With "-f", the first row is saved and count becomes 1, so the loop stops
                        // on the second row. Any other flag saves every row. An empty table saves
                        // nothing, but the success message is still printed.
                        if (commandArgs.ToLower() == "-f")
                        {
                            if (count != 0)
                            {
                                break;
                            }
                        }
                        // The same label object is mapped, recoloured and saved for each row in
                        // turn, so each saved file reflects the state after that row's mapping.
                        DataMappingHelper.MapData(currentLabel, row, dmList, false);
                        // Leaves before UpdateColors and UpdateFontFamily, which both enumerate
                        // LabelObjects. The early return also skips the success message, and files
                        // from earlier rows stay on disk.
                        if (currentLabel.LabelObjects == null)
                        {
                            return;
                        }

                        // Both branches build the same path; the folder is created only when it
                        // does not exist yet, which in practice is on the first row.
                        if (Directory.Exists(newFileDirectory))
                        {
                            filePath = Path.Combine(newFileDirectory, fileName + "_" + count + ".label");
                        }
                        else
                        {
                            Directory.CreateDirectory(newFileDirectory);
                            filePath = Path.Combine(newFileDirectory, fileName + "_" + count + ".label");
                        }

                        // Colours and fonts are adjusted after mapping and before saving, so they
                        // also act on the values the row just mapped in.
                        UpdateColors(job, currentLabel);
                        UpdateFontFamily(currentLabel);

                        currentLabel.Save(filePath);
                        count++;
                    }
                    Console.WriteLine("SaveLabelFiles() :- Label files have been created successfully !!!");
                    Console.ReadLine();
                }
                catch (Exception ex)
                {
                    // An exception stops the remaining rows, and files already saved for earlier
                    // rows are kept.
                    Console.WriteLine("SaveLabelFiles() :- Please enter valid file path and try again, " + ex.Message);
                    Console.ReadLine();
                }
            }
        }

        public static void LoadAllSKUs()
        {
            try
            {
                // Items are gathered in a local collection and assigned at the end, so a failure
                // while enumerating leaves AllSKUs as it was, which is null on the first call.
                ObservableCollection<IConsumable> availableSKUs = new ObservableCollection<IConsumable>();
                // The list is built from four fixed model names; the entries come from whatever
                // ConsumableList yields for those names.
                foreach (var sku in new ConsumableList<IConsumable>(new string[] { "DYMO XTL 500", "DYMO XTL 300", "DYMO LabelWriter 4XL", "RHINO 6000" }))
                {
                    availableSKUs.Add(sku);
                }
                AllSKUs = availableSKUs;
            }
            catch (Exception ex)
            {
                Console.WriteLine("LoadAllSKUs() : Not valid SKU, " + ex.Message);
                Console.ReadLine();
            }
        }

        public static void LoadAllAvailableTypes()
        {
            try
            {
                // Services are registered first so that the SKU service and the label types below
                // can be resolved through the locator.
                InitServices();
                try
                {
                    // A failure while initializing the SKU service is ignored, and loading of
                    // label types continues.
                    ServiceLocator.Instance.CreateServiceFromInterface<ISKUService>().Value.Ininitialize();
                }
                catch (Exception)
                {
                }
                // Each call starts a new collection, so label types are not duplicated across
                // calls.
                AllAvailableTypes = new ObservableCollection<ILabelType>();
                // Each entry is a Lazy<ILabelType>, so a label type is only constructed when Value
                // is read inside the inner try.
                foreach (Lazy<ILabelType> type in ServiceLocator.Instance.CreateMany<ILabelType>())
                {
                    try
                    {
                        AllAvailableTypes.Add(type.Value);
                    }
                    catch (Exception exc)
                    {
                        //exception can happen if an addin was incorrectly unistalled
                        //lets continue loading addins
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("LoadAllAvailableTypes() : Not valid LabelType, " + ex.Message);
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Adds the executing assembly, which holds the Null service exports in this file, and then
        /// a fixed list of assemblies by name. It must run before any CreateServiceFromInterface or
        /// CreateMany call.
        /// </summary>
        private static void InitServices()
        {
            ServiceLocator.Instance.AddAssemblyToLocator(Assembly.GetExecutingAssembly());
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.CrossPlatform.Services");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.Services");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.Common");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Prism.Common");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.QuickLabel");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.General");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.110Block");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.ArcFlash");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.AssetTracking");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.MaterialsManagement");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.RightToKnow");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.PatchPanel");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.CableWrap");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.ContinuousSelfLam");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.DistributionPanel");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.Flag");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.HeatShrink");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.HorizontalBreaker");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.PipeMarking");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.RhinoQuickLabel");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.SelfLam");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.TerminalBlock");
            ServiceLocator.Instance.AddAssemblyToLocator("DYMO.Rhino.VerticalBreaker");
        }

        /// <summary>
        /// Matches the editor name with ordinal, case-sensitive equality. Zero matches or two or
        /// more matches (for example, two types that share an editor) return null, so an ambiguous
        /// editor is never chosen silently.
        /// </summary>
        public static ILabelType GetLabelType(string editorName)
        {
            var labels = AllAvailableTypes.Where(type => type.Editor == editorName).ToList();
            if (labels.Count != 1)
                return null;

            return labels.First();
        }

        /// <summary>
        /// SetLabelFactory is called on the same factory before Create. Any exception from either
        /// call, including the NullReferenceException from a null lt, is printed and null is
        /// returned.
        /// </summary>
        public static Label GetCurrentLabel(ILabelType lt, JobFile job, IDZConsumable jobSku)
        {
            Label currentLabel = null;

            try
            {
                lt.LabelFactory.SetLabelFactory(job.EditorState, jobSku);
                currentLabel = lt.LabelFactory.Create();
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetCurrentLabel() : Error while creating label file, " + ex.Message);
                Console.ReadLine();
            }  
            return currentLabel;
        }
        /// <summary>
        /// Lengthens a custom die-cut label by the SKU's continuous-paper leader minus its trailer.
        /// With a custom height of 100, a leader of 20 and a trailer of 5, the new height is 115,
        /// and the width stays the same. It returns unchanged when no SKU matches the cassette,
        /// when the SKU's paper info is not ContinuousPaperInfo, or when the label info is not
        /// die-cut.
        /// </summary>
        public static void UpdateSymmetricLabelLength(JobFile job, Label currentLabel)
        {
            var jobSku = AllSKUs.FirstOrDefault(p => p.LabelID.Equals(job.Cassette));

            if (jobSku == null)
                return;

            var paperInfo = jobSku.InternalPaperInfo as ContinuousPaperInfo;

            var diecutInfo = currentLabel.Info as DieCutLabelInfo;

            if (diecutInfo == null)
                return;

            var oldName = diecutInfo.CustomPaperInfo.Name;

            var customPaperInfo = diecutInfo.CustomPaperInfo;

            if (paperInfo == null || customPaperInfo == null)
                return;

            var labelSize = new Size(customPaperInfo.Size.Width, customPaperInfo.Size.Height + paperInfo.Leader - paperInfo.Trailer);

            // Only the label height changes. The printable size, origin, offset, name and driver
            // flag are carried over into the new DieCutPaperInfo that replaces the old one.
            var printableSize = new Size(customPaperInfo.PrintableSize.Width, customPaperInfo.PrintableSize.Height);

            diecutInfo.CustomPaperInfo = new DieCutPaperInfo(oldName,
                labelSize, printableSize,
                customPaperInfo.PrintableOrigin,
                customPaperInfo.Offset,
                customPaperInfo.IsDriverDefined);
        }
        /// <summary>
        /// Pushes label objects toward black output. Text whose background matches its foreground
        /// is rebuilt in white. Other text gets a black foreground over its own background.
        /// Non-black shapes and barcodes become black. Objects that fall under no case, such as
        /// black shapes, are left as they are.
        /// </summary>
        private static void UpdateColors(JobFile job, Label currentLabel)
        {
            var blackColor = Color.FromRgb(0, 0, 0);

            foreach (LabelObject labelObject in currentLabel.LabelObjects)
            {
                // Both colours are rebuilt with FromRgb, which forces alpha to 255, so the
                // comparisons below look only at RGB. For example, a red background with a
                // semi-transparent red foreground counts as equal.
                Color bgColor = Color.FromRgb(labelObject.BackgroundColor.R, labelObject.BackgroundColor.G, labelObject.BackgroundColor.B);
                Color foreColor = Color.FromRgb(labelObject.ForegroundColor.R, labelObject.ForegroundColor.G, labelObject.ForegroundColor.B);

                switch (labelObject)
                {
                    // Uses the font of the first styled run and sets the text colour to white. The
                    // text is rebuilt from the plain TextData.Text as a single run, so the per-run
                    // styling collapses into that one style.
                    case TextObject textObject when bgColor == foreColor:
                    {
                        var text = textObject.StyledText;
                        if (text != null && text.Any())
                        {
                            var attributes = text.First().Attributes;
                            attributes = new TextStyle(attributes.FontInfo, Color.FromRgb(255, 255, 255), 100);
                            textObject.StyledText = new StyledText(textObject.TextData.Text, attributes, null);
                        }

                        break;
                    }
                    case TextObject textObject:
                        textObject.ResetToDefaultColors(textObject.BackgroundColor, Color.FromRgb(0, 0, 0));
                        break;
                    // The shape's own foreground is compared with black including alpha, so a
                    // translucent black counts as non-black and is reset.
                    case ShapeObject shapeObject when shapeObject.ForegroundColor != blackColor:
                        shapeObject.ForegroundColor = Color.FromRgb(0, 0, 0);
                        // A fully transparent fill is left alone. Otherwise, a fill whose RGB
                        // matched the old foreground turns black and any other fill turns white.
                        // For example, with a red foreground, a red fill becomes black and a blue
                        // fill becomes white.
                        if (shapeObject.FillColor.A != 0)
                        {
                            shapeObject.FillColor = (foreColor != Color.FromRgb(shapeObject.FillColor.R, shapeObject.FillColor.G, shapeObject.FillColor.B)) ?
                                Color.FromRgb(255, 255, 255) : Color.FromRgb(0, 0, 0);
                        }
                        break;
                    case BarcodeObject _
                        when labelObject.ForegroundColor != blackColor:
                        labelObject.ForegroundColor = Color.FromRgb(0, 0, 0);
                        break;
                }
            }
        }
        /// <summary>
        /// Rebuilds each text object's styled runs. A run whose font family source contains the
        /// "./#" marker gets a font named after the text object's own styled-text font with "./#"
        /// removed, and keeps its size, composite style and colour. For example, "./#Arial" becomes
        /// "Arial". Runs without the marker are appended unchanged.
        /// </summary>
        private static void UpdateFontFamily(Label currentLabel)
        {
            var keyToSearch = "./#";
            foreach (LabelObject labelObject in currentLabel.LabelObjects)
            {
                if (labelObject is TextObject textObject)
                {
                    var text = textObject.StyledText;
                    if (text != null && text.Any())
                    {
                        var builder = new StyledTextBuilder(null);
                        foreach (var attributedStringElement in text.Elements)
                        {
                            var attributes = attributedStringElement.Attributes;
                            if (attributedStringElement.Attributes.FontInfo.FontFamily.Source.Contains(keyToSearch))
                            {
                                var newName = textObject.TextData.StyledText.FontInfo.FontFamily.Source.Replace("./#", "");
                                var fontSize = attributes.FontInfo.Size;
                                var color = attributes.TextColor;
                                var newStyle = new TextStyle(new FontInfo(newName, fontSize, attributes.FontInfo.CompositStyle), color);
                                builder.Append(attributedStringElement.String, newStyle);
                                attributes = new TextStyle(attributes.FontInfo, color);
                            }
                            else
                            {
                                builder.Append(attributedStringElement.String, attributes);
                            }
                        }
                        textObject.StyledText = builder.CreateStyledText();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps settings in an in-memory dictionary for the life of the process. A missing key gives
    /// string.Empty from GetValue, an empty string from GetStringValue, false from GetBoolValue, 0
    /// from GetLongValue and default(T) from the generic GetValue.
    /// </summary>
    [DYMOServiceExport(typeof(IApplicationSettings))]
    public class NullApplicationSettings : IApplicationSettings
    {

        /// <summary>
        /// Keys use the default string comparer, so they are case-sensitive, and a null key throws
        /// ArgumentNullException.
        /// </summary>
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object GetValue(string property)
        {
            object o;
            if (!_values.TryGetValue(property, out o))
                return string.Empty;
            return o;
        }

        public string GetStringValue(string property)
        {
            var obj = GetValue(property);
            // A stored value that is not a string returns null here, while a missing key returns
            // the empty string from GetValue.
            return obj as string;
        }

        public bool GetBoolValue(string property)
        {
            var obj = GetValue(property);
            // Returns true only when a boxed bool true is stored; any other type reads as false.
            return obj is bool && (bool)obj;
        }

        public long GetLongValue(string property)
        {
            var obj = GetValue(property);
            // Only a boxed long is returned. A stored int or string gives 0.
            return obj is long ? (long)obj : 0;
        }

        public void SetValue(string property, object value)
        {
            // Setting an existing key overwrites its value, so a later set always wins.
            _values[property] = value;
        }

        public void SetStringValue(string property, string value)
        {
            SetValue(property, value);
        }

        public void SetBoolValue(string property, bool value)
        {
            SetValue(property, value);
        }

        public IEnumerable<string> GetListOfSettings()
        {
            return _values.Keys;
        }

        /// <summary>
        /// A missing key gives default(T). A stored value of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public T GetValue<T>(string property)
        {
            object o;
            if (!_values.TryGetValue(property, out o))
                return default(T);
            return (T)o;
        }
    }

    /// <summary>
    /// Answers data-service calls with fixed values: no rows, no columns, no row navigation and an
    /// empty table, and its methods do nothing. The settable properties only keep whatever is
    /// assigned to them.
    /// </summary>
    [DYMOServiceExport(typeof(IDataService))]
    public class NullDataService : IDataService
    {
        public DataTable CurrentDataTable { get; set; }
        public DataAggregator CurrentDataAggregator { get; set; }
        public DataTable OldDataTable { get; set; }
        public DataTable CreateDefaultDataTable()
        {
            return null;
        }
        public DataRow CurrentRow { get; set; }
        public int NumberOfRows => 0;
        public DataColumnCollection Columns => null;
        public object ImportedVM { get; set; }
        public void Import()
        {
        }
        public void Export()
        {
        }
        public void FileToZip(string fileToAdd)
        {
        }
        public void GenerateLogs()
        {
        }
        public void ClearAllLogs()
        {
        }
        public void PasteDataFromExcel(object txtObj)
        {
        }
        public bool CloneWorthy(DataTable table)
        {
            return false;
        }
        public bool NextRowAvailable => false;
        public bool PreviousRowAvailable => false;
        public bool NextRowAvailableWithError => false;
        public bool PreviousRowAvailableWithError => false;
        public bool CanClearAllMapping => false;
        public int CurrentRowIndex { get; set; }
        public int CurrentLabelErrorIndex { get; set; }
        public void RecallLastDataTable()
        {
        }
        public void ChangeDataLayout()
        {
        }
        public void ClearAllMapping()
        {
        }
        public bool RecallDataTableAvailable => false;
        public bool ReadyToPasteData => false;
        public bool UpdateDataTableStructure(int numColumns)
        {
            return false;
        }
        public int CurrentColumnIndex { get; set; }
        public List<DataRow> ListOfInvalidRows { get; set; }
        public void DataTableColumnsCollectionChanging(CollectionChangeEventArgs args)
        {
        }
        public void ReplaceDataTable(DataTable table)
        {
        }
        public void BeginBulkChange(bool suppressEvents)
        {
        }
        public void EndBulkChange(bool suppressEvents)
        {
        }
        public string CurrentDropType { get; set; }
        public bool IsFirstRowAsHeader { get; set; }
        public bool IsDataTableEmpty()
        {
            return true;
        }
        public int CurrentMouseOverRowIndex { get; set; }
        public void ResetDataRecallWindow()
        {
        }
        public void RunDataTableValidation()
        {
        }
        public bool IsErrorLoading { get; set; }
        public void HighlightNextRow()
        {
        }
        public void HighlightPreviousRow()
        {
        }
        public void HighlightFirstRowWithError()
        {
        }
        public bool IsRecallDialogOff { get; set; }
        public void AddRowsToDataTable(int rowsToAdd)
        {
        }
        public bool ReadyToSerialization => false;
        public void OpenSerialization()
        { }
        public bool IsSettingDataFromSerialization { get; set; }
    }

    /// <summary>
    /// Answers job-file calls as if no job is open. It returns no current job or label, reports
    /// both saves as failed, lets PromptUserToSaveWork proceed by returning true, and does nothing
    /// in the open and link methods.
    /// </summary>
    [DYMOServiceExport(typeof(IJobFileService))]
    public class NullJobFileService : IJobFileService
    {
        public JobFile CurrentJobFile => null;
        public bool IsLinkFile => false;
        public void RefreshLink()
        {
        }
        public void BreakLink()
        {
        }
        public bool DirtyFlag { get; set; }
        public bool PromptUserToSaveWork(bool isClosing)
        {
            return true;
        }
        public bool IsJobFileLoading()
        {
            return false;
        }
        public void UpdateDirtyFlagCount()
        {
        }
        public EPrinterMismatchType JobFileOpenType { get; set; }
        public bool SaveJobFile()
        {
            return false;
        }
        public bool SaveAsJobFile()
        {
            return false;
        }
        public void OpenJobFile()
        {
        }
        public void OpenJobFile(string filename)
        {
        }
        public void OpenJobFile(string filename, bool ignorePath)
        {
        }
        public string CurrentColumnName { get; set; }
        public string JobFileFullPath { get; set; }
        public string DataFileFullPath { get; set; }
        public string CurrentCassette { get; set; }
        public DymoOleDataSource LinkSource { get; set; }

        public Label LabelFromJobFile(JobFile jobFile)
        {
            return null;
        }

        public void UpdateLabelAfterMapDataForPreview(Label label, JobFile jobFile)
        {
        }

        public IConsumable GetSKUAndMore(JobFile job)
        {
            return null;
        }
    }
}
