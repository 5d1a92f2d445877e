/*
 * Reads the machine UUID by running wmic csproduct get UUID through a hidden CMD.exe, waiting for
 * it to exit, and returning its whole standard output as read, without trimming or parsing.
 */
using Freedom.UICore.Interface;
using System.Diagnostics;

namespace Freedom.UICore.Implement
{
    public class DeviceInfoService : IDeviceInfoService
    {
        public string GetUUID()
        {
            using System.Diagnostics.Process process = new System.Diagnostics.Process();
            ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            startInfo.FileName = "CMD.exe";
            startInfo.Arguments = "/C wmic csproduct get UUID";
            process.StartInfo = startInfo;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            process.WaitForExit();

            string hardwareSerial = process.StandardOutput.ReadToEnd();
            return hardwareSerial;
        }
    }
}
