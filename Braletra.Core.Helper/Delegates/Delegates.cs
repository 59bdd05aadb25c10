/*
 * Callback signatures for status text, progress and an end signal, plus status bar slot indices;
 * IconLeft and StatusBar1 alias slot 0, and StatusBar3 aliases Preset.
 */
namespace Braletra.Core.Helper.Delegates
{
    public enum statusBarIndex
    {
        Status      = 0,
        Copyright   = 1,
        Preset = 2,
        IconLeft = Status,
        StatusBar1 = Status,
        StatusBar3 = Preset
    }
   
    
    public delegate void SendStatusMessage(string message);
    public delegate void SendProgress(int value);
    public delegate void SendMaxProgressValue(int value);
    public delegate void SignalEnd(int errorCode);

    public delegate void SetConnectionState(string message, statusBarIndex index);    

}
