/*
 * Holds one integer per output channel, front left through rear right, written to XML as elements
 * Channel_1 to Channel_4 in that order.
 */
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Braletra.MelroVik.DataStructs
{
  public class DataChannelBase: Core.DataStructs.Base.DataBase
  {
    [XmlElement(ElementName = "Channel_1")]
    public int frontLeft;

    [XmlElement(ElementName = "Channel_2")]
    public int frontRight;

    [XmlElement(ElementName = "Channel_3")]
    public int rearLeft;

    [XmlElement(ElementName = "Channel_4")]
    public int rearRight;
  }
}
