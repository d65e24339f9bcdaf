/*
 * Gives each subclass type T one shared instance, taken from Awake, found in the scene, or created
 * on demand.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Tack
{
	public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
	{
		protected static T instance;

		public static T Instance {
			get {
				// The component already in the scene is taken before a new one is created.
				if (SingletonMonoBehaviour<T>.instance == null) {
					SingletonMonoBehaviour<T>.instance = FindObjectOfType<T> ();
				}
				if (SingletonMonoBehaviour<T>.instance == null) {
					GameObject obj = new GameObject (typeof(T).ToString ());
					SingletonMonoBehaviour<T>.instance =  obj.AddComponent<T> ();
					// A result above 0 means "Service" appears after the first character of the
					// full type name. Such objects survive scene loads.
					if (typeof(T).ToString ().IndexOf ("Service") > 0) {
						DontDestroyOnLoad (SingletonMonoBehaviour<T>.instance);
					}
				}
				return SingletonMonoBehaviour<T>.instance;
			}
		}

		virtual protected void Awake ()
		{ 
			// A later copy does not replace an instance that is already set.
			if (SingletonMonoBehaviour<T>.instance == null) {
				SingletonMonoBehaviour<T>.instance = (T)(object)this;
				if (typeof(T).ToString ().IndexOf ("Service") > 0) {
					DontDestroyOnLoad (SingletonMonoBehaviour<T>.instance);
				}
			}
		}
	}
}
