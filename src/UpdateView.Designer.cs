namespace ClientLoader
{
    partial class UpdateView
    {
        private System.ComponentModel.Container components;

        private System.Windows.Forms.TextBox log_;
        private System.Windows.Forms.Label label_jobs_;
        private System.Windows.Forms.Label label_resource_;
        private System.Windows.Forms.ProgressBar progress_;
        private System.Windows.Forms.Label label_bytes_;
        private System.Windows.Forms.Button button_check_;
        private System.Windows.Forms.Button button_cancel_;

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
            this.log_ = new System.Windows.Forms.TextBox();
            this.label_jobs_ = new System.Windows.Forms.Label();
            this.label_resource_ = new System.Windows.Forms.Label();
            this.progress_ = new System.Windows.Forms.ProgressBar();
            this.label_bytes_ = new System.Windows.Forms.Label();
            this.button_check_ = new System.Windows.Forms.Button();
            this.button_cancel_ = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // log_
            // 
            this.log_.Location = new System.Drawing.Point(12, 12);
            this.log_.Multiline = true;
            this.log_.Name = "log_";
            this.log_.ReadOnly = true;
            this.log_.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.log_.Size = new System.Drawing.Size(460, 220);
            this.log_.TabIndex = 0;
            // 
            // label_jobs_
            // 
            this.label_jobs_.Location = new System.Drawing.Point(12, 240);
            this.label_jobs_.Name = "label_jobs_";
            this.label_jobs_.Size = new System.Drawing.Size(150, 20);
            this.label_jobs_.TabIndex = 1;
            // 
            // label_resource_
            // 
            this.label_resource_.Location = new System.Drawing.Point(170, 240);
            this.label_resource_.Name = "label_resource_";
            this.label_resource_.Size = new System.Drawing.Size(302, 20);
            this.label_resource_.TabIndex = 2;
            // 
            // progress_
            // 
            this.progress_.Location = new System.Drawing.Point(12, 265);
            this.progress_.Name = "progress_";
            this.progress_.Size = new System.Drawing.Size(300, 20);
            this.progress_.TabIndex = 3;
            // 
            // label_bytes_
            // 
            this.label_bytes_.Location = new System.Drawing.Point(320, 265);
            this.label_bytes_.Name = "label_bytes_";
            this.label_bytes_.Size = new System.Drawing.Size(152, 20);
            this.label_bytes_.TabIndex = 4;
            // 
            // button_check_
            // 
            this.button_check_.Location = new System.Drawing.Point(316, 295);
            this.button_check_.Name = "button_check_";
            this.button_check_.Size = new System.Drawing.Size(75, 23);
            this.button_check_.TabIndex = 5;
            this.button_check_.Text = "Проверить";
            this.button_check_.Click += new System.EventHandler(this.button_check__Click);
            // 
            // button_cancel_
            // 
            this.button_cancel_.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel_.Location = new System.Drawing.Point(397, 295);
            this.button_cancel_.Name = "button_cancel_";
            this.button_cancel_.Size = new System.Drawing.Size(75, 23);
            this.button_cancel_.TabIndex = 6;
            this.button_cancel_.Text = "Отмена";
            // 
            // UpdateView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button_cancel_;
            this.ClientSize = new System.Drawing.Size(484, 330);
            this.Controls.Add(this.log_);
            this.Controls.Add(this.label_jobs_);
            this.Controls.Add(this.label_resource_);
            this.Controls.Add(this.progress_);
            this.Controls.Add(this.label_bytes_);
            this.Controls.Add(this.button_check_);
            this.Controls.Add(this.button_cancel_);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "UpdateView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Клиент Ember-Realm: обновление";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
