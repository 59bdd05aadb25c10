/*
 * Channel values tagged with the delay component type, where SetValue stores a value by component
 * number 1 to 4 into front left, front right, rear left or rear right.
 */
using System.Windows.Forms;

using System.Xml.Serialization;

namespace Braletra.MelroVik.DataStructs
{
  public class DataTimeDelay: DataChannelBase
  {
    public DataTimeDelay() : base()
    {
      this._componentType = ComponentType.DELAY;
    }

    public void SetValue(int value, int componentNumber)
    {
      // Any number outside 1 to 4 matches no case and leaves every channel unchanged.
      switch (componentNumber)
      {
        case 1:
          this.frontLeft = value;
          break;
        case 2:
          this.frontRight = value;
          break;
        case 3:
          this.rearLeft = value;
          break;
        case 4:
          this.rearRight = value;
          break;
      }
    }
  }
}
