// Stand-in for a module on the line (the device itself is not part of this project). It plays
// one module: a request line for its own address ("DIP 01", "LCDIP 01") gets the reply built from
// the fields below; a request for another address gets no reply, as on a shared line, and Read
// then returns 0.
using System;
using System.IO;
using System.Text;

namespace Stubs
{
    public class ModuleStub : Stream
    {
        public byte Addr = 1;
        public ushort SwitchWord = 0, SoftVer = 0, DipWord = 0;

        private byte[] reply = new byte[0];
        private int replyPos = 0;

        public override void Write(byte[] buffer, int offset, int count)
        {
            string[] request = Encoding.ASCII.GetString(buffer, offset, count).TrimEnd('\r').Split(' ');
            string answer = String.Empty;
            if (request.Length == 2 && request[1] == Addr.ToString("X2"))
            {
                if (request[0] == "DIP")
                    answer = String.Format("{0:X2} {1:X4} {2:X4}\r", Addr, SwitchWord, DipWord);
                else if (request[0] == "LCDIP")
                    answer = String.Format("{0:X2} {1:X4} {2:X4} {3:X4}\r", Addr, SwitchWord, SoftVer, DipWord);
            }
            reply = Encoding.ASCII.GetBytes(answer);
            replyPos = 0;
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int n = Math.Min(count, reply.Length - replyPos);
            Array.Copy(reply, replyPos, buffer, offset, n);
            replyPos += n;
            return n;
        }

        public override bool CanRead { get { return true; } }
        public override bool CanWrite { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override void Flush() { }
        public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
        public override void SetLength(long value) { throw new NotSupportedException(); }
    }
}
