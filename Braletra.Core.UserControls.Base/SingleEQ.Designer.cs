namespace Braletra.Core.UserControls.Base
{
    partial class SingleEQ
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.scrollBar = new Braletra.Core.CustomControls.CustomVScrollBar();
            this.lblValue = new System.Windows.Forms.Label();
            this.lblFC = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.scrollBar);
            this.panel1.Location = new System.Drawing.Point(0, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 142);
            this.panel1.TabIndex = 0;
            // 
            // scrollBar
            // 
            this.scrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); 
            this.scrollBar.LargeChange = 200;
            this.scrollBar.Location = new System.Drawing.Point(4, 4);
            this.scrollBar.Maximum = 2620;
            this.scrollBar.Name = "scrollBar";
            this.scrollBar.Size = new System.Drawing.Size(16, 134);
            this.scrollBar.SmallChange = 100;
            this.scrollBar.TabIndex = 0;
            this.scrollBar.TabStop = true;
            this.scrollBar.Value = 1280;
            this.scrollBar.ValueChanged += new System.EventHandler(this.scrollBar_ValueChanged);
            this.scrollBar.Leave += new System.EventHandler(this.scrollBar_Leave);
            this.scrollBar.Enter += new System.EventHandler(this.scrollBar_Enter);
            this.scrollBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scrollBar_KeyDown);
            // 
            // lblValue
            // 
            this.lblValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblValue.Location = new System.Drawing.Point(0, 0);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(24, 14);
            this.lblValue.TabIndex = 1;
            this.lblValue.Text = "0";
            this.lblValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblFC
            // 
            this.lblFC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFC.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            this.lblFC.Location = new System.Drawing.Point(-2, 156);
            this.lblFC.Name = "lblFC";
            this.lblFC.Size = new System.Drawing.Size(30, 23);
            this.lblFC.TabIndex = 2;
            this.lblFC.Text = "20000\r\nHz";
            this.lblFC.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SingleEQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblFC);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.panel1);
            this.Name = "SingleEQ";
            this.Size = new System.Drawing.Size(24, 180);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        //Control defines
        private System.Windows.Forms.Panel panel1;
        private Braletra.Core.CustomControls.CustomVScrollBar scrollBar;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.Label lblFC;
    }
}
