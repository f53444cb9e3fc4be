/*
 * Registers the distribution-panel editor for the DistributionPanel layout type. Initialize merges
 * the editor view's XAML resources into the application resources and forwards selected model
 * notifications to the view.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using DYMO.Common;
using DYMO.Rhino.Common.MetadataHelpers;
using DYMO.Rhino.Common.EditorBaseClasses;
using DYMO.Rhino.DistributionPanel;
using DYMO.WPFCommon.MVVM;
using DYMO.Rhino.DistPanel.Models;

namespace DYMO.Rhino.DistributionPanel.ViewModels
{
    [LabelEditorExport("DistributionPanelEditor", ELabelLayoutType.DistributionPanel)]
    public class DistPanelEditorViewModel : AutoLayoutEditorViewModel<DistPanelEditorState, DistPanelEditorModel>
    {
        public override void Initialize()
        {
            base.Initialize();
            // The model is initialized before its PropertyChanged is subscribed below.
            InitializeModel();
            //merge dictionary
            ResourceDictionary container = new ResourceDictionary();
            container.Source = new Uri("/DYMO.Rhino.DistributionPanel;component/Views/DistPanelEditorView.xaml", UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(container);

            _model.PropertyChanged += delegate (object sender, System.ComponentModel.PropertyChangedEventArgs args)
            {
                switch (args.PropertyName)
                {
                    case "CurrentLabel":
                        OnPropertyChanged("CurrentLabel");
                        break;
                    // A data-mapping change also refreshes the printable area and the connector
                    // image.
                    case "DataMapping":
                        OnPropertyChanged("PrintableArea");
                        OnPropertyChanged("DataMapping");
                        OnPropertyChanged("ImagePath");
                        break;
                    case "CurrentDropType":
                        OnPropertyChanged("CurrentDropType");
                        break;

                }
            };
        }

        public BitmapImage ImagePath { get
            {
                // Each read yields a newly built image, because the state creates one on every
                // get.
                return EditorState.ImagePath;
            } }

        public DistPanelEditorViewModel()
        {
            
        }
    }
}
