using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Cache;
using System.ComponentModel;
using System.Threading;

namespace ClientLoader
{
	/// <summary>
	/// Walks XML resource lists, recursing into nested lists. It downloads each listed file that is
	/// missing or whose size or cached md5 differs, and retries failed transfers until they succeed
	/// or cancel is set.
	/// </summary>
	public class Updater
	{
		/// <summary>
		/// do_job() returns true, if job successfully done
		/// if false, Updater will stop job processing 
		/// </summary>
		public abstract class IJobEntry
		{
			abstract public string href{ get; }
			public abstract bool do_job();
			
			protected string  href_;
			protected string  hash_;
			protected string  time_;
			protected string  size_;
			protected Updater up_;
		}
		/// <summary>
		/// final resource job
		/// </summary>
		public class ResourceFileJob: IJobEntry
		{
			public ResourceFileJob(
			   string href, string hash, string time, string size, Updater up )
			{
				href_ = href;
				hash_ = hash;
				time_ = time;
				size_ = size;
				up_   = up;
			}
			
			public override bool do_job()
			{
				return up_.download_file( href_ );
			}
			
			public override string href
			{
				get{ return href_; }
			}
		}
		/// <summary>
		/// child list job
		/// </summary>
		public class EntryFileJob: IJobEntry
		{
			public EntryFileJob(
			   string href, string hash, string time, string size, Updater up )
			{
				href_ = href;
				hash_ = hash;
				time_ = time;
				size_ = size;
				up_   = up;
			}
			
			public override bool do_job()
			{
				return up_.parse_root_local( href );
			}
			
