using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Commun.Connects.Base;
using System.Windows;

namespace Commun.Connects.USBFTDI
{
    /// <summary>
    /// Nizka uroven
    /// </summary>
    public class FTDILow
    {
        //-------------------------------------------------------------

        private const int ListByIndexSerialNumber = 0x40000001;

        /// <summary>
        /// A handle of 0 means nothing is open; CloseDevice resets it to 0 and relies on this to
        /// skip the driver call.
        /// </summary>
        private uint ftHandle = 0;
        private FTDIConstants.FTStatus ftStatus = FTDIConstants.FTStatus.OtherError;
        private bool isOpen = false;

        //-------------------------------------------------------------

        /// <summary>
        /// Zjisti pocet zarizeni
        /// </summary>
        public uint GetDevicesNumber()
        {
            ftStatus = FTDIConstants.FTStatus.OtherError;
            uint number = 0;

            //Zjisti pocet zarizeni
            ftStatus = FTDIConstants.FTListDevices(ref number, IntPtr.Zero, FTDIConstants.FTListFlags.NumberOnly);
            // uint.MaxValue marks a failed query, so callers must test for it before using the
            // result as a count.
            if (ftStatus != FTDIConstants.FTStatus.OK) return uint.MaxValue;

            return number;
        }

        /// <summary>
        /// Zjisti jmena zarizeni
        /// </summary>
        public string[] GetDevicesName(uint from, uint to)
        {
            List<string> lstDevices = new List<string>();

            //Otevreni zarizeni
            byte[] buffer = new byte[64];
            StringBuilder sb = new StringBuilder();
            for (uint i = from; i < to; i++)
            {
                ftStatus = FTDIConstants.FTStatus.OtherError;
                ftStatus = FTDIConstants.FT_GetDeviceString(i, buffer, ListByIndexSerialNumber);
                if (ftStatus == FTDIConstants.FTStatus.OK)
                {
                    sb.Remove(0, sb.Length);
                    // Copies bytes up to the first zero; a string filling all 64 bytes is taken
                    // whole with no terminator.
                    for (int j = 0; j < buffer.Length; j++)
                    {
                        if (buffer[j] != 0)
                        {
                            sb.Append((char)buffer[j]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    lstDevices.Add(sb.ToString());
                }
            }
            return lstDevices.ToArray();
        }

        //-------------------------------------------------------------        

        /// <summary>
        /// Pozor, zde pouziva funkci FTOpen k otevreni linky
        /// </summary>
        /// <param name="deviceIndex"></param>
        public bool OpenDeviceByIndex(int deviceIndex)
        {            
            ftStatus = FTDIConstants.FTStatus.OtherError;

            //Open the device               
            ftStatus = FTDIConstants.FTOpen(deviceIndex, out ftHandle);
            if (ftStatus != FTDIConstants.FTStatus.OK) return false;

            isOpen = true;

            return true;
        }

        //-------------------------------------------------------------

        //http://www.ftdichip.com/Support/Documents/ProgramGuides/D2XX_Programmer%27s_Guide(FT_000071).pdf
        //4.2.2 FT_OpenEx
        /*FT_ListDevices() and FT_Open()/ FT_OpenEx() should always be called
        before using devices in D2XX. However, once device information has been
        obtained by calling FT_ListDevices(), another way of opening a
        particular device is to call FT_CreateDeviceInfoList() to obtain the
        number of devices connected. An array of type FT_DEVICE_LIST_INFO_NODE
        is then allocated for the total number of devices connected and passed
        to the FT_GetDeviceInfoList command to retrieve information for the
        array. The FT_Open() or FT_OpenEx() function can then be called to open
        a specific device. FT_GetDevicePath is still the best way of finding if
        an actual device has been opened since the number of devices connected
        can change at any time.
        */
        public void OpenDeviceBySerialNumber(string serialNumber)
        {
            //Open the device
            ftStatus = FTDIConstants.FTOpenEx(Encoding.ASCII.GetBytes(serialNumber), 
                FTDIConstants.FTOpenBy.SerialNumber,
                out ftHandle);

            if (ftStatus != FTDIConstants.FTStatus.OK)
            {                                
                throw new USBChipFTDIException(ftStatus);
            }

            isOpen = true;
        }

        //-------------------------------------------------------------

        /// <summary>
        /// Ukonci komunikaci
        /// </summary>
        public  void CloseDevice()
        {
            // The handle is reset after closing, so a second call does not pass it to FTClose again.
            if (ftHandle == 0) return;
            
            ftStatus = FTDIConstants.FTStatus.OtherError;            
            ftStatus = FTDIConstants.FTClose(ftHandle);
            // isOpen and the handle are cleared before the status check, so the object reports
            // closed even when FTClose fails and throws.
            isOpen = false;
            ftHandle = 0;
            if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);
        }

        //-------------------------------------------------------------

        public bool ResetDevice()
        {
            ftStatus = FTDIConstants.FTStatus.OtherError;
            ftStatus = FTDIConstants.FTResetDevice(ftHandle);
            if (ftStatus != FTDIConstants.FTStatus.OK) return false;
            return true;
        }        

        public bool PurgeQueuesDevice()
        {
            ftStatus = FTDIConstants.FTStatus.OtherError;
            ftStatus = FTDIConstants.FTPurge(ftHandle, FTDIConstants.FTPurgeMask.RX | FTDIConstants.FTPurgeMask.TX);
            if (ftStatus != FTDIConstants.FTStatus.OK) return false;
            return true;
        }

        //-------------------------------------------------------------

        public uint Write(byte[] data)
        {
            return Write(data, data.Length);
        }

        //-------------------------------------------------------------

        public uint Write(byte[] data, int length)
        {
            uint transferredBytes = 0;
            ftStatus = FTDIConstants.FTStatus.OtherError;
            
            // A failed write shows a message box rather than throwing, and the returned count may
            // be smaller than length, so callers compare it themselves.
            ftStatus = FTDIConstants.FTWrite(ftHandle, data, (uint)length, out transferredBytes);
            if (ftStatus != FTDIConstants.FTStatus.OK)
            {
                MessageBox.Show("FTStatus = " + ftStatus.ToString(), "USB FTDI - Write");
            }

            return transferredBytes;
        }

        //-------------------------------------------------------------

        /// <summary>                
        /// 
        /// !!! POUZE pro celkove zapsani dat, aby nedochazelo k preteceni interni vyrovnavaci pameti
        ///         
        /// </summary>
        /// <param name="data"></param>
        /// <returns>Pocet prectenych byte</returns>
        public uint Read(ref byte[] data, int length)
        {
            // The queue size read here is not used afterwards; the call still throws if the status
            // query fails.
            uint prectenoByte = GetReceiveQueueBytes();

            uint bytes = 0;

            ftStatus = FTDIConstants.FTStatus.OtherError;
            // Reads exactly length bytes into data; length must not exceed data.Length.
            ftStatus = FTDIConstants.FTRead2(ftHandle, data, (uint)length, out bytes);
            if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);

            return bytes;
        }

        /// <summary>                
        /// 
        /// !!! POUZE pro celkove zapsani dat, aby nedochazelo k preteceni interni vyrovnavaci pameti
        ///         
        /// </summary>
        /// <param name="data"></param>
        /// <returns>Pocet prectenych byte</returns>
        public uint ReadReceived(ref byte[] data, int length)
        {
            ftStatus = FTDIConstants.FTStatus.OtherError;

            //Zjisti pocet prectenych byte            
            uint bytesInReceiveQueue = 0;

            //http://www.ftdichip.com/Support/Documents/ProgramGuides/D2XX_Programmer%27s_Guide(FT_000071).pdf
            //4.6 FT_GetQueueStatus
            /*Gets the number of bytes in the receive queue. May be useful when calling
            FT_SetEventNotification; the number of bytes in the receive queue can
            be determined when the event status is met and the callback function
            is called.
            USB devices do not return the number of bytes in the transmit queue.
            The application must keep track of the number of bytes sent to the
            device.*/

            //http://www.ftdichip.com/Support/SoftwareExamples/CodeExamples/VB/VB_Examples.htm
            //http://www.ftdichip.com/Support/Documents/ProgramGuides/D2XX_Programmer%27s_Guide(FT_000071).pdf
            //5.17 FT_GetQueueStatus
             //Note that FT_GetQueueStatus clears the receive queue event status, whereas FT_GetEvent does not.

            ftStatus = FTDIConstants.FTGetQueueStatus(ftHandle, out bytesInReceiveQueue);
            if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);


            if (bytesInReceiveQueue == 0)
            {
                return 0;
            }
            //Kontrola ze se do dat lze vejit
            if (bytesInReceiveQueue > length) bytesInReceiveQueue = (uint)length;

            
            return Read(ref data, (int)bytesInReceiveQueue);
        }

