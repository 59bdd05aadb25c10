/*
 * Declares the callback signatures the user controls share for opening child windows, switching
 * presets, passing value sets, closing dialogs, fetching controls by type, going back and
 * reporting progress.
 */
using Braletra.Core.CustomControls;

namespace Braletra.MelroVik.UserControls
{
    public delegate void CallChildWindowDelegate(CustomUserControl sender, CustomUserControls control);

    public delegate void ChangePreset(PresetDefinition currentPreset);

    public delegate void ChangeValue(ValueSet vSet);

    public delegate void CloseDialogMessage();

    public delegate CustomUserControl GetSpecificUserControl(CustomUserControls controlType);

    public delegate void GoBackDelegate(CustomUserControl sender);

    public delegate void UpdateStatusProgress(bool valid);
}
