using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.Helper;

namespace Braletra.MelroVik.UserControls
{
    /// <summary>
    /// Base for screens that a caller swaps in and out. The hooks do nothing until a screen
    /// overrides them.
    /// </summary>
    public class CustomUserControl : UserControl
    {
        /// <summary>
        /// This is the screen to return to. It stays Undefined unless a subclass constructor sets
        /// it.
        /// </summary>
        protected CustomUserControls _callerDialog = CustomUserControls.Undefined;

        protected PresetDefinition _presetDefinition = PresetDefinition.Undefined;


        /// <summary>
        /// Each user control can override this function to be activated when displayed
        /// </summary>
        public virtual void Activate()
        {

        }

        public virtual void SetPreset(PresetDefinition preset)
        {
            _presetDefinition = preset;
        }

        public virtual PresetDefinition GetPreset()
        {
            return _presetDefinition;
        }

        /// <summary>
        /// Each User Controls is suppose to read the datastructure and populate all fields
        /// to represent it
        /// </summary>
        public virtual void PopulateData()
        {
        }

        /// <summary>
        /// Each User Controls is suppose to read the data in the UserControls fields
        /// to represent data in the datastructures
        /// </summary>
        public virtual void DePopulateData()
        {
        }

        /// <summary>
        /// This may stay null, so callers check it before invoking it.
        /// </summary>
        protected CallChildWindowDelegate _childWndDelegate = null;

        public CustomUserControls GetCallerDialog()
        {
            return _callerDialog;
        }
    }
}
