using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Runs the device program (stubs/Device, built beside this project's output) as a process of
    /// its own, since the app keeps static state: one start a run. The runs of one runner share a
    /// temp folder (TMPDIR), so what the app saved in one run is there at the next start.
    /// </summary>
    public class DeviceRunner
    {
        /// <summary>The device's temp folder: its local storage and home (preferences) live here.</summary>
        public string Folder { get; } = Directory.CreateTempSubdirectory("device-").FullName;

        /// <summary>A device settings file for DEVICE_JSON; stubs/device.json when null.</summary>
        public string DeviceJson { get; set; }

        /// <summary>Where the device program (Device.dll, the app beside it) is built.</summary>
        public static string BuiltFolder
        {
            get
            {
                var output = new DirectoryInfo(Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory));
                return Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "Device", "bin", output.Parent.Name, output.Name);
            }
        }

        /// <summary>The device's language and region for LANG (such as de_DE.UTF-8); the test's own when null.</summary>
        public string Locale { get; set; }

        /// <summary>The folder Device.dll is run from; BuiltFolder when null.</summary>
        public string DeviceFolder { get; set; }

        /// <summary>Starts the device, types the commands one a line, then quit; returns all it printed.</summary>
        public string Run(params string[] commands)
        {
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add(Path.Combine(DeviceFolder ?? BuiltFolder, "Device.dll"));
            start.Environment["TMPDIR"] = Folder;
            if (DeviceJson != null)
            {
                start.Environment["DEVICE_JSON"] = DeviceJson;
            }
            if (Locale != null)
            {
                start.Environment["LANG"] = Locale;
            }
            using (var device = Process.Start(start))
            {
                var stdout = device.StandardOutput.ReadToEndAsync();
                var stderr = device.StandardError.ReadToEndAsync();
                device.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
                device.StandardInput.Close();
                if (!device.WaitForExit(120000))
                {
                    device.Kill();
                }
                return stdout.Result + stderr.Result;
            }
        }
    }
}
