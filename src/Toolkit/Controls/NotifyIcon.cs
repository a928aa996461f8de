/*
 * Wraps a Windows Forms tray icon in a WPF element. The icon is created on the first Loaded, and
 * the Text dependency property is copied into its tooltip. A left click on the icon is turned into
 * the WPF MouseClick event, and a right click opens the element's ContextMenu at the pointer. Text
 * set before loading is read when the icon is created, and later changes arrive through
 * OnTextChanged. The icon is disposed once the dispatcher starts shutting down.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Pritebex.Toolkit.Controls
{
    /// <summary>
    /// Shows the application's icon in the Windows notification area once loaded. A left click
    /// raises MouseClick, a right click opens the ContextMenu.
    /// </summary>
    public class NotifyIcon : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(NotifyIcon),
                new FrameworkPropertyMetadata(string.Empty, OnTextChanged));

        /// <summary>
        /// Stays null until OnLoaded runs, so every use before that has to check it.
        /// </summary>
        private System.Windows.Forms.NotifyIcon _icon;

        public NotifyIcon()
        {
            this.Loaded += OnLoaded;
        }

        public event MouseButtonEventHandler MouseClick;

        /// <summary>
        /// The tooltip of the icon.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NotifyIcon notifyIcon = (NotifyIcon)d;
            // Before the element has loaded there is no tray icon yet; OnLoaded reads the current
            // Text when it creates one.
            if (notifyIcon._icon != null)
            {
                notifyIcon._icon.Text = (string)e.NewValue;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once for the same element, and this check keeps it to one
            // tray icon and one shutdown handler.
            if (_icon != null)
            {
                return;
            }

            _icon = new System.Windows.Forms.NotifyIcon();
            // Shows the icon of the running executable.
            _icon.Icon = Icon.ExtractAssociatedIcon(Environment.ProcessPath);
            _icon.Text = this.Text;
            _icon.MouseClick += OnIconMouseClick;
            _icon.Visible = true;

            // Removes the icon when the program ends, so none is left behind in the tray.
            this.Dispatcher.ShutdownStarted += (s, args) => _icon.Dispose();
        }

        private void OnIconMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                MouseButtonEventHandler handler = MouseClick;
                if (handler != null)
                {
                    // The Windows Forms click becomes WPF MouseButtonEventArgs stamped with the
                    // current tick count. Handlers are called directly, not routed through the
                    // element tree.
                    handler(this, new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, MouseButton.Left));
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right && this.ContextMenu != null)
            {
                // Opens the menu where the pointer clicked the tray icon.
                this.ContextMenu.Placement = PlacementMode.MousePoint;
                this.ContextMenu.IsOpen = true;
            }
        }
    }
}
