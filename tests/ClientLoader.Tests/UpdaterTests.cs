/*
 * Runs updates against a ResourceServer into a GameFolder. Some tests drive the whole UpdateView
 * dialog, and others call Updater.parse_root_remote directly with a RecordingNotifier to inspect
 * its messages. They check downloads, md5 refetches, a second run that fetches nothing, and lists
 * that are rejected.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ClientLoader;
using Xunit;

namespace ClientLoader.Tests
{
	public class UpdaterTests
	{
		/// <summary>
		/// ShowDialog blocks until the view closes. Closing a modal form with Close gives
		/// DialogResult.Cancel, so a stalled update fails the test instead of hanging it.
		/// </summary>
		private static DialogResult run_update_view()
		{
			using ( UpdateView view = new UpdateView() )
			using ( Timer timeout = new Timer() )
			{
				timeout.Interval = 60000;
				timeout.Tick += delegate { view.Close(); };
				timeout.Start();
				return view.ShowDialog();
			}
		}

		private static bool parse_root_remote( Updater updater )
		{
			// Off the test's thread, as UpdateView runs it: download_file waits for WebClient's event.
			Task<bool> task = Task.Run( () => updater.parse_root_remote( "index.xml" ) );
			// Wait returns false after 60 seconds without a result, which fails the test here.
			Assert.True( task.Wait( 60000 ) );
			return task.Result;
		}

		[ Fact ]
		public void update_view_brings_resources_up_to_date_and_closes_with_ok()
		{
			using ( ResourceServer server = new ResourceServer() )
			using ( GameFolder game = new GameFolder( server.url ) )
			{
				server.add_game();

				Assert.Equal( DialogResult.OK, run_update_view() );

				Assert.Equal( "FWS movie", File.ReadAllText( game.res( "main.swf" ) ) );
				Assert.Equal( "icon bytes", File.ReadAllText( game.res( "app/icon.ico" ) ) );
				// The run leaves an md5 cache file in the resource folder.
				Assert.True( File.Exists( game.res( "cache.db" ) ) );
			}
		}

		[ Fact ]
		public void second_run_downloads_nothing()
		{
			using ( ResourceServer server = new ResourceServer() )
			using ( GameFolder game = new GameFolder( server.url ) )
			{
				server.add_game();
				Assert.Equal( DialogResult.OK, run_update_view() );
				// Clears the first run's requests, so only the second run's requests are checked.
				server.requests.Clear();

				Assert.Equal( DialogResult.OK, run_update_view() );

				// Only the root list is fetched: every local file matched its md5, so none is
				// downloaded again.
				Assert.Equal( new[] { "/index.xml" }, server.requests );
			}
		}

		[ Fact ]
		public void file_with_other_md5_is_fetched_again()
		{
			using ( ResourceServer server = new ResourceServer() )
			using ( GameFolder game = new GameFolder( server.url ) )
			{
				server.add( "main.swf", "FWS movie" );
				server.add( "index.xml", ResourceServer.list( server.entry( "main.swf" ) ) );
				// The local copy's content differs from the server's, so its md5 cannot match the
				// listed one.
				File.WriteAllText( game.res( "main.swf" ), "FWS wrong" );
				RecordingNotifier notifier = new RecordingNotifier();

				Assert.True( parse_root_remote( new Updater( notifier, server.url ) ) );

				Assert.Contains( "invalid md5 detected", notifier.all );
				Assert.Equal( "FWS movie", File.ReadAllText( game.res( "main.swf" ) ) );
			}
		}

		/// <summary>
		/// The cases are a list without an XML declaration, an entry without time, an empty href,
		/// and an href that climbs out of the resource folder.
		/// </summary>
		[ Theory ]
		[ InlineData( "<data><file href=\"a.bin\" hash=\"0\" time=\"t\" size=\"1\"/></data>",
		              "invalid xml context!" ) ]
		[ InlineData( "<?xml version=\"1.0\"?><data><file href=\"a.bin\" hash=\"0\" size=\"1\"/></data>",
		              "invalid entry node type!" ) ]
		[ InlineData( "<?xml version=\"1.0\"?><data><file href=\"\" hash=\"0\" time=\"t\" size=\"1\"/></data>",
		              "href zero length detected!" ) ]
		[ InlineData( "<?xml version=\"1.0\"?><data><file href=\"../a.bin\" hash=\"0\" time=\"t\" size=\"1\"/></data>",
		              "href ../a.bin points outside resource folder!" ) ]
		public void bad_list_ends_the_update_with_its_message( string list, string message )
		{
			using ( ResourceServer server = new ResourceServer() )
			using ( new GameFolder( server.url ) )
			{
				server.add( "index.xml", list );
				RecordingNotifier notifier = new RecordingNotifier();

				Assert.False( parse_root_remote( new Updater( notifier, server.url ) ) );

				Assert.Contains( "Raised exception: " + message, notifier.all );
				// Zero progress means the bad list ended the update before any progress was
				// reported.
				Assert.Equal( 0, notifier.progress_count );
			}
		}
	}
}