        //-------------------------------------------------------------

        /// <summary>
        /// Zjisti pocet bytes v receive queue        
        /// </summary>
        public uint GetReceiveQueueBytes()
        {
            ftStatus = FTDIConstants.FTStatus.OtherError;

            //Zjisti pocet prectenych byte            
            uint bytesInReceiveQueue = 0;

            //http://www.ftdichip.com/Support/Documents/ProgramGuides/D2XX_Programmer%27s_Guide(FT_000071).pdf
            //4.6 FT_GetQueueStatus
            /*Gets the number of bytes in the receive queue. May be useful when calling
            FT_SetEventNotification; the number of bytes in the receive queue can
            be determined when the event status is met and the callback function
            is called.
            USB devices do not return the number of bytes in the transmit queue.
            The application must keep track of the number of bytes sent to the
            device.*/

            //http://www.ftdichip.com/Support/SoftwareExamples/CodeExamples/VB/VB_Examples.htm
            //http://www.ftdichip.com/Support/Documents/ProgramGuides/D2XX_Programmer%27s_Guide(FT_000071).pdf
            //5.17 FT_GetQueueStatus
            //Note that FT_GetQueueStatus clears the receive queue event status, whereas FT_GetEvent does not.

            ftStatus = FTDIConstants.FTGetQueueStatus(ftHandle, out bytesInReceiveQueue);
            if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);

