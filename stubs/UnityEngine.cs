// Stand-in for the Unity engine: only the members this project calls, so its scripts run without Unity.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI {}

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Only a null reference is false here; Unity also treats destroyed objects as false.
		/// </summary>
		public static implicit operator bool(Object exists){
			return (object)exists != null;
		}
	}

	public class MonoBehaviour : Object {}

	public class GameObject {
		public T AddComponent<T>() where T : MonoBehaviour, new(){
			T component = new T();
			MethodInfo awake = typeof(T).GetMethod("Awake",BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(awake != null)
				awake.Invoke(component,null);
			return component;
		}
	}

	/// <summary>
	/// Keeps only ints, in memory, unlike Unity's PlayerPrefs, which keeps them between runs.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string,int> ints = new Dictionary<string,int>();

		public static int GetInt(string key){
			return GetInt(key,0);
		}

		public static int GetInt(string key,int defaultValue){
			int value;
			return ints.TryGetValue(key,out value)? value:defaultValue;
		}

		public static void SetInt(string key,int value){
			ints[key] = value;
		}

		public static bool HasKey(string key){
			return ints.ContainsKey(key);
		}

		public static void DeleteKey(string key){
			ints.Remove(key);
		}

		public static void DeleteAll(){
			ints.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message){
			System.Console.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min,int max){
			return random.Next(min,max);
		}
	}

	public class LocalUser {
		public bool authenticated;
		public string id;
	}

	public static class Social {
		public static LocalUser localUser = new LocalUser();
	}
}
