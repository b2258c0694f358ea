/*
 * Hosts the game's Flash movie inside a window through an ActiveX player and wraps it with a menu,
 * a full-screen toggle and a title that shows the logged-in name. The constructor builds the
 * player via StartFlash, which creates the control, checks the Flash version, then loads the movie
 * and hands it the server host and port from GlobalSettings. A one-second timer polls the movie
 * for a login variable while check_name_ is set. CreateFlash and the full-screen toggle share
 * last_size_ and last_location_, so a restarted player or a restored window keeps the player's
 * earlier geometry.
 */
namespace ClientLoader
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    public partial class MainView : System.Windows.Forms.Form
    {
        #region Constructors (1) 

        public MainView()
        {
            InitializeComponent();

            FormClosed += MainView_FormClosed;

            this.timer_ = new System.Windows.Forms.Timer();
            this.timer_.Interval = 1000;
            this.timer_.Tick += timer_Tick;
            this.timer_.Start();
            // The hidden panel's geometry seeds the first player's size and location. These two
            // lines must run before StartFlash, because CreateFlash reads them when no player
            // exists yet.
            this.last_size_ = this.panel_proxy_.Size;
            this.last_location_ = this.panel_proxy_.Location;

            // Any exception from StartFlash escapes the constructor, so a missing movie or Flash
            // install stops the window from being built.
            this.StartFlash();
        }

        #endregion Constructors 

        #region Event Handling (9) 

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // KeyPreview is set in the designer, so the form sees F11 before the focused control
            // does. Each press flips the mode, so two presses return to the windowed layout.
            if (e.KeyCode == Keys.F11)
            {
                full_screen_ = !full_screen_;
                this.PerformFullScreen();
            }
        }

        private void PerformFullScreen()
        {
            this.SuspendLayout();

            if (full_screen_)
            {
                // The window and player geometry is saved only on entering full screen. The
                // restore branch relies on these values having been set by an earlier entry.
                this.last_window_size_     = this.ClientSize;
                this.last_window_location_ = this.Location;
                this.last_location_        = this.flashPlayer_.Location;
                this.last_size_            = this.flashPlayer_.Size;

                this.FormBorderStyle = FormBorderStyle.None;
                this.TopMost = true;

                Rectangle rc = Screen.FromControl(this).Bounds;

                this.Size = new Size(rc.Width, rc.Height);
                this.Location = new Point(rc.X, rc.Y);
                this.flashPlayer_.Size = this.Size;
                this.flashPlayer_.Location = new Point(0, 0);

                // The menu is removed so that the player, placed at (0,0) with the full screen
                // size, covers the whole screen.
                this.Controls.Remove(mainMenu_);
            }
            else
            {
                // The menu and the border are added back before the sizes are restored, so that
                // the border does not shrink the restored client area.
                this.Controls.Add(mainMenu_);
                this.FormBorderStyle = FormBorderStyle.Sizable;
                this.TopMost = false;

                this.ClientSize = this.last_window_size_;
                this.Location = this.last_window_location_;
                this.flashPlayer_.Size = this.last_size_;
                this.flashPlayer_.Location = this.last_location_;
            }

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void MainView_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.timer_ != null)
            {
                this.timer_.Dispose();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // check_name_ is false until LoadGame runs. It is cleared after the first
                // non-empty name, so the title is written once per load.
                if (this.flashPlayer_ != null && check_name_)
                {
                    String name = this.flashPlayer_.GetVariable("var_login");

                    if (name.Length > 0)
                    {
                        this.check_name_ = false;
                        this.Text = String.Format("Клиент Ember-Realm - {0}", name);
                    }
                }
            }
            catch
            {
            }
        }

        public static void goURL(string url)
        {
            // A null argument falls back to the home page, which is how the home-page menu item
            // calls this method.
            if (url == null) url = "http://www.ember-realm.example";

            var sInfo = new System.Diagnostics.ProcessStartInfo(url)
            {
                UseShellExecute = true
            };
            System.Diagnostics.Process.Start(sInfo);
        }

        private void главнаяСтраницаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainView.goURL(null);
        }

        private void форумToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainView.goURL("http://www.ember-realm.example/forum/");
        }

        private void Перезапуск_Flash_menu_item_Click(object sender, EventArgs e)
        {
            // Restarting reuses StartFlash, so the old player is disposed, a new one takes its
            // place and geometry, and the movie is loaded again.
            this.StartFlash();
        }

        private void регистрацияToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainView.goURL("http://www.ember-realm.example/index.php?do=register");
        }

        private void частоЗадаваемыеВопросыToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MainView.goURL("http://www.ember-realm.example/faq.html");
        }

        private void оПрограммеToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            using (Form form = new AboutBox())
                form.ShowDialog(this);
        }

        private void вызовТехподдержкиToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            MainView.goURL("mailto:support@ember-realm.example");
        }

        #endregion Event Handling 

        #region Methods (2) 

        // Private Methods (2) 

        private void StartFlash()
        {
            try
            {
                this.CreateFlash();

                int version = this.flashPlayer_.FlashVersion();

                // Versions below this threshold throw an error stating the required Flash Player
                // version.
                if (version < 589824)
                    throw new System.Exception("Для игры необходим Flash Player версии 9 и выше.");

                this.LoadGame();
            }
            catch (COMException exc)
            {
                if (exc.ErrorCode == -2147221164)   // Class not registered; Flash not installed
                    throw new System.Exception("Adobe Flash Player должен быть установлен для запуска этой игры.");

                // Other COM errors are rethrown as a general initialization error, with the
                // original exception kept as the inner exception.
                throw new System.Exception("Ошибка при инициализации Adobe Flash Player убедитесь в его правильной установке.", exc);
            }
        }

        private void CreateFlash()
        {
            this.SuspendLayout();

            // On a restart, the old player's geometry is saved before it is disposed, so the
            // replacement appears where the old one was.
            if (this.flashPlayer_ != null)
            {
                this.last_location_ = this.flashPlayer_.Location;
                this.last_size_ = this.flashPlayer_.Size;
                this.Controls.Remove(this.flashPlayer_);
                this.flashPlayer_.Dispose();
            }

            this.flashPlayer_ = new AxShockwaveFlashObjects.AxShockwaveFlash();

            this.flashPlayer_.BeginInit();
            this.flashPlayer_.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flashPlayer_.Enabled = true;
            // The initial ActiveX state comes from the form's resources. It is assigned between
            // BeginInit and EndInit, as the control is configured and added before initialization
            // completes.
            this.flashPlayer_.OcxState = (System.Windows.Forms.AxHost.State)this.resources_.GetObject("flashPlayer_.OcxState");
            this.flashPlayer_.Location = this.last_location_;
            this.flashPlayer_.Size = this.last_size_;
            this.flashPlayer_.TabIndex = 0;
            this.flashPlayer_.ContainingControl = this;
            this.Controls.Add(this.flashPlayer_);
            this.flashPlayer_.EndInit();

            System.GC.Collect();

            this.ResumeLayout(true);
        }

        private void LoadGame()
        {
            // The path is built from the working directory captured when the form was created, not
            // from the executable's folder.
            String local = this.current_directory_ + @"\res\main.swf";

            if (!File.Exists(local)) {
                throw new System.Exception(String.Format("Can't locate swf main module!\nIt must be in \"{0}\"", local));
            }

            this.flashPlayer_.LoadMovie(0, local);
            this.flashPlayer_.SetVariable("var_host", GlobalSettings.Instance().data.server_host_);
            this.flashPlayer_.SetVariable("var_port", GlobalSettings.Instance().data.server_port_);
            // The login poll is re-armed only after the movie is loaded and the connection
            // variables are set.
            this.check_name_ = true;
        }

    
        #endregion Methods 

        #region Fields (6) 

        private AxShockwaveFlashObjects.AxShockwaveFlash flashPlayer_;
        private System.Windows.Forms.Timer timer_;

        /// <summary>
        /// Resources are read from MainView's own resource file, the same source the designer uses
        /// for the icon.
        /// </summary>
        private ResourceManager resources_ = new ResourceManager(typeof(MainView));
        private String current_directory_ = Directory.GetCurrentDirectory();

        private Size     last_window_size_;
        private Point    last_window_location_;

        /// <summary>
        /// Player geometry shared by CreateFlash and the full-screen toggle. It starts as the
        /// hidden panel's bounds, (0,24) with size 1049×718.
        /// </summary>
        private Size     last_size_;
        private Point    last_location_;

        private bool     check_name_   = false;
        private bool     full_screen_  = false;

        #endregion Fields
    }
}
