/*
 * Implements IConnect over a system serial port. Start builds a new SerialPort from the saved port
 * name and baud rate, opens it and clears its buffers. Send writes text, and Receive returns only
 * bytes already buffered. Errors during open and close are shown in message boxes instead of being
 * thrown. The settings live in a static, lazily loaded XML wrapper shared by every instance.
 */
using System;
using System.Windows;
using System.IO.Ports;
using XUtils.Setup;
using System.IO;
using Commun.Global;
using Commun.Connects.Base;

namespace Commun.Connects.SerialPort
{
    public class CommunSerialPortMain : IConnect
    {
        private static SetupWrapper<SetupParamsSerialPort> setupParams = new SetupWrapper<SetupParamsSerialPort>(true)
        {
            LocationType = CommunConsts.LocationType,
            InPath = CommunConsts.LocationDir,
            FilePath = Path.Combine(CommunConsts.dirMain, CommunConsts.dirApp),
            FileName = CommunConsts.namefileSetupCOMName,
            FileExtension = "xml"
        };

        /// <summary>
        /// Begins as an unopened port object, so IsOpen, Send and Receive see a closed port rather
        /// than null until Start replaces it.
        /// </summary>
        protected System.IO.Ports.SerialPort serialPort = new System.IO.Ports.SerialPort("COM1");

        public CommunSerialPortMain()
        {
        }

        public bool ShowDebugInfo
        {
            get;
            set;
        }

        public ConstsGlobal.EnumReceiveType ReceiveType
        {
            get;
            set;
        }

        public bool Start()
        {
            // Uses 9600 when no rate is set; otherwise the enum's numeric value is passed as the
            // baud rate, so SerialBaudRate members must carry the real rate numbers.
            int baudRate = 9600;
            if(SetupConnectParams.baudRate != ConnectsConstants.SerialBaudRate.None)
            {
                baudRate = (int)SetupConnectParams.baudRate;
            }

            serialPort = new System.IO.Ports.SerialPort(SetupConnectParams.name, baudRate);

            
            try
            {
                // A failed open is shown and swallowed; the IsOpen check below then makes Start
                // return false.
                serialPort.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "!!! SerialPort - Open !!!");
            }
            

            if (serialPort.IsOpen)
            {
                // Discards bytes left from before this session and sets reads to time out after
                // 500 ms instead of waiting indefinitely.
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                serialPort.ReadTimeout = 500;
            }
            

            return serialPort.IsOpen;
        }

        public void Stop()
        {
            //Poku existuje a je aktivni, ukonci komunikaci
            if (serialPort != null && serialPort.IsOpen)
            {
                try
                {
                    serialPort.Close();
                }
                catch
                {
                    MessageBox.Show("Komunikaci se neporila spravne uzavrit!", "!!! Chyba pri komunikaci");
                }
            }            
        }

        public bool IsOpen
        {
            get
            {
                if (serialPort != null)
                {
                    return serialPort.IsOpen;
                }
                else
                {
                    return false;
                }
            }
        }

        public void Send(string data)
        {
            // Writes nothing while the port is closed; otherwise the text is encoded with the
            // port's Encoding, which is ASCII on a new SerialPort.
            if (!serialPort.IsOpen) 
            {
                return;
            }

            serialPort.Write(data);
        }

        /// <summary>
        /// 0 - nebylo nic prijato
        /// -1 - zarizeni neni otevreno
        /// ostatni - pocet prectenych byte
        /// </summary>
        public int Receive(ref Byte[] buffer, int bufferSize)
        {
            if (!serialPort.IsOpen)
            {
                return -1;
            }

            // Reads only bytes already received, so Read returns at once instead of waiting for
            // the 500 ms timeout. With 40 bytes waiting and bufferSize 32, 32 are read.
            int bytesRead = serialPort.BytesToRead;
            if (bytesRead == 0)
            {
                return 0;
            }
            if (bytesRead > bufferSize)
            {
                bytesRead = bufferSize;
            }
            
            return serialPort.Read(buffer, 0, bytesRead);
        }


        /// <summary>
        /// Calls LoadOrCreate only while IsLoaded is false; Start reads name and baudRate from the
        /// result on every call.
        /// </summary>
        public static SetupParamsSerialPort SetupConnectParams
        {
            get
            {
                if (setupParams.IsLoaded == false)
                {
                    setupParams.LoadOrCreate();
                }                

                return setupParams.Items;
            }
        }

        public static void SetupSave()
        {
            setupParams.Save();
        }
    }
}
