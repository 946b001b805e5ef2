// Stand-in for Tapjoy's runtime callbacks component: the SDK asks the scene's instance for runtime values.
using UnityEngine;

namespace TapjoyUnity
{
	public class TapjoyRuntimeCallbacks : MonoBehaviour
	{
		protected virtual void Awake()
		{
			Tapjoy.runtimeCallbacks = this;
		}

		public virtual string GetFyberUserId()
		{
			return string.Empty;
		}
	}
}
