/*
 * Stores the Oculus app ID in a ScriptableObject asset loaded from Resources as
 * OculusPlatformSettings on first use. AppID reads and writes through that shared Instance, which
 * callers can also replace.
 */
using UnityEngine;

namespace Oculus.Platform
{
	public sealed class PlatformSettings : ScriptableObject
	{
		[SerializeField]
		private string ovrAppID = string.Empty;

		private static PlatformSettings instance;

		public static string AppID
		{
			get
			{
				return Instance.ovrAppID;
			}
			set
			{
				Instance.ovrAppID = value;
			}
		}

		public static PlatformSettings Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Resources.Load<PlatformSettings>("OculusPlatformSettings");
				}
				return instance;
			}
			set
			{
				instance = value;
			}
		}
	}
}
