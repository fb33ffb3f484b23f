// Stand-in for the Nend ad plug-in: no ad network is reached, the banner prints what it would show.
using UnityEngine;

namespace NendUnityPlugin.AD
{
	public class NendAd : MonoBehaviour
	{
		protected void Print(string what)
		{
			Debug.Log("Nend banner " + gameObject.name + ": " + what);
		}

		public void Show() { Print("shown"); }
		public void Hide() { Print("hidden"); }
		public void Resume() { Print("resumed"); }
		public void Pause() { Print("paused"); }
	}

	public class NendAdBanner : NendAd
	{
		public void Layout(NendUnityPlugin.Layout.NendAdDefaultLayoutBuilder builder)
		{
			Print("laid out with gravity " + builder.gravity);
		}
	}
}

namespace NendUnityPlugin.Layout
{
	public class NendAdDefaultLayoutBuilder
	{
		internal int gravity;

		public NendAdDefaultLayoutBuilder Gravity(int gravity)
		{
			this.gravity = gravity;
			return this;
		}
	}
}

namespace NendUnityPlugin.Common
{
	public static class NendUtils
	{
		public static NendUnityPlugin.AD.NendAdBanner GetBannerComponent(string name)
		{
			return GameObject.Find(name).GetComponent<NendUnityPlugin.AD.NendAdBanner>();
		}
	}
}
