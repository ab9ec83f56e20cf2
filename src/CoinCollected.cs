using UnityEngine;

/// <summary>
/// Holds no behaviour and only acts as a component marker.
/// </summary>
public class CoinCollected : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
