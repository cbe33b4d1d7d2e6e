using System.Windows;

namespace PelviRen.UI.Prototype
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The window builds its MainPageViewModel in XAML; everything else is bound there.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
