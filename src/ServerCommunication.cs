using System;

public static class ServerCommunication
{
	// There is no time server here: this is the device's clock.
	public static DateTime CurrentDateTime
	{
		get { return DateTime.Now; }
	}
}
