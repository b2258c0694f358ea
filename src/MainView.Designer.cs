namespace ClientLoader
{
    partial class MainView
    {
        private System.ComponentModel.Container components;

        private System.Windows.Forms.Panel panel_proxy_;
        private System.Windows.Forms.MenuStrip mainMenu_;
        private System.Windows.Forms.ToolStripMenuItem strip_menu_item_site_;
        private System.Windows.Forms.ToolStripMenuItem Перезапуск_Flash_menu_item_;
        private System.Windows.Forms.ToolStripMenuItem главнаяСтраницаToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem форумToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem профильToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem помощьToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem частоЗадаваемыеВопросыToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem вызовТехподдержкиToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem оПрограммеToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem регистрацияToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this.panel_proxy_ = new System.Windows.Forms.Panel();
            this.mainMenu_ = new System.Windows.Forms.MenuStrip();
            this.strip_menu_item_site_ = new System.Windows.Forms.ToolStripMenuItem();
            this.главнаяСтраницаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.регистрацияToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.форумToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.профильToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Перезапуск_Flash_menu_item_ = new System.Windows.Forms.ToolStripMenuItem();
            this.помощьToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.частоЗадаваемыеВопросыToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.вызовТехподдержкиToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.оПрограммеToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu_.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_proxy_
            // 
            this.panel_proxy_.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_proxy_.Enabled = false;
            this.panel_proxy_.Location = new System.Drawing.Point(0, 24);
            this.panel_proxy_.Name = "panel_proxy_";
            this.panel_proxy_.Size = new System.Drawing.Size(1049, 718);
            this.panel_proxy_.TabIndex = 2;
            this.panel_proxy_.Visible = false;
            // 
            // mainMenu_
            // 
            this.mainMenu_.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.mainMenu_.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.strip_menu_item_site_,
            this.Перезапуск_Flash_menu_item_,
            this.помощьToolStripMenuItem1});
            this.mainMenu_.Location = new System.Drawing.Point(0, 0);
            this.mainMenu_.Name = "mainMenu_";
            this.mainMenu_.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mainMenu_.Size = new System.Drawing.Size(1049, 24);
            this.mainMenu_.TabIndex = 3;
            // 
            // strip_menu_item_site_
            // 
            this.strip_menu_item_site_.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.главнаяСтраницаToolStripMenuItem,
            this.регистрацияToolStripMenuItem,
            this.форумToolStripMenuItem1,
            this.профильToolStripMenuItem1});
            this.strip_menu_item_site_.Name = "strip_menu_item_site_";
            this.strip_menu_item_site_.Size = new System.Drawing.Size(103, 20);
            this.strip_menu_item_site_.Text = "Сайт Ember-Realm";
            // 
            // главнаяСтраницаToolStripMenuItem
            // 
            this.главнаяСтраницаToolStripMenuItem.Name = "главнаяСтраницаToolStripMenuItem";
            this.главнаяСтраницаToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.главнаяСтраницаToolStripMenuItem.Text = "Главная страница";
            this.главнаяСтраницаToolStripMenuItem.Click += new System.EventHandler(this.главнаяСтраницаToolStripMenuItem_Click);
            // 
            // регистрацияToolStripMenuItem
            // 
            this.регистрацияToolStripMenuItem.Name = "регистрацияToolStripMenuItem";
            this.регистрацияToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.регистрацияToolStripMenuItem.Text = "Регистрация";
            this.регистрацияToolStripMenuItem.Click += new System.EventHandler(this.регистрацияToolStripMenuItem_Click);
            // 
            // форумToolStripMenuItem1
            // 
            this.форумToolStripMenuItem1.Name = "форумToolStripMenuItem1";
            this.форумToolStripMenuItem1.Size = new System.Drawing.Size(169, 22);
            this.форумToolStripMenuItem1.Text = "Форум";
            this.форумToolStripMenuItem1.Click += new System.EventHandler(this.форумToolStripMenuItem_Click);
            // 
            // профильToolStripMenuItem1
            // 
            this.профильToolStripMenuItem1.Enabled = false;
            this.профильToolStripMenuItem1.Name = "профильToolStripMenuItem1";
            this.профильToolStripMenuItem1.Size = new System.Drawing.Size(169, 22);
            this.профильToolStripMenuItem1.Text = "Профиль";
            // 
            // Перезапуск_Flash_menu_item_
            // 
            this.Перезапуск_Flash_menu_item_.Name = "Перезапуск_Flash_menu_item_";
            this.Перезапуск_Flash_menu_item_.Size = new System.Drawing.Size(108, 20);
            this.Перезапуск_Flash_menu_item_.Text = "Перезапуск Flash";
            this.Перезапуск_Flash_menu_item_.Click += new System.EventHandler(this.Перезапуск_Flash_menu_item_Click);
            // 
            // помощьToolStripMenuItem1
            // 
            this.помощьToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.частоЗадаваемыеВопросыToolStripMenuItem1,
            this.вызовТехподдержкиToolStripMenuItem1,
            this.оПрограммеToolStripMenuItem1});
            this.помощьToolStripMenuItem1.Name = "помощьToolStripMenuItem1";
            this.помощьToolStripMenuItem1.Size = new System.Drawing.Size(62, 20);
            this.помощьToolStripMenuItem1.Text = "Помощь";
            // 
            // частоЗадаваемыеВопросыToolStripMenuItem1
            // 
            this.частоЗадаваемыеВопросыToolStripMenuItem1.Name = "частоЗадаваемыеВопросыToolStripMenuItem1";
            this.частоЗадаваемыеВопросыToolStripMenuItem1.Size = new System.Drawing.Size(222, 22);
            this.частоЗадаваемыеВопросыToolStripMenuItem1.Text = "Часто задаваемые вопросы";
            this.частоЗадаваемыеВопросыToolStripMenuItem1.Click += new System.EventHandler(this.частоЗадаваемыеВопросыToolStripMenuItem1_Click);
            // 
            // вызовТехподдержкиToolStripMenuItem1
            // 
            this.вызовТехподдержкиToolStripMenuItem1.Name = "вызовТехподдержкиToolStripMenuItem1";
            this.вызовТехподдержкиToolStripMenuItem1.Size = new System.Drawing.Size(222, 22);
            this.вызовТехподдержкиToolStripMenuItem1.Text = "Сообщить о проблемах";
            this.вызовТехподдержкиToolStripMenuItem1.Click += new System.EventHandler(this.вызовТехподдержкиToolStripMenuItem1_Click);
            // 
            // оПрограммеToolStripMenuItem1
            // 
            this.оПрограммеToolStripMenuItem1.Name = "оПрограммеToolStripMenuItem1";
            this.оПрограммеToolStripMenuItem1.Size = new System.Drawing.Size(222, 22);
            this.оПрограммеToolStripMenuItem1.Text = "О программе";
            this.оПрограммеToolStripMenuItem1.Click += new System.EventHandler(this.оПрограммеToolStripMenuItem1_Click);
            // 
            // MainView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(1049, 742);
            this.Controls.Add(this.panel_proxy_);
            this.Controls.Add(this.mainMenu_);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.mainMenu_;
            this.Name = "MainView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Клиент Ember-Realm";
            this.mainMenu_.ResumeLayout(false);
            this.mainMenu_.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
