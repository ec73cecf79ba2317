using System;
using System.IO;

namespace LANNOTRA
{
    /// <summary>
    /// One module on the line: its model ID ("ZT-2026", "LC221", ...) and its address.
    /// </summary>
    public class CModule
    {
        public string ID = System.String.Empty;
        public byte Addr = 0;
    }

    /// <summary>
    /// The module that a control works with and the line it is reached on: in use the stream of
    /// a serial port, which Protocol writes its requests to and reads the replies from.
    /// </summary>
    public class CIO
    {
        public CModule module = new CModule();
        public Stream port = null;
    }

}//namespace