			public override string href
			{
				get{ return href_; }
			}
		}
		/// <summary>
		/// that method sleeps for seconds_to_wait_ inbetween two downloading attempts
		/// </summary>
		private void do_sleep()
		{
			// Sleeping in one-second steps lets cancel end the 5-second wait within about a
			// second.
			for ( int i = 0; i < seconds_to_wait_ && !cancel_; ++i){
			   Thread.Sleep(1000);
			}
		}
		/// <summary>
		/// some local print (to resume window) method, that pushes
		/// new notifications to caller form
		/// </summary>
		private void print_resume_msg( string ex_msg )
		{
			notifier_.push_message(String.Format( 
			   "Download exception raised: {0}",
			   ex_msg ) );
			notifier_.push_message(
			   String.Format( "Resume operation after {0} second(s)", 
			   seconds_to_wait_ ) );
		}
		/// <summary>
		/// main download method, that ensures that file is downloaded,
		/// in case of exception - attempts to resume again (do_sleep())
		/// </summary>
		private bool download_file( string href )
		{
			// Retries without limit; only success or cancel ends the loop.
			for ( ; !cancel_; )
			{
				notifier_.new_progress();
				
				web_client_.DownloadFileAsync( new Uri( 
				   root_uri_ + href ),
				   current_path_ + href );
				   
				// download_completed_ev_ is an AutoResetEvent, so each attempt waits for its own
				// completion signal.
				if ( !download_completed_ev_.WaitOne() ) return false;
				
				if ( async_exception_ == null ) 
				{
				   break;
				}
				
				do_sleep();
				
				// Checked after the sleep, so a cancel during the wait skips the message and the
				// new client.
				if ( cancel_ ) break;
				
				print_resume_msg( async_exception_.Message );				
				// The old client is disposed and a fresh one built with the same handlers and
				// no-cache settings.
				createWebClient();
			}
			
			// False only when cancelled, which stops the caller's job list.
			return !cancel_;
		}
		/// <summary>
		/// that method creates directory, required for specified phys. filename
		/// </summary>
		private static void create_directory( string href )
		{
			int k = href.LastIndexOf( '/' );
			if ( k != -1 )
			{
				DirectoryInfo di = new DirectoryInfo(
						 href.Substring( 0, k ) );
				di.Create();
			}
		}
		/// <summary>
		/// file validation involves: 
		/// 1) file existance 
		/// 2) file-size comparison
		/// 3) hash-md5 comparison( with caching data )
		/// </summary>
		private bool file_validation( 
		   string fname, string hash_md5, string size )
		{
			string local_fname = current_path_ + fname;
			FileInfo fi = new FileInfo( local_fname );
			// The cheap size check runs first, and md5 only when sizes match. A non-numeric size
			// throws here and fails the whole list in parse_root_impl.
			if ( !fi.Exists || 
				  fi.Length != Convert.ToInt64( size ) )
			{
				// Makes sure the target folder exists before DownloadFileAsync writes into it.
				// Nothing is created when the path has no '/'.
				create_directory( local_fname );
				notifier_.push_message(
				   String.Format( "file {0} {1}!",
					  local_fname,
					  fi.Exists ? "have invalid size" : "not exist") );
				return false;
			}
			
			if ( !md5_cache_.hash_compare( fname, hash_md5 ) )
			{
				notifier_.push_message(
				   String.Format( "invalid md5 detected for file {0}!",
				   local_fname ) );
				return false;
			}
			
			return true;
		}
		/// <summary>
		/// checks that the resolved local filename stays inside current_path_
		/// </summary>
		private bool is_inside_res( string href )
		{
			// GetFullPath resolves "..": with current_path_ "C:\g\res\" and href "../a.dll",
			// full_path is "C:\g\a.dll" and fails the prefix test. The trailing backslash keeps a
			// sibling like "res2" from matching.
			string base_path = Path.GetFullPath( current_path_ );
			string full_path = Path.GetFullPath( current_path_ + href );
			return full_path.StartsWith( base_path, StringComparison.OrdinalIgnoreCase );
		}
		/// <summary>
		/// creates the new approciate entry (job) from found <file .../> node
		/// </summary>
		private IJobEntry create_entry( XmlReader rd )
		{
			// Attributes are read by position (0 href, 1 hash, 2 time, 3 size), so their order in
			// the list is what matters, not their names.
			string href = rd.GetAttribute( 0 );
			string hash = rd.GetAttribute( 1 );
			string size = rd.GetAttribute( 3 );
			
			if ( href.Length == 0 )
			{
				throw new Exception( "href zero length detected!" );
			}
			
			if ( !is_inside_res( href ) )
			{
				throw new Exception( 
				   String.Format( "href {0} points outside resource folder!", href ) );
			}
			
			notifier_.push_message(
			   String.Format( "found new entry {0}", href ) );
			
			// Null means the local file is valid and no download is needed.
			if ( !file_validation( href, hash, size ) )
			{
				return new ResourceFileJob( href, 
					hash, 
					rd.GetAttribute( 2 ),
					size,
					this );
			}
			
			return null;
		}
		/// <summary>
		/// find, is needed to speedup parsing in case of looking only for
		/// xml declaration, and then for data. Otherwise have to do many checks 
		/// based on NodeType
		/// </summary>
		private static bool find( XmlReader rd, XmlNodeType type, string name )
		{
			while ( rd.Read() )
			{
				if ( rd.NodeType == type )
				{
					if ( rd.Name == name ) return true;
				}
			}

			return false;
		}
		/// <summary>
		/// check for root file name:
		/// game/xml/blah.xml -- root file
		/// app/icon.ico -- not a root file
		/// </summary>
		private static bool is_root_file( string fname )
        {
            // Both substrings may appear anywhere, and the match is case-sensitive.
            return fname.LastIndexOf( "xml/" ) != -1 &&
                   fname.LastIndexOf( ".xml" ) != -1;
        }
		/// <summary>
		/// main method for parsing the root xml file
		/// </summary>
		private ArrayList parse_root( XmlReader rd )
		{
			ArrayList jobs = new ArrayList();
			
			// A list without an XML declaration is rejected before any data is read.
			if ( !find( rd, XmlNodeType.XmlDeclaration, "xml" ) )
			{
				throw new XmlException( "invalid xml context!" );
			}
			
			if ( !find( rd, XmlNodeType.Element, "data" ) )
			{
				throw new XmlException( "invalid root node type!" );
			}
			
			// The loop stops between nodes on cancel. Any partial list is then discarded, because
			// parse_root_impl returns false.
			do
			{
				if ( rd.NodeType == XmlNodeType.Element &&
					  rd.Name == "file" )
				{
					if ( rd.AttributeCount == 4 )
					{
						IJobEntry rt = create_entry( rd );
						if ( rt != null ) 
						{
							jobs.Add( rt );
							notifier_.add_job();
						}
						
						// The download job is added first, so a changed list file is fetched
						// before its EntryFileJob parses the local copy. Valid lists are still
						// parsed.
						string href = rd.GetAttribute( 0 );
						
						if ( is_root_file( href ) )
						{
							jobs.Add( new EntryFileJob( 
								href,
								rd.GetAttribute( 1 ),
								rd.GetAttribute( 2 ),
								rd.GetAttribute( 3 ),
								this ) );
							notifier_.add_job();
						}
					}
					else
					{
						throw new XmlException( "invalid entry node type!" );
					}
				}
				
			} while ( rd.Read() && !cancel_ );
			
			return jobs;
		}
		/// <summary>
		/// creates new web client
		/// </summary>
		private void createWebClient()
		{
			if ( web_client_ != null )
			{
				web_client_.Dispose();
			}
			
			web_client_ = new WebClient();
			// Bypassing caches makes changed lists and files arrive fresh rather than from a proxy
			// or local cache.
			web_client_.CachePolicy = new RequestCachePolicy( 
			   RequestCacheLevel.BypassCache );
			web_client_.Headers.Add( 
			   "Cache-Control: no-cache, must-revalidate" );
			web_client_.Headers.Add( 
			   "Pragma: no-cache" );
			web_client_.DownloadProgressChanged += 
			   new DownloadProgressChangedEventHandler( 
			      DownloadProgressChanged );
			web_client_.DownloadFileCompleted += 
			   new AsyncCompletedEventHandler( 
			      DownloadFileCompleted );
		}

