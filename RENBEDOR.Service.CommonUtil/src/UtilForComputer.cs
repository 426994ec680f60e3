/*
 * Reads the mainboard serial number and the desktop folder path of the current machine.
 */
using System;
using System.IO;
using System.Management;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public static class UtilForComputer
    {
        /// <summary>
        /// 主板序列号（Windows 取 WMI Win32_BaseBoard，其他系统取 /sys/class/dmi/id/board_serial），取不到时为 ""
        /// </summary>
        public static string GetBaseboardID()
        {
            // Unix-type platforms read the DMI file; every other platform queries WMI.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                string path = "/sys/class/dmi/id/board_serial";
                return File.Exists(path) ? File.ReadAllText(path).Trim() : "";
            }
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("select SerialNumber from Win32_BaseBoard"))
            {
                // Only the first result is used, and a missing SerialNumber becomes "". An empty
                // result set skips the loop and falls through to return "".
                foreach (ManagementObject mo in searcher.Get())
                {
                    return (mo["SerialNumber"] ?? "").ToString().Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// 桌面目录路径
        /// </summary>
        public static string GetDesktopDirPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }
    }
}
