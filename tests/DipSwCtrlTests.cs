/*
 * Tests for dipSwCtrl, driven through ModuleStub or a fixed-reply stream instead of a serial port.
 * OnStub puts each control on module address 1, which matches the stub's default Addr, so every
 * request gets an answer unless a test moves the stub. The helpers reach the control's parts by
 * their index in Controls or by name, and each test calls UpdateDipSwich with the same ref
 * variables a host program would keep between reads.
 */
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using LANNOTRA;
using Stubs;
using Xunit;

namespace LANNOTRA.Tests
{
    public class DipSwCtrlTests
    {
        // Knob positions: bars start at x 10 and are 30 wide, knobs are 15 wide.
        const int LeftEnd = 10, RightEnd = 25;

        /// <summary>
        /// Addr 1 must stay equal to ModuleStub.Addr; if they differ, the stub sends nothing back
        /// and the read fails.
        /// </summary>
        static CIO OnStub(string id, ModuleStub stub)
        {
            CIO io = new CIO();
            io.module.ID = id;
            io.module.Addr = 1;
            io.port = stub;
            return io;
        }

        // Controls holds pRotary, lbON, lbDipTitle, then index label, bar and knob of each switch.
        static Label Index(dipSwCtrl c, int i) { return (Label)c.Controls[3 + 3 * i]; }
        /// <summary>
        /// Knob i sits two places after index label i, so 5 + 3 * i. For example, switch 0 is at 5
        /// and switch 11 is at 38.
        /// </summary>
        static Label Knob(dipSwCtrl c, int i) { return (Label)c.Controls[5 + 3 * i]; }
        static Control Part(dipSwCtrl c, string name) { return c.Controls[name]; }
        /// <summary>
        /// Reads the red channel of the rotary picture's pixel at (32, 32); the tests expect 3 * 17
        /// = 51 when the rotary position is 3.
        /// </summary>
        static int RotaryShade(dipSwCtrl c) { return ((Bitmap)((PictureBox)Part(c, "pRotary")).Image).GetPixel(32, 32).R; }

        [Fact]
        public void LayoutFollowsTheModel()
        {
            // LC221 with 4 switches numbers its first knob "4", while ZT-2026 numbers its knobs
            // "1" to "12".
            dipSwCtrl lc = new dipSwCtrl(OnStub("LC221", new ModuleStub()), false, 433, 4, Color.Navy);
            Assert.True(Part(lc, "lbON").Left > 0);
            Assert.True(Part(lc, "pRotary").Visible);
            Assert.Equal(347, Part(lc, "lbON").Top);
            Assert.Equal("4", Index(lc, 0).Text);
            Assert.Equal(RightEnd, Knob(lc, 0).Left);

            dipSwCtrl zt = new dipSwCtrl(OnStub("ZT-2026", new ModuleStub()), false, 433, 12, Color.Navy);
            Assert.Equal(0, Part(zt, "lbON").Left);
            Assert.False(Part(zt, "pRotary").Visible);
            Assert.Equal(410, Part(zt, "lbON").Top);
            Assert.Equal("1", Index(zt, 0).Text);
            Assert.Equal("12", Index(zt, 11).Text);
            Assert.Equal(LeftEnd, Knob(zt, 0).Left);
        }

        [Fact]
        public void ZtReadDerivesTheSettingsAndTellsWhenTheyChange()
        {
            // DIP word 0xB011 gives 0xB011 & 0x1F = 0x11 in bits 0-4, the value configBits is
            // expected to hold. The switch word 0x3000 puts the rotary position 3 in its top
            // nibble.
            ModuleStub stub = new ModuleStub { SwitchWord = 0x3000, DipWord = 0xB011 };
            dipSwCtrl c = new dipSwCtrl(OnStub("ZT-2026", stub), false, 433, 12, Color.Navy);
            byte[] dipArr = new byte[16];
            int configBits = 0, dataformat = 0, typeCode = 0;
            bool hardwareConfig = false, needUpdate = false;

            c.UpdateDipSwich(dipArr, ref configBits, ref hardwareConfig, ref dataformat, ref typeCode, ref needUpdate);
            Assert.Equal(0x11, configBits);
            Assert.True(hardwareConfig);
            Assert.Equal(2, dataformat);
            Assert.Equal(13, typeCode);
            Assert.True(needUpdate);
            Assert.Equal(3 * 17, RotaryShade(c));
            // Knob k shows DIP bit k + 4 (ZT puts ON on the left).
            for (int k = 0; k < 12; k++)
                Assert.Equal(((0xB011 >> (k + 4)) & 1) == 1 ? LeftEnd : RightEnd, Knob(c, k).Left);

            // The second read returns the same words as the first, so needUpdate must come back
            // false.
            c.UpdateDipSwich(dipArr, ref configBits, ref hardwareConfig, ref dataformat, ref typeCode, ref needUpdate);
            Assert.False(needUpdate);

            // Bits 0-4 off: configBits starts again from 0 rather than keeping the last read's bits.
            stub.DipWord = 0xB000;
            c.UpdateDipSwich(dipArr, ref configBits, ref hardwareConfig, ref dataformat, ref typeCode, ref needUpdate);
            Assert.Equal(0, configBits);
            Assert.False(hardwareConfig);
            Assert.True(needUpdate);
        }

