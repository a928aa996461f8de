namespace Pritebex
{
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.IO.Stream.Read(System.Byte[],System.Int32,System.Int32)", Justification="Parser-generated as CoreCompile dependency")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/HotSpot;component/app.xaml", System.UriKind.Relative);

            #line 1 "..\..\App.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
            #line hidden
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "System.IO.Stream.Read(System.Byte[],System.Int32,System.Int32)", Justification="Parser-generated as CoreCompile dependency")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.STAThreadAttribute()]
        public static void Main()
        {
            Pritebex.App app = new Pritebex.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
