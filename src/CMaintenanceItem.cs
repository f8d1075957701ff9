/*
 * Shows a maintenance notice whose label gives the minutes until maintenance starts. After ten
 * seconds of fixed-update time it plays its position tween in reverse and destroys the object when
 * that tween finishes.
 */
using UnityEngine;

public class CMaintenanceItem : MonoBehaviour {
	public UILabel	LabelText;

	private float	fLocalTime		= 0.0f;
	private float	fDestoryTime	= 10.0f;	// 10초 이후 삭제

	public void SetMaintenance(SC_Maintenance MaintenanceMsg)
	{
		// The cast truncates, so a remain_start_time of 150 seconds is shown as 2 minutes.
		int TimeByMinutes	= (int)(MaintenanceMsg.remain_start_time / 60);

		Debug.Log(string.Format("Maintenance Time : {0}", TimeByMinutes));

		LabelText.text		= string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_server_check_schedule"), TimeByMinutes);;
	}

	void FixedUpdate() 
	{
		fLocalTime		+= Time.fixedDeltaTime;

		if (fLocalTime >= fDestoryTime)
		{
			this.gameObject.GetComponent<TweenPosition>().Play(false);
			this.gameObject.GetComponent<TweenPosition>().onFinished = EndMaintenance;

			return;
		}
	}

	void EndMaintenance(UITweener tween)
	{
		Destroy(this.gameObject);

		return;
	}
}
