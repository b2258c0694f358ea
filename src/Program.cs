using System;
using System.Windows.Forms;

namespace ClientLoader
{
	static class Program
	{
		/// <summary>
		/// brings the resources up to date in the update window, then runs the game's window
		/// </summary>
		[ STAThread ]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault( false );

			using ( UpdateView update_view = new UpdateView() )
			{
				if ( update_view.ShowDialog() != DialogResult.OK )
				{
					return;
				}
			}

			MainView main_view;
			try
			{
				main_view = new MainView();
			}
			catch ( Exception ex )
			{
				// No res/main.swf, or a Flash player too old or missing.
				MessageBox.Show( ex.Message, "Клиент Ember-Realm",
				                 MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			Application.Run( main_view );
		}
	}
}
