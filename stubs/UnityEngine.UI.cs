// Stand-in for the Unity engine's UI (namespace UnityEngine.UI): only the members that the garage's scripts,
// the example and the tests call.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue;
		public float maxValue = 1;

		public float value
		{
			get { return current; }
			set { current = Math.Clamp( value, minValue, maxValue ); }
		}
	}
}
