/*
 * Shows a window whose progress bar runs in indeterminate mode, signalling activity without a
 * percentage.
 */
using System.Windows;
using System.Windows.Controls;

namespace PelviRen.UI
{
    /// <summary>
    /// Interaction logic for ProgressBarWindow.xaml
    /// </summary>
    public partial class ProgressBarWindow : Window
    {
        public ProgressBarWindow()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates pbStatus from the markup.
            pbStatus.IsIndeterminate = true;
        }
    }
}
