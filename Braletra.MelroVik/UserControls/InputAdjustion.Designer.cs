namespace Braletra.MelroVik.UserControls
{
    partial class InputAdjustion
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSetting = new System.Windows.Forms.Label();
            this.lblPresent = new System.Windows.Forms.Label();
            this.lblOSCaption = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.tPanel = new System.Windows.Forms.TableLayoutPanel();
            this.groupBoxLevelAdj = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // lblSetting
            // 
            this.lblSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSetting.Location = new System.Drawing.Point(-5, 38);
            this.lblSetting.Name = "lblSetting";
            this.lblSetting.Size = new System.Drawing.Size(740, 35);
            this.lblSetting.TabIndex = 0;
            this.lblSetting.Text = "Input Adjusting";
            this.lblSetting.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPresent
            // 
            this.lblPresent.Location = new System.Drawing.Point(0, 25);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(740, 13);
            this.lblPresent.TabIndex = 13;
            this.lblPresent.Text = "(Present 1)";
            this.lblPresent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOSCaption
            // 
            this.lblOSCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOSCaption.Location = new System.Drawing.Point(0, 0);
            this.lblOSCaption.Name = "lblOSCaption";
            this.lblOSCaption.Size = new System.Drawing.Size(740, 25);
            this.lblOSCaption.TabIndex = 12;
            this.lblOSCaption.Text = "Application with normal input";
            this.lblOSCaption.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnBack
            // 
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(673, 511);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(67, 29);
            this.btnBack.TabIndex = 14;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // tPanel
            // 
            this.tPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tPanel.ColumnCount = 10;
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tPanel.Location = new System.Drawing.Point(177, 149);
            this.tPanel.Name = "tPanel";
            this.tPanel.RowCount = 3;
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tPanel.Size = new System.Drawing.Size(380, 273);
            this.tPanel.TabIndex = 15;
            // 
            // groupBoxLevelAdj
            // 
            this.groupBoxLevelAdj.Location = new System.Drawing.Point(28, 147);
            this.groupBoxLevelAdj.Name = "groupBoxLevelAdj";
            this.groupBoxLevelAdj.Size = new System.Drawing.Size(109, 274);
            this.groupBoxLevelAdj.TabIndex = 16;
            this.groupBoxLevelAdj.TabStop = false;
            this.groupBoxLevelAdj.Text = "groupBox1";
            this.groupBoxLevelAdj.Visible = false;
            // 
            // InputAdjustion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxLevelAdj);
            this.Controls.Add(this.tPanel);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblPresent);
            this.Controls.Add(this.lblOSCaption);
            this.Controls.Add(this.lblSetting);
            this.Name = "InputAdjustion";
            this.Size = new System.Drawing.Size(741, 540);
            this.Load += new System.EventHandler(this.InputAdjustion_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblSetting;
        private System.Windows.Forms.Label lblPresent;
        private System.Windows.Forms.Label lblOSCaption;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.TableLayoutPanel tPanel;
        private System.Windows.Forms.GroupBox groupBoxLevelAdj;
    }
}
