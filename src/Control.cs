using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Keeps the money and the toys from level to level, on the object named and tagged "Control".
/// </summary>
public class Control : MonoBehaviour {
	
	public int MyMoney;
	public Array SelectedToys = new Array ();
	public Array ShopToys = new Array ();

	void Start () {
		DontDestroyOnLoad (gameObject);
	}
}
