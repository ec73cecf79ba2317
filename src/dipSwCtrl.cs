/*
 * Draws a column of DIP switches for one module and refreshes it from a device read. The
 * constructor picks a side and a layout from gIO.module.ID. It creates a bar, a knob and a number
 * label for each switch and records the two knob X positions, ONPos and OFFPos. UpdateDipSwich
 * then reads the switches through Protocol, moves each knob to one of those positions and picks a
 * rotary image from imgList. It reports configuration values back through ref parameters. The pre*
 * fields and firstUpdate keep state between calls so that needUpdate can flag changes, and the
 * constructor must run before any update.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LANNOTRA
{
    public partial class dipSwCtrl : UserControl
    {
        /// <summary>
        /// The constructor sets assemName and assemVer from the executing assembly's name and
        /// version.
        /// </summary>
        public string assemName = System.String.Empty, assemVer = System.String.Empty, protoVer = System.String.Empty;

        private System.Windows.Forms.Label lbDipTitle;
        private System.Windows.Forms.Label lbON;
        /// <summary>
        /// InitializeComponent loads 16 rotary images into this list, and the rotary position read
        /// from the device is used as the index.
        /// </summary>
        private ImageList imgList;
        private System.Windows.Forms.PictureBox pRotary;

        /// <summary>
        /// The constructor supplies this module object, and its module.ID chooses the layout, the
        /// read call and the decoding throughout.
        /// </summary>
        private CIO gIO;

        private bool OffLineFlag = false;
        private bool actived = false;
        /// <summary>
        /// When true, the ON label sits on the left and a knob at the left end of its bar means ON;
        /// when false, both are on the right.
        /// </summary>
        private bool leftSide = false;

        /// <summary>
        /// These arrays run in parallel and each holds dipCnt entries. Entry i is drawn i+1
        /// intervals above the ON label, so index 0 is the lowest switch.
        /// </summary>
        private Label[] lbBar, lbSwitch, lbIndex;
        /// <summary>
        /// All switches share ONPos and OFFPos as knob Left values, because every bar has the same
        /// Left and size.
        /// </summary>
        private int ONPos = 0, OFFPos = 0, dipCount = 0;
        /// <summary>
        /// These hold the values from the previous successful ZT-style read, and UpdateDipSwich
        /// compares against them to set needUpdate.
        /// </summary>
        private bool preHardwareBit = false;
        private int preDataformat = 0, preTypeCode = 0;
        /// <summary>
        /// Makes the first successful ZT-style read set needUpdate to true whatever the stored
        /// values are.
        /// </summary>
        private bool firstUpdate = true;

        /// <summary>
        /// height sets the control height and the positions that follow from it. dipCnt must be
        /// positive, because zero makes the interval division throw DivideByZeroException. bColor
        /// colors both the control and the ON label.
        /// </summary>
        public dipSwCtrl(CIO io, bool ifOffline, int height, int dipCnt, Color bColor)
        {
            System.Reflection.Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemName_ = assem.GetName();
            assemName = assemName_.Name;
            assemVer = assemName_.Version.ToString();
            InitializeComponent();
            gIO = io;
            OffLineFlag = ifOffline;
            dipCount = dipCnt;
            Height = height;
            // ZT-2060, ZT-2052 and any ID containing LC get the right-side layout, and every other
            // module gets the left-side layout.
            if (io.module.ID == "ZT-2060" || io.module.ID == "ZT-2052" || gIO.module.ID.IndexOf("LC") >= 0) leftSide = false;
            else leftSide = true;
            // The ON label sits 23 pixels above the bottom edge. With the designer width of 64 and
            // a label width of 26, the right-side label goes to X 36.
            if (leftSide) lbON.Location = new System.Drawing.Point(0, height - 23);
            else lbON.Location = new System.Drawing.Point(Width - lbON.Width - 2, height - 23);
            // Models with a rotary switch put the 64-pixel picture at the bottom and lift the ON
            // label above it, which leaves less room for the bars. For height 433, lbON starts at
            // 410, pRotary.Top becomes 410-64+23 = 369 and lbON.Top becomes 347.
            if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID == "SC4104" || gIO.module.ID == "SC6104" || gIO.module.ID == "PIR130" || gIO.module.ID == "PIR230E" || gIO.module.ID.IndexOf("ZT-2005") >= 0 || gIO.module.ID.IndexOf("ZT-2018") >= 0)
            {
                pRotary.Top = lbON.Top - pRotary.Height + 23;
                lbON.Top = pRotary.Top - 22;
                pRotary.Visible = true;
            }
            else pRotary.Visible = false;
            lbON.BackColor = bColor;
            BackColor = bColor;

            lbBar = new Label[dipCnt];
            lbSwitch = new Label[dipCnt];
            lbIndex = new Label[dipCnt];
            // The bars share the space between the title (bottom at 21, plus a 15-pixel gap) and
            // the ON label, using integer spacing. For lbON.Top 410 and 12 switches, the range is
            // 374 and the interval 31, so bar 0 sits at 379 and bar 11 at 38. In the rotary case,
            // 311 spread over 4 switches gives 77.
            int sliderBarRange = lbON.Top - (lbDipTitle.Top + lbDipTitle.Height + 15), itemInterval = sliderBarRange / dipCnt;
            for (int i = 0; i < dipCnt; i++)
            {
                lbIndex[i] = new Label();
                lbBar[i] = new Label();
                lbSwitch[i] = new Label();
                lbIndex[i].Size = new System.Drawing.Size(28, 20);
                lbIndex[i].ForeColor = Color.White;
                // LC models number the switches from the top, so the lowest switch (index 0) shows
                // dipCnt; other models show 1 at the bottom.
                if (gIO.module.ID.IndexOf("LC") >= 0)
                    lbIndex[i].Text = (dipCnt - i).ToString();
                else
                    lbIndex[i].Text = (i + 1).ToString();
                // PIR130 and PIR230E use a smaller knob and a thinner bar, which moves the OFF
                // end.
                if (gIO.module.ID == "PIR130" || gIO.module.ID == "PIR230E")
                {
                    lbSwitch[i].Size = new System.Drawing.Size(8, 10);
                    lbSwitch[i].BackColor = Color.White;
                    lbBar[i].Size = new System.Drawing.Size(18, 3);
                    lbBar[i].BackColor = Color.White;
                }
                else
                {
                    lbSwitch[i].Size = new System.Drawing.Size(15, 15);
                    lbSwitch[i].BackColor = Color.White;
                    lbBar[i].Size = new System.Drawing.Size(30, 8);
                    lbBar[i].BackColor = Color.White;
                }
                Controls.Add(lbIndex[i]);
                Controls.Add(lbBar[i]);
                Controls.Add(lbSwitch[i]);
                // Number labels sit at X 50, to the right of the bars, and 3 pixels higher to line
                // up with them.
                lbBar[i].Location = new System.Drawing.Point(10, lbON.Top - (i + 1) * itemInterval);
                lbIndex[i].Location = new System.Drawing.Point(50, lbON.Top - (i + 1) * itemInterval - 3);
                // Each knob starts at the ON end, 5 pixels above its bar. On the left side, a
                // 30-wide bar with a 15-wide knob gives ONPos 10 and OFFPos 25, and the right side
                // swaps them. With the PIR sizes (18 and 8), the two ends are 10 and 20.
                if (leftSide)
                {
                    lbSwitch[i].Location = new System.Drawing.Point(lbBar[i].Left, lbBar[i].Top - 5);
                    ONPos = lbSwitch[i].Left;
                    OFFPos = lbBar[i].Left + lbBar[i].Width - lbSwitch[i].Width;
                }
                else
                {
                    lbSwitch[i].Location = new System.Drawing.Point(lbBar[i].Left + lbBar[i].Width - lbSwitch[i].Width, lbBar[i].Top - 5);
                    ONPos = lbSwitch[i].Left;
                    OFFPos = lbBar[i].Left;
                }
            }

        } // dipSwCtrl

        /// <summary>
        /// Reads the switches, moves each knob to ONPos or OFFPos, and shows the rotary position.
        /// dipArr must hold every index the chosen model reads: for the ZT path that is dipCount +
        /// 4 entries and at least index 12. On the LC/SC/PIR path, configBits, dataformat, typeCode and
        /// needUpdate are never written.
        /// </summary>
        public void UpdateDipSwich(byte[] dipArr, ref int configBits, ref bool hardwareConfig, ref int dataformat, ref int typeCode, ref bool needUpdate)
        {
            // This debug object, tagged with the read name, is passed by ref to whichever Protocol
            // read runs.
            CmdDebug dbgRWDipSw = new CmdDebug("ReadDipSwitch");
            {
                short result = 0;
                short hardVer = 0, softVer = 0;
                short swVal = 0;
                int idx = 0;
                byte rotaryPos = 0;

                // IDs containing LC or SC, plus the two PIR models, use ReadLCDipSW, which also
                // fills hardVer. An ID that passes this test but matches none of the inner model
                // tests changes no display and no ref value.
                if (gIO.module.ID.IndexOf("LC") >= 0 || gIO.module.ID.IndexOf("SC") >= 0 || gIO.module.ID == "PIR130" || gIO.module.ID == "PIR230E")
                {
                    result = Protocol.ReadLCDipSW(gIO, ref dbgRWDipSw, ref hardVer, ref softVer, dipArr);
                    if (gIO.module.ID == "LC101")
                    {
                        // LC101 uses the whole of hardVer as the rotary image index.
                        rotaryPos = (byte)hardVer;
                        pRotary.Image = imgList.Images[rotaryPos];
                        // The order is reversed here: dipArr[0] drives switch 3 and dipArr[3]
                        // drives switch 0. hardwareConfig follows dipArr[2], which is drawn on
                        // switch 1.
                        for (idx = 3; idx >= 0; idx--)
                        {
                            if (dipArr[3 - idx] == 1)
                                lbSwitch[idx].Left = ONPos;
                            else
                                lbSwitch[idx].Left = OFFPos;
                        }
                        if (dipArr[2] == 1)
                            hardwareConfig = true;
                        else
                            hardwareConfig = false;
                    }
                    else if (gIO.module.ID == "LC221" || gIO.module.ID == "LC131")
                    {
                        // hardVer packs two values: the high nibble is a mode flag and the low
                        // nibble is the rotary position. For 0x13, switchMode is 0x10 and the
                        // image index is 3.
                        int switchMode = hardVer & 0xf0;
                        rotaryPos = (byte)(hardVer & 0x0f);
                        pRotary.Image = imgList.Images[rotaryPos];
                        if (dipArr[0] == 1)
                            lbSwitch[0].Left = ONPos;
                        else
                            lbSwitch[0].Left = OFFPos;
                        // dipArr[1] is drawn on switch 2, and ON here means hardwareConfig is
                        // false. dipArr[2] is drawn on switch 3.
                        if (dipArr[1] == 1)
                        {
                            lbSwitch[2].Left = ONPos;
                            hardwareConfig = false;
                        }
                        else
                        {
                            hardwareConfig = true;
                            lbSwitch[2].Left = OFFPos;
                        }
                        if (dipArr[2] == 1)
                            lbSwitch[3].Left = ONPos;
                        else
                            lbSwitch[3].Left = OFFPos;
                        // Switch 1 is drawn from switchMode rather than from the array. dipArr[3]
                        // is overwritten with 1 or 0, so the caller's array reflects the mode.
                        if (switchMode != 0)
                        {
                            dipArr[3] = 1;
                            lbSwitch[1].Left = ONPos;
                        }
                        else
                        {
                            dipArr[3] = 0;
                            lbSwitch[1].Left = OFFPos;
                        }
                    }
                    else if (gIO.module.ID == "LC223")
                    {
                        // Decoded the same way as LC221 and LC131: the high nibble sets the mode
                        // and the low nibble picks the image.
                        int switchMode = hardVer & 0xf0;
                        rotaryPos = (byte)(hardVer & 0x0f);
                        pRotary.Image = imgList.Images[rotaryPos];
                        if (dipArr[0] == 1)
                            lbSwitch[0].Left = ONPos;
                        else
                            lbSwitch[0].Left = OFFPos;
                        if (dipArr[1] == 1)
                        {
                            lbSwitch[2].Left = ONPos;
                            hardwareConfig = false;
                        }
                        else
                        {
                            hardwareConfig = true;
                            lbSwitch[2].Left = OFFPos;
                        }
                        if (dipArr[2] == 1)
                            lbSwitch[3].Left = ONPos;
                        else
                            lbSwitch[3].Left = OFFPos;
                        if (switchMode != 0)
                        {
                            dipArr[3] = 1;
                            lbSwitch[1].Left = ONPos;
                        }
                        else
                        {
                            dipArr[3] = 0;
                            lbSwitch[1].Left = OFFPos;
                        }
                    }
                    else if (gIO.module.ID == "LC305")
                    {
                        // LC305 maps dipArr[0..3] straight onto switches 0..3, and only the low
                        // nibble of hardVer picks the image.
                        rotaryPos = (byte)(hardVer & 0x0f);
                        pRotary.Image = imgList.Images[rotaryPos];
                        if (dipArr[0] == 1)
                            lbSwitch[0].Left = ONPos;
                        else
                            lbSwitch[0].Left = OFFPos;
                        if (dipArr[1] == 1)
                        {
                               lbSwitch[1].Left = ONPos;
                        }
                        else
                        {
                                lbSwitch[1].Left = OFFPos;
                        }
                        // For this model, dipArr[2] sets hardwareConfig, which is true when that
                        // switch is off.
                        if (dipArr[2] == 1)
                        {
                            lbSwitch[2].Left = ONPos;
                            hardwareConfig = false;
                        }
                        else
                        {
                            hardwareConfig = true;
                            lbSwitch[2].Left = OFFPos;
                        }
                        if (dipArr[3] == 1)
                                lbSwitch[3].Left = ONPos;
                        else
                                lbSwitch[3].Left = OFFPos;
                    }
                    else if (gIO.module.ID == "LC104" || gIO.module.ID == "SC4104" || gIO.module.ID == "SC6104")
                    {
                        // The four entries map directly onto the switches, and hardwareConfig is
                        // true when dipArr[1] is ON.
                        rotaryPos = (byte)hardVer;
                        pRotary.Image = imgList.Images[rotaryPos];
                        for (idx = 0; idx < 4; idx++)
                        {
                            if (dipArr[idx] == 1)
                                lbSwitch[idx].Left = ONPos;
                            else
                                lbSwitch[idx].Left = OFFPos;
                        }
                        if (dipArr[1] == 1)
                            hardwareConfig = true;
                        else
                            hardwareConfig = false;
                    }
                    else if (gIO.module.ID == "PIR130")
                    {
                        // PIR130 shows dipCount entries in array order.
                        pRotary.Image = imgList.Images[hardVer];
                        for (idx = 0; idx < dipCount; idx++)
                        {
                            if (dipArr[idx] == 1)
                                lbSwitch[idx].Left = ONPos;
                            else
                                lbSwitch[idx].Left = OFFPos;
                        }
                    }
                    else if (gIO.module.ID == "PIR230E")
                    {
                        pRotary.Image = imgList.Images[hardVer];
                        // PIR230E draws the entries in reverse: dipArr[0] moves the top switch, at
                        // index dipCount-1.
                        for (idx = 0; idx < dipCount; idx++)
                        {
                            if (dipArr[idx] == 1)
                                lbSwitch[dipCount - idx - 1].Left = ONPos;
                            else
                                lbSwitch[dipCount - idx - 1].Left = OFFPos;
                        }
                    }
                }
                else
                {
                    // Every other module uses ReadDipSW, which also fills swVal. Nothing below
                    // runs unless the result equals Protocol.OK, so a failed read leaves the ref
                    // values and the pre* fields unchanged.
                    result = Protocol.ReadDipSW(gIO, ref dbgRWDipSw, ref swVal, dipArr);

                    if (result == Protocol.OK)
                    {
                        if (gIO.module.ID.IndexOf("ZT-2005") >= 0)
                        {
                            // The top four bits of swVal select the rotary image; for example,
                            // swVal 0x3A05 gives 0x3000 >> 12 = 3.
                            rotaryPos = (byte)((swVal & 0xf000) >> 12);
                            pRotary.Image = imgList.Images[rotaryPos];
                            configBits = 0;
                            // configBits packs dipArr[0..4] into bits 0-4, so it ranges over 0-31. For
                            // example, 1,0,1,0,0 gives 1 | 4 = 5. Any set bit makes hardwareConfig
                            // true.
                            for (idx = 0; idx < 5; idx++)
                                configBits = configBits | (dipArr[idx] << idx);
                            if (configBits == 0) hardwareConfig = false;
                            else hardwareConfig = true;
                            // The ZT-2005 branch does not assign typeCode, so the caller's value
                            // passes through and is still used in the needUpdate comparison.
                            if (dipArr[12] == 1) dataformat = 2;
                            else dataformat = 0;
                            // The display starts at dipArr[4], so switch 0 shows dipArr[4] and the
                            // last switch shows dipArr[dipCount+3]. With 12 switches, that range
                            // also covers entries 12 to 15 read above.
                            for (idx = 4; idx < dipCount + 4; idx++)
                            {
                                if (dipArr[idx] == 1) lbSwitch[idx - 4].Left = ONPos;
                                else lbSwitch[idx - 4].Left = OFFPos;
                            }
                        }
                        else
                        {
                            rotaryPos = (byte)((swVal & 0xf000) >> 12);
                            pRotary.Image = imgList.Images[rotaryPos];
                            configBits = 0;
                            for (idx = 0; idx < 5; idx++)
                                configBits = configBits | (dipArr[idx] << idx);
                            if (configBits == 0) hardwareConfig = false;
                            else hardwareConfig = true;
                            if (dipArr[12] == 1) dataformat = 2;
                            else dataformat = 0;
                            // With 12 switches, dipArr[13..15] form a 3-bit value with the most
                            // significant bit first. For example, 1,0,1 gives 4+0+1 = 5, which
                            // becomes 13 for ZT-2026.
                            if (dipCount == 12)
                            {
                                typeCode = ZBTypeCodeConvert((dipArr[13] << 2) + (dipArr[14] << 1) + dipArr[15]);
                            }
                            for (idx = 4; idx < dipCount + 4; idx++)
                            {
                                if (dipArr[idx] == 1) lbSwitch[idx - 4].Left = ONPos;
                                else lbSwitch[idx - 4].Left = OFFPos;
                            }
                        }
                        // needUpdate is true on the first successful read. After that it is true
                        // only when typeCode, hardwareConfig or dataformat differs from the
                        // previous successful read.
                        if (firstUpdate)
                        {
                            needUpdate = true;
                            firstUpdate = false;
                        }
                        else
                        {
                                if (preTypeCode != typeCode || preHardwareBit != hardwareConfig || preDataformat != dataformat)
                                {
                                    needUpdate = true;
                                }
                                else
                                {
                                    needUpdate = false;
                                }
                        }
                        // Saves the values just reported for the next comparison; this runs only
                        // after a successful read.
                        preDataformat = dataformat;
                        preHardwareBit = hardwareConfig;
                        preTypeCode = typeCode;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a 3-bit switch value (0-7) to a code chosen per model by gIO.module.ID. Models not
        /// listed, and values outside 0-7, return 0.
        /// </summary>
        private byte ZBTypeCodeConvert(int dipVal)
        {
            byte tmp = 0;
            switch (gIO.module.ID)
            {
                case "Z2026":
                case "ZT-2026":
                case "Z2017":
                case "ZT-2017":
                    switch (dipVal)
                    {
                        case 0:
                            tmp = 8;
                            break;
                        case 1:
                            tmp = 9;
                            break;
                        case 2:
                            tmp = 10;
                            break;
                        case 3:
                            tmp = 11;
                            break;
                        case 4:
                            tmp = 12;
                            break;
                        case 5:
                            tmp = 13;
                            break;
                        case 6:
                            tmp = 7;
                            break;
                        case 7:
                            tmp = 26;
                            break;
                        default:
                            break;
                    }
                    break;
                // The C variants collapse 0 to 5 into 13, so only 6 and 7 give different codes.
                case "ZT-2017C":
                case "Z2017C":
                    switch (dipVal)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            tmp = 13;
                            break;
                        case 6:
                            tmp = 7;
                            break;
                        case 7:
                            tmp = 26;
                            break;
                        default:
                            break;
                    }
                    break;
                case "Z2018":
                case "ZT-2018":
                    // ZT-2018 passes the value through unchanged, so 5 gives 5.
                    tmp = (byte)dipVal;
                    break;
                case "Z2015":
                case "ZT-2015":
                    switch (dipVal)
                    {
                        case 0:
                            tmp = 32;
                            break;
                        case 1:
                            tmp = 40;
                            break;
                        case 2:
                            tmp = 36;
                            break;
                        case 3:
                            tmp = 128;
                            break;
                        case 4:
                            tmp = 35;
                            break;
                        case 5:
                            tmp = 42;
                            break;
                        case 6:
                            tmp = 39;
                            break;
                        case 7:
                            tmp = 129;
                            break;
                        default:
                            break;
                    }
                    break;
                case "Z2024":
                case "ZT-2024":
                    // Values 5, 6 and 7 all give 5 for this model.
                    switch (dipVal)
                    {
                        case 0:
                            tmp = 0;
                            break;
                        case 1:
                            tmp = 1;
                            break;
                        case 2:
                            tmp = 2;
                            break;
                        case 3:
                            tmp = 3;
                            break;
                        case 4:
                            tmp = 4;
                            break;
                        case 5:
                            tmp = 5;
                            break;
                        case 6:
                            tmp = 5;
                            break;
                        case 7:
                            tmp = 5;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
            return tmp;
        }

        /// <summary>
        /// InitializeComponent attaches this handler to the control's Click event, and its body is
        /// empty, so a click changes nothing.
        /// </summary>
        private void dipSwCtrl_Click(object sender, EventArgs e)
        {

        }
    }

}//namespace
