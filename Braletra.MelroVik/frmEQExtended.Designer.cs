namespace Braletra.MelroVik
{
    partial class frmEQExtended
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxGainSettings = new System.Windows.Forms.GroupBox();
            this.lblRightCh = new System.Windows.Forms.Label();
            this.lblLeftCh = new System.Windows.Forms.Label();
            this.eqGainRight = new Braletra.Core.UserControls.Base.SingleEQ();
            this.controlAllGainLevel = new Braletra.MelroVik.UserControls.ControlAll();
            this.eqGainLeft = new Braletra.Core.UserControls.Base.SingleEQ();
            this.lblQ = new System.Windows.Forms.Label();
            this.lblFC = new System.Windows.Forms.Label();
            this.lblHz = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.txtFC = new Braletra.Core.CustomControls.CustomNumericTextBox();
            this.txtQ = new Braletra.Core.CustomControls.CustomFloatTextBox();
            this.controllQ = new Braletra.MelroVik.UserControls.ControlAll();
            this.controlFC = new Braletra.MelroVik.UserControls.ControlAll();
            this.btnReset = new System.Windows.Forms.Button();
            this.groupBoxGainSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxGainSettings
            // 
            this.groupBoxGainSettings.Controls.Add(this.lblRightCh);
            this.groupBoxGainSettings.Controls.Add(this.lblLeftCh);
            this.groupBoxGainSettings.Controls.Add(this.eqGainRight);
            this.groupBoxGainSettings.Controls.Add(this.controlAllGainLevel);
            this.groupBoxGainSettings.Controls.Add(this.eqGainLeft);
            this.groupBoxGainSettings.Location = new System.Drawing.Point(12, 12);
            this.groupBoxGainSettings.Name = "groupBoxGainSettings";
            this.groupBoxGainSettings.Size = new System.Drawing.Size(245, 220);
            this.groupBoxGainSettings.TabIndex = 0;
            this.groupBoxGainSettings.TabStop = false;
            this.groupBoxGainSettings.Text = "groupBox1";
            // 
            // lblRightCh
            // 
            this.lblRightCh.Location = new System.Drawing.Point(126, 199);
            this.lblRightCh.Name = "lblRightCh";
            this.lblRightCh.Size = new System.Drawing.Size(86, 18);
            this.lblRightCh.TabIndex = 10;
            this.lblRightCh.Text = "Right channel";
            this.lblRightCh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLeftCh
            // 
            this.lblLeftCh.Location = new System.Drawing.Point(34, 199);
            this.lblLeftCh.Name = "lblLeftCh";
            this.lblLeftCh.Size = new System.Drawing.Size(86, 18);
            this.lblLeftCh.TabIndex = 9;
            this.lblLeftCh.Text = "Left channel";
            this.lblLeftCh.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // eqGainRight
            // 
            this.eqGainRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.eqGainRight.Location = new System.Drawing.Point(157, 19);
            this.eqGainRight.Name = "eqGainRight";
            this.eqGainRight.Size = new System.Drawing.Size(26, 180);
            this.eqGainRight.TabIndex = 2;
            // 
            // controlAllGainLevel
            // 
            this.controlAllGainLevel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlAllGainLevel.Location = new System.Drawing.Point(110, 83);
            this.controlAllGainLevel.Name = "controlAllGainLevel";
            this.controlAllGainLevel.Size = new System.Drawing.Size(27, 49);
            this.controlAllGainLevel.TabIndex = 1;
            // 
            // eqGainLeft
            // 
            this.eqGainLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.eqGainLeft.Location = new System.Drawing.Point(65, 19);
            this.eqGainLeft.Name = "eqGainLeft";
            this.eqGainLeft.Size = new System.Drawing.Size(26, 180);
            this.eqGainLeft.TabIndex = 0;
            // 
            // lblQ
            // 
            this.lblQ.AutoSize = true;
            this.lblQ.Location = new System.Drawing.Point(274, 69);
            this.lblQ.Name = "lblQ";
            this.lblQ.Size = new System.Drawing.Size(18, 13);
            this.lblQ.TabIndex = 4;
            this.lblQ.Text = "Q:";
            this.lblQ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFC
            // 
            this.lblFC.AutoSize = true;
            this.lblFC.Location = new System.Drawing.Point(274, 139);
            this.lblFC.Name = "lblFC";
            this.lblFC.Size = new System.Drawing.Size(23, 13);
            this.lblFC.TabIndex = 5;
            this.lblFC.Text = "FC:";
            this.lblFC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHz
            // 
            this.lblHz.AutoSize = true;
            this.lblHz.Location = new System.Drawing.Point(439, 139);
            this.lblHz.Name = "lblHz";
            this.lblHz.Size = new System.Drawing.Size(20, 13);
            this.lblHz.TabIndex = 8;
            this.lblHz.Text = "Hz";
            this.lblHz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnBack
            // 
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(416, 201);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(81, 31);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // txtFC
            // 
            this.txtFC.Location = new System.Drawing.Point(342, 136);
            this.txtFC.Name = "txtFC";
            this.txtFC.Size = new System.Drawing.Size(95, 20);
            this.txtFC.TabIndex = 3;
            this.txtFC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtFC.Leave += new System.EventHandler(this.txtFC_Leave);
            // 
            // txtQ
            // 
            this.txtQ.Location = new System.Drawing.Point(342, 66);
            this.txtQ.Name = "txtQ";
            this.txtQ.Size = new System.Drawing.Size(95, 20);
            this.txtQ.TabIndex = 1;
            this.txtQ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtQ.Leave += new System.EventHandler(this.txtQ_Leave);
            // 
            // controllQ
            // 
            this.controllQ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controllQ.Location = new System.Drawing.Point(470, 48);
            this.controllQ.Name = "controllQ";
            this.controllQ.Size = new System.Drawing.Size(27, 49);
            this.controllQ.TabIndex = 2;
            // 
            // controlFC
            // 
            this.controlFC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.controlFC.Location = new System.Drawing.Point(470, 118);
            this.controlFC.Name = "controlFC";
            this.controlFC.Size = new System.Drawing.Size(27, 49);
            this.controlFC.TabIndex = 4;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(304, 201);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(81, 31);
            this.btnReset.TabIndex = 5;
            this.btnReset.Text = "Reset";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // frmEQExtended
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnBack;
            this.ClientSize = new System.Drawing.Size(509, 244);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.controlFC);
            this.Controls.Add(this.controllQ);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblHz);
            this.Controls.Add(this.txtFC);
            this.Controls.Add(this.txtQ);
            this.Controls.Add(this.lblFC);
            this.Controls.Add(this.lblQ);
            this.Controls.Add(this.groupBoxGainSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmEQExtended";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmEQExtended";
            this.groupBoxGainSettings.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Braletra.Core.UserControls.Base.SingleEQ eqGainLeft;
        private Braletra.Core.UserControls.Base.SingleEQ eqGainRight;
        private Braletra.MelroVik.UserControls.ControlAll controlAllGainLevel;
        private System.Windows.Forms.GroupBox groupBoxGainSettings;
        private System.Windows.Forms.Label lblQ;
        private System.Windows.Forms.Label lblFC;
        private Braletra.Core.CustomControls.CustomFloatTextBox txtQ;
        private Braletra.Core.CustomControls.CustomNumericTextBox txtFC;
        private System.Windows.Forms.Label lblHz;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblLeftCh;
        private System.Windows.Forms.Label lblRightCh;
        private Braletra.MelroVik.UserControls.ControlAll controllQ;
        private Braletra.MelroVik.UserControls.ControlAll controlFC;
        private System.Windows.Forms.Button btnReset;
    }
}
