/*
 * Initializes the Oculus platform on Windows by passing the app ID to the native wrapper with no
 * log callback, then reports true.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Oculus.Platform
{
	public class WindowsPlatform
	{
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void UnityLogDelegate(IntPtr tag, IntPtr msg);

		private void CPPLogCallback(IntPtr tag, IntPtr message)
		{
		}

		public bool Initialize(string appId)
		{
			CAPI.ovr_UnityInitWrapperWindows(appId, IntPtr.Zero);
			return true;
		}
	}
}
