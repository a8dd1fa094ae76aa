/*
 * Lists the attached DC servo controllers of two kinds, picks one by the first argument, then
 * either homes it or moves it by a signed relative distance given as the second argument. Control
 * runs straight through Main: enumerate, create both handles, choose one, connect, wait for
 * settings, load its configuration, start polling, enable, move, print the position, stop polling,
 * disconnect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thorlabs.MotionControl.DeviceManagerCLI;
using Thorlabs.MotionControl.GenericMotorCLI.Settings;
using Thorlabs.MotionControl.GenericMotorCLI;
using Thorlabs.MotionControl.GenericMotorCLI.AdvancedMotor;
using Thorlabs.MotionControl.TCube.DCServoCLI;
using Thorlabs.MotionControl.KCube.DCServoCLI;

namespace MotorScripts
{
    class Program
    {
        static void Main(string[] args)
        {
            string kcubeSerialNo = "27505048";
            string tcubeSerialNo = "83825305";
            MotorDirection motorDirection = MotorDirection.Hold;
            decimal moveToPosition = 0;
            DeviceManagerCLI.BuildDeviceList();
            List<string> kcubeDeviceList = DeviceManagerCLI.GetDeviceList(KCubeDCServo.DevicePrefix);
            List<string> tcubeDeviceList = DeviceManagerCLI.GetDeviceList(TCubeDCServo.DevicePrefix);
            for (int i = 0; i < kcubeDeviceList.Count(); ++i)
            {
                Console.WriteLine("Device found with serial {0}", kcubeDeviceList[i]);
            }
            for (int i = 0; i < tcubeDeviceList.Count(); ++i)
            {
                Console.WriteLine("Device found with serial {0}", tcubeDeviceList[i]);
            }
            Console.WriteLine("Connecting");
            var tCube = TCubeDCServo.CreateTCubeDCServo(tcubeSerialNo);
            var kCube = KCubeDCServo.CreateKCubeDCServo(kcubeSerialNo);
            string serialNo;
            GenericAdvancedMotorCLI device;
            // Only an exact "v" as the first argument selects the TCube; any other first argument,
            // or none, selects the KCube.
            if (args.Length >= 1 && args[0] == "v")
            {
                device = tCube;
                serialNo = tcubeSerialNo;
            }
            else
            {
                device = kCube;
                serialNo = kcubeSerialNo;
            }
            if (args.Length >= 2)
            {
                // decimal.Parse throws on text that is not a number. The sign becomes the
                // direction: "-2.5" gives Backward with distance 2.5, while "0" gives Forward with
                // distance 0.
                moveToPosition = decimal.Parse(args[1]);
                if (moveToPosition < 0)
                {
                    motorDirection = MotorDirection.Backward;
                    moveToPosition = -moveToPosition;
                }
                else
                {
                    motorDirection = MotorDirection.Forward;
                }
            }
            device.Connect(serialNo);
            device.WaitForSettingsInitialized(5000);
            MotorConfiguration motorSettings = device.LoadMotorConfiguration(serialNo);
            // Polling every 250 ms keeps Position current; the sleep after the move waits one such
            // interval.
            device.StartPolling(250);
            device.EnableDevice();
            // Homing is given a 120000 ms timeout, a relative move 10000 ms.
            if (args.Length < 2)
            {
                Console.WriteLine("Moving to Home.");
                device.Home(120000);
            }
            else
            {
                Console.WriteLine("Moving realtivly.");
                device.MoveRelative(motorDirection, moveToPosition, 10000);
            }
            // The position is printed between STARTPOS and ENDPOS markers.
            Console.WriteLine("STARTPOS" + device.Position.ToString() + "ENDPOS");
            System.Threading.Thread.Sleep(250);
            device.StopPolling();
            device.Disconnect(true);
        }
    }
}
