/*
 * Yes/no box for changing or unselecting a manager, with a top icon chosen by position. The
 * three-argument Open ignores the manager type and always uses the change wording.
 */
using UnityEngine;

public class MsgBoxYN_ChangeManagerBehaviour : MsgBoxYNBehaviour
{
    public UILocalizeSprite m_TopIcon;

    protected string m_TopIconSprName = string.Empty;

    public virtual void Open(System.Action onClickYesBtnFunc, eChPosition pos, eManagerType type)
    {
        Open(onClickYesBtnFunc, pos, false);
    }

    public void Open(System.Action onClickYesBtnFunc, eChPosition pos, bool bUnselect)
    {
        // The sprite name must be stored before the base Open, because that call renders
        // immediately.
        m_TopIconSprName = Singleton<ResourceManager>.Instance.GetManagerBigIconSprName(pos);

        if (bUnselect == false)
        {
            Open(onClickYesBtnFunc, "ui_n_sc_change", "ui_n_info_select", "ui_n_sc_change");
        }
        else
        {
            Open(onClickYesBtnFunc, "ui_n_sc_unselect", "ui_n_info_unselect", "ui_n_sc_unselect");
        }
    }

    /// <summary>
    /// After the base labels are rendered, the icon sprite stored by Open is applied.
    /// </summary>
    protected override void Render()
    {
        base.Render();

        m_TopIcon.spriteName = m_TopIconSprName;
    }
}
