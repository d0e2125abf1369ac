/*
 * Exposes an access-token property whose getter always returns an empty string and whose setter
 * discards the value.
 */
using UnityEngine;

namespace Oculus.Platform
{
	public sealed class StandalonePlatformSettings : ScriptableObject
	{
		private const string OculusPlatformAccessTokenKey = "OculusPlatformAccessToken";

		public static string OculusPlatformAccessToken
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}
	}
}
