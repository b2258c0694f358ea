/*
 * Keeps one lazily created settings object whose Entry is read from the XML file "settings.db" in
 * the current directory by XmlSerializer, falling back to built-in defaults. Callers read or
 * change the values through data and call flush to write them back.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace ClientLoader
{
	public class GlobalSettings
	{
		private static string settings_fname_ = "settings.db";

		private static GlobalSettings instance_ = null;
		
		private GlobalSettings()
		{
			load();
		}
		/// <summary>
		/// singleton creation
		/// </summary>
		public static GlobalSettings Instance()
		{
			if ( instance_ == null )
			{
				instance_ = new GlobalSettings();
			}
			return instance_;
		}
		
		[ XmlRoot( "GlobalSettings" ) ]
		public class Entry
		{
			[ XmlElement( "full_view" ) ]
			public bool full_view_;
			[ XmlElement( "auto_start_check" ) ]
			public bool auto_start_check_ = true;
			[ XmlElement( "server_host" ) ]
			public string server_host_ = "game.example";
			[ XmlElement( "server_port" ) ]
			public string server_port_ = "9775";
			[ XmlElement( "md5_cache_name" ) ]
			public string md5_cache_name_ = "cache.db";
			[ XmlElement( "cache_invalidate_interval_hrs" ) ]
			public int cache_invalidate_interval_hrs_ = 48;
			[ XmlElement( "default_server_url" ) ]
			public string default_server_url_ = "http://res.example/res/";
		}
		
		private Entry entry_;
		
		public Entry data{
			get{ return entry_; }
		}
		
		private void load_defaults()
		{
			entry_ = new Entry();
		}
		
		public void load()
		{
			try{
				load_defaults();
				
				XmlSerializer ser = new XmlSerializer( typeof( Entry ) );
				using ( TextReader reader = new StreamReader( settings_fname_ ) )
				{
					// XmlSerializer builds a fresh Entry, so elements missing from the file keep
					// the field initializer defaults.
					entry_ = (Entry)ser.Deserialize( reader );
				}
			}
			catch( Exception ){
				// Any failure, such as a missing file or malformed XML, resets to defaults.
				load_defaults();
			}
		}
		
		public void flush()
		{
			XmlSerializer ser = new XmlSerializer( typeof( Entry ) );
			// StreamWriter overwrites the existing file rather than appending.
			using ( TextWriter writer = new StreamWriter( settings_fname_ ) )
			{
				ser.Serialize( writer, entry_ );
			}
		}
	}
}
