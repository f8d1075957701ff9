/// <summary>
/// Instantiates the character-select tutorial prefab from Resources when the step wakes, parents it
/// under TutorialManager's current-object parent, and places it at z = -10 with unit scale.
/// </summary>
public class STEP_CHARACTER_SEL : TutorialState
{
    void Awake()
    {
        UnityEngine.GameObject Obj = Instantiate(UnityEngine.Resources.Load("Prefab/Tutorial/STEP_CHARACTER_SEL")) as UnityEngine.GameObject;
        Obj.transform.parent = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.transform;
        

        // Transform 초기화
        Obj.transform.localPosition = UnityEngine.Vector3.back * 10.0f;
        Obj.transform.localScale = UnityEngine.Vector3.one;
    }
}
