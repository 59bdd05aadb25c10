namespace Braletra.MelroVik.UserControls
{
    partial class SingleParaEQ
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lblType = new System.Windows.Forms.Label();
            this.lblFc = new System.Windows.Forms.Label();
            this.lblQ = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblSlewRate = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBW = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.txtGain = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtQ = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtFC = new Braletra.Core.CustomControls.CustomNumericTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new System.Drawing.Point(3, 24);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(59, 17);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.Text = "Enable";
            this.chkEnable.UseVisualStyleBackColor = true;
            this.chkEnable.CheckedChanged += new System.EventHandler(this.chkEnable_CheckedChanged);
            // 
            // cmbType
            // 
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Items.AddRange(new object[] {
            "High Shelf",
            "Low Shelf",
            "Notch",
            "Add. High Pass 6dB",
            "Add. High Pass 12dB",
            "Add. Low Pass 6dB",
            "Add. Low Pass 12dB"});
            this.cmbType.Location = new System.Drawing.Point(68, 24);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(130, 21);
            this.cmbType.TabIndex = 1;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(65, 3);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(34, 13);
            this.lblType.TabIndex = 2;
            this.lblType.Text = "Type:";
            // 
            // lblFc
            // 
            this.lblFc.AutoSize = true;
            this.lblFc.Location = new System.Drawing.Point(197, 3);
            this.lblFc.Name = "lblFc";
            this.lblFc.Size = new System.Drawing.Size(44, 13);
            this.lblFc.TabIndex = 5;
            this.lblFc.Text = "Fc [Hz]:";
            // 
            // lblQ
            // 
            this.lblQ.AutoSize = true;
            this.lblQ.Location = new System.Drawing.Point(358, 3);
            this.lblQ.Name = "lblQ";
            this.lblQ.Size = new System.Drawing.Size(18, 13);
            this.lblQ.TabIndex = 12;
            this.lblQ.Text = "Q:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(414, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // lblSlewRate
            // 
            this.lblSlewRate.AutoSize = true;
            this.lblSlewRate.Location = new System.Drawing.Point(250, 3);
            this.lblSlewRate.Name = "lblSlewRate";
            this.lblSlewRate.Size = new System.Drawing.Size(23, 13);
            this.lblSlewRate.TabIndex = 20;
            this.lblSlewRate.Text = "dB:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(302, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 23;
            this.label1.Text = "BW [Hz]:";
            // 
            // txtBW
            // 
            this.txtBW.Location = new System.Drawing.Point(305, 25);
            this.txtBW.Name = "txtBW";
            this.txtBW.Size = new System.Drawing.Size(51, 20);
            this.txtBW.TabIndex = 4;
            this.txtBW.Text = "100";
            this.txtBW.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBW.Leave += new System.EventHandler(this.txtBW_Leave);
            // 
            // txtGain
            // 
            this.txtGain.Location = new System.Drawing.Point(253, 25);
            this.txtGain.Name = "txtGain";
            this.txtGain.Size = new System.Drawing.Size(50, 20);
            this.txtGain.TabIndex = 3;
            this.txtGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGain.Leave += new System.EventHandler(this.txtGain_Leave);
            // 
            // txtQ
            // 
            this.txtQ.Location = new System.Drawing.Point(358, 25);
            this.txtQ.Name = "txtQ";
            this.txtQ.Size = new System.Drawing.Size(50, 20);
            this.txtQ.TabIndex = 5;
            this.txtQ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQ.Leave += new System.EventHandler(this.txtQ_Leave);
            // 
            // txtFC
            // 
            this.txtFC.Location = new System.Drawing.Point(200, 25);
            this.txtFC.Name = "txtFC";
            this.txtFC.Size = new System.Drawing.Size(51, 20);
            this.txtFC.TabIndex = 2;
            this.txtFC.Text = "100";
            this.txtFC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFC.Leave += new System.EventHandler(this.txtFC_Leave);
            // 
            // SingleParaEQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtBW);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtGain);
            this.Controls.Add(this.lblSlewRate);
            this.Controls.Add(this.txtQ);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.lblQ);
            this.Controls.Add(this.txtFC);
            this.Controls.Add(this.lblFc);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.chkEnable);
            this.Name = "SingleParaEQ";
            this.Size = new System.Drawing.Size(462, 57);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox chkEnable;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblFc;
        private Braletra.Core.CustomControls.CustomNumericTextBox txtFC;
        private System.Windows.Forms.Label lblQ;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Braletra.Core.CustomControls.CustomFloatTextBox txtQ;
        private System.Windows.Forms.Label lblSlewRate;
        private Braletra.Core.CustomControls.CustomFloatTextBox txtGain;
        private Braletra.Core.CustomControls.CustomNumericTextBox txtBW;
        private System.Windows.Forms.Label label1;
    }
}
