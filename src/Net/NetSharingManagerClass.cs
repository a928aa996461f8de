/*
 * Controls a Windows service by sending it custom control codes and hands the two adapter ids for
 * a start command over in a two-line ASCII file. StartICS writes the file before sending its code,
 * StopICS sends its code and then deletes the file, and StartICSParam reads the file back.
 * Connection enumeration is built lazily on first access and reused afterward.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceProcess;
using System.IO;
using System.Runtime.InteropServices;
using Pritebex;

namespace Pritebex.Net
{
    /// <summary>
    /// Passes hotspot commands to the "ZPritebex Wlan Agent" Windows service as custom control
    /// codes, with the adapter ids handed over in a file.
    /// </summary>
    public class NetSharingManagerClass : INetSharingManager
    {
        /// <summary>
        /// The four codes, 128 to 131, lie in the 128–255 range Windows reserves for
        /// service-defined controls; the service must interpret the same numbers.
        /// </summary>
        private static readonly int CUSTOM_CONTROL_START_ICS = 128;
        private static readonly int CUSTOM_CONTROL_STOP_ICS = 129;
        private static readonly int CUSTOM_CONTROL_STOP_BSS_ID = 130;
        private static readonly int CUSTOM_CONTROL_RESUME_BSS_ID = 131;
        NetSharingEveryConnectionCollection collection;
        /// <summary>
        /// Created once in the constructor and used by StopICS and the BSS commands; StartICS opens
        /// its own controller instead.
        /// </summary>
        ServiceController servicecontrol;

        public NetSharingManagerClass()
        {
            servicecontrol = new ServiceController("ZPritebex Wlan Agent");
        }

        #region INetSharingManager 成员

        // NOTE: Following interfaces must be implemented
        public INetSharingEveryConnectionCollection EnumEveryConnection
        {
            get
            {
                // Built on first access, so every later read returns the same adapter snapshot,
                // even if adapters change.
                if (collection == null)
                {
                    collection = new NetSharingEveryConnectionCollection();
                }
                return collection;
            }
        }

        public INetConnectionProps get_NetConnectionProps(INetConnection pNetConnection)
        {
            // Only NetConnection instances work: the as-cast gives null for any other
            // implementation, and the next line then throws NullReferenceException.
            NetConnection connection = pNetConnection as NetConnection;
            return connection.GetProps();
        }

        #endregion

        [DllImportAttribute("shell32.dll", CallingConvention = CallingConvention.Winapi, EntryPoint = "SHGetFolderPath")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, [OutAttribute()] System.Text.StringBuilder pszPath);

        private string ICSParamFilePath
        {
            get
            {
                StringBuilder path = new StringBuilder(520);

                // The folder id picks the base directory, and the call writes it into the buffer.
                SHGetFolderPath(IntPtr.Zero, 0x002e, IntPtr.Zero, 0, path);

                // Every read of this property creates the subfolder if it is missing, so even a
                // lookup by StartICSParam or DestroyStartICSParam can create it.
                string folder = Path.Combine(path.ToString(), @"pritebex\softap");

                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                return Path.Combine(folder, @"param.txt");
            }
        }

        public void StartICS(string current, string currentHosted)
        {
            try
            {
                // The file is written before the command is sent, so the service can read the ids
                // when it handles the start code.
                BuildStartICSParam(current, currentHosted);
                using (ServiceController servicecontrol = new ServiceController("ZPritebex Wlan Agent"))
                {
                    // A stopped service is logged, but the command is still sent; ExecuteCommand
                    // then throws, and the catch logs it and passes it on to the caller.
                    if (servicecontrol.Status != ServiceControllerStatus.Running)
                    {
                        Logging.Error("The ZPritebex Wlan Agent is not running.");
                    }

                    servicecontrol.ExecuteCommand(CUSTOM_CONTROL_START_ICS);
                }
            }
            catch (Exception ex)
            {
                Logging.Error(ex.ToString());
                throw;
            }
        }

        private void BuildStartICSParam(string current, string currentHosted)
        {
            // Both ids are upper-cased, so later reads of StartICSParam return them in upper case.
            // A null argument throws here, and the catch in StartICS logs and rethrows it.
            current = current.ToUpper();
            currentHosted = currentHosted.ToUpper();
            string csFile = ICSParamFilePath;
            // ASCII encoding writes the connected id on the first line and the hosted id on the
            // second; any non-ASCII character is written as '?'.
            using (StreamWriter writer = new StreamWriter(new FileStream(csFile, FileMode.OpenOrCreate, FileAccess.Write), Encoding.ASCII))
            {
                writer.WriteLine(current);
                writer.WriteLine(currentHosted);
                writer.Close();
            }
        }

        public KeyValuePair<string, string> StartICSParam
        {
            get
            {
                string csFile = ICSParamFilePath;
                try
                {
                    if (File.Exists(csFile))
                    {
                        // ReadLine returns null when a line is missing, so a one-line file gives a
                        // pair whose Value is null.
                        using (StreamReader reader = new StreamReader(new FileStream(csFile, FileMode.Open, FileAccess.Read), Encoding.ASCII))
                        {
                            string current = reader.ReadLine();
                            string currentHosted = reader.ReadLine();
                            reader.Close();
                            return new KeyValuePair<string, string>(current, currentHosted);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any read failure is logged and treated like a missing file.
                    Logging.Error(ex.ToString());
                }

                // A missing or unreadable file yields a pair of nulls.
                return new KeyValuePair<string, string>(null, null);
            }
        }

        public void StopICS()
        {
            try
            {
                // The file is deleted only if the command succeeds. Failures are logged and
                // swallowed, unlike StartICS, so callers cannot tell that a stop failed.
                servicecontrol.ExecuteCommand(CUSTOM_CONTROL_STOP_ICS);
                DestroyStartICSParam();
            }
            catch (Exception ex)
            {
                Logging.Error(ex.ToString());
            }
        }

        private void DestroyStartICSParam()
        {
            string csFile = ICSParamFilePath;
            if (File.Exists(csFile))
            {
                try
                {
                    // A failed delete is logged and not thrown, leaving the old ids readable
                    // through StartICSParam.
                    File.Delete(csFile);
                }
                catch (Exception ex)
                {
                    Logging.Error(ex.ToString());
                }
            }
        }

        public void StopBssIndication()
        {
            // Without a try/catch, failures from the service call reach the caller.
            servicecontrol.ExecuteCommand(CUSTOM_CONTROL_STOP_BSS_ID);
        }

        public void ResumeBssIndication()
        {
            servicecontrol.ExecuteCommand(CUSTOM_CONTROL_RESUME_BSS_ID);
        }
    }
}
