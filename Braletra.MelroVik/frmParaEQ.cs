using System;
using System.Windows.Forms;
using Braletra.Core.DataStructs.Base;
using Braletra.MelroVik.Properties;
using Braletra.MelroVik.UserControls;

namespace Braletra.MelroVik
{
    /// <summary>
    /// Dialog with the eight expert filters (parametric EQ) of a preset
    /// </summary>
    public partial class frmParaEQ : Form
    {
        /// <summary>
        /// Called by a SingleParaEQ after one of its boxes has passed its check.
        /// </summary>
        /// <param name="sender">The filter editor.</param>
        /// <param name="index">The index of its filter in the expert filter list.</param>
        public delegate void DataHasChangedOnExpertFilter(SingleParaEQ sender, int index);

        #region members

        private PresetDefinition _presetSelection = PresetDefinition.Undefined;

        /// <summary>
        /// The editors in list order: editor i shows FilterList[i].
        /// </summary>
        private SingleParaEQ[] _filters;

        #endregion

        #region construction

        /// <summary>
        /// Initializes a new instance of the <see cref="frmParaEQ"/> class.
        /// </summary>
        public frmParaEQ()
        {
            InitializeComponent();
            this.Text = Resources.ExpertFiltersDialogCaption;
            _filters = new SingleParaEQ[] { singleParaEQ1, singleParaEQ2, singleParaEQ3, singleParaEQ4,
                                            singleParaEQ5, singleParaEQ6, singleParaEQ7, singleParaEQ8 };
        }

        #endregion

        #region methods

        /// <summary>
        /// Sets the preset whose filters are shown and sent.
        /// </summary>
        /// <param name="currentPreset">The current preset.</param>
        public void SetPreset(PresetDefinition currentPreset)
        {
            _presetSelection = currentPreset;
        }

        /// <summary>
        /// Shows the stored filters of the preset in the eight editors.
        /// </summary>
        public void DePopulateData()
        {
            DataSingleBiQuad[] filterList = Program._dataSettingsOverview[((int)_presetSelection) & 1].ExpertFilters.FilterList;
            for (int i = 0; i < _filters.Length; i++)
            {
                _filters[i].SetComponentNumberAndIndex(filterList[i]._componentIndex, i);
                _filters[i].SetData(filterList[i]);
                _filters[i].SetDataChangedHandler(new DataHasChangedOnExpertFilter(this.DataHasChanged));
            }
        }

        /// <summary>
        /// Copies the values of the eight editors back into the stored filters.
        /// </summary>
        public void PopulateData()
        {
            DataSingleBiQuad[] filterList = Program._dataSettingsOverview[((int)_presetSelection) & 1].ExpertFilters.FilterList;
            for (int i = 0; i < _filters.Length; i++)
            {
                _filters[i].GetData(ref filterList[i]);
            }
        }

        /// <summary>
        /// Stores the one changed filter and sends it to the amplifier.
        /// </summary>
        /// <param name="sender">The filter editor.</param>
        /// <param name="index">The index of its filter.</param>
        public void DataHasChanged(SingleParaEQ sender, int index)
        {
            DataSingleBiQuad[] filterList = Program._dataSettingsOverview[((int)_presetSelection) & 1].ExpertFilters.FilterList;
            sender.GetData(ref filterList[index]);
            Program.Log.InfoFormat("Expert filter {0} has changed. type is {1}, frequence {2}Hz, gain {3} dB, Q factor {4}",
                        index.ToString(),
                        filterList[index].filterType.ToString(),
                        filterList[index].iFrequence.ToString(),
                        filterList[index].fGain.ToString("0.0"),
                        filterList[index].dQ.ToString("0.000"));

            DataExchanger.SendExpertFilters(_presetSelection, index);
        }

        /// <summary>
        /// Stores all eight filters and sends them to the amplifier (Alt+D).
        /// </summary>
        public void GetDataAndSend()
        {
            if (MessageBox.Show(Resources.SendDataConfirmation, Resources.Question, MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;
                PopulateData();
                bool result = true;
                // The first failed filter stops the sending, as in the full data exchange.
                for (int i = 0; result && i < _filters.Length; i++)
                {
                    result = DataExchanger.SendExpertFilters(_presetSelection, i);
                }
                Cursor.Current = Cursors.Default;
                if (result)
                {
                    MessageBox.Show(Resources.FilterSendOK, Resources.Information, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(Resources.FilterSendFailed, Resources.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
        }

        #endregion

        #region eventhandler

        private void btnBack_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Alt+D sends all filters; while this dialog is open the main form does not see the keys.
        /// </summary>
        private void frmParaEQ_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.D)
            {
                GetDataAndSend();
                e.Handled = true;
            }
        }

        private void frmParaEQ_Load(object sender, EventArgs e)
        {
            singleParaEQ1.Activate();
        }

        #endregion
    }
}
