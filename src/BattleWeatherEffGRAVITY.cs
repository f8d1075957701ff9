/*
 * Weather effect type that adds nothing to the empty base.
 */
using UnityEngine;

public class BattleWeatherEffGRAVITY : BattleWeatherEffBase
{
}
