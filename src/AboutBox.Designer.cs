namespace ClientLoader
{
    partial class AboutBox
    {
        private System.ComponentModel.Container components;

        private System.Windows.Forms.Label label_product_;
        private System.Windows.Forms.Label label_version_;
        private System.Windows.Forms.Button button_ok_;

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
            this.label_product_ = new System.Windows.Forms.Label();
            this.label_version_ = new System.Windows.Forms.Label();
            this.button_ok_ = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_product_
            // 
            this.label_product_.Location = new System.Drawing.Point(12, 15);
            this.label_product_.Name = "label_product_";
            this.label_product_.Size = new System.Drawing.Size(250, 20);
            this.label_product_.TabIndex = 0;
            this.label_product_.Text = "Клиент Ember-Realm";
            // 
            // label_version_
            // 
            this.label_version_.Location = new System.Drawing.Point(12, 40);
            this.label_version_.Name = "label_version_";
            this.label_version_.Size = new System.Drawing.Size(250, 20);
            this.label_version_.TabIndex = 1;
            // 
            // button_ok_
            // 
            this.button_ok_.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button_ok_.Location = new System.Drawing.Point(187, 70);
            this.button_ok_.Name = "button_ok_";
            this.button_ok_.Size = new System.Drawing.Size(75, 23);
            this.button_ok_.TabIndex = 2;
            this.button_ok_.Text = "OK";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.button_ok_;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(274, 105);
            this.Controls.Add(this.label_product_);
            this.Controls.Add(this.label_version_);
            this.Controls.Add(this.button_ok_);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "О программе";
            this.ResumeLayout(false);
        }
    }
}
