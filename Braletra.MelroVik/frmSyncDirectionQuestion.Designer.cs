namespace Braletra.MelroVik
{
    partial class frmSyncDirectionQuestion
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btn2Amp = new System.Windows.Forms.Button();
            this.btn2App = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblDirection = new System.Windows.Forms.Label();
            this.btnOffline = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn2Amp
            // 
            this.btn2Amp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn2Amp.Location = new System.Drawing.Point(30, 144);
            this.btn2Amp.Name = "btn2Amp";
            this.btn2Amp.Size = new System.Drawing.Size(116, 48);
            this.btn2Amp.TabIndex = 0;
            this.btn2Amp.Text = "button1";
            this.btn2Amp.UseVisualStyleBackColor = true;
            this.btn2Amp.Click += new System.EventHandler(this.btn2Amp_Click);
            // 
            // btn2App
            // 
            this.btn2App.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn2App.Location = new System.Drawing.Point(164, 144);
            this.btn2App.Name = "btn2App";
            this.btn2App.Size = new System.Drawing.Size(116, 48);
            this.btn2App.TabIndex = 1;
            this.btn2App.Text = "button2";
            this.btn2App.UseVisualStyleBackColor = true;
            this.btn2App.Click += new System.EventHandler(this.btn2App_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(69, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(289, 94);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "An amplifier has been detected. Please select the direction of the data copy process below.";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDirection
            // 
            this.lblDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDirection.Location = new System.Drawing.Point(1, 120);
            this.lblDirection.Name = "lblDirection";
            this.lblDirection.Size = new System.Drawing.Size(426, 21);
            this.lblDirection.TabIndex = 3;
            this.lblDirection.Text = "direction";
            this.lblDirection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnOffline
            // 
            this.btnOffline.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOffline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOffline.Location = new System.Drawing.Point(298, 144);
            this.btnOffline.Name = "btnOffline";
            this.btnOffline.Size = new System.Drawing.Size(116, 48);
            this.btnOffline.TabIndex = 4;
            this.btnOffline.Text = "button2";
            this.btnOffline.UseVisualStyleBackColor = true;
            this.btnOffline.Click += new System.EventHandler(this.btnOffline_Click);
            // 
            // frmSyncDirectionQuestion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 204);
            this.Controls.Add(this.btnOffline);
            this.Controls.Add(this.lblDirection);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.btn2App);
            this.Controls.Add(this.btn2Amp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSyncDirectionQuestion";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btn2Amp;
        private System.Windows.Forms.Button btn2App;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblDirection;
        private System.Windows.Forms.Button btnOffline;
    }
}
