namespace Braletra.MelroVik.UserControls
{
    partial class SettingsOverviewControl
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblOSetCaption = new System.Windows.Forms.Label();
            this.btnInputAdjusting = new System.Windows.Forms.Button();
            this.btnCrossover = new System.Windows.Forms.Button();
            this.btnGraphicEQ = new System.Windows.Forms.Button();
            this.btnParamEQ = new System.Windows.Forms.Button();
            this.btnTimeDelay = new System.Windows.Forms.Button();
            this.btnLevel = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblPresent = new System.Windows.Forms.Label();
            this.btnPhaseShift = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOSetCaption
            // 
            this.lblOSetCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOSetCaption.Location = new System.Drawing.Point(0, 10);
            this.lblOSetCaption.Name = "lblOSetCaption";
            this.lblOSetCaption.Size = new System.Drawing.Size(519, 25);
            this.lblOSetCaption.TabIndex = 0;
            this.lblOSetCaption.Text = "Application with normal input";
            this.lblOSetCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnInputAdjusting
            // 
            this.btnInputAdjusting.Location = new System.Drawing.Point(180, 63);
            this.btnInputAdjusting.Name = "btnInputAdjusting";
            this.btnInputAdjusting.Size = new System.Drawing.Size(158, 46);
            this.btnInputAdjusting.TabIndex = 0;
            this.btnInputAdjusting.Text = "&Input Adjusting";
            this.btnInputAdjusting.UseVisualStyleBackColor = true;
            this.btnInputAdjusting.Click += new System.EventHandler(this.btnInputAdjusting_Click);
            // 
            // btnCrossover
            // 
            this.btnCrossover.Location = new System.Drawing.Point(180, 115);
            this.btnCrossover.Name = "btnCrossover";
            this.btnCrossover.Size = new System.Drawing.Size(158, 46);
            this.btnCrossover.TabIndex = 1;
            this.btnCrossover.Text = "&Crossover Settings";
            this.btnCrossover.UseVisualStyleBackColor = true;
            this.btnCrossover.Click += new System.EventHandler(this.btnCrossover_Click);
            // 
            // btnGraphicEQ
            // 
            this.btnGraphicEQ.Location = new System.Drawing.Point(180, 167);
            this.btnGraphicEQ.Name = "btnGraphicEQ";
            this.btnGraphicEQ.Size = new System.Drawing.Size(158, 52);
            this.btnGraphicEQ.TabIndex = 2;
            this.btnGraphicEQ.Text = "&Para-Graphic Equalizing";
            this.btnGraphicEQ.UseVisualStyleBackColor = true;
            this.btnGraphicEQ.Click += new System.EventHandler(this.btnGraphicEQ_Click);
            // 
            // btnParamEQ
            // 
            this.btnParamEQ.Location = new System.Drawing.Point(180, 250);
            this.btnParamEQ.Name = "btnParamEQ";
            this.btnParamEQ.Size = new System.Drawing.Size(158, 46);
            this.btnParamEQ.TabIndex = 3;
            this.btnParamEQ.Text = "&Expert Filters";
            this.btnParamEQ.UseVisualStyleBackColor = true;
            this.btnParamEQ.Click += new System.EventHandler(this.btnParamEQ_Click);
            // 
            // btnTimeDelay
            // 
            this.btnTimeDelay.Location = new System.Drawing.Point(180, 302);
            this.btnTimeDelay.Name = "btnTimeDelay";
            this.btnTimeDelay.Size = new System.Drawing.Size(158, 46);
            this.btnTimeDelay.TabIndex = 4;
            this.btnTimeDelay.Text = "&Time Delay";
            this.btnTimeDelay.UseVisualStyleBackColor = true;
            this.btnTimeDelay.Click += new System.EventHandler(this.btnTimeDelay_Click);
            // 
            // btnLevel
            // 
            this.btnLevel.Location = new System.Drawing.Point(180, 417);
            this.btnLevel.Name = "btnLevel";
            this.btnLevel.Size = new System.Drawing.Size(158, 46);
            this.btnLevel.TabIndex = 6;
            this.btnLevel.Text = "&Level";
            this.btnLevel.UseVisualStyleBackColor = true;
            this.btnLevel.Click += new System.EventHandler(this.btnLevel_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Location = new System.Drawing.Point(89, 478);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(95, 47);
            this.btnLoad.TabIndex = 7;
            this.btnLoad.Text = "L&oad Setting\r";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(208, 478);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(95, 47);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "&Save Setting";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(327, 478);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(95, 47);
            this.btnBack.TabIndex = 9;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblPresent
            // 
            this.lblPresent.Location = new System.Drawing.Point(0, 40);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(519, 13);
            this.lblPresent.TabIndex = 11;
            this.lblPresent.Text = "(Present 1)";
            this.lblPresent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnPhaseShift
            // 
            this.btnPhaseShift.Location = new System.Drawing.Point(180, 354);
            this.btnPhaseShift.Name = "btnPhaseShift";
            this.btnPhaseShift.Size = new System.Drawing.Size(158, 46);
            this.btnPhaseShift.TabIndex = 5;
            this.btnPhaseShift.Text = "P&hase Inversion";
            this.btnPhaseShift.UseVisualStyleBackColor = true;
            this.btnPhaseShift.Click += new System.EventHandler(this.btnPhaseShift_Click);
            // 
            // SettingsOverviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnPhaseShift);
            this.Controls.Add(this.btnParamEQ);
            this.Controls.Add(this.btnGraphicEQ);
            this.Controls.Add(this.lblPresent);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblOSetCaption);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnInputAdjusting);
            this.Controls.Add(this.btnCrossover);
            this.Controls.Add(this.btnLevel);
            this.Controls.Add(this.btnTimeDelay);
            this.Name = "SettingsOverviewControl";
            this.Size = new System.Drawing.Size(519, 540);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblOSetCaption;
        private System.Windows.Forms.Button btnInputAdjusting;
        private System.Windows.Forms.Button btnCrossover;
        private System.Windows.Forms.Button btnGraphicEQ;
        private System.Windows.Forms.Button btnParamEQ;
        private System.Windows.Forms.Button btnTimeDelay;
        private System.Windows.Forms.Button btnLevel;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblPresent;
        private System.Windows.Forms.Button btnPhaseShift;
    }
}
