/*
 * Verifies and computes the standard reflected CRC-32 (polynomial 0xEDB88320, initial value and
 * final XOR 0xFFFFFFFF) over the ASCII bytes of a text frame. CheckResult splits a frame into its
 * payload and trailing checksum and compares the checksum against GetCRC32, which rebuilds the
 * shared lookup table on every call.
 */
using System;
using System.Text;

namespace RFIDApplication.Common
{
    public class CRC32
    {
        protected static ulong[] Crc32Table;

        public static bool CheckResult(string data)
        {
            data = data.Trim();
            // Frames of nine characters or fewer fail; a frame ending in ~ passes with no check.
            if (data.Length > 9)
            {
                if (data[data.Length - 1] != '~')
                {
                    //CRC校验码
                    int crcStartIndex = data.Length - 8;
                    string CRCString = data.Substring(crcStartIndex);

                    // The last eight characters are the hex checksum and the one before them is
                    // skipped as a separator: for ABC,1234ABCD the checksum is 1234ABCD and the
                    // payload is ABC.
                    string sendDataString = data.Substring(0, crcStartIndex - 1);                   

                    // Non-hex checksum text throws FormatException, which is not caught here.
                    ulong currentCRC = Convert.ToUInt64(CRCString, 16);
                    ulong crcResult = GetCRC32(sendDataString);

                    return currentCRC == crcResult;
                }
                else
                {
                    return true;
                }
               
            }
            return false;
        }

        private static void GetCRC32Table()
        {
            Crc32Table = new ulong[256];

            for (int i = 0; i < 256; i++)
            {
                ulong crcTable = (ulong)i;
                for (int j = 8; j > 0; j--)
                {
                    if ((crcTable & 1) == 1)
                    {
                        crcTable = (crcTable >> 1) ^ 0xEDB88320;
                    }
                    else
                    {
                        crcTable >>= 1;
                    }
                }
                Crc32Table[i] = crcTable;
            }
        }

        public static ulong GetCRC32(string sInputString)
        {
            GetCRC32Table();
            byte[] buffer = Encoding.ASCII.GetBytes(sInputString);
            ulong value = 0xffffffff;
            int len = buffer.Length;
            for (int i = 0; i < len; i++)
            {
                value = (value >> 8) ^ Crc32Table[(value & 0xFF) ^ buffer[i]];
            }
            return value ^ 0xffffffff;
        }      
    }
}
