/*
 * Defines a user control whose message, title, OK-button content and command are dependency
 * properties, so its markup and the surrounding XAML can bind or style them. The code-behind holds
 * no logic beyond loading that markup. Message, Title and Command default to null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pritebex {
	
	/// <summary>
	/// Interaction logic for MessageBox.xaml
	/// </summary>
	public partial class MessageBox : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the MessageBox class.
		/// </summary>
		public MessageBox() {
			InitializeComponent();
		}
		#region Command

		/// <summary>
		/// Registered with MessageBox as owner so bindings can set it; the code-behind never
		/// invokes the command itself.
		/// </summary>
		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.Register("Command", typeof(ICommand), typeof(MessageBox), 
				new FrameworkPropertyMetadata((ICommand)null));

		public ICommand Command {
			get {
				return (ICommand)GetValue(CommandProperty);
			}
			set {
				SetValue(CommandProperty, value);
			}
		}

		#endregion

		#region Message
		public static readonly DependencyProperty MessageProperty =
			DependencyProperty.Register("Message", typeof(object), typeof(MessageBox), 
				new FrameworkPropertyMetadata((object)null));

		public object Message {
			get {
				return GetValue(MessageProperty);
			}
			set {
				SetValue(MessageProperty, value);
			}
		}
		#endregion

		#region Title
		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.Register("Title", typeof(object), typeof(MessageBox), 
				new FrameworkPropertyMetadata((object)null));

		public object Title {
			get {
				return GetValue(TitleProperty);
			}
			set {
				SetValue(TitleProperty, value);
			}
		}
		#endregion

		#region OkayContent
		/// <summary>
		/// Unlike the other properties, OkayContent defaults to the text "OK", so the button has a
		/// label when nothing is set.
		/// </summary>
		public static readonly DependencyProperty OkayContentProperty =
			DependencyProperty.Register("OkayContent", typeof(object), typeof(MessageBox), 
				new FrameworkPropertyMetadata("OK"));

		public object OkayContent {
			get {
				return GetValue(OkayContentProperty);
			}
			set {
				SetValue(OkayContentProperty, value);
			}
		}

		#endregion
	}
}
