using UnityEngine;

/// <summary>
/// Slides the shown image panels off their side of the screen (left panels to the left, right ones
/// to the right) and removes them when the slide ends.
/// </summary>
public class TT_ImgMoveDestroy : TT_Common
{
    private const float c_fMoveOutPosX = 1000.0f;
    private const float c_fMoveTwPosTime = 0.25f;

    public override void StartScript()
    {
        TP_ImgBase[] arImg = SingletonBehaviour<TutorialManager>.Instance.m_ParentCurObject.GetComponentsInChildren<TP_ImgBase>();
        foreach (TP_ImgBase Img in arImg)
        {
            Vector3 vecDir = (Img is TP_ImgLeft || Img is TP_ImgLeftGray) ? Vector3.left : Vector3.right;

            TweenPosition.Begin(Img.gameObject, c_fMoveTwPosTime, Img.transform.localPosition + vecDir * c_fMoveOutPosX);
            Img.gameObject.name += "(Delete)";
            Destroy(Img.gameObject, c_fMoveTwPosTime);
        }
    }
}
