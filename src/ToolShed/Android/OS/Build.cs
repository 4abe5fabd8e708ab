/*
 * Exposes the Android SDK API level as Build.Version.api, read from
 * android.os.Build.VERSION.SDK_INT through JNI.
 */
using UnityEngine;

namespace ToolShed.Android.OS
{
	public class Build
	{
		public static class Version
		{
			public static int api
			{
				get;
				private set;
			}


			/// <summary>
			/// Runs once, on first access of api; the Java class handle is released as soon as the
			/// value is copied.
			/// </summary>
			static Version()
			{
				using(AndroidJavaClass ajc = new AndroidJavaClass("android.os.Build$VERSION"))
				{
					api = ajc.GetStatic<int>("SDK_INT");
				}
			}
		}
	}
}

//http://developer.android.com/reference/android/os/Build.html#TAGS
