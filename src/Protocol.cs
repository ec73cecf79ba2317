using System;
using System.Globalization;
using System.Text;

namespace LANNOTRA
{
    /// <summary>
    /// Our line protocol to the modules, over the CIO's stream. A request is one line that names
    /// the command and the module address in hex, for example "DIP 01". The module at that
    /// address answers with one line that echoes the address and carries 4-digit hex fields, for
    /// example "01 3000 A011"; a module that is not on the line does not answer. Lines end in CR.
    /// Each read returns 0 when the module answered, NO_REPLY or BAD_REPLY otherwise, and then
    /// leaves its ref values and dipArr as they were.
    /// </summary>
    public static class Protocol
    {
        public const short OK = 0, NO_REPLY = 1, BAD_REPLY = 2;

        /// <summary>
        /// "DIP": swVal gets the switch word (the rotary position is its top nibble), and
        /// dipArr[i] bit i of the DIP word.
        /// </summary>
        public static short ReadDipSW(CIO io, ref CmdDebug dbg, ref short swVal, byte[] dipArr)
        {
            ushort[] fields;
            short result = Exchange(io, dbg, "DIP", 2, out fields);
            if (result != OK) return result;
            swVal = (short)fields[0];
            SetDipArr(fields[1], dipArr);
            return OK;
        }

        /// <summary>
        /// "LCDIP": hardVer gets the switch word (for LC221/LC131/LC223 the mode in bits 4-7 and
        /// the rotary position in bits 0-3), softVer the software version, and dipArr[i] bit i of
        /// the DIP word.
        /// </summary>
        public static short ReadLCDipSW(CIO io, ref CmdDebug dbg, ref short hardVer, ref short softVer, byte[] dipArr)
        {
            ushort[] fields;
            short result = Exchange(io, dbg, "LCDIP", 3, out fields);
            if (result != OK) return result;
            hardVer = (short)fields[0];
            softVer = (short)fields[1];
            SetDipArr(fields[2], dipArr);
            return OK;
        }

        private static void SetDipArr(ushort dipWord, byte[] dipArr)
        {
            for (int i = 0; i < 16 && i < dipArr.Length; i++)
                dipArr[i] = (byte)((dipWord >> i) & 1);
        }

        /// <summary>
        /// Sends cmd to the CIO's module and reads its answer line into fields, recording both
        /// lines on dbg.
        /// </summary>
        private static short Exchange(CIO io, CmdDebug dbg, string cmd, int fieldCount, out ushort[] fields)
        {
            string addr = io.module.Addr.ToString("X2");
            fields = new ushort[fieldCount];
            dbg.sendStr = cmd + " " + addr;
            byte[] request = Encoding.ASCII.GetBytes(dbg.sendStr + "\r");
            io.port.Write(request, 0, request.Length);
            io.port.Flush();

            StringBuilder reply = new StringBuilder();
            int b;
            while ((b = io.port.ReadByte()) >= 0 && b != '\r')
                reply.Append((char)b);
            dbg.recvStr = reply.ToString();
            if (dbg.recvStr.Length == 0) return NO_REPLY;

            string[] parts = dbg.recvStr.Split(' ');
            if (parts.Length != fieldCount + 1 || parts[0] != addr) return BAD_REPLY;
            for (int i = 0; i < fieldCount; i++)
            {
                if (parts[i + 1].Length != 4 || !ushort.TryParse(parts[i + 1], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out fields[i]))
                    return BAD_REPLY;
            }
            return OK;
        }
    }

}//namespace
