using UnityEngine;

/// <summary>
/// Holds no state; Start and Update are empty.
/// </summary>
public class ClubBBSListItem : MonoBehaviour {


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
