/*
 * Shows the player's arena win streak, the bonus it grants and a live countdown for the bonus
 * buff. Awake reads the victory count, caps it at the highest bonus key and looks up that bonus to
 * choose the caption texts. SetIncreaseInfo then repeats the same lookup to fill the effect, GP
 * and gold rows, or to switch them to their invalid state. FixedUpdate redraws the remaining buff
 * time each physics step, and the popup is registered with the back-button manager while enabled.
 */
using UnityEngine;

public class CPVPArenaVictoriesPopup : MonoBehaviour
{
	public UILabel LabelTime;
	public UILabel LabelVictories;
	public UILabel LabelVictoriesTxt;
	public Transform ParentIncEff;
	public Transform ParentIncGP;
	public Transform ParentIncGold;
	public UILabel LabelNextVictories;

	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject( this );
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject( this );
	}
	
	void Awake()
	{
		LabelVictories.text = Singleton<PVPArenaManager>.Instance.Victories.ToString();

		ArenaBonus maxArenaBonus = SingletonBehaviour<DBManager>.Instance.GetMaxArenaBonus();
		// Caps the count at the largest key in the bonus table, so streaks beyond it reuse the top
		// tier. With a top key of 10, 13 victories look up bonus 10 and 3 victories look up bonus
		// 3.
		int arenaCount = ( maxArenaBonus.Key > Singleton<PVPArenaManager>.Instance.Victories ? Singleton<PVPArenaManager>.Instance.Victories : maxArenaBonus.Key );
		ArenaBonus arenaBonus = SingletonBehaviour<DBManager>.Instance.GetArenaBonus( arenaCount );

		// An AB_Bonus_Text of "0" is treated as no text and leaves the label empty.
		if( arenaBonus != null && arenaBonus.AB_Bonus_Text != "0" )
		{
			LabelNextVictories.text = SingletonBehaviour<DBManager>.Instance.GetText( arenaBonus.AB_Bonus_Text_Symbol );
		}
		else
		{
			LabelNextVictories.text = string.Empty;
		}

		// The streak caption switches to its zero variant when there is no bonus row or all three
		// bonus amounts are 0.
		if( arenaBonus != null && ( arenaBonus.AB_Bonus_Buff != 0 || arenaBonus.AB_Bonus_Gold != 0 || arenaBonus.AB_Bonus_GP != 0 ) )
		{
			LabelVictoriesTxt.text = SingletonBehaviour<DBManager>.Instance.GetText( "ui_pvp_arena_successive" );
		}
		else
		{
			LabelVictoriesTxt.text = SingletonBehaviour<DBManager>.Instance.GetText( "ui_pvp_arena_successive_zero" );
		}

		SetIncreaseInfo();
	}
	
	void FixedUpdate()
	{
		// Once EndBuffTime is no longer after the current time, the label shows a zeroed time
		// instead of a countdown.
		if( Singleton<PVPArenaManager>.Instance.EndBuffTime > System.DateTime.Now )
		{
			System.TimeSpan remaintime = Singleton<PVPArenaManager>.Instance.EndBuffTime - System.DateTime.Now;
			
			if( remaintime.TotalSeconds > 0 )
			{
				LabelTime.text = UIUtil.ConvertToRemainTimeBuff( remaintime, "ui_buffevent_day_title" );
			}
		}
		else
		{
			LabelTime.text = "00:00:00";
		}
	}

	private void SetIncreaseInfo()
	{
		string labelEff = string.Empty;
		string labelGP = string.Empty;
		string labelGold = string.Empty;
		
		ArenaBonus maxArenaBonus = SingletonBehaviour<DBManager>.Instance.GetMaxArenaBonus();
		int arenaCount = ( maxArenaBonus.Key > Singleton<PVPArenaManager>.Instance.Victories ? Singleton<PVPArenaManager>.Instance.Victories : maxArenaBonus.Key );
		ArenaBonus arenaBonus = SingletonBehaviour<DBManager>.Instance.GetArenaBonus( arenaCount );

		if( arenaBonus != null )
		{
			// When all three amounts are zero, or there is no bonus row at all, every row shows
			// its LabelInvaild child and no text is written.
			if( arenaBonus.AB_Bonus_GP == 0 && arenaBonus.AB_Bonus_Gold == 0 && arenaBonus.AB_Bonus_Buff == 0 )
			{
				SetInvalidEffect();
				return;
			}
			
			Skill skill = SingletonBehaviour<DBManager>.Instance.GetSkill( arenaBonus.AB_Bonus_Buff );
			if( skill != null )
			{
				labelEff = skill.GetDescStr( 1, 1 );
			}
			else
			{
				// A buff id with no matching skill invalidates only the effect row; GP and gold
				// are still filled below.
				ParentIncEff.Find( "Label" ).gameObject.SetActive(false);
				ParentIncEff.Find( "Symbol" ).gameObject.SetActive(false);
				ParentIncEff.Find( "LabelInvaild" ).gameObject.SetActive(true);
			}
			
			// Zero amounts are still printed here. For example, gold 500 with GP 0 gives "GP +0"
			// and "Gold +500".
			labelGP = "GP +" +  arenaBonus.AB_Bonus_GP;
			labelGold = "Gold +" + arenaBonus.AB_Bonus_Gold;
		}
		else
		{
			SetInvalidEffect();
			return;
		}
		
		SetVictoresLabel( ParentIncEff, labelEff );
		SetVictoresLabel( ParentIncGP ,  labelGP);
		SetVictoresLabel( ParentIncGold ,  labelGold );
	}

	private void SetVictoresLabel( Transform Parent, string strLabel )
	{
		UILabel label = Parent.Find("Label").GetComponent<UILabel>();
		label.text = strLabel;
	}
	
	private void SetInvalidEffect()
	{
		ParentIncEff.Find("Label").gameObject.SetActive(false);
		ParentIncEff.Find("Symbol").gameObject.SetActive(false);
		ParentIncEff.Find("LabelInvaild").gameObject.SetActive(true);
		ParentIncGP.Find("Label").gameObject.SetActive(false);
		ParentIncGP.Find("Symbol").gameObject.SetActive(false);
		ParentIncGP.Find("LabelInvaild").gameObject.SetActive(true);
		ParentIncGold.Find("Label").gameObject.SetActive(false);
		ParentIncGold.Find("Symbol").gameObject.SetActive(false);
		ParentIncGold.Find("LabelInvaild").gameObject.SetActive(true);
	}
	
	private void CloseBtnClick()
	{
		// Deactivating first runs OnDisable immediately, so the back-button registration is
		// dropped before the object is destroyed.
		gameObject.SetActive( false );
		Destroy( gameObject );
	}
	
	public void AppBackButtonClick()
	{
		CloseBtnClick();
	}
}
