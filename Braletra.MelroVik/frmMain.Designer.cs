using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Braletra.Core.Helper.Delegates;


namespace Braletra.MelroVik
{
  public partial class frmMain  {
    private IContainer components;

    #region base class methods
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() 
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      this.lblCopyright = new System.Windows.Forms.Label();
      this.splitContainer1 = new System.Windows.Forms.SplitContainer();
      this.lblAlternatively = new System.Windows.Forms.Label();
      this.grpBoxSumInput = new System.Windows.Forms.GroupBox();
      this.btnCopyto2S = new System.Windows.Forms.Button();
      this.btnCopyto1S = new System.Windows.Forms.Button();
      this.btnSIPresent2 = new System.Windows.Forms.Button();
      this.btnSIPresent1 = new System.Windows.Forms.Button();
      this.lblSummingInput = new System.Windows.Forms.Label();
      this.grpBoxNormalInput = new System.Windows.Forms.GroupBox();
      this.btnCopyto2 = new System.Windows.Forms.Button();
      this.btnCopyto1 = new System.Windows.Forms.Button();
      this.btnNIPresent2 = new System.Windows.Forms.Button();
      this.btnNIPresent1 = new System.Windows.Forms.Button();
      this.lblNormalInput = new System.Windows.Forms.Label();
      this.lblBraletraOne = new System.Windows.Forms.Label();
      this.status1 = new System.Windows.Forms.StatusStrip();
      this.ConnectionStatus = new System.Windows.Forms.ToolStripStatusLabel();
      this.Copyright = new System.Windows.Forms.ToolStripStatusLabel();
      this.sendStatus = new System.Windows.Forms.ToolStripStatusLabel();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.grpBoxSumInput.SuspendLayout();
      this.grpBoxNormalInput.SuspendLayout();
      this.status1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lblCopyright
      // 
      resources.ApplyResources(this.lblCopyright, "lblCopyright");
      this.lblCopyright.Name = "lblCopyright";
      // 
      // splitContainer1
      // 
      resources.ApplyResources(this.splitContainer1, "splitContainer1");
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.lblAlternatively);
      this.splitContainer1.Panel1.Controls.Add(this.grpBoxSumInput);
      this.splitContainer1.Panel1.Controls.Add(this.grpBoxNormalInput);
      this.splitContainer1.Panel1.Controls.Add(this.lblBraletraOne);
      // 
      // lblAlternatively
      // 
      resources.ApplyResources(this.lblAlternatively, "lblAlternatively");
      this.lblAlternatively.Name = "lblAlternatively";
      // 
      // grpBoxSumInput
      // 
      this.grpBoxSumInput.Controls.Add(this.btnCopyto2S);
      this.grpBoxSumInput.Controls.Add(this.btnCopyto1S);
      this.grpBoxSumInput.Controls.Add(this.btnSIPresent2);
      this.grpBoxSumInput.Controls.Add(this.btnSIPresent1);
      this.grpBoxSumInput.Controls.Add(this.lblSummingInput);
      resources.ApplyResources(this.grpBoxSumInput, "grpBoxSumInput");
      this.grpBoxSumInput.Name = "grpBoxSumInput";
      this.grpBoxSumInput.TabStop = false;
      // 
      // btnCopyto2S
      // 
      resources.ApplyResources(this.btnCopyto2S, "btnCopyto2S");
      this.btnCopyto2S.Name = "btnCopyto2S";
      this.btnCopyto2S.UseVisualStyleBackColor = true;
      this.btnCopyto2S.Click += new System.EventHandler(this.btnCopyto2_Click);
      // 
      // btnCopyto1S
      // 
      resources.ApplyResources(this.btnCopyto1S, "btnCopyto1S");
      this.btnCopyto1S.Name = "btnCopyto1S";
      this.btnCopyto1S.UseVisualStyleBackColor = true;
      this.btnCopyto1S.Click += new System.EventHandler(this.btnCopyto1_Click);
      // 
      // btnSIPresent2
      // 
      resources.ApplyResources(this.btnSIPresent2, "btnSIPresent2");
      this.btnSIPresent2.Name = "btnSIPresent2";
      this.btnSIPresent2.UseVisualStyleBackColor = true;
      this.btnSIPresent2.Click += new System.EventHandler(this.btnSIPresent2_Click);
      // 
      // btnSIPresent1
      // 
      resources.ApplyResources(this.btnSIPresent1, "btnSIPresent1");
      this.btnSIPresent1.Name = "btnSIPresent1";
      this.btnSIPresent1.UseVisualStyleBackColor = true;
      this.btnSIPresent1.Click += new System.EventHandler(this.btnSIPresent1_Click);
      // 
      // lblSummingInput
      // 
      resources.ApplyResources(this.lblSummingInput, "lblSummingInput");
      this.lblSummingInput.Name = "lblSummingInput";
      // 
      // grpBoxNormalInput
      // 
      resources.ApplyResources(this.grpBoxNormalInput, "grpBoxNormalInput");
      this.grpBoxNormalInput.Controls.Add(this.btnCopyto2);
      this.grpBoxNormalInput.Controls.Add(this.btnCopyto1);
      this.grpBoxNormalInput.Controls.Add(this.btnNIPresent2);
      this.grpBoxNormalInput.Controls.Add(this.btnNIPresent1);
      this.grpBoxNormalInput.Controls.Add(this.lblNormalInput);
      this.grpBoxNormalInput.Name = "grpBoxNormalInput";
      this.grpBoxNormalInput.TabStop = false;
      // 
      // btnCopyto2
      // 
      resources.ApplyResources(this.btnCopyto2, "btnCopyto2");
      this.btnCopyto2.Name = "btnCopyto2";
      this.btnCopyto2.UseVisualStyleBackColor = true;
      this.btnCopyto2.Click += new System.EventHandler(this.btnCopyto2_Click);
      // 
      // btnCopyto1
      // 
      resources.ApplyResources(this.btnCopyto1, "btnCopyto1");
      this.btnCopyto1.Name = "btnCopyto1";
      this.btnCopyto1.UseVisualStyleBackColor = true;
      this.btnCopyto1.Click += new System.EventHandler(this.btnCopyto1_Click);
      // 
      // btnNIPresent2
      // 
      resources.ApplyResources(this.btnNIPresent2, "btnNIPresent2");
      this.btnNIPresent2.Name = "btnNIPresent2";
      this.btnNIPresent2.UseVisualStyleBackColor = true;
      this.btnNIPresent2.Click += new System.EventHandler(this.btnNIPresent2_Click);
      // 
      // btnNIPresent1
      // 
      resources.ApplyResources(this.btnNIPresent1, "btnNIPresent1");
      this.btnNIPresent1.Name = "btnNIPresent1";
      this.btnNIPresent1.UseVisualStyleBackColor = true;
      this.btnNIPresent1.Click += new System.EventHandler(this.btnNIPresent1_Click);
      // 
      // lblNormalInput
      // 
      resources.ApplyResources(this.lblNormalInput, "lblNormalInput");
      this.lblNormalInput.Name = "lblNormalInput";
      // 
      // lblBraletraOne
      // 
      resources.ApplyResources(this.lblBraletraOne, "lblBraletraOne");
      this.lblBraletraOne.Name = "lblBraletraOne";
      // 
      // status1
      // 
      this.status1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
      this.status1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectionStatus,
            this.Copyright,
            this.sendStatus});
      resources.ApplyResources(this.status1, "status1");
      this.status1.Name = "status1";
      this.status1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
      this.status1.ShowItemToolTips = true;
      // 
      // ConnectionStatus
      // 
      resources.ApplyResources(this.ConnectionStatus, "ConnectionStatus");
      this.ConnectionStatus.AutoToolTip = true;
      this.ConnectionStatus.ForeColor = System.Drawing.Color.Red;
      this.ConnectionStatus.Name = "ConnectionStatus";
      // 
      // Copyright
      // 
      this.Copyright.AutoToolTip = true;
      resources.ApplyResources(this.Copyright, "Copyright");
      this.Copyright.Name = "Copyright";
      this.Copyright.Spring = true;
      // 
      // sendStatus
      // 
      resources.ApplyResources(this.sendStatus, "sendStatus");
      this.sendStatus.AutoToolTip = true;
      this.sendStatus.Name = "sendStatus";
      // 
      // frmMain
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.status1);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.lblCopyright);
      this.MaximizeBox = false;
      this.Name = "frmMain";
      this.TransparencyKey = System.Drawing.Color.Pink;
      this.Load += new System.EventHandler(this.frmMain_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel1.PerformLayout();
      this.splitContainer1.ResumeLayout(false);
      this.grpBoxSumInput.ResumeLayout(false);
      this.grpBoxSumInput.PerformLayout();
      this.grpBoxNormalInput.ResumeLayout(false);
      this.grpBoxNormalInput.PerformLayout();
      this.status1.ResumeLayout(false);
      this.status1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion


    #region private data members
    private Label lblCopyright;
    private SplitContainer splitContainer1;
    private Label lblBraletraOne;
    private GroupBox grpBoxSumInput;
    private Label lblSummingInput;
    private GroupBox grpBoxNormalInput;
    private Label lblNormalInput;
    private Label lblAlternatively;
    private Button btnSIPresent2;
    private Button btnSIPresent1;
    private Button btnNIPresent2;
    private Button btnNIPresent1;
    private StatusStrip status1;
    private ToolStripStatusLabel ConnectionStatus;
    private ToolStripStatusLabel Copyright;
    private ToolStripStatusLabel sendStatus;
    private Button btnCopyto2S;
    private Button btnCopyto1S;
    private Button btnCopyto2;
    private Button btnCopyto1;
    /// <summary>
    /// Set from the constructor argument and may be null, so it is checked before being invoked.
    /// </summary>
    private SignalEnd _CloseSplashscreen = null;
    #endregion
  }
}
