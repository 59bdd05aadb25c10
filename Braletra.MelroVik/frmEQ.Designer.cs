namespace Braletra.MelroVik
{
    partial class frmEQ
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
            this.tPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblRightChannel = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.btnPreset1 = new System.Windows.Forms.Button();
            this.btnPreset2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tPanel
            // 
            this.tPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tPanel.ColumnCount = 30;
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
            this.tPanel.Location = new System.Drawing.Point(-2, 0);
            this.tPanel.Margin = new System.Windows.Forms.Padding(0);
            this.tPanel.Name = "tPanel";
            this.tPanel.RowCount = 6;
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 191F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 191F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tPanel.Size = new System.Drawing.Size(1020, 526);
            this.tPanel.TabIndex = 0;
            // 
            // lblRightChannel
            // 
            this.lblRightChannel.Location = new System.Drawing.Point(0, 528);
            this.lblRightChannel.Name = "lblRightChannel";
            this.lblRightChannel.Size = new System.Drawing.Size(1013, 16);
            this.lblRightChannel.TabIndex = 1;
            this.lblRightChannel.Text = "lblRightChannel";
            this.lblRightChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(932, 532);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(81, 31);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(0, 547);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(1013, 16);
            this.lblCopyright.TabIndex = 3;
            this.lblCopyright.Text = "lblCopyright";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnPreset1
            // 
            this.btnPreset1.Location = new System.Drawing.Point(12, 532);
            this.btnPreset1.Name = "btnPreset1";
            this.btnPreset1.Size = new System.Drawing.Size(87, 30);
            this.btnPreset1.TabIndex = 4;
            this.btnPreset1.Text = "Preset &1";
            this.btnPreset1.UseVisualStyleBackColor = true;
            this.btnPreset1.Click += new System.EventHandler(this.btnPreset1_Click);
            // 
            // btnPreset2
            // 
            this.btnPreset2.Location = new System.Drawing.Point(105, 533);
            this.btnPreset2.Name = "btnPreset2";
            this.btnPreset2.Size = new System.Drawing.Size(87, 30);
            this.btnPreset2.TabIndex = 5;
            this.btnPreset2.Text = "Preset &2";
            this.btnPreset2.UseVisualStyleBackColor = true;
            this.btnPreset2.Click += new System.EventHandler(this.btnPreset2_Click);
            // 
            // frmEQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1014, 566);
            this.Controls.Add(this.btnPreset2);
            this.Controls.Add(this.btnPreset1);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblRightChannel);
            this.Controls.Add(this.tPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEQ";
            this.Opacity = 0.99D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Equalizing";
            this.Load += new System.EventHandler(this.frmEQ_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tPanel;
        private System.Windows.Forms.Label lblRightChannel;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Button btnPreset1;
        private System.Windows.Forms.Button btnPreset2;
    }
}