            return bytesInReceiveQueue;
        }

        //-------------------------------------------------------------

        /// <summary>
        /// Zjisti pocet bytes v receive a v transmit queue
        /// </summary>
        public bool GetReceiveAndTransitQueueBytes(out int bytesInReceiveQueue, out int bytesInTransmitQueue)
        {
            ftStatus = FTDIConstants.FTStatus.OtherError;

           
            uint bInReceiveQueue = 0;
            uint bInTransmitQueue = 0;
            uint eventStatus = 0;
            
            // Unlike the other status methods this one returns false instead of throwing, and
            // clears both counts on failure.
            ftStatus = FTDIConstants.FTGetStatus(ftHandle, out bInReceiveQueue, out bInTransmitQueue, out eventStatus);            
            if (ftStatus != FTDIConstants.FTStatus.OK)
            {
                bytesInReceiveQueue = 0;
                bytesInTransmitQueue = 0;
                return false;
            }

            bytesInReceiveQueue = (int)bInReceiveQueue;
            bytesInTransmitQueue = (int)bInTransmitQueue;

            return true;
        }

        //-------------------------------------------------------------


        public bool IsOpen
        {
            get {
                return isOpen;
            }
        }

        //-------------------------------------------------------------

        public bool SetUSBParameters(byte latencyTime, uint dwInTransferSize)
        {            
             ftStatus = FTDIConstants.FTSetLatencyTimer(ftHandle, latencyTime);
             if (ftStatus != FTDIConstants.FTStatus.OK) return false;
             
             ftStatus = FTDIConstants.FTSetUSBParameters(ftHandle, dwInTransferSize, 0x1000);
             if (ftStatus != FTDIConstants.FTStatus.OK) return false;
             
             
             return true;
        }

        public ConnectsConstants.SerialBaudRate SerialBaudRate
        {
            set {                
                // The enum value is sent as the baud rate itself, so each SerialBaudRate member
                // must equal its numeric rate.
                ftStatus = FTDIConstants.FTSetBaudRate(ftHandle, (uint)value);                
                if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);
            }
        }
        
        public void SerialSetDataCharacteristics(FTDIConstants.FTDataBits dataBits, 
            FTDIConstants.FTStopBits stopBits, 
            FTDIConstants.FTParity parity)
        {            
            ftStatus = FTDIConstants.FTSetDataCharacteristics(ftHandle, (byte)dataBits, (byte)stopBits, (byte)parity);            
            if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);
        }

        public bool SerialRts
        {
            set {
                if (value) ftStatus = FTDIConstants.FTSetRts(ftHandle); else ftStatus = FTDIConstants.FTClrRts(ftHandle);
                
                if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);
            }
        }

        public bool SerialDtr
        {
            set {
                if (value) ftStatus = FTDIConstants.FTSetDtr(ftHandle); else ftStatus = FTDIConstants.FTClrDtr(ftHandle);
                
                if (ftStatus != FTDIConstants.FTStatus.OK) throw new USBChipFTDIException(ftStatus);
            }
        }       
    }

    /// <summary>
    /// Carries the driver status; ToString returns only the status name, without the stack trace.
    /// </summary>
    public class USBChipFTDIException : Exception
    {
        public FTDIConstants.FTStatus status;

        public USBChipFTDIException(FTDIConstants.FTStatus status)
        {
            this.status = status;
        }

        public override string ToString()
        {
            return status.ToString();
        }
    }
}
