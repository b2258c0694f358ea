// Stand-in for the Flash Player ActiveX control and its interop wrapper
// (AxShockwaveFlashObjects.AxShockwaveFlash). Mono has no COM, so this plain Control plays no
// movie: it keeps the loaded movie's path and the variables set on it and shows them as text, and
// its one text box stands for the movie's login field.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
	public class AxShockwaveFlash : Control, ISupportInitialize
	{
		private Label info_ = new Label();
		private TextBox login_ = new TextBox();
		private string movie_ = "";
		private Dictionary<string, string> variables_ = new Dictionary<string, string>();

		public AxShockwaveFlash()
		{
			info_.Dock = DockStyle.Fill;
			login_.Dock = DockStyle.Bottom;
			Controls.Add( info_ );
			Controls.Add( login_ );
			show_state();
		}

		public AxHost.State OcxState { get; set; }

		public ContainerControl ContainingControl { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// player version 10.0: major version in the high 16 bits
		/// </summary>
		public int FlashVersion()
		{
			return 10 << 16;
		}

		public void LoadMovie( int layer, string url )
		{
			movie_ = url;
			show_state();
		}

		public void SetVariable( string name, string value )
		{
			variables_[ name ] = value;
			show_state();
		}

		/// <summary>
		/// var_login is what the user typed into the login field; null for a variable never set
		/// </summary>
		public string GetVariable( string name )
		{
			if ( name == "var_login" ) return login_.Text;

			string value;
			return variables_.TryGetValue( name, out value ) ? value : null;
		}

		private void show_state()
		{
			string text = "Flash Player stand-in\nmovie: " + movie_;
			foreach ( KeyValuePair<string, string> v in variables_ )
			{
				text += "\n" + v.Key + " = " + v.Value;
			}
			info_.Text = text + "\n\nlogin:";
		}
	}
}
