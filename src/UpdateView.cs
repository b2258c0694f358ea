using System;
using System.Threading;
using System.Windows.Forms;

namespace ClientLoader
{
	/// <summary>
	/// Update window: runs the Updater on the root resource list before the game and shows what
	/// it reports. It closes with DialogResult.OK once the resources are up to date.
	/// </summary>
	public partial class UpdateView : Form, JobNotifier
	{
		/// <summary>
		/// root resource list, relative to default_server_url_
		/// </summary>
		private const string root_list_name_ = "index.xml";

		public UpdateView()
		{
			InitializeComponent();
			button_check_.Visible = !GlobalSettings.Instance().data.auto_start_check_;
		}

		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );
			// Created once the window's handle exists, so that its first message can be posted.
			updater_ = new Updater( this, GlobalSettings.Instance().data.default_server_url_ );
		}

		protected override void OnShown( EventArgs e )
		{
			base.OnShown( e );
			if ( GlobalSettings.Instance().data.auto_start_check_ )
			{
				start_check();
			}
		}

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			base.OnFormClosing( e );
			if ( updater_ != null )
			{
				updater_.cancel = true;
			}
		}

		private void button_check__Click( object sender, EventArgs e )
		{
			start_check();
		}

		/// <summary>
		/// download_file blocks until WebClient's completion event, so the update runs on its own
		/// thread; a background thread does not keep the program alive once the window is closed.
		/// </summary>
		private void start_check()
		{
			button_check_.Enabled = false;
			Thread thread = new Thread( run_update );
			thread.IsBackground = true;
			thread.Start();
		}

		private void run_update()
		{
			bool rt = updater_.parse_root_remote( root_list_name_ );
			updater_.Commit();

			post( delegate
			{
				if ( rt )
				{
					DialogResult = DialogResult.OK;
				}
				else
				{
					log_.AppendText( "Update failed, close the window to exit." + Environment.NewLine );
				}
			} );
		}

		/// <summary>
		/// hands an update of the controls to the window's thread
		/// </summary>
		private void post( MethodInvoker action )
		{
			try
			{
				BeginInvoke( action );
			}
			catch ( InvalidOperationException )
			{
				// The window is closed already and the updater cancelled: nothing left to show.
			}
		}

		public void push_message( string text )
		{
			post( delegate { log_.AppendText( text + Environment.NewLine ); } );
		}

		public void add_job()
		{
			post( delegate { ++jobs_found_; show_jobs(); } );
		}

		public void complete_job( string resource )
		{
			post( delegate
			{
				++jobs_done_;
				show_jobs();
				label_resource_.Text = resource;
			} );
		}

		public void new_progress()
		{
			post( delegate
			{
				progress_.Value = 0;
				label_bytes_.Text = "";
			} );
		}

		public void update_progress( int percentage, long current_bytes )
		{
			post( delegate
			{
				progress_.Value = percentage;
				label_bytes_.Text = String.Format( "Получено: {0} байт", current_bytes );
			} );
		}

		public void new_version_available( string avail_string )
		{
			push_message( avail_string );
		}

		private void show_jobs()
		{
			label_jobs_.Text = String.Format( "Выполнено: {0} из {1}", jobs_done_, jobs_found_ );
		}

		private Updater updater_;
		private int jobs_found_;
		private int jobs_done_;
	}
}
