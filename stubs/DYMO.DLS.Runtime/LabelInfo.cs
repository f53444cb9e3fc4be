// Stand-in for the maker's DYMO.DLS.Runtime label engine: label descriptions (paper, outline drawing) that hold, clone and save their values.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace DYMO.DLS.Runtime
{
    public abstract class LabelInfo
    {
        protected LabelInfo(string id, string paperName, IEnumerable<IDrawCommand> drawCommands)
        {
            Id = id ?? string.Empty;
            PaperName = paperName ?? string.Empty;
            DrawCommands = drawCommands == null ? new List<IDrawCommand>() : drawCommands.ToList();
        }

        public string Id { get; }

        public string PaperName { get; }

        public abstract bool IsCustomPaper { get; }

        /// <summary>
        /// The outline drawing of the label, in twips.
        /// </summary>
        public IList<IDrawCommand> DrawCommands { get; set; }

        public bool SymetricLabel { get; set; }

        /// <summary>
        /// Size of the area the outline drawing covers, in twips.
        /// </summary>
        public Size GetLabelShapeSize()
        {
            if (DrawCommands.Count == 0)
            {
                return new Size(0, 0);
            }
            Rect bounds = Rect.Empty;
            foreach (IDrawCommand command in DrawCommands)
            {
                bounds.Union(command.Bounds);
            }
            return bounds.Size;
        }

        internal abstract LabelInfo CloneInfo();

        internal abstract XElement ToXml();

        internal static LabelInfo FromXml(XElement element)
        {
            string id = (string)element.Attribute("Id");
            string paperName = (string)element.Attribute("PaperName");
            var drawCommands = new List<IDrawCommand>();
            XElement commands = element.Element("DrawCommands");
            if (commands != null)
            {
                foreach (XElement command in commands.Elements())
                {
                    Rect bounds = LabelXml.RectFromXml(command);
                    if (command.Name.LocalName == nameof(ImageDrawCommand))
                    {
                        XElement image = command.Element("Image");
                        drawCommands.Add(new ImageDrawCommand(image == null ? null : LabelXml.ImageFromBase64(image.Value), bounds));
                    }
                    else
                    {
                        drawCommands.Add(new RoundRectangleDrawCommand(bounds.X, bounds.Y, bounds.Width, bounds.Height,
                            LabelXml.ParseDouble(command.Attribute("RadiusX")), LabelXml.ParseDouble(command.Attribute("RadiusY"))));
                    }
                }
            }
            LabelInfo info;
            if (element.Name.LocalName == nameof(ContinuousLabelInfo))
            {
                var continuous = new ContinuousLabelInfo(id, paperName, LabelXml.ParseEnum<ECassettePlatform>(element.Attribute("Platform")));
                XElement custom = element.Element("CustomPaperInfo");
                continuous.CustomPaperInfo = custom == null ? null : ContinuousPaperInfo.FromXml(custom);
                continuous.DrawCommands = drawCommands;
                info = continuous;
            }
            else
            {
                XElement custom = element.Element("CustomPaperInfo");
                DieCutLabelInfo dieCut = custom == null
                    ? new DieCutLabelInfo(id, paperName, drawCommands)
                    : new DieCutLabelInfo(id, DieCutPaperInfo.FromXml(custom), drawCommands);
                info = dieCut;
            }
            info.SymetricLabel = (bool)element.Attribute("SymetricLabel");
            return info;
        }

        protected XElement BaseXml()
        {
            var commands = new XElement("DrawCommands");
            foreach (IDrawCommand command in DrawCommands)
            {
                XElement commandElement = LabelXml.RectToXml(command.GetType().Name, command.Bounds);
                var round = command as RoundRectangleDrawCommand;
                if (round != null)
                {
                    commandElement.Add(new XAttribute("RadiusX", LabelXml.Format(round.RadiusX)),
                        new XAttribute("RadiusY", LabelXml.Format(round.RadiusY)));
                }
                var image = command as ImageDrawCommand;
                if (image != null && image.Image != null)
                {
                    commandElement.Add(new XElement("Image", LabelXml.ImageToBase64(image.Image)));
                }
                commands.Add(commandElement);
            }
            return new XElement(GetType().Name,
                new XAttribute("Id", Id),
                new XAttribute("PaperName", PaperName),
                new XAttribute("SymetricLabel", SymetricLabel),
                commands);
        }
    }

    public class DieCutLabelInfo : LabelInfo
    {
        private DieCutPaperInfo _paperInfo;

        /// <summary>
        /// A label on a paper of its own (custom paper).
        /// </summary>
        public DieCutLabelInfo(string id, DieCutPaperInfo customPaperInfo, IEnumerable<IDrawCommand> drawCommands)
            : base(id, customPaperInfo?.Name, drawCommands)
        {
            CustomPaperInfo = customPaperInfo;
        }

        /// <summary>
        /// A label on a paper of the paper tables, by name.
        /// </summary>
        public DieCutLabelInfo(string id, string paperName, IEnumerable<IDrawCommand> drawCommands)
            : base(id, paperName, drawCommands)
        {
        }

        public DieCutPaperInfo CustomPaperInfo { get; set; }

        public override bool IsCustomPaper
        {
            get { return CustomPaperInfo != null; }
        }

        /// <summary>
        /// The paper set here, else the custom paper, else the paper of that name in the paper tables.
        /// </summary>
        public DieCutPaperInfo PaperInfo
        {
            get { return _paperInfo ?? CustomPaperInfo ?? VirtualPapers.Instance.DieCutPapers.Find(PaperName); }
            set { _paperInfo = value; }
        }

        internal override LabelInfo CloneInfo()
        {
            DieCutLabelInfo copy = IsCustomPaper
                ? new DieCutLabelInfo(Id, CustomPaperInfo, DrawCommands)
                : new DieCutLabelInfo(Id, PaperName, DrawCommands);
            copy._paperInfo = _paperInfo;
            copy.SymetricLabel = SymetricLabel;
            return copy;
        }

        internal override XElement ToXml()
        {
            XElement element = BaseXml();
            if (CustomPaperInfo != null)
            {
                element.Add(CustomPaperInfo.ToXml("CustomPaperInfo"));
            }
            return element;
        }
    }

    public class ContinuousLabelInfo : LabelInfo
    {
        public ContinuousLabelInfo(string id, string paperName, ECassettePlatform platform)
            : base(id, paperName, null)
        {
            Platform = platform;
        }

        public ECassettePlatform Platform { get; }

        public ContinuousPaperInfo CustomPaperInfo { get; set; }

        public override bool IsCustomPaper
        {
            get { return CustomPaperInfo != null; }
        }

        internal override LabelInfo CloneInfo()
        {
            return new ContinuousLabelInfo(Id, PaperName, Platform)
            {
                CustomPaperInfo = CustomPaperInfo,
                DrawCommands = DrawCommands.ToList(),
                SymetricLabel = SymetricLabel
            };
        }

        internal override XElement ToXml()
        {
            XElement element = BaseXml();
            element.Add(new XAttribute("Platform", Platform));
            if (CustomPaperInfo != null)
            {
                element.Add(CustomPaperInfo.ToXml("CustomPaperInfo"));
            }
            return element;
        }
    }
}
