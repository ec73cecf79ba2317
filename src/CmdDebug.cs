using System;

namespace LANNOTRA
{
    /// <summary>
    /// Keeps a command's name, and what Protocol sent and got for it, to show when debugging.
    /// </summary>
    public class CmdDebug
    {
        public string cmdName = System.String.Empty;
        public string sendStr = System.String.Empty, recvStr = System.String.Empty;

        public CmdDebug(string name)
        {
            cmdName = name;
        }
    }

}//namespace
