/*
 * Maps game data (character elements, positions, rarities, skins, teams, missions, weather, club
 * buildings) to the resource paths, sprite names, text keys and colours the UI needs, and applies
 * some of them to NGUI sprites directly. It is a singleton with no per-frame state: the
 * constructor fills three enum-to-text-key dictionaries, and most other members are pure lookups
 * or string builders. The sprite setters read database, player and atlas singletons, switch a
 * sprite's atlas only when its name differs, then assign the sprite name. The heroine-body members
 * share the body info stored on the management singleton, so SetHeroinBodySelenaInfo has to run
 * before the getters read it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class ResourceManager : Singleton<ResourceManager> 
{
	#region RANK CONSTRAINTS
	/// <summary>
	/// Team-rank thresholds on total capacity, listed from highest to lowest. GetTeamRank tests
	/// them in this order, so each value must stay above the one below it for every rank to be
	/// reachable.
	/// </summary>
	public const float c_nRankSSS = 12000.0f;
	public const float c_nRankSS = 10000.0f;
	public const float c_nRankS = 8000.0f;
	public const float c_nRankAAA = 6500.0f;
	public const float c_nRankAA = 5000.0f;
	public const float c_nRankA = 3500.0f;
	public const float c_nRankB = 2000.0f;
	public const float c_nRankC = 1000.0f;
	public const float c_nRankD = 1.0f;
	#endregion
	#region THUMBNAIL IMAGE PIXELS
	public const float THUMBNAIL_IMG_WIDTH = 104.0f;
	public const float THUMBNAIL_IMG_HEIGHT = 104.0f;
	#endregion

	public const string CENSOR_SUFFIX = "XXX";
	public const string c_JapanPrefix = "jp_";

	public const float DEFAULT_SCREEN_WIDTH = 1138.0f;
	/// <summary>
	/// Text-key tables filled once in the constructor. The Get...Text methods index them directly,
	/// so an enum value with no entry here throws KeyNotFoundException rather than returning empty
	/// text.
	/// </summary>
	private Dictionary<eChElement, Symbol> m_ChElementTextDic = new Dictionary<eChElement, Symbol>();
	private Dictionary<eChPosition, Symbol> m_ChPositionTextDic = new Dictionary<eChPosition, Symbol>();
	private Dictionary<eChGender, Symbol> m_ChGenderTextDic = new Dictionary<eChGender, Symbol>();
	/// <summary>
	/// Private so the only instance is the one created through the Singleton base. Each enum value
	/// is added exactly once; adding one twice would throw ArgumentException during construction.
	/// </summary>
	private ResourceManager()
	{
		m_ChElementTextDic.Add(eChElement.fire, new Symbol("ui_ch_reg_red"));
		m_ChElementTextDic.Add(eChElement.wind, new Symbol("ui_ch_reg_green"));
		m_ChElementTextDic.Add(eChElement.electric, new Symbol("ui_ch_reg_lightning"));
		m_ChElementTextDic.Add(eChElement.light, new Symbol("ui_ch_reg_shine"));
		m_ChElementTextDic.Add(eChElement.darkness, new Symbol("ui_ch_reg_darkness"));
		m_ChPositionTextDic.Add(eChPosition.FW, new Symbol("ui_ch_pos_fw"));
		m_ChPositionTextDic.Add(eChPosition.MF, new Symbol("ui_ch_pos_mf"));
		m_ChPositionTextDic.Add(eChPosition.DF, new Symbol("ui_ch_pos_df"));
		m_ChPositionTextDic.Add(eChPosition.GK, new Symbol("ui_ch_pos_gk"));
		m_ChPositionTextDic.Add(eChPosition.SP, new Symbol("ui_ch_pos_sp"));
		m_ChPositionTextDic.Add(eChPosition.TR, new Symbol("ui_ch_pos_tr"));
		m_ChPositionTextDic.Add(eChPosition.CT, new Symbol("ui_ch_pos_ct"));
		m_ChGenderTextDic.Add(eChGender.man, new Symbol("ui_ch_man"));
		m_ChGenderTextDic.Add(eChGender.woman, new Symbol("ui_ch_female"));
	}
	#region RESOURCE / Character Card Image

	/// <summary>
	/// Composite format string with a single {0} slot, filled by callers with a digit that follows
	/// the "0".
	/// </summary>
	public const string c_Title2BackGround = "title2_bg0{0}";

	public Texture2D LoadCharCardImg(int id)
	{
		// Builds the path from the numeric id, e.g. id 120 gives "Cards/120_CS". A missing
		// resource yields null, and the cast passes that null through.
		return (Texture2D)Resources.Load(string.Format("Cards/{0}_CS", id));
	}

	/// <summary>
	/// Path pattern: "Cards/Frame/back_" plus "manager" or the element name, with "2" added for
	/// rarity 5 and up. For example fire at rarity 5 gives "Cards/Frame/back_fire2", and a manager
	/// at rarity 3 gives "Cards/Frame/back_manager". The element is ignored for managers.
	/// </summary>
	public Texture2D LoadCharCardBackImg( eChElement element, int rarity, bool isManager = false )
	{
		StringBuilder sb = new StringBuilder("Cards/Frame/");

		if(isManager == true)
		{
			sb.Append("back_manager");
			if(rarity >= 5)
			{
				sb.Append("2");
			}
		}
		else
		{
			sb.Append("back_");
			sb.Append(element.ToString());
			if(rarity >= 5)
			{
				sb.Append("2");
			}
		}

		return (Texture2D)Resources.Load(sb.ToString());
	}

	/// <summary>
	/// Unlike LoadCharCardBackImg, this returns only a sprite name and appends a suffix in every
	/// case. Managers get "_Gold" at rarity 5 and up, otherwise "_Silver". Other cards get "2" only
	/// when rarity is 5 or more and hasEffLayer is false, so wind at rarity 6 gives "back_wind2",
	/// but "back_wind1" once hasEffLayer is true.
	/// </summary>
	public string GetCardFrameBackSpriteName( eChElement element, int rarity, bool isManager = false, bool hasEffLayer = false )
	{
		StringBuilder sb = new StringBuilder("back_");

		if(isManager == true)
		{
			sb.Append("manager");
			if(rarity >= 5)
			{
				sb.Append("_Gold");
			}
			else
			{
				sb.Append("_Silver");
			}
		}
		else
		{
			sb.Append(element.ToString());
			if(!hasEffLayer && rarity >= 5)
			{
				sb.Append("2");
			}
			else
			{
				sb.Append("1");
			}
		}

		return sb.ToString();
	}

	/// <summary>
	/// Rarity plays no part in this path; the result is "Cards/Frame/cap3_" followed by "manager"
	/// or the element name.
	/// </summary>
	public Texture2D LoadCharCardFrameImg( eChElement element, bool isManager = false )
	{
		StringBuilder sb = new StringBuilder("Cards/Frame/cap3_");

		if(isManager == true)
		{
			sb.Append("manager");
		}
		else
		{
			sb.Append(element.ToString());
		}

		return (Texture2D)Resources.Load(sb.ToString());
	}

	/// <summary>
	/// Rarity only changes manager names ("cap4_manager_gold" at 5 and up, "cap4_manager_silver"
	/// below). Element cards are just "cap4_" plus the element name.
	/// </summary>
	public string GetCharCardFrameImgSprName( eChElement element, int rarity, bool isManager = false )
	{
		StringBuilder sb = new StringBuilder("cap4_");

		if(isManager == true)
		{
			sb.Append("manager");
			if(rarity >= 5)
			{
				sb.Append("_gold");
			}
			else
			{
				sb.Append("_silver");
			}
		}
		else
		{
			sb.Append(element.ToString());
		}

		return sb.ToString();
	}

	public string GetCharThumbnailImgSprName(int id)
	{
		// The thumbnail sprite name is the image id followed by "_CI". SetCharThumbnailImgSpr and
		// GetBattleCharThumbnailImgSprName both build on it.
		return id.ToString() + "_CI";
	}

	/// <summary>
	/// Returns a comma-joined key of thumbnail name, star count and evolution step. For image 305,
	/// Ch_Value 3 and upgValueCnt 2 on a normal card, the result is "305_CI,5," followed by the
	/// current evolution step.
	/// </summary>
	public string GetBattleCharThumbnailImgSprName(Character charInfo, int upgValueCnt)
	{
		int starIdx = 0;
		// Special cards that are not recall rewards ignore upgrades, in the same way as the star
		// branch of SetCharThumbnailImgSpr.
		if(charInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD && (!charInfo.IsRecallReward))
		{
			starIdx = charInfo.Ch_Value;	// if SpecialCard Not Recall Cards, Skip Upgrade Star Idx
		}
		else
		{
			starIdx = charInfo.Ch_Value + upgValueCnt;
		}

		string SprName = string.Format("{0},{1},{2}", GetCharThumbnailImgSprName(charInfo.Ch_Image_ID), starIdx, charInfo.GetCurEvolStep(false));
		return SprName;
	}

	/// <summary>
	/// Does nothing for a null pack. The pack's season number chooses the thumbnail atlas, and its
	/// image id is used as the sprite name as is, with no "_CI" suffix.
	/// </summary>
	public void SetSkinPackThumbnailImgSpr(UISprite target, SkinPackage packInfo)
	{
		if(packInfo == null)
		{
			return;
		}
		
		string atlasName = GetThumbnailAtlasName(packInfo.Pack_img_ss);
		
		// The atlas is fetched again only when missing or different, which leaves an atlas that is
		// already correct untouched.
		if(target.atlas == null || target.atlas.name != atlasName)
		{
			target.atlas = SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetThumbnailAtlas(packInfo.Pack_img_ss);
		}
		
		target.spriteName = packInfo.Pack_img_id;
	}

	public string GetThumbnailAtlasName(int seasonNum)
	{
		// Thumbnail atlases are split by season, e.g. season 2 maps to "ThumbnailSeason2". The
		// setters compare this name against the sprite's current atlas name.
		return "ThumbnailSeason" + seasonNum;
	}

	public void SetCharThumbnailImgSpr(UISprite target, InvenCard card, bool bAttachRarityStars = true, Transform starParent = null )
	{
		// Unpacks an inventory card into the full overload, passing its upgrade count and both
		// equipped skin indices.
		SetCharThumbnailImgSpr(target, card.CharInfo, card.UpgradedValueCnt, bAttachRarityStars, starParent, card.EquipBasicSkinIdx, card.EquipSpecialSkinIdx);
	}

	/// <summary>
	/// Shows a skin's thumbnail by resolving its base character from the database and passing the
	/// skin's index as the special-skin index. Stars are off and upgrades are zero. The method
	/// returns quietly when the skin or its base character is missing.
	/// </summary>
	public void SetCharThumbnailImgSpr(UISprite target, CharacterSkin skinInfo)
	{
		if(skinInfo == null)
		{
			return;
		}

		Character charInfo = SingletonBehaviour<DBManager>.Instance.GetCharacter(skinInfo.base_id);

		if(charInfo == null)
		{
			return;
		}

		byte skinIdx = (byte)charInfo.GetSkinIdx(skinInfo.Key);

		SetCharThumbnailImgSpr(target, charInfo, 0, false, null, 0, skinIdx);
	}

	/// <summary>
	/// Chooses the image in priority order: special skin, then basic skin (an evolution stage),
	/// then the character itself. Both skin indices are 1-based and 0 means none, so the code
	/// subtracts 1 before indexing Ch_Skins or GetEvolChar. The chosen season selects the atlas.
	/// When starred, a RarityStarsHelper is created on demand and fed the star count and evolution
	/// step.
	/// </summary>
	public void SetCharThumbnailImgSpr(UISprite target, Character charInfo, int upgValueCnt = 0, bool bAttachRarityStars = true, Transform starParent = null, byte equipBasicSkinIdx = 0, byte equipSpecialSkinIdx = 0 )
	{
		if(charInfo == null)
		{
			return;
		}

		int idSeason = 0;
		int imageId = 0;
		
		if(equipSpecialSkinIdx > 0)
		{
			CharacterSkin csk = SingletonBehaviour<DBManager>.Instance.GetCharacterSkin(charInfo.Ch_Skins[equipSpecialSkinIdx - 1]);
			if(csk != null)
			{
				idSeason = csk.Ch_Season;
				imageId = csk.image_id;
			}
		}
		else if( equipBasicSkinIdx > 0)
		{
			Character evolCh = charInfo.GetEvolChar(equipBasicSkinIdx - 1);
			if(evolCh != null)
			{
				idSeason = evolCh.Ch_Season;
				imageId = evolCh.Ch_Image_ID;
			}
		}
		// Falls back to the base character when no skin was chosen, when the skin lookup returned
		// null, or when it produced a zero season or image id. This keeps an empty skin record
		// from pointing at atlas or image 0.
		if( idSeason == 0 || imageId == 0 )
		{
			idSeason = charInfo.Ch_Season;
			imageId = charInfo.Ch_Image_ID;
		}

		string atlasName = GetThumbnailAtlasName(idSeason);

		if(target.atlas == null || target.atlas.name != atlasName)
		{
			// Depth is reset only when the atlas changes; a sprite that keeps its atlas keeps
			// whatever depth it already has.
			target.atlas = SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetThumbnailAtlas(idSeason);
			target.depth = 0;
		}

		target.spriteName = GetCharThumbnailImgSprName(imageId);

		// Show Rarity Sprites
		if( bAttachRarityStars == true )
		{
			// Stars go on starParent when one is given, otherwise on the target's parent. The
			// helper component is added the first time, so repeated calls reuse it.
			Transform starParentTr = starParent == null ? target.transform.parent : starParent;
			RarityStarsHelper starSetter = starParentTr.GetComponent<RarityStarsHelper>();
			if(starSetter == null)
			{
				starSetter = starParentTr.gameObject.AddComponent<RarityStarsHelper>();
			}

			starSetter.BackGroundObj = target.gameObject;

			if(charInfo.Ch_Sorttype_Enum == eChSortType.SPECIAL_CARD && (!charInfo.IsRecallReward))
			{
				// Special cards that are not recall rewards show only their base value with
				// evolution step 0. All other cards add upgValueCnt and use the current evolution
				// step.
				starSetter.SetValue(charInfo.Ch_Value, 0);
			}
			else
			{
				starSetter.SetValue(charInfo.Ch_Value + upgValueCnt, charInfo.GetCurEvolStep(false));
			}
		}
	}

	#endregion

	#region RESOURCE / Rarity Stars Image
	/// <summary>
	/// Evolution step selects the colour (0 gold, 1 red, 2 rainbow) and isBig selects the "_L" or
	/// "_s" suffix, e.g. step 1, small gives "thumb_star_red_s". Other steps add no colour, which
	/// leaves "thumb_star__L" or "thumb_star__s".
	/// </summary>
	public string GetThumbnailStarSprName(bool isBig, int evolStep)
	{
		StringBuilder sb = new StringBuilder("thumb_star_");

		switch(evolStep)
		{
		case 0:
			sb.Append("gold");
			break;
		case 1:
			sb.Append("red");
			break;
		case 2:
			sb.Append("rainbow");
			break;
		}

		sb.Append( isBig == true ? "_L" : "_s" );

		return sb.ToString();
	}

	/// <summary>
	/// Step 0, and any step other than 1 or 2, gives plain "star"; steps 1 and 2 give "star_red"
	/// and "star_rainbow".
	/// </summary>
	public string GetFullSizeCardStarSprName( int evolStep )
	{
		StringBuilder sb = new StringBuilder("star");
		switch(evolStep)
		{
		case 1:
			sb.Append("_red");
			break;
		case 2:
			sb.Append("_rainbow");
			break;
		}
		
		return sb.ToString();
	}
	#endregion

	#region RESOURCE / Special Boss Point Icon Image

	public void SetBossPointIconSpr(UISprite target, int? id = null)
	{
		// A null id is replaced with the player's current boss point icon id, so id.Value below
		// reads either the caller's value or the player's.
		id = id == null ? SingletonBehaviour<PlayerAssetManager>.Instance.BossPointIcon : id;

		// Assumes the atlas returned by GetBossIconAtlas is named "BossIcon"; any other name makes
		// every call fetch the atlas again.
		if(target.atlas == null || target.atlas.name != "BossIcon")
		{
			target.atlas = SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetBossIconAtlas();
		}

		target.spriteName = string.Format("Trans_Ev_Icon_{0}", id.Value);
	}
	#endregion


	#region RESOURCE / Skill Icon Image
	/// <summary>
	/// Sets the Skill Icon Image by Sprite
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="iconName">Icon name.</param>
	public void SetSkillIconSpr(UISprite target, string iconName)
	{
		// Same switch-only-when-needed rule as the other setters, with the skill atlas checked
		// under the name "SkillIcon". The icon name is used as given.
		if(target.atlas == null || target.atlas.name != "SkillIcon")
		{
			target.atlas = SingletonBehaviour<ThumbnailAtlasManager>.Instance.GetSkillIconAtlas();
		}
		
		target.spriteName = iconName;
	}
	#endregion



	#region RESOURCE / Character Element $ Position Icon Image; It Is Used In The Card Detail Screen
	/// <summary>
	/// Gets the type spr name.
	/// </summary>
	/// <returns>The type spr name.</returns>
	/// <param name="type">Type.</param>
	public string GetChTypeIconSprName(eChType type)
	{
		// Uses the enum's integer value, not its name, so type 2 gives "CV_type02". A value of 10
		// or more gives "CV_type010".
		return "CV_type0" + ((int)type);
	}

	public string GetChGenderIconSprName(eChGender gender)
	{
		// Built the same way as the type icon, from the gender's integer value.
		return "CV_gender0" + ((int)gender);
	}

	public string GetChElementPositionSmallSprName(eChElement element, eChPosition position)
	{
		// Enum names are formatted as is, e.g. fire with FW gives "fire_FWs".
		return string.Format("{0}_{1}s", element, position);	
	}
	/// <summary>
	/// The format string is chosen by isManager. Managers use only the position ("{1}", e.g. "SP")
	/// and other cards use "element_position" (e.g. "wind_MF"). The element argument is still
	/// passed but goes unused in the manager form.
	/// </summary>
	public string GetChElementPositionSprName(eChElement element, eChPosition position, bool isManager = false)
	{
		return string.Format(
			isManager == true ?	"{1}"			:	"{0}_{1}",
								element,		position		);	
	}

	public string GetChTeamEmblemSprName(eChTeamID teamID)
	{
		return string.Format("emblem_{0}", teamID.ToString());
	}

	#endregion

	#region RESOURCE / Character Text

	public string GetChTypeText(eChType type)
	{
		// The text key is built from the lowercased enum name, so renaming an eChType member
		// changes which text is looked up.
		return SingletonBehaviour<DBManager>.Instance.GetText(string.Format("ui_ch_type_{0}", type.ToString().ToLower()));
	}

	public string GetChElementText(eChElement element)
	{
		// The three Get...Text lookups below depend on the constructor's tables; see the note on
		// those fields about values with no entry.
		return SingletonBehaviour<DBManager>.Instance.GetText(m_ChElementTextDic[element]);
	}

	public string GetChPositionText(eChPosition position)
	{
		return SingletonBehaviour<DBManager>.Instance.GetText(m_ChPositionTextDic[position]);
	}

	public string GetChGenderText(eChGender gender)
	{
		return SingletonBehaviour<DBManager>.Instance.GetText(m_ChGenderTextDic[gender]);
	}

	public string GetChTeamText(eChTeamID teamID)
	{
		// Unlike the emblem name, which uses the enum's name, this key uses the team's integer
		// value, e.g. "ui_ch_affiliation_11".
		return SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_affiliation_" + (int)teamID);
	}
	#endregion

	#region RESOURCE / Sprites & Sprite Names
	/// <summary>
	/// Rarities 1 to 7 map to label sprites; any other value returns null.
	/// </summary>
	public string GetRarityTxtSprName(int rarity)
	{
		string sprName = null;
		switch(rarity)
		{
		case 1:	sprName = "type_common2";	break;
		case 2:	sprName = "type_uncommon2";	break;
		case 3:	sprName = "type_rare2";	break;
		case 4:	sprName = "type_superR2";	break;
		case 5:	sprName = "type_superUR2";	break;
		case 6:	sprName = "type_ultimaeR2";	break;
		case 7:	sprName = "type_legend2";	break;
		}
		return sprName;
	}


	#region RESOURCES / Manager Icons(1/2)
	/// <summary>
	/// Gets the manager big icon spr name.
	/// </summary>
	/// <returns>The manager big icon spr name.</returns>
	/// <param name="pos">Position.</param>
	public string GetManagerBigIconSprName(eChPosition pos)
	{
		string sprName = null;
		//SP, TR, CT -> sponsor, trainer, scouter
		switch(pos)
		{
		case eChPosition.SP:	sprName = "Main1_cardBg_sponsor";	break;
		case eChPosition.TR:	sprName = "Main1_cardBg_trainer";	break;
		case eChPosition.CT:	sprName = "Main1_cardBg_scouter";	break;
		default:	sprName = null;	break;
		}
		return sprName;
	}

	/// <summary>
	/// Gets the manager icon spr name.
	/// </summary>
	/// <returns>The manager icon spr name.</returns>
	/// <param name="pos">Position.</param>
	public string GetManagerIconSprName(eChPosition pos)
	{
		string sprName = null;

		switch(pos)
		{
		case eChPosition.SP:	sprName = "Main1_cardIcon_sponsor";	break;
		case eChPosition.TR:	sprName = "Main1_cardIcon_trainer";	break;
		case eChPosition.CT:	sprName = "Main1_cardIcon_scouter";	break;
		default:	sprName = null;	break;
		}
		return sprName;
	}
	#endregion
	
	/// <summary>
	/// Gets the friend element icon spr name, for Friend Card.
	/// </summary>
	/// <returns>The friend element icon spr name.</returns>
	/// <param name="element">Element.</param>
	public string GetFriendElementIconSprName(eChElement element)
	{
		return string.Format("propertyCon_M_{0}", element.ToString());
	}

	public string GetElementIconSprName(eChElement element)
	{
		return string.Format("propertyCon_{0}", element.ToString());
	}

	#region RESOURCES / Manager Icons(2/2)
	/// <summary>
	/// Gets the manager element icon spr name.
	/// </summary>
	/// <returns>The manager element icon spr name.</returns>
	/// <param name="position">Position.</param>
	public string GetManagerElementIconSprName(eChPosition position)
	{
		switch(position)
		{
		case eChPosition.CT:	return "Main1_cardIcon_scouter";
		case eChPosition.SP:	return "Main1_cardIcon_sponsor";
		case eChPosition.TR:	return "Main1_cardIcon_trainer";
		default:	return string.Empty;
		}
	}

	/// <summary>
	/// Gets the friend element frame sprite name of FriendCard.
	/// </summary>
	/// <returns>The friend element frame sprite name.</returns>
	/// <param name="element">Element.</param>
	public string GetFriendElementFrameSprName(eChElement element)
	{
		return string.Format("cardM_frame_{0}", element.ToString());
	}

	/// <summary>
	/// Gets the manager element frame sprite name of FriendCard.
	/// </summary>
	/// <returns>The manager element frame sprite name.</returns>
	public string GetManagerElementFrameSprName()
	{
		return "cardM_frame_nothing";
	}
	#endregion

	/// <summary>
	/// Gets the help card type spr name.
	/// </summary>
	/// <returns>The help card type spr name.</returns>
	/// <param name="HelpCard">Help card.</param>
	public string GetHelpCardTypeSprName(eHELPCARD? HelpCard)
	{
		if( HelpCard == null )
			return string.Empty;

		if( HelpCard.HasValue )
		{
			switch(HelpCard.Value)
			{
			case eHELPCARD.FRIEND: 	return "txtimg_friend";
			case eHELPCARD.HERO: 	return "txtimg_hero";
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Picks the highest threshold the capacity reaches. The int is promoted to float for each
	/// comparison. For example, 7000 fails 12000, 10000 and 8000 but reaches 6500, giving AAA.
	/// Anything below c_nRankD (0 or negative) keeps the initial D.
	/// </summary>
	public eTEAMRANK GetTeamRank( int nTotalCapacity )
	{
		eTEAMRANK eTeamRank = eTEAMRANK.D;

		if( nTotalCapacity >= c_nRankSSS )			eTeamRank = eTEAMRANK.SSS; 
		else if( nTotalCapacity >= c_nRankSS )		eTeamRank = eTEAMRANK.SS; 
		else if( nTotalCapacity >= c_nRankS )		eTeamRank = eTEAMRANK.S; 
		else if( nTotalCapacity >= c_nRankAAA )		eTeamRank = eTEAMRANK.AAA; 
		else if( nTotalCapacity >= c_nRankAA )		eTeamRank = eTEAMRANK.AA; 
		else if( nTotalCapacity >= c_nRankA )		eTeamRank = eTEAMRANK.A; 
		else if( nTotalCapacity >= c_nRankB )		eTeamRank = eTEAMRANK.B; 
		else if( nTotalCapacity >= c_nRankC )		eTeamRank = eTEAMRANK.C; 
		else if( nTotalCapacity >= c_nRankD )		eTeamRank = eTEAMRANK.D; 

		return eTeamRank;
	}

	public void SetSprTeamCapacity(UISprite SprTeamCapacity, int nTotalCapacity)
	{
		// Lowercases the rank enum name, e.g. AAA gives "RankMark_aaa", so the sprite names must
		// match the enum members.
		SprTeamCapacity.spriteName = "RankMark_" + GetTeamRank(nTotalCapacity).ToString().ToLower();
	}

	/// <summary>
	/// Team ids come in pairs per group of ten (1-2, 11-12, ..., 41-42). Any other id returns
	/// string.Empty.
	/// </summary>
	public string GetTeamMarkName( int nTeamId )
	{
		switch(nTeamId)
		{
		case 1: return "emblem_tiger";
		case 2: return "emblem_champions";

		case 11: return "emblem_metro";
		case 12: return "emblem_minerva";

		case 21: return "emblem_cartina";
		case 22: return "emblem_nadir";

		case 31: return "emblem_heavens";
		case 32: return "emblem_yggdrasil";

		case 41: return "emblem_krusen";
		case 42: return "emblem_hellion";
		}
		return string.Empty;
	}

	/// <summary>
	/// Sizes the sprite to its atlas rect in pixels, with z scale 1, e.g. an inner rect of 64x32
	/// gives scale (64, 32, 1). It needs a non-null atlas. When the sprite name is not found, the
	/// scale is left as it was.
	/// </summary>
	public void SetSpriteOriginScale(UISprite SprImg)
	{
		UIAtlas.Sprite spriteInfo = SprImg.atlas.GetSprite(SprImg.spriteName);
		if(spriteInfo != null)
		{
			SprImg.transform.localScale = Vector3.right * spriteInfo.inner.width + Vector3.up * spriteInfo.inner.height + Vector3.forward;
		}
	}
	#endregion

	#region RESOURCE / Element Color, Number Font and ...
	public UIFont GetElementNumFont(eChElement element)
	{
		// Path is the element name followed by "NumFont" under "ElementFont/". The `as` cast
		// returns null when the font is missing or is not a UIFont.
		string filepath = string.Format("ElementFont/{0}NumFont", element.ToString());
		return Resources.Load(filepath, typeof(UIFont)) as UIFont;
	}

	#region COLOR

	/// <summary>
	/// Each element maps to a fixed RGB text colour; any element outside the five listed gets
	/// white.
	/// </summary>
	public Color GetMatchTextColor(eChElement element)
	{
		switch(element)
		{
		case eChElement.fire:		return new Color(1.0f	, 0.8470588235294118f	, 0.6666666666666666f);
		case eChElement.electric:	return new Color(0.6823529411764706f, 0.8823529411764706f	, 1f);
		case eChElement.wind:		return new Color(0.9176470588235294f, 1f	, 0.00392156862745098f);
		case eChElement.light:		return new Color(1f	, 0.9960784313725490f, 0.5294117647058824f);
		case eChElement.darkness:	return new Color(0.8941176470588236f, 0.6666666666666666f, 1f);
		}
		
		return Color.white;
	}

	public Color GetMatchTextEffColor(eChElement element)
	{
		switch(element)
		{
		case eChElement.fire:		return new Color(0.5647058823529412f, 0.01960784313725490f, 0.01960784313725490f);
		case eChElement.electric:	return new Color(0.02352941176470588f, 0.2274509803921569f, 0.6470588235294118f);
		case eChElement.wind:		return new Color(0.2156862745098039f, 0.4431372549019608f, 0.01568627450980392f);
		case eChElement.light:		return new Color(0.5215686274509804f	, 0.3176470588235294f, 0.05882352941176471f);
		case eChElement.darkness:	return new Color(0.2f, 0.1372549019607843f, 0.6862745098039216f);
		}
		
		return Color.white;
	}
	public Color GetElementColor(eChElement element)
	{
		switch(element)
		{
		case eChElement.fire:		return new Color(1f	, 0.4156862745098039f	, 0.1607843137254902f);
		case eChElement.electric:	return new Color(0.4862745098039216f, 0.7882352941176471f	, 1f);
		case eChElement.wind:		return new Color(0.8078431372549019f, 0.9529411764705882f	, 0.1372549019607843f);
		case eChElement.light:		return new Color(1f	, 0.9333333333333333f, 0.3725490196078431f);
		case eChElement.darkness:	return new Color(0.6431372549019608f, 0.4862745098039216f, 1f);
		}
		
		return Color.white;
	}
	/// <summary>
	/// EXP, BP and unlisted reward types share black, while CARD and CRY share white. CARDBOX and
	/// ITEMBOX have the same fill and differ only in their outline colour.
	/// </summary>
	public Color GetRewardColor(eMissionRewardType RewardType)
	{
		switch(RewardType)
		{
		case eMissionRewardType.CARD:
			{
				return new Color(1f,1f,1f);
			}
		case eMissionRewardType.EXP:
			{
				return new Color(0.0f,0.0f,0.0f);
			}
		case eMissionRewardType.BP:
			{
				return new Color(0.0f,0.0f,0.0f);
			}
		case eMissionRewardType.CRY:
			{
				return new Color(1f,1f,1f);
			}
		case eMissionRewardType.FP:
			{
				return new Color(0.7254902f,0.99607843f,0.0f);
			}
		case eMissionRewardType.GOLD:
			{
				return new Color(0.8509804f, 0.70980394f, 0.16078432f);
			}
		case eMissionRewardType.GP:
			{
				return new Color(0.5019608f, 0.7137255f, 0.9882353f);
			}
		case eMissionRewardType.CARDBOX:
			{
				return new Color(0.99607843f, 0.972549f, 0.41960785f);
			}
		case eMissionRewardType.ITEMBOX:
			{
				return new Color(0.99607843f, 0.972549f, 0.41960785f);
			}
		default:
			{
				return new Color(0.0f, 0.0f, 0.0f);
			}
		}
	}
	/// <summary>
	/// Only the two box rewards get a distinct outline; every other type falls back to black.
	/// </summary>
	public Color GetRewardOutLineColor(eMissionRewardType RewardType)
	{
		switch(RewardType)
		{
		case eMissionRewardType.CARDBOX:
			{
				return new Color(0.5411765f, 0.0f, 0.8901961f);
			}
		case eMissionRewardType.ITEMBOX:
			{
				return new Color(0.7372549f, 0.050980393f, 0.0f);
			}
		default:
			{
				return new Color(0.0f, 0.0f, 0.0f);
			}
		}
	}
	/// <summary>
	/// Fill and outline colours for the three mission kinds; unlisted kinds fall back to white in
	/// both methods.
	/// </summary>
	public Color GetMissionBGColor(eMission type)
	{
		switch(type)
		{
		case eMission.CMISSION:
			{
				return new Color(0.6431373f,0.9764706f,0.0f);
			}
		case eMission.SMISSION:
			{
				return new Color(0.0f,0.84705883f,1f);
			}
		case eMission.SMISSION_SEASON:
			{
				return new Color(1f,0.0f,0.0f);
			}
		default:
			{
				return new Color(1f,1f,1f);
			}
		}
	}
	public Color GetMissionOutLineColor(eMission type)
	{
		switch(type)
		{
		case eMission.CMISSION:
			{
				return new Color(0.32156864f,0.4862745f,0.0f);
			}
		case eMission.SMISSION:
			{
				return new Color(0.43529412f,0.50980395f,1.0f);
			}
		case eMission.SMISSION_SEASON:
			{
				return new Color(0.54509807f, 0.0f, 0.0f);
			}
		default:
			{
				return new Color(1f,1f,1f);
			}
		}
	}
	/// <summary>
	/// bBuff selects one of two fixed outline colours, matching GetBuffTypeTextColor for the text.
	/// </summary>
	public Color GetBuffTypeOutLineColor(bool bBuff)
	{
		return (bBuff == true)	?	new Color(0.0f,0.29411766f,0.61960787f)	: new Color(0.5568628f,0.13333334f,0.0f);
	}
	public Color GetBuffTypeTextColor(bool bBuff)
	{
		return (bBuff == true)	? new Color(0.34509805f,0.8666667f,1.0f)	: new Color(1f,0.3372549f,0.10980392f);
	}
	#endregion

	/// <summary>
	/// Goalkeeper frame sprites are named by colour, not by element, so fire maps to "_red" and so
	/// on. Unlisted elements return string.Empty.
	/// </summary>
	public string GetGKElementIconName(eChElement element)
	{
		switch(element)
		{
		case eChElement.fire:		return "cardFrame_goalKeeper_red";
		case eChElement.electric:	return "cardFrame_goalKeeper_blue";
		case eChElement.wind:		return "cardFrame_goalKeeper_green";
		case eChElement.light:		return "cardFrame_goalKeeper_yellow";
		case eChElement.darkness:	return "cardFrame_goalKeeper_violet";
		}
		return string.Empty;
	}

	public string GetCashSprName(int idx)
	{
		// The index is zero-padded to two digits, e.g. 3 gives "shop_crystal03"; 100 gives
		// "shop_crystal100".
		return string.Format("shop_crystal{0:d2}", idx);
	}

	public string GetGoldSprName(int idx)
	{
		return string.Format("shop_gold{0:d2}", idx);
	}
	#endregion

	public string GetBuffIconName( eSKEFFECT effectType )
	{
		// Asks the battle skill manager whether the effect is a buff and returns one of two icon
		// names.
		return BattleSkillManager.Instance.IsSkillEffectBuff(effectType) ? "skillcon_buff" : "skillcon_debuff";
	}

	//Gacha UI
	public string GetBoxBackSprName(int rarity)
	{
		string sprName = null;
		switch(rarity)
		{
		case 1: case 2:	sprName = "gotchaBox_1";	break;
		case 3:	sprName = "gotchaBox_2";	break;
		case 4:	sprName = "gotchaBox_3";	break;
		case 5: case 6: case 7: case 8:	sprName = "gotchaBox_4";	break;
		}
		return sprName;
	}

	/// <summary>
	/// Uses the same rarity bands as GetBoxBackSprName. outStep holds the same number as the
	/// sprite, e.g. rarity 4 gives "stopball_3" with outStep 3. Out-of-range rarities return null
	/// with outStep 0.
	/// </summary>
	public string GetGachaStopBallSprName(int rarity, out int outStep)
	{
		outStep = 0;
		string sprName = null;

		switch(rarity)
		{
		case 1:		case 2:	
			outStep = 1;
			sprName = "stopball_1";
			break;
		case 3:	
			outStep = 2;
			sprName = "stopball_2";
			break;
		case 4:	
			outStep = 3;
			sprName = "stopball_3";
			break;
		case 5: 	case 6: 	case 7: 	case 8:	
			outStep= 4;
			sprName = "stopball_4";
			break;
		}

		return sprName;
	}

	#region Inviting KakaoTalk Friends

	public string GetAppInviteMsg()
	{
		// The database text serves as the format string and the player's nickname fills {0}.
		// Braces in the text that are not valid placeholders make string.Format throw
		// FormatException.
		return string.Format(SingletonBehaviour<DBManager>.Instance.GetText("kakaotalk_message"), SingletonBehaviour<PlayerAssetManager>.Instance.NickName);
	}
	#endregion



	#region RESOURCE / Card Image Name
	/// <summary>
	/// Gets the card image name with the given suffix.
	/// </summary>
	/// <returns>The card image name.</returns>
	/// <param name="CharacterInfo">Character info.</param>
	private string GetCardImageName(Character CharacterInfo, string suffix, byte equipBasicSkinIdx = 0, byte equipSpecialSkinIdx = 0)
	{
		CharacterSkin curSkin = null;
		Character evolChar = null;
		int idImage = 0;
		if(CharacterInfo.GetSkin(equipBasicSkinIdx, equipSpecialSkinIdx, out evolChar, out curSkin))
		{
			idImage = curSkin.image_id;
		}
		else if(evolChar != null)
		{
			idImage = evolChar.Ch_Image_ID;
		}
		else
		{
			idImage = CharacterInfo.Ch_Image_ID;
		}

		return idImage + suffix;
	}
	/// <summary>
	/// These overloads only choose the "_CS" or "_CO" suffix and pass the card's equipped skin
	/// indices on to GetCardImageName.
	/// </summary>
	public string GetCardImageCSName(InvenCard card)
	{
		return GetCardImageCSName(card.CharInfo, card.EquipBasicSkinIdx, card.EquipSpecialSkinIdx);
	}
	public string GetCardImageCSName(Character CharacterInfo, byte equipBasicSkinIdx = 0, byte equipSpecialSkinIdx = 0)
	{
		return GetCardImageName(CharacterInfo, "_CS", equipBasicSkinIdx, equipSpecialSkinIdx);
	}
	/// <summary>
	/// This overload skips skin resolution and formats the image id it is given.
	/// </summary>
	public string GetCardImageCSName(int ImageID)
	{
		return ImageID + "_CS";
	}

	public string GetCardImageCOName(InvenCard card )
	{
		return GetCardImageCOName(card.CharInfo, card.EquipBasicSkinIdx, card.EquipSpecialSkinIdx);
	}

	public string GetCardImageCOName(Character CharacterInfo, byte equipBasicSkinIdx, byte equipSpecialSkinIdx)
	{
		return GetCardImageName(CharacterInfo, "_CO", equipBasicSkinIdx, equipSpecialSkinIdx);
	}

	#endregion

	#region loading Scene
	public string GetLoadingTip( int idx )
	{
		// The tip index is zero-padded to four digits, e.g. 7 gives "lt_tip_0007".
		return SingletonBehaviour<DBManager>.Instance.GetText(string.Format("lt_tip_{0:d4}",idx));
	}
	#endregion


	public void AdjustPositionFriendListCardImg(Transform imgTr, InvenCard card)
	{
		CharacterSkin skinInfo = null;
		Character evolChar = null;
		 
		// Resolves the equipped skin and evolution with the same GetSkin call as GetCardImageName,
		// so the offset follows the image that is shown. When there is no evolved character, the
		// base character is used.
		card.CharInfo.GetSkin( card.EquipBasicSkinIdx, card.EquipSpecialSkinIdx, out evolChar, out skinInfo );

		AdjustPositionFriendListCardImg(imgTr, evolChar == null ? card.CharInfo : evolChar, skinInfo);
	}

	/// <summary>
	/// Shifts only the local x position, by an eighth of the x scale: +offset for L rotation,
	/// -offset for R, and 0 otherwise. For example, scale x 400 gives 50, so L moves to x = 50. A
	/// skin's rotation takes priority over the character's.
	/// </summary>
	public void AdjustPositionFriendListCardImg(Transform imgTr, Character charInfo, CharacterSkin skinInfo )
	{
		Vector3 targetPos = imgTr.localPosition;
		
		float offset = imgTr.localScale.x * 0.125f;
		eChRotation rotInfo;
		if(skinInfo != null)
		{
			rotInfo = skinInfo.Ch_Rotation;
		}
		else
		{
			rotInfo = charInfo.Ch_Rotation;
		}
		switch(rotInfo)
		{
		case eChRotation.L:	targetPos.x = offset;break;
		case eChRotation.R:	targetPos.x = - offset;break;
		default:	targetPos.x = 0;break;
		}

		imgTr.localPosition = targetPos;
	}
		
		/// <summary>
		/// Gets the chain effect icon spr name.
		/// </summary>
		/// <returns>The chain effect icon spr name.</returns>
		/// <param name="effType">Eff type.</param>
		/// <param name="bCompleted">If set to <c>true</c> b completed.</param>
		/// <param name="bSmall">If set to <c>true</c> b small.</param>
	public string GetChainEffIconSprName(eCnEffect effType, bool bCompleted, bool bSmall = true)
	{
		string effName = string.Empty;
		switch(effType)
		{
		case eCnEffect.AFF:	effName = "love";break;
		case eCnEffect.FRI:	effName = "friend";break;
		case eCnEffect.RIV:	effName = "rival";break;
		case eCnEffect.FOE:	effName = "rlove";break;
		}
		return string.Format("chemiCon_{0}{1}{2}", effName, bCompleted ? "On" : "Off", bSmall ? "_m" : string.Empty);
	}
	
	/// <summary>
	/// Uses the device's local time. Hours 19-23 and 0-5 count as night and 6-18 as day.
	/// </summary>
	public bool IsNight() {
		int curHour = System.DateTime.Now.Hour;
		return ((curHour >= 19) || !(curHour > 5));
	}
	
	/// <summary>
	/// Stores the heroine body info in three steps: the main heroine, then the main base heroine,
	/// then the initial base heroine. The two body getters below read this stored value directly
	/// without a null check, so this must run first.
	/// </summary>
	public void SetHeroinBodySelenaInfo() {
		Selena tmpSelena = Singleton<ManagementManager>.Instance.GetMainHeroineSelenaInfo();
		if (tmpSelena == null) {
			tmpSelena = Singleton<ManagementManager>.Instance.GetMainBaseHeroineSelenaInfo();
		}
		
		if (tmpSelena != null) {
			Singleton<ManagementManager>.Instance.MainHeroinBodySelenaInfo = tmpSelena;
		}else {
			Singleton<ManagementManager>.Instance.MainHeroinBodySelenaInfo = Singleton<ManagementManager>.Instance.GetInitMainBaseHeroineSelenaInfo();
		}
	}
	
	/// <summary>
	/// Night selects the pm image and day the am image, using the IsNight hour ranges.
	/// </summary>
	public string GetHeroineBodySprName() {
		if (IsNight()) {
			return Singleton<ManagementManager>.Instance.MainHeroinBodySelenaInfo.Sn_Image_pm;
		}
		
		return Singleton<ManagementManager>.Instance.MainHeroinBodySelenaInfo.Sn_Image_am;	
	}
	
	public bool IsBaseHeroinBodySelenaInfo() {
		// An Sn_id of 0 is the test this method uses for the base body.
		return (Singleton<ManagementManager>.Instance.MainHeroinBodySelenaInfo.Sn_id == 0);
	}

	public string GetCountryIconSprName(string countryCode)
	{
		return string.Format("flag_icon_{0}", countryCode);
	}

	/// <summary>
	/// Fixed colour per weather type; unlisted types give white.
	/// </summary>
	public Color GetWeatherColor(eWEATHER eWeather)
	{
		switch(eWeather)
		{
		case eWEATHER.NONE : return new Color(0.39215686274509803921568627450980f, 0.627450980392156862745f, 0.0862745098039f);
		case eWEATHER.HOT : return new Color(1f, 0.61176470588235294117647058823529f, 0f);
		case eWEATHER.RAIN : return new Color(0.298039215686274509803921568627450f, 0.4627450980392156862745f, 0.83137254901960784313f);
		case eWEATHER.GRAVITY : return new Color(0.486274509803921568627450980392f, 0.22745098039215686274509803921f, 0.78039215686274509803f);
		case eWEATHER.WIND : return new Color(0.70980392156862745098039215686275f, 0.066666666666666666666666666666667f, 0.03529411764705882352941176470588f);
		case eWEATHER.GRAVE : return new Color(0.23137254901960784313725490196078f, 0.23137254901960784313725490196078f, 0.23137254901960784313725490196078f);
		}
		return new Color(1,1,1);
	}

	public string GetBattleBackgroundName(string background)
	{
		return "battle_" + background;
	}

	/// <summary>
	/// Gets the name of the background.
	/// </summary>
	/// <returns>The background name.</returns>
	/// <param name="eTeamID">E team I.</param>
	public string GetBackgroundName(eChTeamID eTeamID)
	{
		// Team backgrounds; champions maps to the "saint" art and etc to "spaceTime". Unlisted
		// teams fall back to the tiger background.
		switch(eTeamID)
		{
		case eChTeamID.tiger: return "match_artBg_tiger";
		case eChTeamID.champions: return "match_artBg_saint";
		case eChTeamID.etc: return "match_artBg_spaceTime";
		case eChTeamID.metro: return "match_artBg_metro";
		case eChTeamID.minerva: return "match_artBg_minerva";
		case eChTeamID.cartina: return "match_artBg_cartina";
		case eChTeamID.nadir: return "match_artBg_nadir";
		case eChTeamID.heavens: return "match_artBg_heavens";
		case eChTeamID.yggdrasil: return "match_artBg_yggdrasil";
		case eChTeamID.krusen: return "match_artBg_krusen";
		case eChTeamID.hellion: return "match_artBg_hellion";
		}
	return "match_artBg_tiger";}

	/// <summary>
	/// Gets the story mode color.
	/// </summary>
	/// <returns>The story mode color.</returns>
	/// <param name="eMode">E mode.</param>
	/// <param name="eChapter">E chapter.</param>
	public Color GetStoryModeColor(eSTORYMODE eMode, eCHAPTER eChapter = eCHAPTER.NOTHING)
	{
		// The FREE chapter overrides the mode colour, so eMode is ignored when the chapter is
		// FREE.
		if( eChapter == eCHAPTER.FREE )
			return new Color(1f, 0.6509804f, 0.37254903f);

		switch(eMode)
		{
		case eSTORYMODE.NORMAL:		return new Color(0.48235294f, 0.78039217f, 0.89411765f);
		case eSTORYMODE.CHALLENGE:	return new Color(1f, 0.5372549f, 0.46666667f);
		case eSTORYMODE.HELL:		return new Color(0.9882353f, 0.36078432f, 1f);
		}
		return Color.white;
	}
		
	public eSEASON GetSeason()
	{
		// Returns SEASON_1 in every case; it reads no input or state.
		return eSEASON.SEASON_1;
	}

	#region CLUB

	public string GetClubFlagEmblemSprName(int idx)
	{
		// The emblem index is zero-padded to two digits, e.g. 5 gives "Club_flag_emblem_05".
		return string.Format("Club_flag_emblem_{0:d2}", idx);
	}

	public string GetClubBuildSpriteName(eCLUBBUILD eBuild, int nLevel)
	{
		// The level is 1-based but the art index is 0-based, so STADIUM at level 3 gives
		// "Club_art_stadium02". Level 0 would format -1 as "-01".
		return string.Format("Club_art_{0}{1:d2}", eBuild.ToString().ToLower(), nLevel - 1);
	}

	public string GetPopupClubBuildSpriteName(eCLUBBUILD eBuild, int nLevel)
	{
		return string.Format("Club_pop_art_{0}{1:d2}", eBuild.ToString().ToLower(), nLevel - 1);
	}

	public string GetClubBuildName(eCLUBBUILD eBuild)
	{
		// Returns text keys, not text, for the five buildings; unlisted buildings give
		// string.Empty. GetClubBuildSkillName follows the same pattern.
		switch(eBuild)
		{
		case eCLUBBUILD.MEETINGROOM:	return "ui_club_build_conference_title";
		case eCLUBBUILD.STADIUM:		return "ui_club_build_exercise_title";
		case eCLUBBUILD.LODGING:		return "ui_club_build_lodging_title";
		case eCLUBBUILD.SHOP:			return "ui_club_build_shop_title";
		case eCLUBBUILD.RESTAURANT:		return "ui_club_build_restaurant_title";
		}
		return string.Empty;
	}

	public string GetClubBuildSkillName(eCLUBBUILD eBuild)
	{
		switch(eBuild)
		{
		case eCLUBBUILD.MEETINGROOM:	return "ui_club_build_conference_function";
		case eCLUBBUILD.STADIUM:		return "ui_club_build_exercise_function";
		case eCLUBBUILD.LODGING:		return "ui_club_build_lodging_function";
		case eCLUBBUILD.SHOP:			return "ui_club_build_shop_function";
		case eCLUBBUILD.RESTAURANT:		return "ui_club_build_restaurant_function";
		}
		return string.Empty;
	}

	public TextAsset GetUpdateTextxmlAsset()
	{
		// Loads a fixed asset path; the `as` cast yields null when the asset is missing or is not
		// a TextAsset.
		return Resources.Load("DB/jp/" + "jp_UpdateTexts") as TextAsset;
	}	

	public TextAsset GetUpdateHeroinexmlAsset()
	{
		return Resources.Load("DB/jp/" + "jp_Updateheroins") as TextAsset; 
	}	
	#endregion
}
