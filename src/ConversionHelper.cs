/*
 * Converts between byte arrays and hexadecimal text: each byte becomes two uppercase hex digits,
 * high nibble first, and hex strings are read back two characters per byte in either letter case.
 */
using System;
using System.Text;
using SOLVEFEN.TimApi.Constants;
using SOLVEFEN.TimApi.Protocol.Galtedex;

namespace SOLVEFEN.TimApi
{
    public class ConversionHelper
    {
        public static String byteToHexString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            int t;
            foreach (byte b in bytes)
            {
                // The high nibble comes first, and values 10 to 15 map to 'A' to 'F', so 0x3C
                // gives '3' then 'C'.
                t = (b & 0xF0) >> 4;
                if (t < 10) {
                    sb.Append((char) ('0' + t));
                } else {
                    sb.Append((char) ('A' + (t - 10)));
                }
                t = b & 0x0F;
                if (t < 10) {
                    sb.Append((char) ('0' + t));
                } else {
                    sb.Append((char) ('A' + (t - 10)));
                }
            }
            return sb.ToString();
        }
        
        public static String byteOrNullToHexString(byte[] bytes) 
        {
            // Null yields an empty string rather than reaching the foreach in byteToHexString.
            if (bytes == null) { return ""; }
            return byteToHexString(bytes);
        }

        public static byte[] hexStringToByte(String s)
        {
            int len = s.Length;
            byte[] data = new byte[len / 2];
            int dataIndex = 0;
            // t is the shift for the next digit: 4 for a byte's high nibble and 0 for its low
            // nibble.
            int t = 4;
            int i = 0;
            for (; i < data.Length; i++) {
                data[i] = 0;
            }
            // Any other character adds nothing but still uses a nibble position, so "G1" gives
            // 0x01.
            for (i = 0; i < len; i++)
            {
                char c = s[i];
                if (c >= '0' && c <= '9')
                {
                    data[dataIndex] |= (byte) ((c - '0' & 0xFF) << t);
                }
                else if (c >= 'a' && c <= 'f')
                {
                    data[dataIndex] |= (byte) ((c - 'a' + 10 & 0xFF) << t);
                }
                else if (c >= 'A' && c <= 'F')
                {
                    data[dataIndex] |= (byte) ((c - 'A' + 10 & 0xFF) << t);
                }
                // After the low nibble, the next byte starts, so "3c" builds 0x30 and then 0x3C.
                if (t == 4)
                {
                    t = 0;
                }
                else
                {
                    dataIndex++;
                    t = 4;
                }
            }
            return data;
        }
    }
}
