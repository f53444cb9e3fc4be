// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): pop-up bar for choosing breaker poles.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DYMO.WPFCommon.MVVM;

namespace DYMO.WPFCommon.Controls
{
    /// <summary>
    /// One breaker of a breaker stack: how many poles it spans.
    /// </summary>
    public class BreakerDescriptor : BasePropertyNotify
    {
        private double _numberOfPoles = 1;

        /// <summary>
        /// The breaker's position on the label, counted from 1.
        /// </summary>
        public int BreakerNumber { get; set; }

        public double NumberOfPoles
        {
            get { return _numberOfPoles; }
            set
            {
                _numberOfPoles = value;
                OnPropertyChanged("NumberOfPoles");
            }
        }
    }

    /// <summary>
    /// Bar shown next to a breaker to pick its pole count; its state comes from bindings on the
    /// properties below. No template is supplied.
    /// </summary>
    public class BreakerPoleFormattingBar : Control
    {
        public static readonly DependencyProperty BreakerSelectedProperty =
            DependencyProperty.Register("BreakerSelected", typeof(BreakerDescriptor), typeof(BreakerPoleFormattingBar),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ValidPoleSelectionListProperty =
            DependencyProperty.Register("ValidPoleSelectionList", typeof(List<double>), typeof(BreakerPoleFormattingBar), new PropertyMetadata(null));

        public static readonly DependencyProperty ShowAllBreakersProperty =
            DependencyProperty.Register("ShowAllBreakers", typeof(bool), typeof(BreakerPoleFormattingBar),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ShowAllBreakersCommandProperty =
            DependencyProperty.Register("ShowAllBreakersCommand", typeof(ICommand), typeof(BreakerPoleFormattingBar), new PropertyMetadata(null));

        public static readonly DependencyProperty SetActiveBreakerCommandProperty =
            DependencyProperty.Register("SetActiveBreakerCommand", typeof(ICommand), typeof(BreakerPoleFormattingBar), new PropertyMetadata(null));

        public static readonly DependencyProperty SetValueToAllBreakersCommandProperty =
            DependencyProperty.Register("SetValueToAllBreakersCommand", typeof(ICommand), typeof(BreakerPoleFormattingBar), new PropertyMetadata(null));

        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(BreakerPoleFormattingBar), new PropertyMetadata(Orientation.Horizontal));

        public BreakerDescriptor BreakerSelected
        {
            get { return (BreakerDescriptor)GetValue(BreakerSelectedProperty); }
            set { SetValue(BreakerSelectedProperty, value); }
        }

        public List<double> ValidPoleSelectionList
        {
            get { return (List<double>)GetValue(ValidPoleSelectionListProperty); }
            set { SetValue(ValidPoleSelectionListProperty, value); }
        }

        public bool ShowAllBreakers
        {
            get { return (bool)GetValue(ShowAllBreakersProperty); }
            set { SetValue(ShowAllBreakersProperty, value); }
        }

        public ICommand ShowAllBreakersCommand
        {
            get { return (ICommand)GetValue(ShowAllBreakersCommandProperty); }
            set { SetValue(ShowAllBreakersCommandProperty, value); }
        }

        public ICommand SetActiveBreakerCommand
        {
            get { return (ICommand)GetValue(SetActiveBreakerCommandProperty); }
            set { SetValue(SetActiveBreakerCommandProperty, value); }
        }

        public ICommand SetValueToAllBreakersCommand
        {
            get { return (ICommand)GetValue(SetValueToAllBreakersCommandProperty); }
            set { SetValue(SetValueToAllBreakersCommandProperty, value); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
    }
}
