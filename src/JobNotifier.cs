namespace ClientLoader
{
	 /// <summary>
	 /// That tiny class is related on message notifications from 
	 /// Updater object, we need this indirection to avoid
	 /// locking resource object
	 /// </summary>
	public interface JobNotifier
	{	
		/// <summary>
		/// Called both from the updater's thread and from WebClient event handlers.
		/// </summary>
		void push_message( string text );

		void add_job();
		
		void complete_job( string resource );
		
		void new_progress();
		
		void update_progress( int percentage, long current_bytes );
		
		void new_version_available( string avail_string );
	}
}
