/*
 * Keeps one shared calculator per curve kind, built once in the static constructor while the
 * singleton registry is set to restricted. Instance indexes the two-element array by the Curve
 * value, so only values 0 and 1 map to a calculator.
 */
using Torrimex.Navsuite.SingletonManagement;

namespace Torrimex.Navsuite.Geo
{
	public class GlobeCalc
	{
		static readonly IGlobeCalc[] _Instance;

		static GlobeCalc()
		{
			SingletonRegistry.SetInstantiationState
				(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
					InstantiationState.Restricted);
			
			_Instance = new IGlobeCalc[2];
			_Instance[0] = new GreatCircleCalc();
			_Instance[1] = new RhumbLineCalc();
			
			SingletonRegistry.SetInstantiationState
				(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
					InstantiationState.Unrestricted);
		}
	
		public static IGlobeCalc Instance(Curve curve)
		{
			return _Instance[(int)curve];
		}
	}
}
