/*
 * Reports whether the platform type string from PInvoke is SmartPhone or PocketPC.
 */
namespace Platform{
	internal class PlatformDetection{
		public static bool IsSmartphone(){
			return PInvoke.GetPlatformType() == "SmartPhone";
		}
		public static bool IsPocketPC(){
			return PInvoke.GetPlatformType() == "PocketPC";
		}
	}
}
