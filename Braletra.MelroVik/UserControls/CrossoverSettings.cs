/*
 * Edits four crossover entries and sends them to the amplifier. The editors load from and write
 * back to one entry of Program._dataSettingsOverview, picked by the preset's lowest bit.
 * DePopulateData fills the editors, and PopulateData writes them back. Both Back and Send call
 * PopulateData first. SetPreset refreshes only the header labels, and the editors are filled once,
 * in the constructor. Labels and editors are looked up by the Name strings set in
 * InitializeComponent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.Helper;
using Braletra.Core.UserControls.Base;
using Braletra.MelroVik.DataStructs;
using Braletra.MelroVik.Helper;
using Braletra.MelroVik.Properties;

namespace Braletra.MelroVik.UserControls {
    /// <summary>
    /// Four crossover editors, two for the front pair and two for the rear pair, share one
    /// crossover list in the program-wide settings.
    /// </summary>
    public class CrossoverSettings : CustomUserControl {
        /// <summary>
        /// Fixed to Crossover in the constructor and used only to pick the header text for
        /// lblSetting.
        /// </summary>
        private FrontRearSelection.DialogTypeFrontRearSelection _frontRearSelection;
        private IContainer components = null;
        private Label lblOSCaption;
        private Button btnBack;
        private Label lblPresent;
        private Label lblSetting;
        private SingleCrossover singleCrossover1;
        private SingleCrossover singleCrossover2;
        private SingleCrossover singleCrossover3;
        private SingleCrossover singleCrossover4;
        private Label lblFrontChannels;
        private Label lblRearChannels;
        private Button btnSendData;

        public enum ChannelNumber {
            Undefined = 0,
            Front = 1,
            Rear = 2
        }


        public CrossoverSettings(CallChildWindowDelegate myChildWndDelegate, CustomUserControls callerDialog) {
            InitializeComponent();
            _callerDialog = callerDialog;
            _frontRearSelection = FrontRearSelection.DialogTypeFrontRearSelection.Crossover;
            _childWndDelegate = myChildWndDelegate;
            Control ctrl = Controls["lblSetting"];
            btnSendData.Text = Resources.ResourceManager.GetString("SendData");
            ctrl.Text = HeaderLoader.GetFrontRearDlgTypeString(_frontRearSelection);
            // Centres the label horizontally: with the designer sizes, (741 - 741) / 2 gives Left
            // 0.
            ctrl.Left = (Width - ctrl.Width)/2;
            // This runs before any SetPreset call, so the editors show the slot chosen by the
            // Undefined preset; the stored crossovers stay as they are.
            DePopulateData();
        }

        /// <summary>
        /// Only the caption and preset labels change here; the editors keep the values
        /// DePopulateData last loaded.
        /// </summary>
        public override void SetPreset(PresetDefinition preset) {
            base.SetPreset(preset);
            Control ctrlOSCaption = Controls["lblOSCaption"];
            Control ctrlPresent = Controls["lblPresent"];
            ctrlOSCaption.Text = HeaderLoader.GetCaptionText(_presetDefinition);
            ctrlPresent.Text = HeaderLoader.GetPresentText(_presetDefinition);
            ctrlOSCaption.Left = (Width - ctrlOSCaption.Width)/2;
            ctrlPresent.Left = (Width - ctrlPresent.Width)/2;
        }

        /// <summary>
        /// Nothing is stored or sent when the user picks Cancel. On OK the on-screen values are
        /// written back even if the send then fails.
        /// </summary>
        public void GetDataAndSend() {
            String sendDataConfirmation = Resources.ResourceManager.GetString("SendDataConfirmation");
            String question = Resources.ResourceManager.GetString("Question");
            if (MessageBox.Show(sendDataConfirmation, question, MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK) {
                Cursor.Current = Cursors.WaitCursor;
                // Store the on-screen values first so the amplifier receives what the user sees,
                // not the last stored state.
                PopulateData();
                bool result = DataExchanger.SendCrossovers(_presetDefinition);
                Cursor.Current = Cursors.Default;
                // SendCrossovers reports success as a bool, and that alone picks the information
                // or warning message.
                if (result) {
                    MessageBox.Show(Resources.ResourceManager.GetString("FilterSendOK"),
                        Resources.ResourceManager.GetString("Information"), MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else {
                    MessageBox.Show(Resources.ResourceManager.GetString("FilterSendFailed"),
                        Resources.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        public override void Activate() {
            // Puts keyboard focus on the first front editor, which also has TabIndex 0.
            singleCrossover1.Focus();
        }

        /// <summary>
        /// Copies the stored crossover values into the four editors.
        /// </summary>
        public override void DePopulateData() {
            // Only the lowest bit of the preset picks the slot. For example, preset values 2 and 4
            // both use slot 0, and 1 and 3 both use slot 1.
            DataCrossovers dataCrossOvers = Program._dataSettingsOverview[(int) _presetDefinition & 0x01].crossOvers;
            // The loop expects crossoverList to hold at least four entries; index i - 1 runs from
            // 0 to 3.
            for (int i = 1; i <= 4; i++) {
                String controlName = String.Format("singleCrossover{0}", i.ToString());
                // Editors are found by name. singleCrossoverN maps to list index N-1, so a renamed
                // editor is not found here.
                SingleCrossover singleCrossn = (SingleCrossover) Controls[controlName];
                singleCrossn.SetData(dataCrossOvers.crossoverList[i - 1]);
            }
        }

        /// <summary>
        /// Copies each editor's values back into the stored list through ref, replacing the entry
        /// in place.
        /// </summary>
        public override void PopulateData() {
            // Uses the same bit-masked slot as DePopulateData, so values go back to the entry they
            // were loaded from.
            DataCrossovers dataCrossOvers = Program._dataSettingsOverview[(int) _presetDefinition & 0x01].crossOvers;
            for (int i = 1; i <= 4; i++) {
                String controlName = String.Format("singleCrossover{0}", i.ToString());
                SingleCrossover singleCrossn = (SingleCrossover) Controls[controlName];
                singleCrossn.GetData(ref dataCrossOvers.crossoverList[i - 1]);
            }
        }

        private void btnBack_Click(object sender, EventArgs e) {
            // Keep the edits before handing control back to the calling screen.
            PopulateData();
            // Without a delegate, Back only stores the edits and stays on this screen.
            if (_childWndDelegate != null) {
                _childWndDelegate(this, _callerDialog);
            }
        }

        private void btnSendData_Click(object sender, EventArgs e) {
            GetDataAndSend();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The first two editors sit under the front-channel label and the last two under the
        /// rear-channel label. The Name strings here must match the keys used with Controls[...]
        /// elsewhere. The designer texts of lblSetting, lblOSCaption, lblPresent and btnSendData
        /// are replaced at runtime, by the constructor or SetPreset.
        /// </summary>
        private void InitializeComponent() {
            lblOSCaption = new Label();
            btnBack = new Button();
            lblPresent = new Label();
            lblSetting = new Label();
            singleCrossover1 = new SingleCrossover();
            singleCrossover2 = new SingleCrossover();
            singleCrossover3 = new SingleCrossover();
            singleCrossover4 = new SingleCrossover();
            lblFrontChannels = new Label();
            lblRearChannels = new Label();
            btnSendData = new Button();
            SuspendLayout();
            //
            // lblOSCaption
            //
            lblOSCaption.Font = new Font("Microsoft Sans Serif", 15F, FontStyle.Bold, GraphicsUnit.Point, ((Byte) (0)));
            lblOSCaption.Location = new Point(0, 9);
            lblOSCaption.Name = "lblOSCaption";
            lblOSCaption.Size = new Size(741, 25);
            lblOSCaption.TabIndex = 0;
            lblOSCaption.Text = "Application with normal input";
            lblOSCaption.TextAlign = ContentAlignment.TopCenter;
            //
            // btnBack
            //
            btnBack.Location = new Point(665, 504);
            btnBack.Name = "btnBack";
            btnBack.Size = new Size(73, 33);
            btnBack.TabIndex = 6;
            btnBack.Text = "Back/ESC";
            btnBack.UseMnemonic = false;
            btnBack.UseVisualStyleBackColor = true;
            btnBack.Click += btnBack_Click;
            //
            // lblPresent
            //
            lblPresent.Location = new Point(0, 34);
            lblPresent.Name = "lblPresent";
            lblPresent.Size = new Size(741, 13);
            lblPresent.TabIndex = 11;
            lblPresent.Text = "(Present 1)";
            lblPresent.TextAlign = ContentAlignment.TopCenter;
            //
            // lblSetting
            //
            lblSetting.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte) (0)));
            lblSetting.Location = new Point(0, 56);
            lblSetting.Name = "lblSetting";
            lblSetting.Size = new Size(741, 20);
            lblSetting.TabIndex = 12;
            lblSetting.Text = "Crossover Settings";
            lblSetting.TextAlign = ContentAlignment.TopCenter;
            //
            // singleCrossover1
            //
            singleCrossover1.Location = new Point(48, 141);
            singleCrossover1.Name = "singleCrossover1";
            singleCrossover1.Size = new Size(661, 53);
            singleCrossover1.TabIndex = 0;
            //
            // singleCrossover2
            //
            singleCrossover2.Location = new Point(48, 200);
            singleCrossover2.Name = "singleCrossover2";
            singleCrossover2.Size = new Size(661, 51);
            singleCrossover2.TabIndex = 2;
            //
            // singleCrossover3
            //
            singleCrossover3.Location = new Point(47, 316);
            singleCrossover3.Name = "singleCrossover3";
            singleCrossover3.Size = new Size(661, 56);
            singleCrossover3.TabIndex = 3;
            //
            // singleCrossover4
            //
            singleCrossover4.Location = new Point(48, 378);
            singleCrossover4.Name = "singleCrossover4";
            singleCrossover4.Size = new Size(661, 51);
            singleCrossover4.TabIndex = 4;
            //
            // lblFrontChannels
            //
            lblFrontChannels.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point,
                ((Byte) (0)));
            lblFrontChannels.Location = new Point(0, 99);
            lblFrontChannels.Name = "lblFrontChannels";
            lblFrontChannels.Size = new Size(741, 39);
            lblFrontChannels.TabIndex = 19;
            lblFrontChannels.Text = "Front Channels\r\n(Channel 1 + 2)";
            lblFrontChannels.TextAlign = ContentAlignment.MiddleCenter;
            //
            // lblRearChannels
            //
            lblRearChannels.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point,
                ((Byte) (0)));
            lblRearChannels.Location = new Point(46, 274);
            lblRearChannels.Name = "lblRearChannels";
            lblRearChannels.Size = new Size(663, 39);
            lblRearChannels.TabIndex = 20;
            lblRearChannels.Text = "Rear Channels\r\n(Channel 3 + 4)";
            lblRearChannels.TextAlign = ContentAlignment.MiddleCenter;
            //
            // btnSendData
            //
            btnSendData.Location = new Point(313, 458);
            btnSendData.Name = "btnSendData";
            btnSendData.Size = new Size(114, 54);
            btnSendData.TabIndex = 5;
            btnSendData.Text = "Send &Data to Amplifier (Alt+D)";
            btnSendData.UseMnemonic = false;
            btnSendData.UseVisualStyleBackColor = true;
            btnSendData.Click += btnSendData_Click;
            //
            // CrossoverSettings
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btnSendData);
            Controls.Add(lblRearChannels);
            Controls.Add(lblFrontChannels);
            Controls.Add(btnBack);
            Controls.Add(singleCrossover4);
            Controls.Add(singleCrossover3);
            Controls.Add(singleCrossover2);
            Controls.Add(singleCrossover1);
            Controls.Add(lblSetting);
            Controls.Add(lblPresent);
            Controls.Add(lblOSCaption);
            Name = "CrossoverSettings";
            Size = new Size(741, 540);
            ResumeLayout(false);
        }
    }
}
