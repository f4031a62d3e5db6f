using System;
using System.Collections.Generic;

namespace UsbKeyApp
{
    /// <summary>
    /// The licence of the program: a USB key that must be plugged in before any screen opens.
    /// </summary>
    public static class UsbKey
    {
        /// <summary>
        /// True when a key is present, connects and gives its serial number.
        /// </summary>
        public static bool CheckUsbKey()
        {
            try
            {
                HTCSP key = new HTCSP();
                key.Init();
                List<string> present = key.ListHW();
                if (present == null || present.Count == 0)
                    return false;
                IntPtr hCard = key.HSConnectDev(present[0]);
                try
                {
                    return !string.IsNullOrEmpty(key.HSGetSerial(hCard));
                }
                finally
                {
                    key.DisconnectDev(hCard);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
