/*
 * Exception with no message or extra data, signalling a device was not found.
 */
using System;

namespace Braletra.MelroVik
{
    class ExceptionDeviceNotFound : Exception
    {
        public ExceptionDeviceNotFound()
            : base()
        {
        }
    }
}
