/*
 * Declares the fields for named elements of the main window markup and fills them while that
 * markup loads. InitializeComponent loads the markup at most once per instance; during the load
 * the framework calls Connect once per connection id, which casts the target into its field and
 * attaches the Click and MouseClick handlers defined in the code-behind. The code-behind
 * constructor uses these fields right after InitializeComponent, so it must not read them earlier.
 */
namespace Pritebex
{
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : Pritebex.Toolkit.Controls.PowerWindow, System.Windows.Markup.IComponentConnector
    {
        internal Pritebex.MainWindow ThisWindow;
        
        #line 47 "..\..\Views\MainWindow.xaml"
        internal System.Windows.Controls.ContextMenu trayContextMenu;
        
        #line default
        #line hidden
        
        
        #line 70 "..\..\Views\MainWindow.xaml"
        internal System.Windows.Controls.MenuItem showMenuItem;
        
        #line default
        #line hidden
        
        
        #line 72 "..\..\Views\MainWindow.xaml"
        internal System.Windows.Controls.MenuItem hideMenuItem;
        
        #line default
        #line hidden
        
        
        #line 144 "..\..\Views\MainWindow.xaml"
        /// <summary>
        /// OnClosing reads this button's Command rather than a Click handler.
        /// </summary>
        internal System.Windows.Controls.Button closeButton;
        
        #line default
        #line hidden
        
        
        #line 437 "..\..\Views\MainWindow.xaml"
        /// <summary>
        /// Its Password is written from the window's Tag and its own Tag holds a PasswordContainer.
        /// </summary>
        internal System.Windows.Controls.PasswordBox passwordBox;
        
        #line default
        #line hidden
        
        
        #line 506 "..\..\Views\MainWindow.xaml"
        /// <summary>
        /// Clicked through PerformClick when Enter is released.
        /// </summary>
        internal System.Windows.Controls.Button startButton;
        
        #line default
        #line hidden
        
        
        #line 954 "..\..\Views\MainWindow.xaml"
        internal System.Windows.Controls.Primitives.ToggleButton ciListExpander;
        
        #line default
        #line hidden
        
        /// <summary>
        /// Set before loading begins, so a second call returns at once even if the first load
        /// threw.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// The relative URI names the assembly and the resource path of the window markup.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.IO.Stream.Read(System.Byte[],System.Int32,System.Int32)", Justification="Parser-generated as CoreCompile dependency")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/HotSpot;component/views/mainwindow.xaml", System.UriKind.Relative);

            #line 1 "..\..\Views\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
            #line hidden
        }

        /// <summary>
        /// Each case casts target to a fixed type, so a mismatched target throws
        /// InvalidCastException.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="System.IO.Stream.Read(System.Byte[],System.Int32,System.Int32)", Justification="Parser-generated as CoreCompile dependency")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated as fully-qualified within ConnectionIds that switch statement is superfluous.")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Every listed case returns, so only an id outside 1 to 9 reaches the line after the
            // switch.
            switch (connectionId)
            {
            case 1:
                this.ThisWindow = ((Pritebex.MainWindow)(target));
                return;
            // The tray icon gets no field; only its MouseClick is hooked, to restore the window.
            case 2:

            #line 44 "..\..\Views\MainWindow.xaml"
            ((Pritebex.Toolkit.Controls.NotifyIcon)(target)).MouseClick += new System.Windows.Input.MouseButtonEventHandler(this.NotifyIcon_MouseClick);

            #line default
            #line hidden
            return;
            case 3:
            this.trayContextMenu = ((System.Windows.Controls.ContextMenu)(target));
            return;
            // Stored before its handler is attached; OnStateChanged later reads this field to
            // toggle IsEnabled.
            case 4:
            this.showMenuItem = ((System.Windows.Controls.MenuItem)(target));

            #line 70 "..\..\Views\MainWindow.xaml"
            this.showMenuItem.Click += new System.Windows.RoutedEventHandler(this.showMenuItem_Click);

            #line default
            #line hidden
            return;
            case 5:
            this.hideMenuItem = ((System.Windows.Controls.MenuItem)(target));

            #line 72 "..\..\Views\MainWindow.xaml"
            this.hideMenuItem.Click += new System.Windows.RoutedEventHandler(this.hideMenuItem_Click);

            #line default
            #line hidden
            return;
            case 6:
            this.closeButton = ((System.Windows.Controls.Button)(target));
            return;
            case 7:
            this.passwordBox = ((System.Windows.Controls.PasswordBox)(target));
            return;
            case 8:
            this.startButton = ((System.Windows.Controls.Button)(target));
            return;
            case 9:
            this.ciListExpander = ((System.Windows.Controls.Primitives.ToggleButton)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
