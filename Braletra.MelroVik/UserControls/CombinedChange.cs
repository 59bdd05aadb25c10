/*
 * Compact WinForms control showing a disabled label button above one active button that takes both
 * keys and clicks. Arrow, plus, minus and Escape keys on the active button reach OnProcessKey:
 * left and right hand navigation to a neighbouring area through the move delegate, up/plus and
 * down/minus call every registered ChangeValue handler, and Escape calls the close delegate.
 * Gaining focus highlights the label button and losing focus restores its original color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Braletra.Core.CustomControls;
using Braletra.Core.UserControls.Base;

namespace Braletra.MelroVik.UserControls
{
  public class CombinedChange : UserControl
  {
    #region Controls
    private System.ComponentModel.IContainer components;
    private Core.CustomControls.CustomButton btn1;
    private Core.CustomControls.CustomButton btnDown;
    #endregion

    #region Events
    private ChangeValue _onChangeValueDelegate = null;
    #endregion

    #region Constructor & Co
    private OnMove2NextArea _onMove2NextArea;
    private CloseDialogMessage _OnCloseDialog;

    /// <summary>
    /// The move delegate is called without a null check, so nextArea must be set, while closeFnc
    /// may be null.
    /// </summary>
    public CombinedChange(OnMove2NextArea nextArea, CloseDialogMessage closeFnc, ControlPosition pos)
    {
      this._onMove2NextArea = nextArea;
      this._OnCloseDialog = closeFnc;
      this._pos = pos;
      InitializeComponent();

      btnDown.RegisterKeys(new OnProcessKey(this.OnProcessKey), new Keys[] {Keys.Left, Keys.Right, Keys.Up, Keys.Down, Keys.Escape, Keys.Subtract, Keys.Add});
      
      // Read only after InitializeComponent, because btn1 is created there; Deactivate puts this
      // color back.
      _oldColor = btn1.BackColor;
    }

    /// <summary>
    /// Deletes the object and releases all memory areas on demand
    /// </summary>
    /// <param name="disposing">Memory should be released</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Method to initialize the visual part of this control
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CombinedChange));
      this.btnDown = new Core.CustomControls.CustomButton();
      this.btn1 = new Core.CustomControls.CustomButton();
      this.SuspendLayout();
      // 
      // btnDown
      // 
      this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
      this.btnDown.Location = new System.Drawing.Point(40, 67);
      this.btnDown.Name = "btnDown";
      this.btnDown.Size = new System.Drawing.Size(57, 31);
      this.btnDown.TabIndex = 8;
      this.btnDown.UseVisualStyleBackColor = true;
      this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
      this.btnDown.Leave += new System.EventHandler(this.btnDown_Leave);
      this.btnDown.Enter += new System.EventHandler(this.btnDown_Enter);
      // 
      // btn1
      // 
      this.btn1.Enabled = false;
      this.btn1.Location = new System.Drawing.Point(19, 13);
      this.btn1.Name = "btn1";
      this.btn1.Size = new System.Drawing.Size(98, 48);
      this.btn1.TabIndex = 6;
      this.btn1.TabStop = false;
      this.btn1.Text = "Front left\r\n(Channel 1)";
      this.btn1.UseVisualStyleBackColor = true;
      // 
      // CombinedChange
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnDown);
      this.Controls.Add(this.btn1);
      this.Name = "CombinedChange";
      this.Size = new System.Drawing.Size(135, 104);
      this.ResumeLayout(false);

    }
    #endregion

    #region Members
    private Color _oldColor = new Color();
    private ControlPosition _pos = ControlPosition.None;
    #endregion

    #region Own procedures
    /// <summary>
    /// Register the method to be called when the value should be changed
    /// </summary>
    /// <param name="chVal">Method to be called on a value change</param>
    public void RegisterDelegates(ChangeValue chVal)
    {
      // Later handlers are chained onto the first, so a change calls every registered handler in
      // registration order, and a handler registered twice runs twice.
      if (this._onChangeValueDelegate == null)
        this._onChangeValueDelegate = chVal;
      else
        this._onChangeValueDelegate += chVal;
    }

    /// <summary>
    /// Method will be called if the user control gets the focus
    /// </summary>
    public void Activate()
    {
      this.btnDown.Focus();
      this.btn1.BackColor = GlobalUserControl.GetBackgroundColor();
    }

    /// <summary>
    /// Method will be called if the user leaves the focus
    /// </summary>
    public void Deactivate()
    {
      this.btn1.BackColor = _oldColor;
    }

    public void SetButtonText(string resourceID)
    {
      this.btn1.Text = Properties.Resources.ResourceManager.GetString(resourceID);
    }
    #endregion

    #region Event callback
    public void OnProcessKey(object sender, Keys keyData)
    {
      // Key events whose sender is not a CustomButton are ignored.
      if (sender is Core.CustomControls.CustomButton)
      {
        switch (keyData)
        {
          case Keys.Separator:
            return;
          case Keys.Left:
            Move2NextArea(Direction.Backward);
            break;
          case Keys.Right:
            Move2NextArea(Direction.Forward);
            break;
          case Keys.Up:
          case Keys.Add:
            this.ChangeValue(ValueSet.Increase);
            break;
          case Keys.Down:
          case Keys.Subtract:
            this.ChangeValue(ValueSet.Decrease);
            break;
          case Keys.Escape:
            this.CloseTheUserControl();
            break;
        }
      }
    }

    private void Move2NextArea(Direction dir)
    {
      // The highlight is cleared before the move delegate shifts focus to another area.
      this.Deactivate();
      // Passes 0 and this control's position along with the direction.
      _onMove2NextArea(dir, 0, _pos);
    }

    private void ChangeValue(ValueSet vSet)
    {
      // Nothing happens until RegisterDelegates has supplied a handler.
      if (_onChangeValueDelegate != null)
        _onChangeValueDelegate(vSet);
    }

    private void CloseTheUserControl()
    {
      if (_OnCloseDialog != null)
        _OnCloseDialog();
    }

    private void btnUp_Click(object sender, EventArgs e)
    {
      ChangeValue(ValueSet.Increase);
    }

    private void btnDown_Click(object sender, EventArgs e)
    {
      // Only clicks that carry mouse coordinates change the value; a click raised with plain
      // EventArgs does nothing.
      if (e is MouseEventArgs)
      {
        MouseEventArgs mEvent = (MouseEventArgs)e;
        // With a client width of 57 the integer half is 28, so X from 29 up decreases and X up to
        // 28 increases.
        if (mEvent.X > btnDown.ClientSize.Width / 2)
          ChangeValue(ValueSet.Decrease);
        else
          ChangeValue(ValueSet.Increase);
      }

    }

    private void btnDown_Leave(object sender, EventArgs e)
    {
      this.Deactivate();
    }

    private void btnDown_Enter(object sender, EventArgs e)
    {
      this.Activate();
    }
    #endregion
  }
}
