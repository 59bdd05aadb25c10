namespace Braletra.MelroVik.UserControls
{
    /// <summary>
    /// The pages of the main window; the first eight index frmMain's page array. SettingsOverviewControl
    /// names some pages by a second name of the same value.
    /// </summary>
    public enum CustomUserControls
    {
        Undefined = -2,
        Invalid = -1,
        StartControl = 0,
        SettingsOverviewControl = 1,
        FrontRearSelectionGraphicEQ = 2,
        GraphicalEQControl = FrontRearSelectionGraphicEQ,
        CrossoverSettings = 3,
        CrossoverControl = CrossoverSettings,
        DisplayDelay = 4,
        TimeDelayControl = DisplayDelay,
        DisplayLevel = 5,
        LevelControl = DisplayLevel,
        DisplayPhase = 6,
        PhaseShiftControl = DisplayPhase,
        InputAdjustion = 7,
        InputAdjustment = InputAdjustion
    }
}
