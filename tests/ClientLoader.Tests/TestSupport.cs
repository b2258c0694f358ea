/*
 * Provides the fixtures the update tests run on. GameFolder creates a temporary game folder with
 * settings.db and res/, makes it the working directory and reloads GlobalSettings from it; Dispose
 * restores the previous directory and deletes the folder. ResourceServer serves in-memory files
 * over HTTP on a free loopback port and records every path requested. Its url can be passed to
 * GameFolder as the default_server_url. RecordingNotifier keeps pushed messages and counts
 * progress resets so tests can inspect them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using ClientLoader;

// The tests change the working directory and reload the GlobalSettings singleton: one at a time.
[ assembly: Xunit.CollectionBehavior( DisableTestParallelization = true ) ]

namespace ClientLoader.Tests
{
	/// <summary>
	/// a temporary game folder (settings.db, res/) made the working directory
	/// </summary>
	sealed class GameFolder : IDisposable
	{
		public readonly string path;
		private readonly string previous_;

		public GameFolder( string server_url = "http://127.0.0.1:9/" )
		{
			// Format "N" gives 32 hex digits without hyphens, so each instance gets its own
			// folder.
			path = Path.Combine( Path.GetTempPath(), "clientloader-" + Guid.NewGuid().ToString( "N" ) );
			Directory.CreateDirectory( Path.Combine( path, "res" ) );
			File.WriteAllText( Path.Combine( path, "settings.db" ),
			   "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<GlobalSettings>\n" +
			   "  <server_host>test.host</server_host>\n  <server_port>7001</server_port>\n" +
			   "  <default_server_url>" + server_url + "</default_server_url>\n</GlobalSettings>\n" );
			// The old directory is saved before moving, and load runs only after the move, once
			// settings.db is in the current directory.
			previous_ = Directory.GetCurrentDirectory();
			Directory.SetCurrentDirectory( path );
			GlobalSettings.Instance().load();
		}

		/// <summary>
		/// the resource folder as Updater names it
		/// </summary>
		public string res_path
		{
			// Built with backslashes, unlike res, which joins with the platform's separator
			// through Path.Combine.
			get { return path + "\\res\\"; }
		}

		public string res( string name )
		{
			return Path.Combine( path, "res", name );
		}

		public void Dispose()
		{
			// The working directory is put back first, then the folder is deleted recursively.
			Directory.SetCurrentDirectory( previous_ );
			Directory.Delete( path, true );
		}
	}

	sealed class RecordingNotifier : JobNotifier
	{
		public readonly List<string> messages = new List<string>();
		public int progress_count;

		/// <summary>
		/// The list is locked here and in all, so a thread adding messages and a test reading them
		/// never use it at once.
		/// </summary>
		public void push_message( string text ) { lock ( messages ) messages.Add( text ); }
		public void add_job() { }
		public void complete_job( string resource ) { }
		public void new_progress() { Interlocked.Increment( ref progress_count ); }
		public void update_progress( int percentage, long current_bytes ) { }
		public void new_version_available( string avail_string ) { }

		public string all
		{
			get { lock ( messages ) return String.Join( "\n", messages ); }
		}
	}

	/// <summary>
	/// a static resource server on 127.0.0.1: its files by path, and the paths requested
	/// </summary>
	sealed class ResourceServer : IDisposable
	{
		public readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		public readonly List<string> requests = new List<string>();
		public readonly string url;
		private readonly HttpListener listener_ = new HttpListener();

		public ResourceServer()
		{
			// Port 0 lets the system pick a free port; the probe is stopped so HttpListener can
			// bind that same port.
			TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
			probe.Start();
			int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
			probe.Stop();

			url = "http://127.0.0.1:" + port + "/";
			listener_.Prefixes.Add( url );
			listener_.Start();
			new Thread( serve ) { IsBackground = true }.Start();
		}

		public void add( string href, string content )
		{
			// The key gets a leading slash to match Request.Url.AbsolutePath in serve, e.g.
			// "app/icon.ico" is stored as "/app/icon.ico".
			files[ "/" + href ] = Encoding.UTF8.GetBytes( content );
		}

		/// <summary>
		/// a list entry for a served file, attributes in the order Updater reads them
		/// </summary>
		public string entry( string href )
		{
			byte[] data = files[ "/" + href ];
			string hash;
			using ( MD5 md5 = MD5.Create() )
			{
				// Sixteen hash bytes become 32 lowercase hex characters.
				hash = BitConverter.ToString( md5.ComputeHash( data ) ).Replace( "-", "" ).ToLowerInvariant();
			}
			return String.Format( "<file href=\"{0}\" hash=\"{1}\" time=\"2026-12-01\" size=\"{2}\"/>",
			                      href, hash, data.Length );
		}

		public static string list( params string[] entries )
		{
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<data>\n" + String.Join( "\n", entries ) + "\n</data>\n";
		}

		/// <summary>
		/// the game's files as the update tests serve them: a root list, a nested list, two files
		/// </summary>
		public void add_game()
		{
			add( "main.swf", "FWS movie" );
			add( "app/icon.ico", "icon bytes" );
			// Each list is added after the files it names, since entry reads their bytes to build
			// size and hash.
			add( "xml/app.xml", list( entry( "app/icon.ico" ) ) );
			add( "index.xml", list( entry( "main.swf" ), entry( "xml/app.xml" ) ) );
		}

		private void serve()
		{
			while ( listener_.IsListening )
			{
				HttpListenerContext context;
				try
				{
					context = listener_.GetContext();
				}
				catch ( Exception )
				{
					// GetContext throws once Dispose closes the listener, which ends this thread.
					return;
				}
				string path = context.Request.Url.AbsolutePath;
				lock ( requests ) requests.Add( path );

				byte[] data;
				if ( files.TryGetValue( path, out data ) )
				{
					context.Response.ContentLength64 = data.Length;
					context.Response.OutputStream.Write( data, 0, data.Length );
				}
				else
				{
					// An unknown path gets a 404 with no body but is still recorded in requests.
					context.Response.StatusCode = 404;
				}
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			listener_.Close();
		}
	}
}
