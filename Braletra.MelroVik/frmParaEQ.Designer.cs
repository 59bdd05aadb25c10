namespace Braletra.MelroVik
{
    partial class frmParaEQ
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
            this.singleParaEQ1 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.singleParaEQ2 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.singleParaEQ3 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.singleParaEQ4 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.singleParaEQ5 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.singleParaEQ6 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.singleParaEQ7 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.singleParaEQ8 = new Braletra.MelroVik.UserControls.SingleParaEQ();
            this.btnBack = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // singleParaEQ1
            // 
            this.singleParaEQ1.Location = new System.Drawing.Point(12, 12);
            this.singleParaEQ1.Name = "singleParaEQ1";
            this.singleParaEQ1.TabIndex = 0;
            // 
            // singleParaEQ2
            // 
            this.singleParaEQ2.Location = new System.Drawing.Point(12, 69);
            this.singleParaEQ2.Name = "singleParaEQ2";
            this.singleParaEQ2.TabIndex = 1;
            // 
            // singleParaEQ3
            // 
            this.singleParaEQ3.Location = new System.Drawing.Point(12, 126);
            this.singleParaEQ3.Name = "singleParaEQ3";
            this.singleParaEQ3.TabIndex = 2;
            // 
            // singleParaEQ4
            // 
            this.singleParaEQ4.Location = new System.Drawing.Point(12, 183);
            this.singleParaEQ4.Name = "singleParaEQ4";
            this.singleParaEQ4.TabIndex = 3;
            // 
            // singleParaEQ5
            // 
            this.singleParaEQ5.Location = new System.Drawing.Point(12, 240);
            this.singleParaEQ5.Name = "singleParaEQ5";
            this.singleParaEQ5.TabIndex = 4;
            // 
            // singleParaEQ6
            // 
            this.singleParaEQ6.Location = new System.Drawing.Point(12, 297);
            this.singleParaEQ6.Name = "singleParaEQ6";
            this.singleParaEQ6.TabIndex = 5;
            // 
            // singleParaEQ7
            // 
            this.singleParaEQ7.Location = new System.Drawing.Point(12, 354);
            this.singleParaEQ7.Name = "singleParaEQ7";
            this.singleParaEQ7.TabIndex = 6;
            // 
            // singleParaEQ8
            // 
            this.singleParaEQ8.Location = new System.Drawing.Point(12, 411);
            this.singleParaEQ8.Name = "singleParaEQ8";
            this.singleParaEQ8.TabIndex = 7;
            // 
            // btnBack
            // 
            this.btnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBack.Location = new System.Drawing.Point(393, 477);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(81, 31);
            this.btnBack.TabIndex = 8;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // frmParaEQ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnBack;
            this.ClientSize = new System.Drawing.Size(486, 520);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.singleParaEQ8);
            this.Controls.Add(this.singleParaEQ7);
            this.Controls.Add(this.singleParaEQ6);
            this.Controls.Add(this.singleParaEQ5);
            this.Controls.Add(this.singleParaEQ4);
            this.Controls.Add(this.singleParaEQ3);
            this.Controls.Add(this.singleParaEQ2);
            this.Controls.Add(this.singleParaEQ1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "frmParaEQ";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmParaEQ";
            this.Load += new System.EventHandler(this.frmParaEQ_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmParaEQ_KeyDown);
            this.ResumeLayout(false);

        }

        #endregion

        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ1;
        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ2;
        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ3;
        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ4;
        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ5;
        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ6;
        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ7;
        private Braletra.MelroVik.UserControls.SingleParaEQ singleParaEQ8;
        private System.Windows.Forms.Button btnBack;
    }
}
