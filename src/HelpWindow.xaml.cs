/*
 * Shows a help document in a window. Assigning a new path to HelpFile reads that file into the
 * window's document viewer, and the close button closes the window.
 */
using System.Windows;
using System.Windows.Documents;
using System.IO;

namespace Pritebex
{
	/// <summary>
	/// Interaction logic for HelpWindow.xaml
	/// </summary>
	public partial class HelpWindow : Window
	{
		string _helpFile;

		public HelpWindow()
		{
			InitializeComponent();
		}

		public string HelpFile
		{
			get
			{
				return _helpFile;
			}

			set
			{
				// Assigning the same path again does nothing, so the file is reread only when the
				// path changes; an unopenable path throws from the setter.
				if (_helpFile != value) {
					_helpFile = value;
					LoadHelpFile();
				}
			}
		}

		private void LoadHelpFile()
		{
			string filename = HelpFile;

			using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				FlowDocument document = new FlowDocument();
				TextRange range = new TextRange(document.ContentStart, document.ContentEnd);
				string format = filename.GetFileFormat();
				range.Load(fs, format);
				helpContainer.Document = document;
			}
		}

		private void closeButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
