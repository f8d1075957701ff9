/*
 * Declares an empty class that has only a no-argument constructor and holds no state.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class BattleWeatherEffectGRAVITY{
		public BattleWeatherEffectGRAVITY()
		{
		}
	}
}
