using UnityEngine;
using System.Reflection;

//Base of the windzone controllers. Unity 4 keeps the WindZone's values away from scripts, so they are reached here by name.
public class ScriptableWindzoneInterface : MonoBehaviour
{
		private Component Windzone;
		private PropertyInfo WindMainInfo;
		private float WindMainHolder;

		public float WindMain
		{
				get { return WindMainHolder; }
				set
				{
						WindMainHolder = value;
						if (WindMainInfo != null)
						{
								WindMainInfo.SetValue(Windzone, value, null);
						}
				}
		}

		public void Init()
		{
				Windzone = GetComponent("WindZone");
				if (Windzone != null)
				{
						WindMainInfo = Windzone.GetType().GetProperty("windMain", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
		}
}
