/*
 * Story game list, using GameList behaviour without any overrides.
 */
using UnityEngine;

public class GameListSTORY : GameList
{
}
