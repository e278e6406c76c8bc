using Microsoft.VisualBasic.Devices;

namespace BaseCode6.My
{
    /// <summary>VB's My namespace as the converted code calls it: My.MyProject.Computer (Clipboard, Screen).</summary>
    internal static class MyProject
    {
        private static Computer _computer;

        internal static Computer Computer
        {
            get
            {
                if (_computer == null)
                    _computer = new Computer();
                return _computer;
            }
        }
    }
}
