/*
 * The two states that SingletonRegistry records against each singleton type.
 */
namespace Torrimex.Navsuite.SingletonManagement
{
	public enum InstantiationState
	{
		Restricted, Unrestricted
	}
}
