/*
 * Activates the first nGlobe+1 entries of arParentBall and deactivates the rest.
 */
using UnityEngine;

public class CUpdateGlobe : MonoBehaviour {

    public Transform[] arParentBall = new Transform[4];
    public CUpdateGlobe()
    {

    }

    public void UpdateEnableGlobe(int nGlobe)
    {
        for (int i = 0; i < arParentBall.Length; i++)
        {
            // Example: nGlobe 1 keeps indices 0 and 1 active and hides 2 and 3; a negative value
            // hides all.
            if (nGlobe < i)
                arParentBall[i].gameObject.SetActive(false);
            else
                arParentBall[i].gameObject.SetActive(true);
        }
    }
}
