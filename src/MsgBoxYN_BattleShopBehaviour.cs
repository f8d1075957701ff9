/*
 * Shop yes/no box that, after the inherited close handling, also runs an optional close callback
 * set through SetActionCloseBtnClick.
 */
using UnityEngine;

public class MsgBoxYN_BattleShopBehaviour : MsgBoxYN_ShopBehaviour
{
	public System.Action    ActionCloseBtnClick;

    public void SetActionCloseBtnClick(System.Action ActionCloseBtn)
	{
		ActionCloseBtnClick = ActionCloseBtn;
	}

	protected override void OnClickCloseBtn()
	{
        base.OnClickCloseBtn();

        if (ActionCloseBtnClick != null)
			ActionCloseBtnClick();
	}
}