		private string current_path_ = Directory.GetCurrentDirectory() +
		                               "\\res\\";
		
		public Updater( JobNotifier notifier, string root_uri )
		{
			notifier_ = notifier;
			root_uri_ = root_uri;
			createWebClient();
			
			Version ver = this.GetType().Assembly.GetName().Version;
			string ver_string = String.Format( "{0}.{1}.{2}", 
			                                   ver.Major, 
			                                   ver.Minor, 
			                                   ver.Revision );
			
			notifier_.push_message( String.Format(
			    "Welcome to MidaVik updater ver({0})", ver_string ) );
			
			md5_cache_ = new MD5_Cache( current_path_, notifier );
		}
		
		/// <summary>
		/// Persists the md5 cache; without it, validated hashes are not kept on disk.
		/// </summary>
		public void Commit()
		{
			md5_cache_.flush();
		}
		
		/// <summary>
		/// main event handlers
		/// </summary>
		private void DownloadFileCompleted( 
				object sender, 
				AsyncCompletedEventArgs e ) 
		{
			// The error is stored before Set, so the waiting loop reads this attempt's result.
			async_exception_ = e.Error;
			download_completed_ev_.Set();			
		}

		private void DownloadProgressChanged( 
				object sender, 
				DownloadProgressChangedEventArgs e ) 
		{
			notifier_.update_progress( 
									   e.ProgressPercentage, 
									   e.BytesReceived );
		}

		private AutoResetEvent download_completed_ev_ = new AutoResetEvent(false);
		
		/// <summary>
		/// local (phys) method for parsing root resource list
		/// </summary>
		public bool parse_root_local( string fname )
		{
			notifier_.push_message(
			   String.Format( "parse local resource entry list {0}", fname ) );
			
			return parse_root_impl( new FileStream(current_path_ + fname, FileMode.Open) );
		}
		
		/// <summary>
		/// remote (web) method for parsing root resource list
		/// </summary>
		public bool parse_root_remote( string fname )
		{
			string uri = root_uri_ + fname;
			
			notifier_.push_message(
			   String.Format( "parse remote resource entry list {0}", uri ) );
								  
			bool rt = false;
			for ( ; !cancel_; )
			{
				try
				{
					using ( Stream strm = web_client_.OpenRead( uri ) )
					{
						rt = parse_root_impl( strm );
					}
				}
				catch( WebException ex ) 
				{             
					print_resume_msg( ex.Message );
					do_sleep();
					continue;
				}
				
				break;
			}

			return rt;
		}
		/// <summary>
		/// our brilliant multi-hierarchy update method
		/// </summary>
		private bool parse_root_impl( System.IO.Stream stream )
		{
			// Recursive through EntryFileJob and parse_root_local, so nested lists finish before
			// the next job (depth-first).
			try
			{
				XmlTextReader reader = new XmlTextReader( stream );
				// No external entities or DTDs are resolved from server-supplied XML.
				reader.XmlResolver = null;
				reader.DtdProcessing = DtdProcessing.Ignore;
				ArrayList jobs = parse_root( reader );
				
				foreach ( IJobEntry job in jobs )
				{
					if ( job.do_job() )
					{
						notifier_.complete_job( job.href );
					}
					else
					{
						notifier_.push_message(
						   String.Format( "job failed, for resource {0}", job.href ) );
						// The first failed job aborts this list and returns false up through every
						// parent list.
						return false;
					}

					if ( cancel_ )
						return false;
				}

				return !cancel_;
			}
			catch ( Exception ex )
			{
				// Only inner exceptions are listed; the outer message is printed separately.
				string exception_trace_dump = "";
				
				Exception trace = ex.InnerException;
				while ( trace != null )
				{
					exception_trace_dump += 
					   String.Format( "->({1}):{0}\n", 
					                  trace.Message,
					                  trace.TargetSite.Name );
					trace = trace.InnerException;
				}
				
				notifier_.push_message( 
				   String.Format( "Raised exception: {0}\nTrace: {1}", 
				                  ex.Message, 
				                  exception_trace_dump ) );
			}
			finally
			{
				// Runs on every path, closing both local FileStreams and web streams.
				stream.Close();
			}
			
			return false;
		}

		private const int seconds_to_wait_ = 5;
		private JobNotifier notifier_;
		private WebClient web_client_;
		private String root_uri_;
		/// <summary>
		/// volatile so worker loops see a cancel set from another thread.
		/// </summary>
		private volatile bool cancel_;
		private Exception async_exception_;
		private MD5_Cache md5_cache_;

		public bool cancel
		{
			set
			{ 
				cancel_ = value;
			}
		}
	}
}
