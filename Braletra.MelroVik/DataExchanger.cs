using System.Windows.Forms;
using System.Threading;

using Braletra.Core.Helper;

namespace Braletra.MelroVik
{
  /// <summary>
  /// Static front end for all traffic to the amplifier. _myCom stays null until GetComConfig has
  /// run its first wait, and most methods here use it without a null check.
  /// </summary>
  internal class DataExchanger
  {
    #region Members
    static Communication.SerialCom _myCom;
    #endregion

    #region Methods
    /// <summary>
    /// Meant to run on its own thread. It retries about every 5 seconds until Program._stopThread
    /// is set or IsComPortSearchDisabled returns true.
    /// </summary>
    public static void GetComConfig()
    {
      Program.Log.Info("Starting thread to find right com port...");
      // Try to find serial port on startup. Amplifier might not be switched on fast enough.
      Thread.Sleep(5000);
      // IsInitialized reports false until this assignment has happened.
      _myCom = new Communication.SerialCom();
      while (!Program._stopThread)
      {
        if (_myCom.IsComPortSearchDisabled())
          break;

        // The 5 second pause is split into 1 second sleeps so a stop request is noticed within
        // about a second.
        _myCom.IdentifyOurPort();
        // We try it every 5 seconds, meanwhile we check in every loop if we should stop here
        for(int i = 0; i < 5 && !Program._stopThread; i++)
          Thread.Sleep(1000);
      }
      Program.Log.Info("End thread to find right com port...");
    }

    public static Braletra.MelroVik.PresetDefinition GetPreset()
    {
      return _myCom.GetPreset();
    }

    public static bool IsPresetTheSame(PresetDefinition preset)
    {
      return (_myCom.GetPreset() == preset);
    }

    public static bool IsSummingActive()
    {
      return StatusByteCalculation.IsSumming(_myCom.GetPreset());
    }

    public static bool SendIdentification()
    {
      return _myCom.SendIdentification();
    }

    public static bool IsInitialized()
    {
      // Both checks are needed: the instance can exist before the port has been identified.
      return ((_myCom != null) && Communication.SerialCom.IsInitialized());
    }

    public static void SendPresetChange(PresetDefinition preset, Form sender)
    {
      SendPresetChange(preset, sender, false);
    }

