// Stand-in for the Thorlabs Kinesis libraries and DC servo controllers: each file in the folder
// KINESIS_DEVICES (default: devices) is a connected controller, named by its serial, holding its position.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Thorlabs.MotionControl.GenericMotorCLI;
using Thorlabs.MotionControl.GenericMotorCLI.AdvancedMotor;
using Thorlabs.MotionControl.GenericMotorCLI.Settings;

namespace Thorlabs.MotionControl.DeviceManagerCLI
{
    public static class DeviceManagerCLI
    {
        public static readonly string Folder = Environment.GetEnvironmentVariable("KINESIS_DEVICES") ?? "devices";
        static List<string> serials;

        public static void BuildDeviceList()
        {
            serials = Directory.GetFiles(Folder).Select(Path.GetFileName).ToList();
        }

        public static List<string> GetDeviceList(int prefix)
        {
            return serials.Where(s => s.StartsWith(prefix.ToString())).ToList();
        }
    }
}

namespace Thorlabs.MotionControl.GenericMotorCLI
{
    public enum MotorDirection { Hold, Forward, Backward }
}

namespace Thorlabs.MotionControl.GenericMotorCLI.Settings
{
    public class MotorConfiguration
    {
    }
}

namespace Thorlabs.MotionControl.GenericMotorCLI.AdvancedMotor
{
    public class GenericAdvancedMotorCLI
    {
        string file;

        public decimal Position
        {
            get { return decimal.Parse(File.ReadAllText(file)); }
            private set { File.WriteAllText(file, value.ToString()); }
        }

        public void Connect(string serialNo)
        {
            file = Path.Combine(DeviceManagerCLI.DeviceManagerCLI.Folder, serialNo);
            if (!File.Exists(file))
            {
                throw new Exception("Device " + serialNo + " is not connected");
            }
        }

        public MotorConfiguration LoadMotorConfiguration(string serialNo)
        {
            return new MotorConfiguration();
        }

        /// <summary>
        /// Sets the position to zero at once and ignores the timeout, unlike Kinesis, which drives
        /// the motor to its home position and waits for it within that timeout.
        /// </summary>
        public void Home(int timeout)
        {
            Position = 0;
        }

        /// <summary>
        /// Applies the move instantly by rewriting the file and ignores the timeout.
        /// </summary>
        public void MoveRelative(MotorDirection direction, decimal distance, int timeout)
        {
            Position += direction == MotorDirection.Backward ? -distance : distance;
        }

        public void WaitForSettingsInitialized(int timeout) { }
        public void StartPolling(int interval) { }
        public void EnableDevice() { }
        public void StopPolling() { }
        public void Disconnect(bool offline) { }
    }
}

namespace Thorlabs.MotionControl.KCube.DCServoCLI
{
    public class KCubeDCServo : GenericAdvancedMotorCLI
    {
        public const int DevicePrefix = 27;

        /// <summary>
        /// This stub ignores the serial here; only Connect uses it.
        /// </summary>
        public static KCubeDCServo CreateKCubeDCServo(string serialNo)
        {
            return new KCubeDCServo();
        }
    }
}

namespace Thorlabs.MotionControl.TCube.DCServoCLI
{
    public class TCubeDCServo : GenericAdvancedMotorCLI
    {
        public const int DevicePrefix = 83;

        public static TCubeDCServo CreateTCubeDCServo(string serialNo)
        {
            return new TCubeDCServo();
        }
    }
}
