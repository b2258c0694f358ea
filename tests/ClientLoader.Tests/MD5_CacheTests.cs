/*
 * Checks when MD5_Cache hashes a file again and when it reuses a recorded hash, using one file
 * under a test game folder.
 */
using System;
using System.IO;
using ClientLoader;
using Xunit;

namespace ClientLoader.Tests
{
	public class MD5_CacheTests
	{
		// md5 of "hello" and of "world"
		private const string hello_md5 = "5D41402ABC4B2A76B9719D911017C592";
		/// <summary>
		/// Lower case while hello_md5 is upper case; hash_compare ignores letter case, so both
		/// forms match.
		/// </summary>
		private const string world_md5 = "7d793037a0760186574b0282f2f435e7";

		[ Fact ]
		public void compares_md5_and_hashes_again_when_write_time_changes()
		{
			using ( GameFolder game = new GameFolder() )
			{
				string file = game.res( "a.bin" );
				File.WriteAllText( file, "hello" );
				MD5_Cache cache = new MD5_Cache( game.res_path, new RecordingNotifier() );

				Assert.True( cache.hash_compare( "a.bin", hello_md5 ) );

				File.WriteAllText( file, "world" );
				// Moves the write time away from the recorded one, so the entry is stale and the
				// new content is hashed.
				File.SetLastWriteTimeUtc( file, DateTime.UtcNow.AddHours( 1 ) );

				Assert.False( cache.hash_compare( "a.bin", hello_md5 ) );
				Assert.True( cache.hash_compare( "a.bin", world_md5 ) );
			}
		}

		[ Fact ]
		public void flushed_hash_is_used_until_the_entry_is_older_than_the_interval()
		{
			using ( GameFolder game = new GameFolder() )
			{
				// This text does not deserialize, so the constructor's catch starts with an empty
				// cache; flush later overwrites it.
				File.WriteAllText( game.res( "cache.db" ), "not a cache" );
				string file = game.res( "a.bin" );
				File.WriteAllText( file, "hello" );
				// Whole seconds: the file system may keep less than the 100 ns of a tick.
				DateTime write_time = new DateTime( 2026, 12, 1, 0, 0, 0, DateTimeKind.Utc );
				File.SetLastWriteTimeUtc( file, write_time );
				MD5_Cache cache = new MD5_Cache( game.res_path, new RecordingNotifier() );
				Assert.True( cache.hash_compare( "a.bin", hello_md5 ) );
				cache.flush();

				// Same size and write time: only the recorded hash can still say "hello".
				File.WriteAllText( file, "world" );
				// The same write time as before, so the flushed entry still matches this file.
				File.SetLastWriteTimeUtc( file, write_time );
				RecordingNotifier notifier = new RecordingNotifier();
				Assert.True( new MD5_Cache( game.res_path, notifier ).hash_compare( "a.bin", hello_md5 ) );
				// No message means the second cache took the flushed hash without reading the
				// file.
				Assert.Empty( notifier.messages );

				// With a zero interval every entry counts as expired. The setting is global, so
				// every later MD5_Cache in this process sees it.
				GlobalSettings.Instance().data.cache_invalidate_interval_hrs_ = 0;
				Assert.False( new MD5_Cache( game.res_path, notifier ).hash_compare( "a.bin", hello_md5 ) );
			}
		}
	}
}
