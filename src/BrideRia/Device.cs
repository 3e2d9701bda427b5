/*
 * Reports the app's bundle identifier from Unity's Application.
 */
using UnityEngine;

namespace BrideRia
{
	public static class Device
	{
		public static string BundleID()
		{
			return Application.bundleIdentifier;
		}
	}
}
