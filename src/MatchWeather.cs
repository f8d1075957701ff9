/*
 * Shows a weather icon, name label, effect object and tinted background for a weather value.
 * SetWeather reads the name from the weather's skill data. SetWeatherImmunity takes a name from
 * the caller and defaults the effect and background to off. SetWeatherEffAlpha starts a repeating
 * alpha pulse on one effect's label, and all three methods index arEffectList by the enum's
 * integer value.
 */
using UnityEngine;

public class MatchWeather : MonoBehaviour
{
    public UISprite SprIcon;
    public UILabel LabelName;
    
    public Transform ParentEffect;
    public GameObject[] arEffectList = new GameObject[6];        // 기상 별 이펙트오브젝트.. 열거형 순서대로 매칭해둬야 한다.

    public Transform ParentBG;
    public UISprite SprBGBody;

    public eWEATHER m_Weather { get; set; }                         // 네이밍컨벤션 무시한 점 양해바랍니다.

    public void SetWeather(eWEATHER eWeather, bool bShowName = true, bool bShowEff = true, bool bShowBG = true)
    {
        m_Weather = eWeather;

        int nIdx = (int)m_Weather;

        // Icon sprite names follow the enum value; e.g. value 3 uses weatherCon_3.
        SprIcon.spriteName = string.Format("weatherCon_{0}", nIdx);
        Skill skilldata = DBManager.Instance.GetSkill(MatchManager.Instance.GetWeatherSkillId(eWeather));
        LabelName.text = DBManager.Instance.GetText(skilldata.Sk_na_id_Symbol);
        LabelName.effectColor = ResourceManager.Instance.GetWeatherColor(eWeather);

        LabelName.gameObject.SetActive(bShowName);

        // Every effect under ParentEffect is turned off first, so only the chosen one can remain
        // visible.
        foreach (Transform child in ParentEffect)
            child.gameObject.SetActive(false);
        
        arEffectList[nIdx].SetActive(bShowEff);

        ParentBG.gameObject.SetActive(bShowBG);
        SprBGBody.color = ResourceManager.Instance.GetWeatherColor(eWeather);
    }
    /// <summary>
    /// Like SetWeather, but the label text comes from the caller and the label is always shown.
    /// </summary>
    public void SetWeatherImmunity(eWEATHER eWeatherImmunity, string strName, bool bShowEff = false, bool bShowBG = false)
    {
        m_Weather = eWeatherImmunity;

        int nIdx = (int)m_Weather;

        SprIcon.spriteName = string.Format("weatherCon_{0}", nIdx);
        LabelName.text = strName;
        LabelName.effectColor = ResourceManager.Instance.GetWeatherColor(eWeatherImmunity);

        LabelName.gameObject.SetActive(true);

        foreach (Transform child in ParentEffect)
            child.gameObject.SetActive(false);

        arEffectList[nIdx].SetActive(bShowEff);
        ParentBG.gameObject.SetActive(bShowBG);
        SprBGBody.color = ResourceManager.Instance.GetWeatherColor(eWeatherImmunity);
    }

    public void SetWeatherEffAlpha(eWEATHER eWeather)
    {
        // NONE returns before any array lookup.
        if (eWeather == eWEATHER.NONE)
            return;

        int nIdx = (int)eWeather;

        var TargetObj = arEffectList[nIdx].transform.Find("LabelEff").gameObject;
        // Begin starts a one-second fade; the from, to and ping-pong settings then make it swing
        // between 1 and 0 and back.
        TweenAlpha tw = TweenAlpha.Begin(TargetObj, 1f, 0f);
        tw.from = 1f;
        tw.to = 0f;
        tw.method = UITweener.Method.EaseInOut;
        tw.style = UITweener.Style.PingPong;
    }
}
