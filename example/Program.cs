using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LANNOTRA;
using Stubs;

namespace DipSwExample
{
    /// <summary>
    /// Does a host program's part: shows dipSwCtrl for a CIO on the module stand-in, which sits
    /// at address 1, and prints what each read gives.
    /// Arguments: model, switch count, the CIO's module address, then reads as
    /// switchword/dipword in hex, for example: ZT-2026 12 1 3000/A011 3000/A001
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ModuleStub stub = new ModuleStub();
            CIO io = new CIO();
            io.module.ID = args[0];
            io.module.Addr = byte.Parse(args[2]);
            io.port = stub;

            dipSwCtrl ctrl = new dipSwCtrl(io, false, 433, int.Parse(args[1]), Color.Navy);
            Form form = new Form();
            form.Text = io.module.ID;
            form.ClientSize = ctrl.Size;
            form.Controls.Add(ctrl);
            form.Show();

            // Kept across reads, as a program keeps its fields.
            byte[] dipArr = new byte[16];
            int configBits = 0, dataformat = 0, typeCode = 0;
            bool hardwareConfig = false, needUpdate = false;
            for (int i = 3; i < args.Length; i++)
            {
                string[] words = args[i].Split('/');
                stub.SwitchWord = ushort.Parse(words[0], NumberStyles.AllowHexSpecifier);
                stub.DipWord = ushort.Parse(words[1], NumberStyles.AllowHexSpecifier);
                ctrl.UpdateDipSwich(dipArr, ref configBits, ref hardwareConfig, ref dataformat, ref typeCode, ref needUpdate);
                Console.WriteLine("{0}: configBits={1} hardwareConfig={2} dataformat={3} typeCode={4} needUpdate={5} dipArr={6}",
                    args[i], configBits, hardwareConfig, dataformat, typeCode, needUpdate, String.Join(",", dipArr));
            }
            Application.Run(form);
        }
    }
}
