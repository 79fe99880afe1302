using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class has no behaviour of its own; match cards are picked in MatchCadSelection.
/// </summary>
public class MatchSceneUIControllerScript : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void SetPowerCard()
	{
	}
}
