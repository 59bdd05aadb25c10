using System.Linq;
using System.Windows.Forms;

namespace Braletra.MelroVik
{
  /// <summary>
  /// Helps to calculate the status byte that will be send to the amplifier
  /// For more Infos see OneDSP_Protokoll.pdf
  /// </summary>
  internal class StatusByteCalculation
  {
    #region Constructors & co
    /// <summary>
    /// Starts at 0: preset bits 0, read and raw flags clear.
    /// </summary>
    public StatusByteCalculation()
    {
      this._statusByte = 0;
    }

    public StatusByteCalculation(byte statusByte)
    {
      this._statusByte = statusByte;
    }

    public StatusByteCalculation(PresetDefinition preset)
    {
      // Only the two low bits of the preset are kept, and every flag starts cleared.
      this._statusByte = (byte)((int)preset & 0x03);
    }
    #endregion
    #region Methods
    /// <summary>
    /// Use to set the preset position. Caution this overwrites position 0 and position 1 in one byte
    /// </summary>
    /// <param name="preset">Preset position to set inside the status byte</param>
    public void SetFlagPreset(PresetDefinition preset)
    {
      // The two low bits are cleared first, so the byte carries exactly the given preset.
      this._statusByte = (byte)((this._statusByte & ~0x03) | ((int)preset & 0x03));
    }

    /// <summary>
    /// Use to check for the preset position.
    /// </summary>
    /// <returns></returns>
    public PresetDefinition GetFlagPreset()
    {
      return (PresetDefinition)(this._statusByte & 0x03);
    }

    /// <summary>
    /// Sets the raw mode flag on the byte. The raw mode flag may be used when 
    /// you want to write data to the EVAL module but don't recalculate the
    /// FLASH/EPROM value.
    /// If the 'raw mode' flag is set, the amplifier
    /// will skip setting the flags which identify the status of the system
    /// sound processing (4th byte of each presets first biquad value).
    /// </summary>
    public void SetFlagRawData()
    {
      this._statusByte |= 1 << 5;
    }

    /// <summary>
    /// Removes the raw data flag from the status byte
    /// </summary>
    public void RemoveFlagRawData()
    {
      byte oldFlag = (1 << 5);
      // ~ yields an int, so the cast is needed. The resulting mask 0xDF clears only bit 5.
      oldFlag = (byte)(~oldFlag);
      this._statusByte &= oldFlag;
    }

    /// <summary>
    /// Checks if raw data has been sent to the amp. 
    /// </summary>
    /// <returns>Returns true if the raw data flag is set</returns>
    public bool IsFlagRawData()
    {
      byte checkByte = (byte)(this._statusByte & (1 << 5));
      if (checkByte != (1 << 5))
        return false;
      else
        return true;
    }

    /// <summary>
    /// Checks if a given byte has a set RAWDATA flag
    /// </summary>
    /// <param name="allData"></param>
    /// <returns></returns>
    public static bool IsFlagRawData(byte allData)
    {
      return ((allData & (1 << 5)) == (1 << 5));
    }

    /// <summary>
    /// Sets the read data mode flag on the byte. The read data mode flag is the one to use if you want to read data from the amplifier.
    /// If the 'read mode' flag is set, the amplifier
    /// will read data from the system and not change it.
    /// </summary>
    public void SetFlagReadData()
    {
      this._statusByte |= 1 << 4;
    }

    /// <summary>
    /// Removes the read data flag from the status byte
    /// </summary>
    public void RemoveFlagReadData()
    {
      byte oldFlag = (1 << 4);
      // Mask 0xEF clears only bit 4.
      oldFlag = (byte)(~oldFlag);
      this._statusByte &= oldFlag;
    }

    /// <summary>
    /// Checks if the data should be read. 
    /// </summary>
    /// <returns>Returns true if the READDATA flag is set</returns>
    public bool IsFlagReadData()
    {
      byte checkByte = (byte)(this._statusByte & (1 << 4));
      if (checkByte != (1 << 4))
        return false;
      else
        return true;
    }

    /// <summary>
    /// Checks if a given byte has a set READDATA flag
    /// </summary>
    /// <param name="allData"></param>
    /// <returns></returns>
    public static bool IsFlagReadData(byte allData)
    {
      return ((allData & (1 << 4)) == (1 << 4));
    }

    /// <summary>
    /// Always overwrites the statusbyte with the given one!
    /// Should be used to set a devault or initial value.
    /// </summary>
    /// <param name="statusByte">The byte to overwrite the internal structure with</param>
    public void SetStatusByte(byte statusByte)
    {
      this._statusByte = statusByte;
    }

    /// <summary>
    /// Returns the calculated byte to be sent to the amplifier.
    /// For detailed description see OneDSP_Protokoll.pdf
    /// </summary>
    /// <returns>Calculated byte</returns>
    public byte GetStatusByte()
    {
      return this._statusByte;
    }

    /// <summary>
    /// Gets the number of the preset to be active
    /// </summary>
    /// <returns></returns>
    public int GetPresetNumber()
    {
      // Returns bit 0 only, so the result is 0 or 1. DataExchanger uses the same bit to pick the
      // settings set.
      return this._statusByte & (1 << 0);
    }

    /// <summary>
    /// Checks if summing is active
    /// </summary>
    /// <returns></returns>
    public bool IsSumming()
    {
      // Bit 1 marks summing in the status byte.
      return (this._statusByte & (1 << 1)) == (1 << 1);
    }

    /// <summary>
    /// Checks if the given preset is a summing preset
    /// </summary>
    /// <returns></returns>
    public static bool IsSumming(PresetDefinition currentPreset)
    {
      // Tests the enum bits of SummingPreset1 on the preset, not the status byte. Undefined never
      // counts as summing.
      return ((currentPreset & PresetDefinition.SummingPreset1) == PresetDefinition.SummingPreset1 && currentPreset != PresetDefinition.Undefined);
    }

    #endregion

    #region Members
    private byte _statusByte;
    #endregion
  }
}
