/*
 * Lists attached FTDI devices through the D2XX bindings in FTDIConstants. GetDeviceInfos asks for
 * the device count, reads each device's description and serial number by index, and keeps those
 * that match optional substring filters. FTDIDeviceInfo holds one result and formats it for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Commun.Connects.USBFTDI
{
    public class FTDIDeviceInfo
    {
        public uint Number { get; set; }
        public string Description { get; set; }
        public string SerialNumber { get; set; }

        public override string ToString()
        {
            // Produces "[index] description (serial)"; Number 0, Description "Cable" and
            // SerialNumber "A1" give "[0] Cable (A1)".
            return ("[" + Number + "] " + Description + " (" + SerialNumber + ")");
        }
    }

    /// <summary>
    /// Vysoka úroven
    /// </summary>
    public class FTDIHigh
    {
        //-------------------------------------------------------------

        private const int ListByIndexSerialNumber = 0x40000001;
        /// <summary>
        /// Passed as the last argument to FT_GetDeviceString to choose which device string is
        /// written into the buffer.
        /// </summary>
        private const int ListByIndexDescription = 0x40000002;

        public static FTDIDeviceInfo[] GetDeviceInfos(string filterDescription, string filterSerialNumber)
        {
            FTDIConstants.FTStatus ftStatus = FTDIConstants.FTStatus.OtherError;
            UInt32 number = 0;

            //Zjisti pocet zarizeni            
            ftStatus = FTDIConstants.FTListDevices(ref number, IntPtr.Zero, FTDIConstants.FTListFlags.NumberOnly);
            // Returns null when no devices are found, but an empty array when every device fails
            // the filters, so callers must check for both.
            if (number == 0) return null;

            List<FTDIDeviceInfo> lst = new List<FTDIDeviceInfo>();
            // The buffer is reused for every string, and each read stops at the first zero byte,
            // so leftovers of a longer earlier string are ignored. A string with no zero byte
            // makes IndexOf return -1, and GetString then throws.
            byte[] buffer = new byte[200];

            for (uint i = 0; i < number; i++)
            {
                FTDIDeviceInfo rec = new FTDIDeviceInfo();
                rec.Number = i;

                //GetDescription
                ftStatus = FTDIConstants.FT_GetDeviceString(i,
                   buffer, ListByIndexDescription);
                rec.Description = Encoding.ASCII.GetString(buffer, 0, Array.IndexOf<byte>(buffer, 0));

                //GetSerialNumber
                ftStatus = FTDIConstants.FT_GetDeviceString(i,
                   buffer, ListByIndexSerialNumber);
                rec.SerialNumber = Encoding.ASCII.GetString(buffer, 0, Array.IndexOf<byte>(buffer, 0));

                // Null or empty filters match everything; other filters are case-sensitive
                // substring tests, so "A1" keeps serial "XA12" but not "xa12".
                if (filterDescription != null && filterDescription != string.Empty)
                {
                    if (rec.Description.Contains(filterDescription) == false) continue;
                }

                if (filterSerialNumber != null && filterSerialNumber != string.Empty)
                {
                    if (rec.SerialNumber.Contains(filterSerialNumber) == false) continue;
                }

                lst.Add(rec);
            }

            return lst.ToArray();
        }

        //-------------------------------------------------------------
    }
}
