/*
 * Code-behind of the certificate window; it only loads its XAML.
 */
using System.Windows;

namespace PelviRen.Certificate
{
    public partial class CertificatePage : Window
    {
        public CertificatePage()
        {
            InitializeComponent();
        }
    }
}
