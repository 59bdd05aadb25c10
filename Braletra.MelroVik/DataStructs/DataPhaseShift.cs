/*
 * Holds a single integer phase-shift value as a public field.
 */
using Braletra.Core.DataStructs.Base;

namespace Braletra.MelroVik.DataStructs
{
    public class DataPhaseShift
    {
        public int PhaseShift;
    }
}
