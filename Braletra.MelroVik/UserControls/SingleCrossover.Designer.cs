namespace Braletra.MelroVik.UserControls
{
    partial class SingleCrossover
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
            this.lblSlewRate = new System.Windows.Forms.Label();
            this.cmbSlewRate = new System.Windows.Forms.ComboBox();
            this.lblQ = new System.Windows.Forms.Label();
            this.cmbQ = new System.Windows.Forms.ComboBox();
            this.txtQ = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.txtFC = new Braletra.Core.CustomControls.CustomNumericTextBox();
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
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Items.AddRange(new object[] {
            "High Pass",
            "Low Pass"});
            this.cmbType.Location = new System.Drawing.Point(70, 24);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(100, 21);
            this.cmbType.TabIndex = 1;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(67, 3);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(34, 13);
            this.lblType.TabIndex = 6;
            this.lblType.Text = "Type:";
            // 
            // lblFc
            // 
            this.lblFc.AutoSize = true;
            this.lblFc.Location = new System.Drawing.Point(177, 3);
            this.lblFc.Name = "lblFc";
            this.lblFc.Size = new System.Drawing.Size(44, 13);
            this.lblFc.TabIndex = 7;
            this.lblFc.Text = "Fc [Hz]:";
            // 
            // lblSlewRate
            // 
            this.lblSlewRate.AutoSize = true;
            this.lblSlewRate.Location = new System.Drawing.Point(242, 3);
            this.lblSlewRate.Name = "lblSlewRate";
            this.lblSlewRate.Size = new System.Drawing.Size(37, 13);
            this.lblSlewRate.TabIndex = 8;
            this.lblSlewRate.Text = "Slope:";
            // 
            // cmbSlewRate
            // 
            this.cmbSlewRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSlewRate.FormattingEnabled = true;
            this.cmbSlewRate.Items.AddRange(new object[] {
            "6 dB",
            "12 dB",
            "18 dB",
            "24 dB"});
            this.cmbSlewRate.Location = new System.Drawing.Point(245, 24);
            this.cmbSlewRate.Name = "cmbSlewRate";
            this.cmbSlewRate.Size = new System.Drawing.Size(70, 21);
            this.cmbSlewRate.TabIndex = 3;
            // 
            // lblQ
            // 
            this.lblQ.AutoSize = true;
            this.lblQ.Location = new System.Drawing.Point(322, 3);
            this.lblQ.Name = "lblQ";
            this.lblQ.Size = new System.Drawing.Size(18, 13);
            this.lblQ.TabIndex = 9;
            this.lblQ.Text = "Q:";
            // 
            // cmbQ
            // 
            this.cmbQ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQ.FormattingEnabled = true;
            this.cmbQ.Items.AddRange(new object[] {
            "Manual",
            "Butterworth small",
            "Bessel",
            "Butterworth",
            "Bell 8 dB",
            "Bell 5 dB"});
            this.cmbQ.Location = new System.Drawing.Point(325, 24);
            this.cmbQ.Name = "cmbQ";
            this.cmbQ.Size = new System.Drawing.Size(120, 21);
            this.cmbQ.TabIndex = 4;
            this.cmbQ.SelectedIndexChanged += new System.EventHandler(this.cmbQ_SelectedIndexChanged);
            // 
            // txtQ
            // 
            this.txtQ.Location = new System.Drawing.Point(455, 25);
            this.txtQ.Name = "txtQ";
            this.txtQ.Size = new System.Drawing.Size(50, 20);
            this.txtQ.TabIndex = 5;
            this.txtQ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQ.Leave += new System.EventHandler(this.txtQ_Leave);
            // 
            // txtFC
            // 
            this.txtFC.Location = new System.Drawing.Point(180, 25);
            this.txtFC.Name = "txtFC";
            this.txtFC.Size = new System.Drawing.Size(55, 20);
            this.txtFC.TabIndex = 2;
            this.txtFC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFC.Leave += new System.EventHandler(this.txtFC_Leave);
            // 
            // SingleCrossover
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtQ);
            this.Controls.Add(this.cmbQ);
            this.Controls.Add(this.lblQ);
            this.Controls.Add(this.cmbSlewRate);
            this.Controls.Add(this.lblSlewRate);
            this.Controls.Add(this.txtFC);
            this.Controls.Add(this.lblFc);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.chkEnable);
            this.Name = "SingleCrossover";
            this.Size = new System.Drawing.Size(661, 53);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox chkEnable;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblFc;
        private Braletra.Core.CustomControls.CustomNumericTextBox txtFC;
        private System.Windows.Forms.Label lblSlewRate;
        private System.Windows.Forms.ComboBox cmbSlewRate;
        private System.Windows.Forms.Label lblQ;
        private System.Windows.Forms.ComboBox cmbQ;
        private Braletra.Core.CustomControls.CustomFloatTextBox txtQ;
    }
}
