using System.Text;

namespace Commun.Connects.USBFTDI
{
    /// <summary>
    /// Fce pro otevreni virtualniho COM pomoci ovladace od FTDI
    /// - musi byt nainstalovan ovladac
    /// </summary>
    public class FTDIVirtualCOM
    {
        /// <summary>
        /// Zjisti cislo virtualniho COM
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns>Chyba -2... ok -- vraci cislo VCP</returns>
        public static int GetVCPNumber(string serialNumber)
        {
            FTDIConstants.FTStatus ftStatus = FTDIConstants.FTStatus.OtherError;

            ftStatus = FTDIConstants.FTOpenEx(Encoding.ASCII.GetBytes(serialNumber),
                FTDIConstants.FTOpenBy.SerialNumber,
                out ftHandleTemp);
            if(ftStatus != FTDIConstants.FTStatus.OK)
            {
                return (-2);
            }

            int VCP = 0;

            // An error here closes the handle opened above before returning.
            ftStatus = FTDIConstants.FTGetComPortNumber(ftHandleTemp, out VCP);                
            if (ftStatus != FTDIConstants.FTStatus.OK)
            {
                FTDIConstants.FTClose(ftHandleTemp);
                return (-2);
            }

            ftStatus = FTDIConstants.FTClose(ftHandleTemp);
            if (ftStatus != FTDIConstants.FTStatus.OK)
            {
                return (-2);
            }

            return VCP;            
        }

        /// <summary>
        /// Shared static handle, so concurrent calls overwrite each other's handle.
        /// </summary>
        static uint ftHandleTemp = 0;
    }
}
