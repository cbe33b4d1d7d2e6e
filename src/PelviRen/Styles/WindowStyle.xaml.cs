/*
 * Code-behind for a resource dictionary whose window template holds minimize, maximize/restore and
 * close buttons. Each click handler reaches its Window through the clicked button's
 * TemplatedParent and changes that window's state. A state-change handler then hides and reshows
 * the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PelviRen.Styles
{
    public partial class WindowStyle : ResourceDictionary
    {
        public WindowStyle()
        {
            InitializeComponent();
        }

        private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
        {
            // This relies on the button sitting directly in a Window's template; any other parent
            // makes the cast yield null, and the next line throws.
            var window = ((Button)sender).TemplatedParent as Window;
            window.WindowState = WindowState.Minimized;
        }

        private void OnMaximizeRestoreButtonClick(object sender, RoutedEventArgs e)
        {
            var window = ((Button)sender).TemplatedParent as Window;
            // A maximized window goes to Normal, and any other state, Minimized included, goes to
            // Maximized.
            if (window.WindowState == WindowState.Maximized)
            {
                window.WindowState = WindowState.Normal;
                return;
            }

            window.WindowState = WindowState.Maximized;
            return;
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            var window = ((Button)sender).TemplatedParent as Window;
            // A window named "mainPage" shuts down the whole application; any other window only
            // closes itself.
            if (window.Name == "mainPage")
            {
                Application.Current.Shutdown();
                return;
            }
            window.Close();
        }

        /// <summary>
        /// Toggling Visibility forces a redraw after a state change; both branches end visible.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            Window window = (Window)sender;
            if (window.WindowState == WindowState.Maximized)
            {
                window.Visibility = System.Windows.Visibility.Hidden;
                window.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                window.Visibility = Visibility.Hidden;
                window.Visibility = Visibility.Visible;
            }
        }
    }
}
