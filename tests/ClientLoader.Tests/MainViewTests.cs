using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using ClientLoader;
using Xunit;

namespace ClientLoader.Tests
{
	public class MainViewTests
	{
		private static GameFolder game_with_movie()
		{
			GameFolder game = new GameFolder();
			File.WriteAllText( game.res( "main.swf" ), "FWS" );
			return game;
		}

		private static AxShockwaveFlash player_of( MainView view )
		{
			// Single throws on zero or several players, so after a restart the old player must be
			// gone from the form.
			return view.Controls.OfType<AxShockwaveFlash>().Single();
		}

		private static string shown_text( AxShockwaveFlash player )
		{
			return player.Controls.OfType<Label>().Single().Text;
		}

		[ Fact ]
		public void start_loads_movie_with_host_and_port_from_settings()
		{
			using ( GameFolder game = game_with_movie() )
			using ( MainView view = new MainView() )
			{
				view.Show();
				AxShockwaveFlash player = player_of( view );

				// The movie path MainView loads is the game folder's res\main.swf.
				Assert.Contains( "movie: " + game.path + @"\res\main.swf", shown_text( player ) );
				Assert.Equal( "test.host", player.GetVariable( "var_host" ) );
				Assert.Equal( "7001", player.GetVariable( "var_port" ) );
			}
		}

		[ Fact ]
		public void start_without_movie_fails_with_the_message_program_shows()
		{
			using ( new GameFolder() )
			{
				// Assert.Throws wants exactly Exception, not a subclass; Program shows this
				// message in its error box.
				Exception ex = Assert.Throws<Exception>( () => new MainView() );
				Assert.StartsWith( "Can't locate swf main module!", ex.Message );
			}
		}

		[ Fact ]
		public void restart_puts_new_player_in_place_of_old_and_loads_movie_again()
		{
			using ( GameFolder game = game_with_movie() )
			using ( MainView view = new MainView() )
			{
				view.Show();
				AxShockwaveFlash old_player = player_of( view );
				// Odd bounds, so the test can see that a restart copies them to the new player.
				old_player.Bounds = new Rectangle( 10, 40, 300, 200 );

				// The item is found by its text; Single fails if the menu has no such item or more
				// than one.
				view.MainMenuStrip.Items.Cast<ToolStripItem>()
				   .Single( item => item.Text == "Перезапуск Flash" ).PerformClick();

				AxShockwaveFlash player = player_of( view );
				Assert.NotSame( old_player, player );
				Assert.Equal( new Rectangle( 10, 40, 300, 200 ), player.Bounds );
				Assert.Contains( @"\res\main.swf", shown_text( player ) );
				Assert.Equal( "test.host", player.GetVariable( "var_host" ) );
			}
		}

		[ Fact ]
		public void f11_toggles_full_screen_and_back()
		{
			using ( game_with_movie() )
			using ( MainView view = new MainView() )
			{
				view.Show();
				AxShockwaveFlash player = player_of( view );
				MenuStrip menu = view.MainMenuStrip;
				Size client_size = view.ClientSize;
				Point location = view.Location;
				Rectangle player_bounds = player.Bounds;
				// OnKeyDown is protected, so the test calls it through reflection instead of
				// sending a real key.
				MethodInfo key_down = typeof( MainView ).GetMethod(
				   "OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic );

				key_down.Invoke( view, new object[] { new KeyEventArgs( Keys.F11 ) } );

				Rectangle screen = Screen.FromControl( view ).Bounds;
				Assert.Equal( FormBorderStyle.None, view.FormBorderStyle );
				Assert.True( view.TopMost );
				// In full screen the menu strip is taken off the form, leaving the whole screen to
				// the player.
				Assert.DoesNotContain( menu, view.Controls.Cast<Control>() );
				Assert.Equal( screen.Size, player.Size );
				Assert.Equal( Point.Empty, player.Location );

				key_down.Invoke( view, new object[] { new KeyEventArgs( Keys.F11 ) } );

				Assert.Equal( FormBorderStyle.Sizable, view.FormBorderStyle );
				Assert.False( view.TopMost );
				Assert.Contains( menu, view.Controls.Cast<Control>() );
				// These are the windowed size, location and player bounds recorded before the
				// first F11.
				Assert.Equal( client_size, view.ClientSize );
				Assert.Equal( location, view.Location );
				Assert.Equal( player_bounds, player.Bounds );
			}
		}

		[ Fact ]
		public void title_shows_login_once_the_movie_has_one()
		{
			using ( game_with_movie() )
			using ( MainView view = new MainView() )
			{
				view.Show();
				player_of( view ).Controls.OfType<TextBox>().Single().Text = "hero";

				// Polls up to 40 times at 100 ms, about four seconds, pumping messages so the view
				// can read the login and update its title on this thread.
				for ( int i = 0; i < 40 && view.Text == "Клиент Ember-Realm"; ++i )
				{
					Application.DoEvents();
					Thread.Sleep( 100 );
				}

				Assert.Equal( "Клиент Ember-Realm - hero", view.Text );
			}
		}

		[ Fact ]
		public void about_box_shows_assembly_version()
		{
			using ( AboutBox box = new AboutBox() )
			{
				string version = typeof( AboutBox ).Assembly.GetName().Version.ToString();
				// AboutBox formats the running assembly's version, which is the assembly that
				// holds AboutBox.
				Assert.Contains( box.Controls.OfType<Label>(), label => label.Text.Contains( version ) );
			}
		}
	}
}