    public static void SendPresetChange(PresetDefinition preset, Form sender, bool forceChange)
    {
      // GetPreset is called just for logging, so this already needs _myCom to be set.
      Program.Log.DebugFormat("Request to change the preset to {0}, currently we have {1}", preset.ToString(), GetPreset().ToString());

      // Nothing is sent when the amplifier already runs this preset, unless forceChange is true.
      if (!forceChange && IsPresetTheSame(preset))
        return;

      bool success = true;
      StatusByteCalculation statusByteCalc = new StatusByteCalculation(preset);
      // The progress dialog gets this handle by ref. WaitOne below blocks the calling thread until
      // the handle is set.
      EventWaitHandle signalEndHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

      string statusText = Braletra.MelroVik.Properties.Resources.ResourceManager.GetString("StatusPresetChanging");

      StatusProgressDialog pD = new StatusProgressDialog(2, statusText, ref signalEndHandle, sender, Braletra.MelroVik.Properties.Resources.ResourceManager.GetString("Done"));
      pD.Show();
      
      try
      {
        success = _myCom.SendPresetChange(statusByteCalc.GetStatusByte());
      }
      catch(ExceptionDeviceNotFound)
      {
        Program.Log.Error("The amplifier could not yet be found on any com port!");
        success = false;
      }
      // This wait also happens after a failed send, so the progress dialog finishes before the
      // error box appears.
      signalEndHandle.WaitOne();
      signalEndHandle.Close();

      if (!success)
      {
        string msgText = Braletra.MelroVik.Properties.Resources.ResourceManager.GetString("PresetChangeFailed");
        string msgTitle = Braletra.MelroVik.Properties.Resources.ResourceManager.GetString("Error");
        // The error box is owned by the main form, not by the sender form that owns the progress
        // dialog.
        MessageBox.Show(Program._mainForm, msgText, msgTitle , MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Enhances a preset definition with the desired delay time and tries to write this setting to the amplifier
    /// </summary>
    /// <param name="pos">Preset to write the setting to</param>
    /// <param name="channel">Channel on display</param>
    /// <returns>returns if the currently displayed channel has been sucessfully send to the amplifier</returns>
    public static bool SendChanges4DelayOrGain(PresetDefinition pos, Braletra.Core.CustomControls.ControlPosition channel, MelroVik.UserControls.SingleTimeDelay.DisplayMode displayMode)
    {
      return SendChanges4DelayOrGain(pos, channel, displayMode, false);
    }

    /// <summary>
    /// Enhances a preset definition with the desired delay time and tries to write or read this setting to the amplifier
    /// </summary>
    /// <param name="pos">Preset to write the setting to</param>
    /// <param name="channel">Channel on display</param>
    /// <param name="displayMode">Displaymode delay or gain</param>
    /// <param name="readData">Additional parameter to set the read bit. If TRUE than the read bit will be set</param>
    /// <returns>returns if the currently displayed channel has been sucessfully send to the amplifier</returns>
    public static bool SendChanges4DelayOrGain(PresetDefinition pos, Braletra.Core.CustomControls.ControlPosition channel, MelroVik.UserControls.SingleTimeDelay.DisplayMode displayMode, bool readData)
    {
      int uiValue = 0;
      int messageID = 0;
      int delayOffset = 0;
      bool success = true;
      // Both switches below leave uiValue and messageID at 0 for values they don't list.
      DataStructs.DataChannelBase dataType = new DataStructs.DataChannelBase(); // Just allow a dummy initialization. Needed to stop the unassigned but used values warning

      switch (displayMode)
      {
        case MelroVik.UserControls.SingleTimeDelay.DisplayMode.Delay:
          // Bit 0 of the preset selects one of the two stored settings sets. Presets that differ
          // only in higher bits share the same data.
          dataType = Program._dataSettingsOverview[(int)pos & 1].timeDelay;
          delayOffset = 0;
          break;
        case MelroVik.UserControls.SingleTimeDelay.DisplayMode.Level:
          dataType = Program._dataSettingsOverview[(int)pos & 1].gainLevel;
          // Gain IDs sit 4 above delay IDs: delay uses 1..4, level uses 5..8. Example: level on
          // REAR_LEFT gives 4 + 3 = 7.
          delayOffset = 4;
          break;
      }

      switch (channel)
      {
        case Braletra.Core.CustomControls.ControlPosition.FrontLeft:
          uiValue = dataType.frontLeft;
          messageID = delayOffset + 1;
         
          break;
        case Braletra.Core.CustomControls.ControlPosition.FrontRight:
          uiValue = dataType.frontRight;
          messageID = delayOffset + 2;
          break;
        case Braletra.Core.CustomControls.ControlPosition.RearLeft:
          uiValue = dataType.rearLeft;
          messageID = delayOffset + 3;
          break;
        case Braletra.Core.CustomControls.ControlPosition.RearRight:
          uiValue = dataType.rearRight;
          messageID = delayOffset + 4;
          break;
      }

      // This check comes after the settings lookup, so the values are read even when there is no
      // connection.
      if (_myCom == null)
      {
        Program.Log.Error("Serial connection has not yet been initialized, therefor we cannot send the change to the dsp!");
        return false;
      }

      try
      {
        StatusByteCalculation cCalc = new StatusByteCalculation(pos);

        // With the read flag set, SerialCom sends zeros in place of the value bytes.
        if (readData)
          cCalc.SetFlagReadData();

        if (displayMode == MelroVik.UserControls.SingleTimeDelay.DisplayMode.Delay)
        {
          Program.Log.Info("Trying to send the time delay...");

          // The delay goes out as two bytes, high byte first. Example: 300 = 0x012C becomes {0x01,
          // 0x2C}. Bits above 16 are dropped.
          byte[] b_tmp = new byte[2];
          // No need to explicitly cast because since we are here we are >= 0 so the eights bit should not be set and we won't loose information
          b_tmp[0] = (byte)(uiValue >> 8);  // High byte values
          b_tmp[1] = (byte)(uiValue); // Low byte values
          success = _myCom.SendTimeDelay(b_tmp, (byte)messageID, cCalc.GetStatusByte());
        }

        if (displayMode == MelroVik.UserControls.SingleTimeDelay.DisplayMode.Level)
        {
          Program.Log.Info("Trying to send the gain level...");

          byte tmpValue = 0;
          // No need to explicitly cast because since we are here we are >= 0 so the eights bit should not be set and we won't loose information
          tmpValue = (byte)(uiValue); // This is only one byte, therefore we cannot do this via an array
          success = _myCom.SendGainLevel(tmpValue, (byte)messageID, cCalc.GetStatusByte());
        }
      }
      catch (ExceptionDeviceNotFound)
      {
        Program.Log.Error("The amplifier could not yet be found on any com port!");
        success = false;
      }

      return success;
    }

    public static bool SendCrossovers(PresetDefinition pos)
    {
      return SendCrossovers(pos, null);
    }

    public static bool SendCrossovers(PresetDefinition pos, UserControls.UpdateStatusProgress progressUpdater)
    {
      return SendCrossovers(pos, progressUpdater, false);
    }

    /// <summary>
    /// Each crossover i uses two message IDs: 9 + 2i for the first stage and 10 + 2i for the
    /// second. The raw values go to 9 + 2i with the raw flag set. Example: i = 1 gives 11 and 12.
    /// </summary>
    public static bool SendCrossovers(PresetDefinition pos, UserControls.UpdateStatusProgress progressUpdater, bool readData)
    {
      bool success = true;
      BiQuadCalculator bi = new BiQuadCalculator(Program.LogBiQ);

      for (int i = 0; i < Program._dataSettingsOverview[(int)pos & 1].crossOvers.crossoverList.Length; i++)
      {
        Core.DataStructs.Base.DataSingleBiQuad currentXO = Program._dataSettingsOverview[(int)pos & 1].crossOvers.crossoverList[i];

        // Only HP and LP map to a filter type. Any other crossover type is calculated as
        // FT_UNDEFINED.
        BiQuadCalculator.FilterType secondFilterType = BiQuadCalculator.FilterType.FT_UNDEFINED;
        switch (currentXO.filterType)
        {
          case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_HP:
            secondFilterType = BiQuadCalculator.FilterType.Highpass;
            break;
          case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_LP:
            secondFilterType = BiQuadCalculator.FilterType.Lowpass;
            break;
          default:
            break;
        }

        // Calculation of biquads is very intense due to bilinear transformation, so we hold a value here:
        byte[] calcBiquadValues = null;
        byte[] calcBiquadValues1stOrder = null;

        if (!readData)
        {
          // This comparison relies on the SlewRate order: every slope above 6 dB needs an active
          // first stage. At 6 dB the first stage is sent disabled.
          if (currentXO.slewRate > Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_6dB)
          {
            // For a 24dB slope the first stage needs a quality factor of 1.3065
            double newQFactor = currentXO.dQ;
            // The Q substitution happens only when dQ exactly equals the Q_2_30 value and the
            // slope is 24 dB. Two cascaded stages with Q 1.3065 and 0.541 give a fourth-order
            // Butterworth response.
            if (currentXO.dQ == BiQuadCalculator.GetQFactor(Core.DataStructs.Base.DataSingleBiQuad.QSelection.Q_2_30) && currentXO.slewRate == Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_24dB)
              newQFactor = 1.3065;

            calcBiquadValues = bi.CalculateBiQuads(secondFilterType, 0.0f, currentXO.iFrequence, newQFactor, currentXO.enabled);
          }
          else
          {
            calcBiquadValues = bi.CalculateBiQuads(secondFilterType, 0.0f, 0.0, 0.0, false);
          }

          switch (currentXO.slewRate)
          {
            case Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_6dB:
            case Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_18dB:
              // For 6 and 18 dB the second stage is first order. It uses the FilterType value one
              // above the second-order type.
              calcBiquadValues1stOrder = bi.CalculateBiQuads(secondFilterType + 1, 0.0f, currentXO.iFrequence, currentXO.dQ, currentXO.enabled);
              break;
            case Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_24dB:
              // For a 24dB slope the second stage needs a quality factor of 0.541
              double newQFactor = currentXO.dQ;
              if (currentXO.dQ == BiQuadCalculator.GetQFactor(Core.DataStructs.Base.DataSingleBiQuad.QSelection.Q_2_30))
                newQFactor = 0.541;
              calcBiquadValues1stOrder = bi.CalculateBiQuads(secondFilterType, 0.0f, currentXO.iFrequence, newQFactor, currentXO.enabled);
              break;
            case Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_12dB:
            // A 12 dB slope is covered by the first stage alone, so the second stage is sent
            // disabled.
            default:
              // No second stage needed, so it gets calculated as disabled
              calcBiquadValues1stOrder = bi.CalculateBiQuads(secondFilterType, 0.0f, 0.0, 0.0, false);
              break;
          }
        }

        // Raw values are calculated in read mode too. They are the only data sent in that case.
        byte[] rawBiQuads = bi.CalculateRealValuesOfBiquads(currentXO);

        try
        {
          StatusByteCalculation statusByte = new StatusByteCalculation(pos);
          if (!readData)
          {
            // A failed send stops the whole loop, so the remaining crossovers are not sent.
            if (!_myCom.SendFilter(calcBiquadValues, (byte)(9 + 2 * i), statusByte.GetStatusByte()))
            {
              Program.Log.Error("Filter setting could not be sent!");
              success = false;
              break;
            }
            // progressUpdater is called after every send: three times per crossover when writing,
            // once when reading.
            if (progressUpdater != null)
              progressUpdater(success);

            if (success && !_myCom.SendFilter(calcBiquadValues1stOrder, (byte)(9 + 2 * i + 1), statusByte.GetStatusByte()))
            {
              Program.Log.Error("Filter setting could not be sent!");
              success = false;
              break;
            }
            if (progressUpdater != null)
              progressUpdater(success);
          }
          else
            statusByte.SetFlagReadData();

          statusByte.SetFlagRawData();

          // In read mode this is the only send. It carries both the read and the raw flag.
          if (success && !_myCom.SendFilter(rawBiQuads, (byte)(9 + 2 * i) , statusByte.GetStatusByte()))
          {
            Program.Log.Error("Filter raw setting could not be sent!");
            success = false;
            break;
          }
          if (progressUpdater != null)
              progressUpdater(success);
        }
        catch (ExceptionDeviceNotFound)
        {
          Program.Log.Error("The amplifier could not yet be found on any com port!");
          success = false;
        }
      }
      return success;
    }

    public static bool SendEQ(PresetDefinition preset, int frontRearSelection, int channelSelection, int index)
    {
      return SendEQ(preset, frontRearSelection, channelSelection, index, false);
    }

    public static bool SendEQ(PresetDefinition preset, int frontRearSelection, int channelSelection, int index, bool readData)
    {
      Program.LogComm.InfoFormat("Sending data for EQ at preset {0}, {1} {2} with index {3}", preset.ToString(), (frontRearSelection == 0) ? "front" : "rear", (channelSelection == 0) ? "left" : "right", index.ToString());

      bool success = true;

      BiQuadCalculator bi = new BiQuadCalculator(Program.LogBiQ);
      Core.DataStructs.Base.DataSingleEQ currentEQ = Program._dataSettingsOverview[(int)preset & 1].GraphicEQs.FrontRearSelection[frontRearSelection].LeftRightChannels[channelSelection].EQList[index];
      BiQuadCalculator.FilterType secondFilterType = BiQuadCalculator.FilterType.Peak;
      // EQ bands are always calculated as enabled, as peaking filters.
      byte[] calcBiquadValues = bi.CalculateBiQuads(secondFilterType, currentEQ.fGain, (double)currentEQ.iFrequence, currentEQ.dQ, true);
      byte[] rawBiQuads = bi.CalculateRealValuesOfBiquads(currentEQ);

      try
      {
        StatusByteCalculation statusByte = new StatusByteCalculation(preset);
        // Each channel takes 31 IDs (its 30 bands and an expert filter) and each front/rear pair
        // 62, starting at 17. Example: rear right, index 2 gives 17 + 2 + 62 + 31 = 112. For
        // index 0..30 the blocks don't overlap and the highest ID is 140.
        int messageID = 17 + index + 62 * frontRearSelection + 31 * channelSelection;

        // Up to 3 attempts, 100 ms apart. success is reset to true before each retry, so only a
        // failed third attempt leaves it false. In read mode this loop is skipped and success
        // stays true.
        for (int retryCount = 0; !readData && retryCount < 3; retryCount++)
        {
          success = _myCom.SendFilter(calcBiquadValues, (byte)(messageID), statusByte.GetStatusByte());

          if (success == true)
            break; // Everything is fine, we jump out of the loop
          else
          {
            if (retryCount < 2)
            {
              Program.Log.Error("EQ setting could not be sent, trying again...");
              success = true; // We behave as if it was successful in every try, until the last attempt
              System.Threading.Thread.Sleep(100);
            }
            else
              Program.Log.Error("EQ setting could not be sent!");
          }
        }

        statusByte.SetFlagRawData();

        if (readData)
          statusByte.SetFlagReadData();

        // The raw values are sent only if the calculated values got through, with the same retry
        // rule.
        for (int retryCount = 0; success && retryCount < 3; retryCount++)
        {
          success = _myCom.SendFilter(rawBiQuads, (byte)(messageID), statusByte.GetStatusByte());

          if (success == true)
            break; // Everything is fine, we jump out of the loop
          else
          {
            if (retryCount < 2)
            {
              Program.Log.Error("EQ raw value could not be sent, trying again...");
              success = true; // We behave as if it was successful in every try, until the last attempt
              System.Threading.Thread.Sleep(100);
            }
            else
              Program.Log.Error("EQ raw value could not be sent!");
          }
        }
      }
      catch (ExceptionDeviceNotFound)
      {
        Program.Log.Error("The amplifier could not yet be found on any com port!");
        success = false;
      }

      return success;
    }

    public static bool SendExpertFilters(PresetDefinition preset, int index)
    {
      return SendExpertFilters(preset, index, false);
    }

    public static bool SendExpertFilters(PresetDefinition preset, int index, bool readData)
    {
      bool success = true;

      BiQuadCalculator bi = new BiQuadCalculator(Program.LogBiQ);
      Core.DataStructs.Base.DataSingleBiQuad currentEF = Program._dataSettingsOverview[(int)preset & 1].ExpertFilters.FilterList[index];
      byte[] calcBiquadValues = null;

      if(!readData)
        calcBiquadValues = bi.CalculateBiQuads(Convert2FilterType(currentEF), currentEF.fGain, currentEF.iFrequence, currentEF.dQ, currentEF.enabled);
      
      // For peak filters, the coefficients above use the unscaled dQ. The raw values are built
      // from dQ divided by 1000.
      if (!readData && currentEF.filterType == Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_PEAK)
        currentEF.dQ = currentEF.dQ / 1000;

      byte[] rawBiQuads = bi.CalculateRealValuesOfBiquads(currentEF);

      try
      {
        StatusByteCalculation statusByte = new StatusByteCalculation(preset);

        if (!readData)
        {

          // The filter's own _componentIndex serves as the message ID.
          if (!_myCom.SendFilter(calcBiquadValues, (byte)currentEF._componentIndex, statusByte.GetStatusByte()))
          {
            Program.Log.Error("Export filter setting could not be sent!");
            success = false;
          }
        }
        else
          statusByte.SetFlagReadData();
        statusByte.SetFlagRawData();

        if (success && !_myCom.SendFilter(rawBiQuads, (byte)currentEF._componentIndex, statusByte.GetStatusByte()))
        {
          Program.Log.Error("Expert filter raw setting could not be sent!");
          success = false;
        }
      }
      catch (ExceptionDeviceNotFound)
      {
        Program.Log.Error("The amplifier could not yet be found on any com port!");
        success = false;
      }

      return success;
    }

    public static bool SendInputAdjustion(PresetDefinition preset, int index)
    {
      return SendInputAdjustion(preset, index, false);
    }

    public static bool SendInputAdjustion(PresetDefinition preset, int index, bool readData)
    {
      bool success = true;

      BiQuadCalculator bi = new BiQuadCalculator(Program.LogBiQ);
      Core.DataStructs.Base.DataSingleBiQuad currentEF = Program._dataSettingsOverview[(int)preset & 1].inputAdjusting._eqSettings[index];
      byte[] calcBiquadValues = null;
       
      // An input adjustment filter is sent as enabled only on the two summing presets. On all
      // other presets it goes out disabled.
      if (!readData)
        calcBiquadValues = bi.CalculateBiQuads(Convert2FilterType(currentEF), currentEF.fGain, currentEF.iFrequence, currentEF.dQ, currentEF.enabled && (preset == PresetDefinition.SummingPreset1 || preset == PresetDefinition.SummingPreset2));
      
      byte[] rawBiQuads = bi.CalculateRealValuesOfBiquads(currentEF);

      try
      {
        StatusByteCalculation statusByte = new StatusByteCalculation(preset);

        if (!readData)
        {
          if (!_myCom.SendFilter(calcBiquadValues, (byte)currentEF._componentIndex, statusByte.GetStatusByte()))
          {
            Program.Log.Error("Export filter setting could not be sent!");
            success = false;
          }
        }
        else
          statusByte.SetFlagReadData();

        statusByte.SetFlagRawData();

        // The raw values are skipped if the calculated send failed.
        if (success && !_myCom.SendFilter(rawBiQuads, (byte)currentEF._componentIndex, statusByte.GetStatusByte()))
        {
          Program.Log.Error("Expert filter raw setting could not be sent!");
          success = false;
        }
      }
      catch (ExceptionDeviceNotFound)
      {
        Program.Log.Error("The amplifier could not yet be found on any com port!");
        success = false;
      }

      return success;
    }

    public static bool SendPhaseShift(PresetDefinition preset)
    {
      return SendPhaseShift(preset, false);
    }

    /// <summary>
    /// The phase shift goes out as a single byte. There is no null check on _myCom here.
    /// </summary>
    public static bool SendPhaseShift(PresetDefinition preset, bool readData)
    {
      DataStructs.DataPhaseShift phaseShift = Program._dataSettingsOverview[(int)preset & 1].phaseShift;

      StatusByteCalculation statusByte = new StatusByteCalculation(preset);
      bool success = false;

      if (readData)
        statusByte.SetFlagReadData();

      try
      {
        success = _myCom.SendPhaseShift((byte)phaseShift.PhaseShift, statusByte.GetStatusByte());
      }
      catch (ExceptionDeviceNotFound)
      {
        Program.Log.Error("The amplifier could not yet be found on any com port!");
        success = false;
      }

      return success;
    }
    #endregion
    #region Helper

    /// <summary>
    /// HP and LP map only for 6 or 12 dB slopes. Other slopes, and types not listed, return
    /// FT_UNDEFINED.
    /// </summary>
    private static BiQuadCalculator.FilterType Convert2FilterType(Core.DataStructs.Base.DataSingleBiQuad biQuadDefinition)
    {
      BiQuadCalculator.FilterType retValue = BiQuadCalculator.FilterType.FT_UNDEFINED;

      switch (biQuadDefinition.filterType)
      {
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_HP:
          // 1st order filter? Then we have to return FT_HP_1stOrder
          if (biQuadDefinition.slewRate == Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_6dB)
            retValue = BiQuadCalculator.FilterType.Highpass6DB;
          // 2nd order filter? Then we have to return FT_HP_2ndOrder
          if (biQuadDefinition.slewRate == Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_12dB)
            retValue = BiQuadCalculator.FilterType.Highpass;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_LP:
          // 1st order filter? Then we have to return FT_LP_1stOrder
          if (biQuadDefinition.slewRate == Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_6dB)
            retValue = BiQuadCalculator.FilterType.Lowpass6DB;
          // 2nd order filter? Then we have to return FT_LP_2ndOrder
          if (biQuadDefinition.slewRate == Core.DataStructs.Base.DataSingleBiQuad.SlewRate.R_12dB)
            retValue = BiQuadCalculator.FilterType.Lowpass;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_BP_Q0:
          retValue = BiQuadCalculator.FilterType.Bandpass;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_BP_NONQ0:
          retValue = BiQuadCalculator.FilterType.Bandpass;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_PEAK:
          retValue = BiQuadCalculator.FilterType.Peak;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.Notch:
          retValue = BiQuadCalculator.FilterType.Notch;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.LowShelf:
          retValue = BiQuadCalculator.FilterType.Lowshelf;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.HighShelf:
          retValue = BiQuadCalculator.FilterType.Highshelf;
          break;
        case Core.DataStructs.Base.DataSingleBiQuad.FilterType.FT_DIRECT:
          retValue = BiQuadCalculator.FilterType.FT_UNDEFINED;
          break;
      }
      return retValue;
    }
    #endregion

    #region Helper
    /// <summary>
    /// Without a connected amplifier this returns true, so firmware-gated features stay usable
    /// offline.
    /// </summary>
    public static bool IsFirmwareVersionHighEnough(double neededVersion)
    {
      if (!Communication.SerialCom.IsInitialized())
      {
        Program.LogComm.Info("No amp has been connected to far, assuming that the GUI runs in offline mode and will return true at the check with the firmware");
        return true;
      }

      return (_myCom.GetFirmwareVersion() >= neededVersion);
    }
    #endregion
  }
}
