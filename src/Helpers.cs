/*
 * Static helpers for a Unity game: shared references (avatar, main camera, network view ID,
 * character data), random numbers, a once-per-day bonus check, BinaryFormatter cloning and Base64
 * persistence through PlayerPrefs, and GameObject pooling. Pool fills a list with inactive
 * instances, GetFromPool hands out the first inactive one or grows the list, and ClearPool
 * deactivates every entry so it can be reused. Reflection helpers gather methods from a
 * GameObject's MonoBehaviours by signature, compare method lists by name and find the next free
 * integer "id" in a list. The set/get pairs share static fields, so a getter returns null until
 * its setter has run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using Debug = UnityEngine.Debug;

public static class Helpers
{
	private static DateTime currentTimeFromServer;
	private static Characters charactersData;
	private static GameObject avatar;
	private static GameObject mainCameraGO;
	private static Camera mainCamera;
	private static string networkViewId;

	/// <summary>
	/// Loaded lazily from the Resources asset "charactersData" on first read. A null load result is
	/// not cached, so the next read tries again. The setter replaces the cached instance.
	/// </summary>
	public static Characters CharactersData
	{
		get
		{
			if (charactersData == null) 
			{
				charactersData = Resources.Load <Characters> ("charactersData");
			}
			return charactersData;
		}
		set
		{
			charactersData = value;
		}
	}

	// One generator for every call: generators made in quick succession get the same time-based seed.
	private static readonly System.Random rnd = new System.Random();

	/// <summary>
	/// Uses System.Random.Next, so max is exclusive: RandomNumber(0, 3) returns 0, 1 or 2.
	/// </summary>
	public static int RandomNumber (int min, int max)
	{
		return rnd.Next(min, max);
	}  

	/// <summary>
	/// Scales NextDouble, which is in [0, 1), onto the range: min 2, max 4 and a draw of 0.5 give
	/// 3.
	/// </summary>
	public static float RandomNumber (float min, float max)
	{
		return (float)(min + rnd.NextDouble() * (max - min));
	}

	public static string NetViewID  
	{
		get { return networkViewId; } set { networkViewId = value; }
	}

	public static void SetShooter (GameObject avatar)
	{
		Helpers.avatar = avatar;
	}

	public static GameObject GetAvatar ()
	{
		return avatar;
	}

	public static void SetMainCameraGO (GameObject kamera)
	{
		mainCameraGO = kamera;
	}

	public static GameObject GetMainCameraGO ()
	{
		return mainCameraGO;
	}

	public static void SetMainCamera (Camera main)
	{
		mainCamera = main; 
	}

	public static Camera GetMainCamera ()
	{
		return mainCamera;
	}

	public static void SetDateTime ()
	{
		// Written with the current culture's DateTime format. CheckDateTime reads it back with
		// Convert.ToDateTime, which also uses the current culture.
		PlayerPrefs.SetString ("lastPlayedDateTime", DateTime.Now.ToString());
	}

	/// <summary> When user exits the game, and restarts it.
	/// Opening the game, checks to see it Date.Now has a new day
	/// Return value =0, if its the same day 
	/// Return value =100, if its a new day 
	/// </summary>
	public static int CheckDateTime ()
	{
		// Returns 100 when the stored date's calendar day differs from today's. An hour apart
		// across midnight counts as a new day, while 23 hours within one day does not. Returns 0
		// on first run (no stored value) or on the same day. The timestamp is rewritten on every
		// call, so a second call on the same day returns 0.
		int willBonus = 0;
		DateTime currentDate = System.DateTime.Now;
		string currentDateFormated = PlayerPrefs.GetString("lastPlayedDateTime");

		if (currentDateFormated != string.Empty)
		{
			DateTime saved = Convert.ToDateTime (currentDateFormated);

			if (saved.Date != currentDate.Date)
			{
				willBonus = 100;
			}
		}

		SetDateTime ();

		return willBonus;
	}

	public static T CloneObject<T>(T other)
	{
		// Deep copy by serializing to memory and reading back. Every object in the graph must be
		// [Serializable], as Map and Maps are.
		using (MemoryStream m = new MemoryStream())
		{
			BinaryFormatter f = new BinaryFormatter();

			f.Serialize(m, other);
			m.Position = 0;
			return (T) f.Deserialize(m);
		}      
	}

	/// <summary> Save as Base64 *data in Player Prefs </summary>
	public static void SerializeBinaryData <T> (object item, string playerPrefsName)
	{
		BinaryFormatter bfA = new BinaryFormatter();

		MemoryStream msA = new MemoryStream();

		bfA.Serialize(msA, item);

		string base64DataFromMsA = Convert.ToBase64String(msA.ToArray());

		PlayerPrefs.SetString(playerPrefsName, base64DataFromMsA);
	}

	/// <summary> Load from saved Base64 *data in Player Prefs </summary>
	public static void DeserializeBinaryData <T> (ref T mObj, string fromPlayerPrefs)
	{
		// If the key is missing or holds an empty string, mObj keeps the value it had on entry.
		string playerPrefsVar = string.Empty;

		if (PlayerPrefs.HasKey (fromPlayerPrefs)) 
		{
			playerPrefsVar = PlayerPrefs.GetString (fromPlayerPrefs);
		}

		if (playerPrefsVar == string.Empty) 
		{
			return;
		}
		else
		{
			MemoryStream msB = new MemoryStream(Convert.FromBase64String(playerPrefsVar));

			BinaryFormatter bfB = new BinaryFormatter();

			mObj = (T)bfB.Deserialize(msB);
		}
	}

	/// <summary> Save as Base64 *data in Player Prefs </summary>
	public static void SerializeBinaryDataToPrefs <T> (object item, string playerPrefsName)
	{
		// Same steps as SerializeBinaryData: BinaryFormatter bytes, encoded as Base64, stored
		// under playerPrefsName.
		BinaryFormatter bfA = new BinaryFormatter();

		MemoryStream msA = new MemoryStream();

		bfA.Serialize(msA, item);

		string base64DataFromMsA = Convert.ToBase64String(msA.ToArray());

		PlayerPrefs.SetString(playerPrefsName, base64DataFromMsA);
	}

	/// <summary> Load from Player Prefs and deserialize *data back </summary>
	public static void DeserializeBinaryDataFromPrefs <T> (ref T mObj, string fromPlayerPrefs)
	{
		string playerPrefsVar = string.Empty;

		if (PlayerPrefs.HasKey (fromPlayerPrefs)) 
		{
			playerPrefsVar = PlayerPrefs.GetString (fromPlayerPrefs);
		}

		if (playerPrefsVar == string.Empty) 
		{
			return;
		}

		MemoryStream msB = new MemoryStream(Convert.FromBase64String(playerPrefsVar));

		BinaryFormatter bfB = new BinaryFormatter();

		mObj = (T)bfB.Deserialize(msB);
	}

	/// <summary>
	/// Returns the Base64 text that DeserializeBinaryDataFromString turns back into an object.
	/// </summary>
	public static string SerializeBinaryDataToString <T> (object item)
	{
		BinaryFormatter bfA = new BinaryFormatter();

		MemoryStream msA = new MemoryStream();

		bfA.Serialize(msA, item);

		string base64DataFromMsA = Convert.ToBase64String(msA.ToArray());

		return base64DataFromMsA;
	}

	public static T DeserializeBinaryDataFromString <T> (string serializedObject)
	{
		MemoryStream msB = new MemoryStream(Convert.FromBase64String(serializedObject));

		BinaryFormatter bfB = new BinaryFormatter();

		return (T)bfB.Deserialize(msB);
	}

	public static DateTime GetTimeFromString (string response)
	{
		DateTime time = DateTime.Now;

		// ParseExact throws FormatException unless the text matches month/day/year, 12-hour time
		// and an AM/PM marker exactly, with invariant culture names.
		time = DateTime.ParseExact(response, "M/d/yyyy h:mm:ss tt",
			CultureInfo.InvariantCulture);

		return time;
	}

	public static void Pool (GameObject prefab, Transform objectParent, ref List<GameObject> toList, int count = 10)
	{
		if (toList == null) 
		{
			toList = new List<GameObject>();
		}

		// Earlier pool members are destroyed before the list is rebuilt, so calling Pool again
		// replaces the pool instead of adding to it.
		if (toList.Count > 0) 
		{
			for (int i = toList.Count - 1; i >= 0; i--)
			{
				GameObject.Destroy(toList[i]);
			}
		}

		toList = new List<GameObject>();

		for (int i = 0; i < count; i++) 
		{
			GameObject thisObject = GameObject.Instantiate (prefab);

			thisObject.transform.parent = objectParent;

			// Any zero or negative scale axis resets the whole scale to one, so pooled objects are
			// never collapsed or mirrored.
			if ((thisObject.transform.localScale.x <= 0) ||
				(thisObject.transform.localScale.y <= 0) ||
				(thisObject.transform.localScale.z <= 0))
			{
				thisObject.transform.localScale = Vector3.one;
			}

			thisObject.SetActive (false);

			toList.Add(thisObject);
		}
	}

	public static GameObject GetFromPool (GameObject prefab, Transform objectParent, ref List<GameObject> fromList)
	{
		GameObject returnObject = null;

		// Hands out the first inactive entry. If all are active, a new instance is made with the
		// same setup as Pool and added to the list, so the pool only grows.
		for (int i = 0; i < fromList.Count; i++) 
		{
			if (!fromList[i].activeSelf) 
			{
				returnObject = fromList[i];
				break;
			}
		}

		if (returnObject == null)
		{
			GameObject thisObject = GameObject.Instantiate (prefab);

			thisObject.transform.parent = objectParent;

			if ((thisObject.transform.localScale.x <= 0) ||
				(thisObject.transform.localScale.y <= 0) ||
				(thisObject.transform.localScale.z <= 0))
			{
				thisObject.transform.localScale = Vector3.one;
			}

			thisObject.SetActive (false);

			fromList.Add(thisObject);

			returnObject = thisObject;
		}

		returnObject.SetActive (true);

		return returnObject;
	}

	public static void ClearPool (List<GameObject> poolList)
	{
		// Deactivates without destroying, so each entry can be handed out again by GetFromPool.
		for (int i = 0; i < poolList.Count; i++) 
		{
			poolList [i].SetActive (false);
		}
	}

	/// <summary>
	/// Returns the methods of a monobehavior that have the given return type and parameter types.
	/// </summary>
	/// <param name="flags">You can:
	/// 
	///  gameObject.GetMethods(typeof(void),
	///  new Type[] { typeof(bool) },
	///  BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.FlattenHierarchy);
	/// 
	/// new Type [] { } meant for methods without any parameter. new Type [] { typeof(bool) } and so on
	/// Bingind flags, That part is as it is.
	///</param>
	public static List<MethodInfo> GetMethods(this MonoBehaviour mb, Type returnType, Type[] paramTypes, BindingFlags flags) 
	{
		// A null paramTypes selects only parameterless methods. Otherwise the parameter types must
		// match in count and order. The return type must be exactly equal, not just assignable.
		return mb.GetType().GetMethods(flags)
			.Where(m => m.ReturnType == returnType).Select(m => new { m, Params = m.GetParameters() })
			.Where(x => paramTypes == null ? 
				x.Params.Length == 0 : 
				x.Params.Length == paramTypes.Length && 
				x.Params.Select(p => p.ParameterType).ToArray().IsEqualTo(paramTypes))
			.Select(x => x.m).ToList();
	}     

	public static List<MethodInfo> GetMethods(this GameObject go, Type returnType, Type[] paramTypes, BindingFlags flags) 
	{
		// Collects matches from every MonoBehaviour on the object, in component order.
		MonoBehaviour[] behaviours = go.GetComponents <MonoBehaviour> ();
		List<MethodInfo> methods = new List<MethodInfo> ();
		foreach (var item in behaviours)
		{
			methods.AddRange(GetMethods(item, returnType, paramTypes, flags));
		}
		return methods;
	}    

	/// <summary>
	/// Compares element by element with Equals after a count check. Lists of different lengths are
	/// unequal, and two empty lists are equal.
	/// </summary>
	public static bool IsEqualTo<T>(this IList<T> list, IList<T> other) 
	{
		if (list.Count != other.Count) 
		{
			return false;
		}

		for (int i = 0, n = list.Count; i < n; i++) 
		{
			if (!list[i].Equals(other[i])) 
			{
				return false; ;
			}
		}
		return true;
	}

	public static MethodInfo[] DifferentMethods <T> (this List<MethodInfo> basicMono, List <MethodInfo> comparisonList)
	{
		List<MethodInfo> list = new List<MethodInfo> ();
		for (int i = 0; i < comparisonList.Count; i++)
		{
			// Compares by name only, so an overload in comparisonList whose name appears in
			// basicMono is not returned.
			MethodInfo m = basicMono.FirstOrDefault (g => g.Name == comparisonList[i].Name);
			if (m == null)
			{
				list.Add (comparisonList[i]);
			}
		}
		// The result is an array of the entries in comparisonList, in their original order, whose
		// names are absent from basicMono.
		MethodInfo[] anarray = new MethodInfo[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			anarray[i] = list[i];
		}

		return anarray;
	}

	/// <summary> Sets all objects inside the list to active or non active </summary>
	/// <param name="active"> true or false </param>
	/// <param name="objs"> all objects in this array </param>
	public static void SetActive (bool active, params GameObject[] objs)
	{
		for(int argI=0; argI < objs.Length; ++argI)
		{
			// Null entries are skipped, so arguments may include unassigned references.
			if (objs[argI] != null)
			objs[argI].SetActive(active);
		}
	}

	public static void SetValueOnObjectField (Type t, FieldInfo fInfo, object targetObject, object valueObjectForAdding)
	{
		// Int values are parsed from ToString, so either a number or numeric text works. Strings
		// are cast directly. For any other type the field is left unchanged.
		if (t == typeof(int))
		{
			fInfo.SetValue(targetObject, int.Parse (valueObjectForAdding.ToString()));
		}
		else if (t == typeof(string))
		{
			fInfo.SetValue(targetObject, (string) valueObjectForAdding);
		}
	}

	/// <summary>
	/// True only for int, string, float and bool.
	/// </summary>
	public static bool CheckIfStandardType (Type t, FieldInfo fInfo)
	{
		bool willBeSet= false;

		if (t == typeof(int))
		{
			willBeSet = true;
		}
		else if (t == typeof(string))
		{
			willBeSet = true;
		}
		else if (t == typeof(float))
		{
			willBeSet = true;
		}
		else if (t == typeof(bool))
		{
			willBeSet = true;
		}

		return willBeSet;
	}

	public static int GetLastIDFromList<T> (List<T> value)
	{
		int lastID = -1;

		for (int i = 0; i < value.Count; i++) 
		{
			// Reads any field named exactly "id", public or not, from each element's runtime type,
			// and parses its text as an int.
			BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static;

			FieldInfo[] myObjFields = value[i].GetType().GetFields(f);

			for (int x = 0; x < myObjFields.Length; x++)
			{
				try
				{
					if (myObjFields[x].Name == ("id")) 
					{
						string c = myObjFields [x].GetValue(value[i]).ToString();

						int parsed = int.Parse (c);

						if (lastID <= parsed)
						{
							lastID = parsed;
						}
					}
				}

				catch (Exception)
				{
					// The failing field name is logged, then the exception is rethrown.
					Debug.LogError(myObjFields[x].Name);throw;
				}
			}
		}

		// Returns the largest id plus one: ids 3, 7 and 5 give 8. An empty list, or one with no
		// "id" fields, gives 0.
		return lastID + 1;
	}

	public static Color32 GetColorFromHex (string hexColor)
	{
		// Expects exactly eight hex digits in alpha, red, green, blue order: "FF00FF00" gives A
		// 255, R 0, G 255, B 0. Convert.ToInt32 with base 16 accepts the "0x" prefix.
		if (hexColor.Length != 8)
		{
			Debug.LogError("Invalid hex color length. You should exclude # character");
			// Color.black converts to Color32 as opaque black.
			return Color.black;
		}

		byte A = (byte)(Convert.ToInt32("0x" + hexColor[0] + hexColor[1], 16));
		byte R = (byte)(Convert.ToInt32("0x" + hexColor[2] + hexColor[3], 16));
		byte G = (byte)(Convert.ToInt32("0x" + hexColor[4] + hexColor[5], 16));
		byte B = (byte)(Convert.ToInt32("0x" + hexColor[6] + hexColor[7], 16));

		return new Color32(R, G, B, A);
	}

	public static void CheckIfFolderExists (string parentFolder, string path)
	{
	}

	public static bool CheckIfPackageExists (string m_asset)
	{
		bool value = false;

		// File.Exists returns false for a missing file and also for a null or malformed path.
		if (File.Exists(m_asset))
		{
			value = true;
		}

		return value;
	}

	public static void DestroyAllChildrenFromTransform (Transform t, bool main = false)
	{
		int length = t.childCount;

		// Iterates from the last child down. Destroy takes effect later in the frame, so
		// childCount is read once.
		for (int i = length - 1; i >= 0; i--)
		{
			GameObject.Destroy(t.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// WARNING! USE THIS ONLY FROM EDITOR CODE! NEVER USE IN GAME PLAY!
	/// </summary>
	/// <param name="t">The transform you have to destroy</param>
	public static void DestroyAllChildrenFromTransformEditor (Transform t)
	{
		int length = t.childCount;

		// DestroyImmediate detaches each child at once. Walking backwards keeps the remaining
		// indices valid.
		for (int i = length - 1; i >= 0; i--)
		{
			GameObject.DestroyImmediate(t.GetChild(i).gameObject);
		}
	}

	public static bool MapHasNavmesh ()
	{
		UnityEngine.AI.NavMeshHit hit; 

		// Samples the nearest navmesh point to the origin with unlimited distance over all areas,
		// so navmesh anywhere in the scene returns true.
		if (UnityEngine.AI.NavMesh.SamplePosition (Vector3.zero, out hit, Mathf.Infinity, UnityEngine.AI.NavMesh.AllAreas))
		{
			return true;
		}

		Debug.LogError ("THERE IS NO NAVMESH IN THIS MAP!");
		return false;
	}

	public static DateTime GetCurrentTime()
	{
		return currentTimeFromServer;
	}

	public static string NiceTimeFormatFromSecounds(float secondsToConvert)
	{
		// 125 seconds gives minutes 2 and seconds 5, formatted "2:05". The minutes are not wrapped
		// into hours, so 3725 gives "62:05".
		float minutes = Mathf.Floor(secondsToConvert / 60);
		float seconds = Mathf.Floor(secondsToConvert % 60);

		string s = string.Format ("{0:0}:{1:00}", minutes, seconds);

		return s;
	}
}
