/*
 * Wires the main window to its tray menu and controls: Show and Hide track minimized state,
 * closing runs the close button's command, Enter clicks the start button, and the password passes
 * between box and Tag.
 */
namespace Pritebex
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    using Toolkit.Controls;
    using System.Windows.Input;
    using Toolkit;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : PowerWindow
    {
        public MainWindow()
        {
            this.InitializeComponent();

            // A ContextMenu opens in a popup outside the window's tree, so it needs the window's
            // name scope to find its elements.
            NameScope.SetNameScope(
                this.trayContextMenu,
                NameScope.GetNameScope(this));

            // Bound rather than copied, so the menu follows later DataContext changes.
            this.trayContextMenu.SetBinding(
                FrameworkElement.DataContextProperty,
                new System.Windows.Data.Binding("DataContext") { Source = this });

            // Sets the initial enabled state of the tray items.
            this.OnStateChanged(EventArgs.Empty);

            // 为 password 设置绑定

            this.passwordBox
                .PasswordChanged += (s, e) =>
                {
                    var box = (System.Windows.Controls.PasswordBox)s;
                    // Stores a container that reads the box's live password when asked, not a
                    // copy.
                    box.Tag = new PasswordContainer(box);
                };
        }

        void NotifyIcon_MouseClick(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = WindowState.Normal;
            this.Show();
            this.Activate();
        }

        protected override void OnStateChanged(EventArgs e)
        {
            // Minimized enables only Show; Normal or Maximized enables only Hide.
            this.showMenuItem.IsEnabled = (this.WindowState == WindowState.Minimized);
            this.hideMenuItem.IsEnabled = !(this.WindowState == WindowState.Minimized);
            base.OnStateChanged(e);
        }

        void showMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Normal;
            this.Show();
            this.Activate();
        }

        void hideMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == FrameworkElement.TagProperty)
            {
                // A non-string Tag becomes null here and is still written to the box.
                string password = this.Tag as string;
                this.passwordBox.Password = password;
            }
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// When this window is closing
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            var command = this.closeButton.Command;
            if (command != null && command.CanExecute(null))
            {
                command.Execute(null);
                // Cancelling keeps the window open whenever the command ran; without a runnable
                // command, closing proceeds.
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// When a key up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.Key == System.Windows.Input.Key.Return)
            {
                this.startButton.PerformClick();
            }
        }
    }
}
