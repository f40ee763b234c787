using UnityEngine;
using Model;
using Model.Game;
using Model.Item;

/// <summary>
/// Empty test component with no behaviour.
/// </summary>
public class TestBattleCalculation : MonoBehaviour
{
    // Use this for initialization
    void Start ()
	{
    }
	
	// Update is called once per frame
	void Update () {
	
	}

}