        [Fact]
        public void LcReadTakesSwitchOneAndTheRotaryFromTheSwitchWord()
        {
            // The switch word 0x13 carries mode 1 in bits 4-7 and rotary position 3 in bits 0-3.
            // Bit 3 of the DIP word 0x0005 is clear, yet dipArr[3] is expected to be 1, so the LC
            // read does not simply copy the DIP word into dipArr.
            ModuleStub stub = new ModuleStub { SwitchWord = 0x13, DipWord = 0x0005 };
            dipSwCtrl c = new dipSwCtrl(OnStub("LC221", stub), false, 433, 4, Color.Navy);
            byte[] dipArr = new byte[4];
            int configBits = 0, dataformat = 0, typeCode = 0;
            bool hardwareConfig = false, needUpdate = false;

            c.UpdateDipSwich(dipArr, ref configBits, ref hardwareConfig, ref dataformat, ref typeCode, ref needUpdate);
            Assert.Equal(new byte[] { 1, 0, 1, 1 }, dipArr);
            Assert.Equal(RightEnd, Knob(c, 1).Left);
            Assert.Equal(3 * 17, RotaryShade(c));
            Assert.True(hardwareConfig);
        }

        [Fact]
        public void HardwareConfigSenseDependsOnTheLcModel()
        {
            bool lc221 = false, lc104 = false;
            int configBits = 0, dataformat = 0, typeCode = 0;
            bool needUpdate = false;
            // Both controls read the same words, but hardwareConfig must come out false for LC221
            // and true for LC104.
            ModuleStub stub = new ModuleStub { SwitchWord = 0x03, DipWord = 0x0002 };
            new dipSwCtrl(OnStub("LC221", stub), false, 433, 4, Color.Navy)
                .UpdateDipSwich(new byte[4], ref configBits, ref lc221, ref dataformat, ref typeCode, ref needUpdate);
            new dipSwCtrl(OnStub("LC104", stub), false, 433, 4, Color.Navy)
                .UpdateDipSwich(new byte[4], ref configBits, ref lc104, ref dataformat, ref typeCode, ref needUpdate);
            Assert.False(lc221);
            Assert.True(lc104);
        }

        [Fact]
        public void ModuleThatDoesNotAnswerLeavesTheSettingsAsTheyWere()
        {
            // The stub answers only address 2, so a request for module 1 gets no bytes back.
            // ReadByte then returns -1 and Protocol reports NO_REPLY. Every ref value and dipArr
            // must keep what it held before the read.
            ModuleStub stub = new ModuleStub { Addr = 2, SwitchWord = 0x3000, DipWord = 0xA011 };
            dipSwCtrl c = new dipSwCtrl(OnStub("ZT-2026", stub), false, 433, 12, Color.Navy);
            byte[] dipArr = new byte[16];
            int configBits = 7, dataformat = 2, typeCode = 9;
            bool hardwareConfig = true, needUpdate = false;

            c.UpdateDipSwich(dipArr, ref configBits, ref hardwareConfig, ref dataformat, ref typeCode, ref needUpdate);
            Assert.Equal(new byte[16], dipArr);
            Assert.Equal(7, configBits);
            Assert.True(hardwareConfig);
            Assert.Equal(2, dataformat);
            Assert.Equal(9, typeCode);
            Assert.False(needUpdate);
        }

        // A line that answers with the given text whatever is sent.
        class FixedReply : MemoryStream
        {
            /// <summary>
            /// Writes are dropped and the seeded bytes are read from the start, so every request
            /// gets this same reply.
            /// </summary>
            public FixedReply(string reply) : base(Encoding.ASCII.GetBytes(reply)) { }
            public override void Write(byte[] buffer, int offset, int count) { }
        }

        /// <summary>
        /// These three replies fail, in order, on the echoed address, on the field count and on the
        /// hex parse of a field.
        /// </summary>
        [Theory]
        [InlineData("02 3000 A011\r")]
        [InlineData("01 3000\r")]
        [InlineData("01 30G0 A011\r")]
        public void MalformedReplyIsAnErrorAndChangesNothing(string reply)
        {
            CIO io = new CIO();
            io.module.Addr = 1;
            io.port = new FixedReply(reply);
            CmdDebug dbg = new CmdDebug("ReadDipSwitch");
            short swVal = 5;
            byte[] dipArr = new byte[16];

            Assert.Equal(Protocol.BAD_REPLY, Protocol.ReadDipSW(io, ref dbg, ref swVal, dipArr));
            Assert.Equal(5, swVal);
            Assert.Equal(new byte[16], dipArr);
            // recvStr keeps the reply line without its CR, even when the reply is rejected.
            Assert.Equal(reply.TrimEnd('\r'), dbg.recvStr);
        }
    }
}
