// Stand-in for Unity's Animator: keeps the triggers and parameters it is given and prints triggers.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string>();
		public Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			Player.print("[Animator] " + gameObject.name + " " + name);
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}
	}
}
