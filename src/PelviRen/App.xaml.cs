using System.Windows;

namespace PelviRen
{
    /// <summary>
    /// The WPF application.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Instrument families the build can be made for; Constants.model picks one.
        /// </summary>
        public enum LANTELIN_Model
        {
            Martindale
        }
    }
}
