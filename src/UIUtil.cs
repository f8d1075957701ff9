using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Helpers shared by the UI: time and number texts, NGUI layout and bar values, prices and the
/// card capacity that the team rank is summed from.
/// </summary>
public static class UIUtil
{
	#region Objects

	/// <summary>
	/// Shows the child of parent named name and hides its other children. Returns that child, or
	/// null when there is none (then every child is hidden).
	/// </summary>
	public static Transform ActivateChildWithName(this Transform parent, string name)
	{
		Transform found = null;
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			bool isTarget = child.name == name;
			child.gameObject.SetActive(isTarget);
			if (isTarget)
				found = child;
		}
		return found;
	}

	/// <summary>
	/// Parents trans to the first active NGUI anchor, fZ units towards the camera. With no anchor
	/// it stays where it is.
	/// </summary>
	public static void AttachNGUIAnchor(Transform trans, float fZ)
	{
		UIAnchor[] anchors = NGUITools.FindActive<UIAnchor>();
		if (anchors.Length != 0)
		{
			trans.parent = anchors[0].transform;
			trans.localPosition = Vector3.back * fZ;
			trans.localScale = Vector3.one;
		}
	}

	#endregion

	#region Time texts

	/// <summary>
	/// "mm:ss" (minutes not capped at 60), or "hh:mm:ss" when bMinSec is false. Empty for 0 or
	/// less.
	/// </summary>
	public static string ConvertToCoolTimeStr(int nSec, bool bMinSec = true)
	{
		if (nSec <= 0)
			return string.Empty;

		if (bMinSec)
			return string.Format("{0:d2}:{1:d2}", nSec / 60, nSec % 60);

		return FormatHourMinSec(TimeSpan.FromSeconds(nSec));
	}

	/// <summary>
	/// A span already over is set to zero. The text is as for the seconds overload.
	/// </summary>
	public static string ConvertToCoolTimeStr(ref TimeSpan remainTime)
	{
		if (remainTime < TimeSpan.Zero)
			remainTime = TimeSpan.Zero;

		return ConvertToCoolTimeStr((int)remainTime.TotalSeconds);
	}

	/// <summary>
	/// "hh:mm:ss" with the hours not capped at 24. A span already over is set to zero.
	/// </summary>
	public static string ConvertToCoolTimeStr2(ref TimeSpan remainTime)
	{
		if (remainTime < TimeSpan.Zero)
			remainTime = TimeSpan.Zero;

		return FormatHourMinSec(remainTime);
	}

	/// <summary>
	/// The text textId with the time left until endTime ("hh:mm:ss") as {0}.
	/// </summary>
	public static string ConvertToCoolTimeStr3(DateTime endTime, string textId)
	{
		TimeSpan remainTime = endTime - DateTime.Now;
		return string.Format(SingletonBehaviour<DBManager>.Instance.GetText(textId), ConvertToCoolTimeStr2(ref remainTime));
	}

	/// <summary>
	/// Days, hours or minutes left until endTime through the matching text (count as {0}): the
	/// day text from one day on, the hour text from one hour on, else the minute text.
	/// </summary>
	public static string ConvertToRemainTime(DateTime endTime, string dayTextId, string hourTextId, string minTextId)
	{
		TimeSpan remainTime = GetRemainTime(endTime);
		if (remainTime.TotalDays >= 1)
			return string.Format(SingletonBehaviour<DBManager>.Instance.GetText(dayTextId), remainTime.Days);
		if (remainTime.TotalHours >= 1)
			return string.Format(SingletonBehaviour<DBManager>.Instance.GetText(hourTextId), remainTime.Hours);
		return string.Format(SingletonBehaviour<DBManager>.Instance.GetText(minTextId), remainTime.Minutes);
	}

	/// <summary>
	/// The text textId with the days, hours and minutes of nRemainMinutes as {0}, {1} and {2}.
	/// </summary>
	public static string ConvertToRemainTime(string textId, int nRemainMinutes)
	{
		int nMinutes = Math.Max(0, nRemainMinutes);
		return string.Format(SingletonBehaviour<DBManager>.Instance.GetText(textId), nMinutes / 1440, nMinutes / 60 % 24, nMinutes % 60);
	}

	/// <summary>
	/// From one day on, the day text with the days as {0}; below that (or with no day text)
	/// "hh:mm:ss".
	/// </summary>
	public static string ConvertToRemainTimeBuff(TimeSpan remainTime, string dayTextId = null)
	{
		if (remainTime < TimeSpan.Zero)
			remainTime = TimeSpan.Zero;

		if (dayTextId != null && remainTime.TotalDays >= 1)
			return string.Format(SingletonBehaviour<DBManager>.Instance.GetText(dayTextId), remainTime.Days);

		return FormatHourMinSec(remainTime);
	}

	public static string ConvertToRemainTimeForFreeGacha(DateTime freeTime)
	{
		return FormatHourMinSec(GetRemainTime(freeTime));
	}

	public static string ConvertToRemainTimeForMail(DateTime expireTime)
	{
		return FormatHourMinSec(GetRemainTime(expireTime));
	}

	public static string ConvertToRemainTimeForPVPReset(DateTime endTime)
	{
		return FormatHourMinSec(GetRemainTime(endTime));
	}

	public static string ConvertToRemainTimeForReset(DateTime endTime)
	{
		return FormatHourMinSec(GetRemainTime(endTime));
	}

	public static string ConvertToRemainTimeForSMatch(DateTime endTime)
	{
		return FormatHourMinSec(GetRemainTime(endTime));
	}

	public static string ConvertToRemainTimeForTransferHold(DateTime endTime)
	{
		return FormatHourMinSec(GetRemainTime(endTime));
	}

	/// <summary>
	/// The bar shows how much of a termSec-long period ending at endTime has passed: 0 at the
	/// start, 1 (full) once endTime is reached. bForceUpdate redraws it at once.
	/// </summary>
	public static void SetRemainTime(UISlider slider, DateTime endTime, long termSec, bool bForceUpdate = true)
	{
		double remainSec = (endTime - DateTime.Now).TotalSeconds;
		slider.sliderValue = termSec <= 0 ? 1f : Mathf.Clamp01((float)(1.0 - remainSec / termSec));
		if (bForceUpdate)
			slider.ForceUpdate();
	}

	private static TimeSpan GetRemainTime(DateTime endTime)
	{
		TimeSpan remainTime = endTime - DateTime.Now;
		return remainTime < TimeSpan.Zero ? TimeSpan.Zero : remainTime;
	}

	private static string FormatHourMinSec(TimeSpan remainTime)
	{
		return string.Format("{0:d2}:{1:d2}:{2:d2}", (int)remainTime.TotalHours, remainTime.Minutes, remainTime.Seconds);
	}

	#endregion

	#region Texts

	/// <summary>
	/// Localized sprites carry the image language as a suffix ("GuidePopup_02_ja"). A fully
	/// localized image always has one; otherwise only languages other than the default have one.
	/// </summary>
	public static string ConvertToLocalizeSpriteName(string spriteName, bool isFullLocalizeImage)
	{
		eLanguage lang = Singleton<OptionManager>.Instance.ImgLanguage;
		if (isFullLocalizeImage || lang != Singleton<OptionManager>.Instance.DefaultLanguage)
			return string.Format("{0}_{1}", spriteName, lang);

		return spriteName;
	}

	/// <summary>
	/// 1234567 gives "1,234,567".
	/// </summary>
	public static string ConvertToNumStrWithComma(long nValue)
	{
		return nValue.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The NGUI colour tag for color, "[RRGGBB]"; "[-]" ends it.
	/// </summary>
	public static string GetEncodeColor(Color color)
	{
		return string.Format("[{0}]", NGUITools.EncodeColor(color));
	}

	/// <summary>
	/// The text without its NGUI colour tags ("[RRGGBB]" and "[-]").
	/// </summary>
	public static string GetRemoveEncode(string text)
	{
		return Regex.Replace(text, @"\[[0-9a-fA-F]{6}\]|\[-\]", string.Empty);
	}

	public static string GetRemoveString(string text, char removeChar)
	{
		return text.Replace(removeChar.ToString(), string.Empty);
	}

	/// <summary>
	/// The number of lines the label shows after wrapping.
	/// </summary>
	public static int GetTextLineCnt(UILabel label)
	{
		return label.processedText.Split('\n').Length;
	}

	/// <summary>
	/// The shop price text of the crystal item id, empty for an unknown id.
	/// </summary>
	public static string GetPriceText(int crystalId)
	{
		crystal data = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(crystalId);
		if (data == null)
			return string.Empty;

		return SingletonBehaviour<DBManager>.Instance.GetText(data.crystal_price_text_Symbol);
	}

	/// <summary>
	/// The price text of the nNo-th (from 1) normal crystal item, the rows of the event point table.
	/// </summary>
	public static string GetPriceTextForEventPt(int nNo)
	{
		var items = SingletonBehaviour<DBManager>.Instance.GetPurchaseCashNormalItems();
		if (nNo < 1 || nNo > items.Count)
			return string.Empty;

		return SingletonBehaviour<DBManager>.Instance.GetText(items[nNo - 1].crystal_price_text_Symbol);
	}

	/// <summary>
	/// Shows the Lebi balance object only when billing goes through Lebi, with the balance in it.
	/// </summary>
	public static void SetLebiBalance(GameObject balanceObj, UILabel valueLabel)
	{
		bool isLebi = SingletonBehaviour<C2SInAppPurchaseManager>.Instance.IsBillingTargetLebi;
		balanceObj.SetActive(isLebi);
		if (isLebi)
			valueLabel.text = ConvertToNumStrWithComma(SingletonBehaviour<C2SInAppPurchaseManager>.Instance.GetLebiBalance());
	}

	/// <summary>
	/// The dimension stones that come with a purchase of stone crystals: one for each.
	/// </summary>
	public static uint GetDimensionStoneCnt(uint stone)
	{
		return stone;
	}

	public static void SetDimensionStoneCnt(uint stone, UILabel label)
	{
		label.text = ConvertToNumStrWithComma(GetDimensionStoneCnt(stone));
	}

	#endregion

	#region Cards

	/// <summary>
	/// What a card adds to its team's capacity (the team rank is read from the sum): its four
	/// stats.
	/// </summary>
	public static int GetCardCapacity(InvenCard card)
	{
		return card.POW + card.TEC + card.PHY + card.SPD;
	}

	/// <summary>
	/// As GetCardCapacity, without the stats the managers add.
	/// </summary>
	public static int GetCardCapcacityExceptManager(InvenCard card)
	{
		return card.POW_ExceptManager + card.TEC_ExceptManager + card.PHY_ExceptManager + card.SPD_ExceptManager;
	}

	#endregion

	#region Layout

	/// <summary>
	/// Index of the first row in view: the part of the list scrolled past (bounds height times
	/// fScrollRate) over the row height. Negative when scrolled past the top.
	/// </summary>
	public static int GetDragPanelIndex(Bounds bounds, float fScrollRate, float fItemSize)
	{
		return (int)(Mathf.Abs(bounds.min.y + bounds.max.y) * fScrollRate / fItemSize);
	}

	/// <summary>
	/// Position of the first of nCount items of fItemSize (fSpace apart) laid out so that they are
	/// centred on fCenter. The others follow at fItemSize + fSpace steps.
	/// </summary>
	public static float GetFirstPositionByCenterAlign(float fCenter, float fItemSize, int nCount, float fSpace = 0f)
	{
		return fCenter - (nCount - 1) * (fItemSize + fSpace) * 0.5f;
	}

	/// <summary>
	/// Slider value for a bar whose foreground is a sliced sprite: the borders are always drawn, so
	/// an empty bar is as wide as they are and the rest of fFullSize stands for fValue / fMaxValue.
	/// Above the maximum it goes past 1.
	/// </summary>
	public static float GetSlicedProgressBarValue(Transform progressBar, float fFullSize, float fValue, float fMaxValue)
	{
		float fMinRate = 0f;
		Transform fg = progressBar.GetComponent<UISlider>().foreground;
		UISprite sprite = fg != null ? fg.GetComponent<UISprite>() : null;
		if (sprite != null && fFullSize > 0f)
			fMinRate = (sprite.border.x + sprite.border.z) / fFullSize;

		return fMinRate + (1f - fMinRate) * (fValue / fMaxValue);
	}

	/// <summary>
	/// Puts target fGap below the widgets of upper.
	/// </summary>
	public static void RepositionObj(Transform upper, Transform target, float fGap)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(target.parent, upper);
		Vector3 pos = target.localPosition;
		pos.y = b.min.y - fGap;
		target.localPosition = pos;
	}

	/// <summary>
	/// Puts target level with the vertical middle of the widgets of source, moved by fOffset.
	/// </summary>
	public static void RepositionObjCenterY(Transform source, Transform target, float fOffset)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(target.parent, source);
		Vector3 pos = target.localPosition;
		pos.y = b.center.y + fOffset;
		target.localPosition = pos;
	}

	/// <summary>
	/// Makes the background sprite as tall as the label plus fGap.
	/// </summary>
	public static void ResizeTextBoxBg(UISprite bg, UILabel label, float fGap)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(bg.transform.parent, label.transform);
		Vector3 scale = bg.transform.localScale;
		scale.y = b.size.y + fGap;
		bg.transform.localScale = scale;
	}

	#endregion
}
