/*
 * Builds a small pair of buttons, "+" above "-", that report Increase or Decrease steps to
 * registered ChangeValue handlers on a click or a key press. Both buttons hand their keys to
 * HandleKeysFromControls. It sends Tab and Shift+Tab to the area delegate and Left and Right to
 * the control delegate, each call carrying this control's index and position, and it turns Up,
 * Down, Add and Subtract into value steps. When focus enters the control or either button, the
 * panel behind the buttons is highlighted; leaving a button restores the colour saved at
 * construction.
 */
namespace Braletra.MelroVik.UserControls
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;

    using Braletra.Core.UserControls.Base;
    using Braletra.Core.CustomControls;

    ///<summary>This class represents a combination of buttons for a UpDown-button</summary>
    public class ControlAll : CustomBaseControl
    {
        // DESIGNER OBJECTS
        #region DESIGNER OBJECTS
        private IContainer components;

        private CustomButton btnUp;
        private CustomButton btnDown;
        /// <summary>
        /// panel1 spans both buttons at 26 by 48 and holds only btnDown; btnUp sits on the control
        /// itself but is added first, so it draws in front of the panel.
        /// </summary>
        private Panel panel1;

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnUp = new CustomButton();
            this.btnDown = new CustomButton();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btnDown);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(26, 48);
            this.panel1.TabIndex = 2;
            // 
            // btnUp
            // 
            this.btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.btnUp.Location = new System.Drawing.Point(5, 5);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(16, 16);
            this.btnUp.TabIndex = 0;
            this.btnUp.TabStop = false;
            this.btnUp.Text = "+";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            this.btnUp.Leave += new System.EventHandler(this.btnUp_Leave);
            this.btnUp.Enter += new System.EventHandler(this.btnUp_Enter);
            // 
            // btnDown
            // 
            this.btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            this.btnDown.Location = new System.Drawing.Point(5, 27);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(16, 16);
            this.btnDown.TabIndex = 1;
            this.btnDown.TabStop = false;
            this.btnDown.Text = "-";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            this.btnDown.Leave += new System.EventHandler(this.btnDown_Leave);
            this.btnDown.Enter += new System.EventHandler(this.btnDown_Enter);

            // 
            // ControlAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.panel1);
            this.Name = "ControlAll";
            this.Size = new System.Drawing.Size(26, 49);
            this.Enter += new System.EventHandler(this.ControlAll_Enter);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion DESIGNER OBJECTS

        /// <summary>
        /// Sent back with every navigation call; it stays 0 when the parameterless constructor is
        /// used.
        /// </summary>
        private uint _index;

        private Color _oldColor;


        /// <summary>
        /// These stay null, and _pos stays None, after the parameterless constructor until the Set
        /// methods below supply them.
        /// </summary>
        private OnMove2NextControl _OnMove2NextControl;
        private OnMove2NextArea _OnMove2NextArea;
        private ControlPosition _pos = ControlPosition.None;

        /// <summary>
        /// Multicast: every registered handler receives each Increase or Decrease step.
        /// </summary>
        private ChangeValue _ChangeValue;


        public ControlAll(uint index, OnMove2NextControl dirDelegate, OnMove2NextArea areaDelegate, ControlPosition pos)
        {
            _index = index;
            _OnMove2NextControl = dirDelegate;
            _OnMove2NextArea = areaDelegate;
            _pos = pos;

            InitializeCTORStuff();
        }

        public ControlAll()
        {
            InitializeCTORStuff();
        }

        /// <summary>
        /// Shared by both constructors, and it must run after the fields above are set because it
        /// builds the child buttons.
        /// </summary>
        private void InitializeCTORStuff()
        {
            InitializeComponent();

            // KEYS
            {
                // Both buttons forward the same key list, so the outcome does not depend on which
                // button has focus. Tab and Shift+Tab are listed so they reach the area delegate,
                // because TabStop is false on both buttons.
                Keys[] keys = new Keys[] { 
                    Keys.Tab, Keys.Tab | Keys.Shift, 
                    Keys.Up, Keys.Down, Keys.Right, Keys.Left,
                    Keys.Add, Keys.Subtract
                };

                this.btnUp.RegisterKeys(HandleKeysFromControls, keys);
                this.btnDown.RegisterKeys(HandleKeysFromControls, keys);
            }

            // Read only after InitializeComponent, since panel1 does not exist before it;
            // Deactivate puts this colour back.
            _oldColor = panel1.BackColor;
        }

        #region SET DELEGATE/AREA FUNCTIONS

        public void SetDirectionDelegate(OnMove2NextControl myDelegate)
        {
            this._OnMove2NextControl = myDelegate;
        }

        public void SetNextAreaDelegate(OnMove2NextArea area)
        {
            this._OnMove2NextArea = area;
        }
        public void SetControlPosition(ControlPosition pos)
        {
            this._pos = pos;
        }
        #endregion SET DELEGATE/AREA FUNCTIONS

        #region KEY HANDLING
        public void HandleKeysFromControls(Object sender, Keys keyData)
        {
            // The navigation cases run only when an area delegate is set. keyData must match a
            // case exactly: Shift+Tab arrives as Keys.Tab | Keys.Shift and moves Backward, while
            // plain Tab moves Forward.
            if (this._OnMove2NextArea != null)
            {
                switch (keyData)
                {
                    case Keys.Up:
                        {
                            break;
                        }
                    case Keys.Tab:
                        {
                            this._OnMove2NextArea(Direction.Forward, this._index, this._pos);
                            break;
                        }
                    case Keys.Tab | Keys.Shift:
                        {
                            this._OnMove2NextArea(Direction.Backward, this._index, this._pos);
                            break;
                        }
                    case Keys.Right:
                        {
                            this._OnMove2NextControl(Direction.Forward, this._index, this._pos);
                            break;
                        }
                    case Keys.Left:
                        {
                            this._OnMove2NextControl(Direction.Backward, this._index, this._pos);
                            break;
                        }
                }
            }

            // This switch runs whether or not navigation delegates are set, so Up or Add and Down
            // or Subtract always reach IncreaseValue and DecreaseValue.
            switch (keyData)
            {
                case Keys.Down:
                case Keys.Subtract:
                    {
                        DecreaseValue();
                        break;
                    }
                case Keys.Up:
                case Keys.Add:
                    {
                        IncreaseValue();
                        break;
                    }
                case Keys.Right:
                    {
                        break;
                    }
            }
        }

        #endregion KEY HANDLING

        /// <summary>
        /// ControlAll_Enter calls this, and focusing btnUp then raises btnUp_Enter, so one entry
        /// into the control can run Activate twice.
        /// </summary>
        public void Activate()
        {
            this.btnUp.Focus();
            this.panel1.BackColor = GlobalUserControl.GetBackgroundColor();
        }
        public void Deactivate()
        {
            this.panel1.BackColor = _oldColor;
        }


        /// <summary>
        /// Registering the same handler twice adds it twice, so it then runs twice for each step.
        /// </summary>
        public void RegisterChangeValue(ChangeValue myDelegate)
        {
            if (this._ChangeValue == null)
            {
                this._ChangeValue = myDelegate;
            }
            else
            {
                this._ChangeValue += myDelegate;
            }
        }

        /// <summary>
        /// Does nothing when no handler is registered; otherwise each handler gets one Increase for
        /// each click or Up or Add key.
        /// </summary>
        private void IncreaseValue()
        {
            if (_ChangeValue != null)
            {
                _ChangeValue(ValueSet.Increase);
            }
        }

        private void DecreaseValue()
        {
            if (_ChangeValue != null)
            {
                _ChangeValue(ValueSet.Decrease);
            }
        }

        // EVENTS
        #region EVENTS

        private void btnUp_Leave(object sender, EventArgs e)
        {
            Deactivate();

        }

        /// <summary>
        /// Leaving either button restores the panel colour, and a button that then takes focus
        /// highlights it again through its Enter handler.
        /// </summary>
        private void btnDown_Leave(object sender, EventArgs e)
        {
            Deactivate();
        }
        /// <summary>
        /// A mouse click gives the same single step as the Up or Add key.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            IncreaseValue();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            DecreaseValue();
        }

        private void btnUp_Enter(object sender, EventArgs e)
        {
            Activate();
        }

        private void btnDown_Enter(object sender, EventArgs e)
        {
            Activate();
        }

        /// <summary>
        /// Entering the control through its container still lands focus on btnUp, by way of
        /// Activate.
        /// </summary>
        private void ControlAll_Enter(object sender, EventArgs e)
        {
            Activate();
        }
        #endregion EVENTS

    }
}
