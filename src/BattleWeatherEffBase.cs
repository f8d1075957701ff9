/*
 * Empty MonoBehaviour that the weather effect components derive from.
 */
using UnityEngine;

public class BattleWeatherEffBase : MonoBehaviour
{
}
