/*
 * Keeps the ordered objective list; Awake resets the static Index and Brake and stores the level
 * name each time a scene loads.
 */
using UnityEngine;
public class PointsCollection : MonoBehaviour {
	public GameObject[] Points;
	public static GameObject Object;
	public static int Index;
	public static bool Brake;
	void Awake()
	{
		PlayerPrefs.SetString ("RestartLevelName", Application.loadedLevelName);
		Brake = false;
		Index = 0;
	}
	void Start ()
	{
		if(Points!=null && Points.Length>0)
		{
			Object = Points [0];
		}
	}
}
