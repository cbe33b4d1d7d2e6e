using System.Windows;
using System.Windows.Controls;

namespace PelviRen.UI.Prototype
{
    /// <summary>
    /// Interaction logic for ProgressBar.xaml
    /// </summary>
    public partial class ProgressBar : Window
    {
        /// <summary>
        /// Window with an empty grid; only its generated components are loaded.
        /// </summary>
        public ProgressBar()
        {
            InitializeComponent();
        }
    }

}
