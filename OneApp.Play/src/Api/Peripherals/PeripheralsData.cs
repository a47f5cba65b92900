/*
 * Holds a decoded peripherals payload: a device count, the indexes of connected entries and the
 * device names. The parameterless constructor gives a zero count and empty lists.
 */
using System.Collections.Generic;

namespace OneApp.Play.Api.Peripherals;

public class PeripheralsData
{
    public PeripheralsData()
    {
        ListOfDevices = [];
        CurrentConnectedDevices = [];
    }

    public PeripheralsData(byte numberOfDevices, List<int> currentConnectedDevice, List<string> listOfDevices)
    {
        NumberOfDevices = numberOfDevices;
        CurrentConnectedDevices = currentConnectedDevice;
        ListOfDevices = listOfDevices;
    }

    public byte NumberOfDevices { get; }

    public List<int> CurrentConnectedDevices { get; }

    public List<string> ListOfDevices { get; }
}
