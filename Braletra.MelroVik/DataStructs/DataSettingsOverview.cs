using System.Xml.Serialization;

namespace Braletra.MelroVik.DataStructs
{
    /// <summary>
    /// All settings of one preset; saved to and loaded from a settings file with XmlSerializer.
    /// </summary>
    public class DataSettingsOverview
    {
        public DataTimeDelay timeDelay = new DataTimeDelay();
        public DataLevel gainLevel = new DataLevel();
        public DataPhaseShift phaseShift = new DataPhaseShift();
        public DataCrossovers crossOvers = new DataCrossovers();
        public DataGraphicEQs GraphicEQs = new DataGraphicEQs();
        public DataExpertFilters ExpertFilters = new DataExpertFilters();
        public DataInputAdjusting inputAdjusting = new DataInputAdjusting();
    }
}
