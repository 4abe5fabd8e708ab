/*
 * Keeps a serializable, duplicate-free list of device IDs; Merge passes each ID from another
 * instance through SetDeviceUsed, which adds only absent IDs.
 */
using System.Collections.Generic;

[System.Serializable]
public class DeviceInfoSaveData {
	public List<string> devicesUsed = new List<string>();

	public DeviceInfoSaveData() { }

	public void Merge(DeviceInfoSaveData data)
	{
		foreach (var deviceID in data.devicesUsed)
		{
			SetDeviceUsed(deviceID);
		}
	}

	public void SetDeviceUsed(string deviceID)
	{
		if (!devicesUsed.Contains(deviceID))
		{
			devicesUsed.Add(deviceID);
		}
	}
}
