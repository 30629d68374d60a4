/*
 * Serializable target and method name, invoked via SendMessage on the target's GameObject.
 */
using UnityEngine;

namespace I2.Loc
{
	[System.Serializable]
	public class EventCallback
	{
		public UnityEngine.MonoBehaviour Target;
		public string MethodName = string.Empty;


		public void Execute( Object Sender = null )
		{
			// Does nothing outside play mode or when unset, and a missing method is ignored.
			if (HasCallback() && Application.isPlaying)
				Target.gameObject.SendMessage(MethodName, Sender, SendMessageOptions.DontRequireReceiver);
		}

		public bool HasCallback()
		{
			return (Target!=null) && !string.IsNullOrEmpty(MethodName);
		}
	}
}
