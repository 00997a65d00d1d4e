/*
 * Parses one received text packet and reads its fields. FromRowPaket must be called first: it
 * copies the bytes into a reused buffer, then reads the header in this order: optional type
 * character, decimal address, one-character name and, except for "X" packets, a decimal ident. It
 * then marks where the data fields start. The lookups start at that mark and leave workPos just
 * after the matched '=', so GetDataNumberByName can be followed by GetDataNumberNext or
 * HasDataNumberNext to walk a comma-separated list. Missing numbers come back as int.MaxValue.
 */
using Commun.Protocols.Base;
using System;
using System.Text;
using static Commun.Protocols.Base.ConstsProtocol;

namespace Commun.Protocols.TextTypeA
{
    public class PaketToReceive
    {
        protected byte[] buffer = null;
        protected int bufferLenght = 0;

        protected int address = 0;
        protected char type = '\0';
        protected string name = String.Empty;
        protected int ident = 0;
        protected EnumStatus status = EnumStatus.None;

        protected int workPosStart = 0;
        protected int workPos = 0;

        protected const char PAKET_START = ':';
        protected const char PAKET_END = '#';

        public int Address { get { return address; } }
        public char Type { get { return type; } }
        public string Name { get { return name; } }
        public int Ident { get { return ident; } }
        public EnumStatus Status { get { return status; } }

        public void FromRowPaket(byte[] paketBin, int paketLenght)
        {
            address = 0;
            type = '\0';
            name = string.Empty;
            ident = 0;
            status = EnumStatus.None;

            // The buffer is reallocated, with 100 spare bytes, only when a longer packet arrives,
            // so bytes past bufferLenght can remain from earlier packets.
            if (buffer == null || buffer.Length < paketLenght) buffer = new byte[paketLenght + 100];
            Array.Copy(paketBin, buffer, paketLenght);
            bufferLenght = paketLenght;

            // Index 0 is skipped. A following byte in 0x21 to 0x2F, such as '$', is taken as the
            // packet type.
            workPos = 1;
            if (buffer[workPos] > 0x20 && buffer[workPos] < 0x30)
            {
                type = (char)buffer[workPos];
                workPos++;
            }

            // With no digits at this position the address becomes int.MaxValue and workPos does
            // not move.
            address = GetNumberActPos();

            name = ((char)buffer[workPos]).ToString();
            workPos++;
            if (name == "X")
            {
                // "X" packets have no ident, and their payload is read by absolute position
                // through GetPaketXData.
                workPosStart = workPos;
            }
            else
            {
                ident = GetNumberActPos();
                workPosStart = workPos;

                if (Type == '$')
                {
                    // For example, ":$3D12 S=0#" gives type '$', address 3, name "D", ident 12 and
                    // status 0. Without "S=" the status is int.MaxValue cast to EnumStatus.
                    int iStatus = GetDataNumberByName("S");
                    status = (EnumStatus)iStatus;
                }
            }
        }

        public bool FindDataName(string dataName)
        {
            workPos = workPosStart;
            // Only the first character of dataName is compared, and it must be directly followed
            // by '='.
            while (buffer[workPos] != dataName[0] || buffer[workPos + 1] != '=')
            {
                if (workPos == bufferLenght - 1) return false;
                workPos++;
            }
            if (workPos == bufferLenght) return false;
            workPos++;
            workPos++;
            return true;
        }

        public int GetDataNumberByName(string dataName)
        {
            if (!FindDataName(dataName)) return int.MaxValue;
            return GetNumberActPos();
        }

        public int GetDataNumberNext()
        {
            while (buffer[workPos] == ',') workPos++;
            // A space, the '#' end marker or a zero byte ends the list, and any of them gives
            // int.MaxValue.
            if (buffer[workPos] == 32 || buffer[workPos] == PAKET_END || buffer[workPos] == 0 || workPos == bufferLenght) return int.MaxValue;
            return GetNumberActPos();
        }

        public bool HasDataNumberNext()
        {
            // True only for a comma directly followed by a digit, so a negative next value gives
            // false.
            if (buffer[workPos] == ',' && 
                buffer[workPos + 1] >= '0' && buffer[workPos + 1] <= '9') return true;

            return false;
        }

        public string GetDataStringByName(string dataName)
        {
            if (!FindDataName(dataName)) return null;
            // The string runs to the first zero byte rather than to the next space, so any later
            // fields and the end marker are included.
            int len = workPos;
            while (buffer[len] != 0 && len < bufferLenght) len++;
            return Encoding.ASCII.GetString(buffer, workPos, len - workPos);
        }

        public string GetPaketXData(int pos, int count)
        {
            return Encoding.ASCII.GetString(buffer, pos, count);
        }

        protected int GetNumberActPos()
        {
            int number = 0;
            bool found = false;
            bool negativ = false;

            if (buffer[workPos] == '-')
            {
                negativ = true;
                workPos++;
            }
            while (buffer[workPos] >= '0' && buffer[workPos] <= '9')
            {
                number *= 10;
                number += (buffer[workPos] - '0');
                workPos++;
                found = true;
            }
            // A lone '-' is still consumed even when no digits follow it.
            if (!found) return int.MaxValue;

            if (negativ) number *= -1;
            return number;
        }
    }
}
