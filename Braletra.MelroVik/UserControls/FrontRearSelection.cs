/*
 * Offers a choice between the front and the rear channel pair, then opens a modal equalizer dialog
 * for the chosen side. The constructor builds one frmEQ per side and accepts only the GraphicEQ
 * type. A button click pushes the current preset into that side's dialog, has it load its data,
 * and then blocks in ShowDialog. While that call runs, _currentlyShown points at the dialog, so
 * CloseModalDlg can pull the dialog's data back and close it from outside. The Back button returns
 * control to the caller through the child-window delegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.DataStructs.Base;
using Braletra.MelroVik.Helper;


// user control for front/rear selection

namespace Braletra.MelroVik.UserControls
{
    // lets create a common class we can trigger..
    public class FrontRearSelection : CustomUserControl
    {

        // reference to our dialog to call .. -> eigther used for front or rear
        private frmEQ _myDialogFront;
        private frmEQ _myDialogRear;
        /// <summary>
        /// Non-null only while a click handler is inside ShowDialog; ModalDlgShown and
        /// CloseModalDlg both test it.
        /// </summary>
        private volatile Form _currentlyShown;

        // designer generated controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblOSCaption;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblPresent;
        private System.Windows.Forms.Label lblSetting;
        private System.Windows.Forms.Button btnFront;
        private System.Windows.Forms.Button btnRear;

        // what dialog type do we require -> each dialog is now sole
        private DialogTypeFrontRearSelection _myType;
        /// <summary>
        /// Only GraphicEQ gets through the constructor; the other values make it throw
        /// NotSupportedException.
        /// </summary>
        public enum DialogTypeFrontRearSelection
        {
            Undefined = 0,
            Crossover,
            GraphicEQ,
            ParamEQ
        }


        // our parameterized c'tor .. we simply do not want to rely upon changeable params..
        public FrontRearSelection(CallChildWindowDelegate myChildWndDelegate, DialogTypeFrontRearSelection type,
            CustomUserControls callerDialog)
        {
            InitializeComponent();
            _callerDialog = callerDialog;
            _childWndDelegate = myChildWndDelegate;
            _myType = type;     // store type for later use . ala setting preset
            // Looks the label up by the Name the designer gave it; this local hides the field of
            // the same name.
            Control lblSetting = this.Controls["lblSetting"];
            // The text is set before centring, so the centring uses the width of the new text;
            // e.g. a 476 wide control and a 151 wide label give Left = (476 - 151) / 2 = 162.
            lblSetting.Text = HeaderLoader.GetFrontRearDlgTypeString(type);

            // center label -> nevertheless requires resizing for proper display
            lblSetting.Left = (this.Width - lblSetting.Width) / 2;

            // we need a new dialog for each type
            switch (type)
            {
                // Both dialogs are created once here and reused on every click, and Dispose
                // releases them.
                case DialogTypeFrontRearSelection.GraphicEQ:
                    {
                        // frmEQ is our modal version..
                        _myDialogFront = new frmEQ(DataBase.FrontRear.Front);
                        _myDialogRear = new frmEQ(DataBase.FrontRear.Rear);
                        break;
                    }
                // Throwing leaves no constructed object, so the rest of the class can count on
                // both dialogs existing.
                default:
                    {
                        throw new NotSupportedException("Requested type is not supported!");

                    }
            }
        }

        // set a new preset
        public override void SetPreset(PresetDefinition preset)
        {
            // The base call comes first; the texts below are read from _presetDefinition rather
            // than from the argument.
            base.SetPreset(preset);
            Control lblCaption = this.Controls["lblOSCaption"];
            Control lblPresent = this.Controls["lblPresent"];
            // and now use our helper to return localized information = in this occurence simple text
            lblCaption.Text = HeaderLoader.GetCaptionText(_presetDefinition);
            lblPresent.Text = HeaderLoader.GetPresentText(_presetDefinition);
       
            // Integer centring; e.g. a 287 wide caption in the 476 wide control gives Left = (476
            // - 287) / 2 = 94.
            lblCaption.Left = (this.Width - lblCaption.Width) / 2;
            lblPresent.Left = (this.Width - lblPresent.Width) / 2;
        }

        // indicates if we are currently shown ..
        public bool ModalDlgShown() { return (_currentlyShown != null); }


        // set focus to us .. when we should show up .. 
        public override void Activate()
        {
            btnFront.Focus();
        }

        // close the currently shown modal dialog ..
        public void CloseModalDlg()
        {
            // a modal dialog not shown will not be closed
            if (_currentlyShown != null)
            {
                switch (_myType)
                {
                    case DialogTypeFrontRearSelection.GraphicEQ:
                        {
                            // looks weird -> but is how it is..
                            frmEQ myDlg = (frmEQ)_currentlyShown;
                            // When this returns true, the dialog stays open and no data is pulled
                            // back, because the method returns before it reaches Close.
                            if (myDlg.CloseIfExtensionIsActive())
                                return;
                         
                            // Pulls the edited values out of the dialog before it is closed.
                            myDlg.PopulateData();
                            break;
                        }
                    case DialogTypeFrontRearSelection.Undefined:
                    case DialogTypeFrontRearSelection.Crossover:
                    case DialogTypeFrontRearSelection.ParamEQ:
                        {
                            // Only GraphicEQ dialogs are ever shown, so these types throw instead
                            // of closing.
                            throw new NotSupportedException();
                        }
                }
              
                // Closing ends the blocking ShowDialog in the click handler, and that handler then
                // sets _currentlyShown back to null.
                _currentlyShown.Close();
            }
        }


        private void btnBack_Click(object sender, EventArgs e)
        {
            // Hands control back to the calling dialog; if no delegate was supplied, the click
            // does nothing.
            if (_childWndDelegate != null)
                _childWndDelegate(this, _callerDialog);
        }

        private void btnFront_Click(object sender, EventArgs e)
        {
            if (_childWndDelegate != null)
            {
                if (_myType == DialogTypeFrontRearSelection.GraphicEQ)
                {
                    // Set before ShowDialog, because that call blocks until the dialog closes, and
                    // CloseModalDlg needs this reference in the meantime.
                    _currentlyShown = _myDialogFront;
                    _myDialogFront.SetPreset(_presetDefinition);
                    // Runs after SetPreset, so the dialog loads its data for the preset it was
                    // just given.
                    _myDialogFront.DePopulateData();
                    _myDialogFront.ShowDialog(this);
                    _currentlyShown = null;
                }
            }
        }

        private void btnRear_Click(object sender, EventArgs e)
        {

            if (_childWndDelegate != null)
            {
                if (_myType == DialogTypeFrontRearSelection.GraphicEQ)
                {
                    // Same sequence as the front button, using the rear dialog.
                    _currentlyShown = _myDialogRear;
                    _myDialogRear.SetPreset(_presetDefinition);
                    _myDialogRear.DePopulateData();
                    _myDialogRear.ShowDialog(this);
                    _currentlyShown = null;
                }
            }
        }

        // clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The two dialogs are not in components, so they are disposed explicitly here.
                _myDialogFront.Dispose();
                _myDialogRear.Dispose();
            }
            base.Dispose(disposing);
        }

        // designer layout
        private void InitializeComponent()
        {
            this.lblOSCaption = new System.Windows.Forms.Label();
            this.btnBack = new System.Windows.Forms.Button();
            this.lblPresent = new System.Windows.Forms.Label();
            this.lblSetting = new System.Windows.Forms.Label();
            this.btnFront = new System.Windows.Forms.Button();
            this.btnRear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblOSCaption
            // 
            this.lblOSCaption.AutoSize = true;
            this.lblOSCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOSCaption.Location = new System.Drawing.Point(89, 29);
            this.lblOSCaption.Name = "lblOSCaption";
            this.lblOSCaption.Size = new System.Drawing.Size(287, 25);
            this.lblOSCaption.TabIndex = 0;
            this.lblOSCaption.Text = "Application with normal input";
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(403, 507);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(73, 33);
            this.btnBack.TabIndex = 10;
            this.btnBack.Text = "Back/ESC";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // lblPresent
            // 
            this.lblPresent.AutoSize = true;
            this.lblPresent.Location = new System.Drawing.Point(199, 54);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(58, 13);
            this.lblPresent.TabIndex = 11;
            this.lblPresent.Text = "(Present 1)";
            // 
            // lblSetting
            // 
            this.lblSetting.AutoSize = true;
            this.lblSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSetting.Location = new System.Drawing.Point(110, 76);
            this.lblSetting.Name = "lblSetting";
            this.lblSetting.Size = new System.Drawing.Size(151, 20);
            this.lblSetting.TabIndex = 12;
            this.lblSetting.Text = "Running Function";
            // 
            // btnFront
            // 
            this.btnFront.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFront.Location = new System.Drawing.Point(114, 175);
            this.btnFront.Name = "btnFront";
            this.btnFront.Size = new System.Drawing.Size(251, 94);
            this.btnFront.TabIndex = 13;
            this.btnFront.Text = "Front\r\n(Channel 1+2)";
            this.btnFront.UseVisualStyleBackColor = true;
            this.btnFront.Click += new System.EventHandler(this.btnFront_Click);
            // 
            // btnRear
            // 
            this.btnRear.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRear.Location = new System.Drawing.Point(114, 331);
            this.btnRear.Name = "btnRear";
            this.btnRear.Size = new System.Drawing.Size(251, 94);
            this.btnRear.TabIndex = 14;
            this.btnRear.Text = "Rear\r\n(Channel 3+4)";
            this.btnRear.UseVisualStyleBackColor = true;
            this.btnRear.Click += new System.EventHandler(this.btnRear_Click);
            // 
            // FrontRearSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnFront);
            this.Controls.Add(this.lblSetting);
            this.Controls.Add(this.lblPresent);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblOSCaption);
            this.Controls.Add(this.btnRear);
            this.Name = "FrontRearSelection";
            this.Size = new System.Drawing.Size(476, 540);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
