/*
 * Runs MainForm on an STA thread until the form closes, then calls AutoDispose.Cleanup.
 */
using System;
using System.Windows.Forms;
using ZenveNo.Logic.Tools;

namespace ZALNERO.Titan.Hardware.FirmwareUpdateTitan
{
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new MainForm());
      AutoDispose.Cleanup();
    }
  }
}
