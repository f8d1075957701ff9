using UnityEngine;

/// <summary>
/// For singleton pattern.
/// </summary>
/// <description>
/// Child instance same as Singleton pattern.
/// You must not has parent below this.
/// But you can access one except parent [from child or this].
/// </description>
/// <typeparam name="T">Child class of instance</typeparam>
/// <typeparam name="P">Parent class of instance</typeparam>
public class SingletonBehaviourChild<T, P> : MonoBehaviour where T : MonoBehaviour where P : MonoBehaviour {
    public static T Instance { get; private set; }

	void Awake () {
        // Instance is the most recently awakened component. Registering it lets
        // SingletonBehaviourChildList detach it before a scene change.
        Instance = gameObject.GetComponent<T>();
		DontDestroyOnLoad(gameObject);
        SingletonBehaviourChildList.Add(this);
	}

    public void DetachParent() {
        // Moves the object to the root so it can outlive its parent's scene. OnLevelWasLoaded
        // reattaches it.
        transform.parent = null;
    }

    public void OnLevelWasLoaded(int level = 0) {
        // Only unparented instances look for the first P in the new scene.
        if (transform.parent == null) {
            P parent = GameObject.FindObjectOfType<P>();
            if (parent != null) {
                SetParent(parent.transform);
            }
        }
    }

    public void SetParent(Transform parent) {
        Transform thisTransform = this.transform;
        thisTransform.parent = parent;
        // Resets the local position and scale so the child fits under its new parent.
        thisTransform.localPosition = Vector3.zero;
        thisTransform.localScale = Vector3.one;
    }
}
