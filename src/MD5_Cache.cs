using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace ClientLoader
{
	/// <summary>
	/// Keeps the md5 of each resource file, so that a file whose write time is unchanged is not
	/// hashed again until its entry is older than cache_invalidate_interval_hrs_.
	/// </summary>
	public class MD5_Cache
	{
		public class Entry
		{
			[ XmlAttribute( "name" ) ]
			public string fname_;
			[ XmlAttribute( "hash" ) ]
			public string hash_;
			/// <summary>
			/// file's last write time (UTC ticks) when it was hashed
			/// </summary>
			[ XmlAttribute( "write_time" ) ]
			public long write_time_;
			/// <summary>
			/// time (UTC ticks) of hashing
			/// </summary>
			[ XmlAttribute( "hash_time" ) ]
			public long hash_time_;
		}

		public MD5_Cache( string current_path, JobNotifier notifier )
		{
			current_path_ = current_path;
			notifier_ = notifier;
			cache_fname_ = current_path_ + GlobalSettings.Instance().data.md5_cache_name_;

			try
			{
				using ( TextReader reader = new StreamReader( cache_fname_ ) )
				{
					foreach ( Entry entry in (List<Entry>)serializer_.Deserialize( reader ) )
					{
						cache_[ entry.fname_ ] = entry;
					}
				}
			}
			catch ( Exception )
			{
				// A missing or unreadable cache file gives an empty cache.
				cache_.Clear();
			}
		}

		/// <summary>
		/// compares the md5 of current_path_ + fname with hash_md5, letter case aside
		/// </summary>
		public bool hash_compare( string fname, string hash_md5 )
		{
			string local_fname = current_path_ + fname;
			long write_time = File.GetLastWriteTimeUtc( local_fname ).Ticks;
			TimeSpan interval = TimeSpan.FromHours(
			   GlobalSettings.Instance().data.cache_invalidate_interval_hrs_ );

			Entry entry;
			if ( !cache_.TryGetValue( fname, out entry ) ||
				  entry.write_time_ != write_time ||
				  DateTime.UtcNow.Ticks - entry.hash_time_ >= interval.Ticks )
			{
				notifier_.push_message(
				   String.Format( "calculating md5 for file {0}", local_fname ) );

				entry = new Entry();
				entry.fname_ = fname;
				entry.hash_ = compute_md5( local_fname );
				entry.write_time_ = write_time;
				entry.hash_time_ = DateTime.UtcNow.Ticks;
				cache_[ fname ] = entry;
			}

			return String.Equals( entry.hash_, hash_md5, StringComparison.OrdinalIgnoreCase );
		}

		/// <summary>
		/// writes the cache file
		/// </summary>
		public void flush()
		{
			using ( TextWriter writer = new StreamWriter( cache_fname_ ) )
			{
				serializer_.Serialize( writer, new List<Entry>( cache_.Values ) );
			}
		}

		private static string compute_md5( string fname )
		{
			using ( MD5 md5 = MD5.Create() )
			using ( FileStream stream = File.OpenRead( fname ) )
			{
				return BitConverter.ToString( md5.ComputeHash( stream ) ).Replace( "-", "" );
			}
		}

		private string current_path_;
		private string cache_fname_;
		private JobNotifier notifier_;
		private Dictionary<string, Entry> cache_ = new Dictionary<string, Entry>();
		private XmlSerializer serializer_ = new XmlSerializer( typeof( List<Entry> ) );
	}
}
