/*
 * Maps presets, front/rear dialog kinds and channel groups to header strings read from the
 * project's resource table. Each static method is a standalone switch over one enum, and none of
 * them keeps any state, so they can be called in any order. For any enum value without a case,
 * including an undefined preset, each method returns the empty string it starts with.
 */
namespace Braletra.MelroVik.Helper
{
    using Braletra.Core.DataStructs.Base;
    using Braletra.MelroVik.UserControls;
    using static Braletra.MelroVik.UserControls.CrossoverSettings;
    using static Braletra.MelroVik.UserControls.FrontRearSelection;

    /// <summary>
    /// holds the methods to load the strings for header depending on the current preset.
    /// </summary>
    class HeaderLoader
    {
        /// <summary>
        /// Gets the caption text.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetCaptionText(PresetDefinition type)
        {
            // Stays empty unless a case below matches, so an unhandled preset yields "" instead of
            // a resource lookup.
            string retValue = "";

            switch (type)
            {
                // Both normal presets share one caption, and both summing presets share the other,
                // so the caption depends only on the family, not on preset 1 versus 2.
                case PresetDefinition.NormalPreset1:
                case PresetDefinition.NormalPreset2:
                    retValue = Properties.Resources.ResourceManager.GetString("lblSettingsOverviewCaptionN");
                    break;
                case PresetDefinition.SummingPreset1:
                case PresetDefinition.SummingPreset2:
                    retValue = Properties.Resources.ResourceManager.GetString("lblSettingsOverviewCaptionS");
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// Gets the present text.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetPresentText(PresetDefinition type)
        {
            string retValue = "";

            switch (type)
            {
                // Unlike the caption, this text depends only on the preset number, so
                // NormalPreset1 and SummingPreset1 both give the "Preset1" resource.
                case PresetDefinition.NormalPreset1:
                case PresetDefinition.SummingPreset1:
                    retValue = Properties.Resources.ResourceManager.GetString("Preset1");
                    break;
                case PresetDefinition.NormalPreset2:
                case PresetDefinition.SummingPreset2:
                    retValue = Properties.Resources.ResourceManager.GetString("Preset2");
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// Gets the type string.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetFrontRearDlgTypeString(DialogTypeFrontRearSelection type)
        {
            string retValue = "";
            
            // Only the three listed dialog kinds have resources; any other value returns "".
            switch (type)
            {
                case DialogTypeFrontRearSelection.Crossover:
                    retValue = Properties.Resources.ResourceManager.GetString("CrossOverSettings");
                    break;

                case DialogTypeFrontRearSelection.GraphicEQ:
                    retValue = Properties.Resources.ResourceManager.GetString("GraphicEQ");
                    break;

                case DialogTypeFrontRearSelection.ParamEQ:
                    retValue = Properties.Resources.ResourceManager.GetString("ParamEQ");
                    break;
            }
            
            return retValue;
        }

        /// <summary>
        /// Gets the channel text.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static string GetChannelText(ChannelNumber type)
        {
            string retValue = "";

            // Only Front and Rear are mapped; any other channel number gives an empty header.
            switch (type)
            {
                case ChannelNumber.Front:
                    retValue = Properties.Resources.ResourceManager.GetString("FrontChannels");
                    break;
                case ChannelNumber.Rear:
                    retValue = Properties.Resources.ResourceManager.GetString("RearChannels");
                    break;
            }

            return retValue;
        }

    }
}
