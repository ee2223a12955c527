/*
 * A static slot for one shared platform manager: the getter returns whatever was last set, and
 * null until then.
 */
namespace live2d.framework
{
	public class Live2DFramework
	{
		private static IPlatformManager platformManager;

		public static IPlatformManager getPlatformManager()
		{
			return Live2DFramework.platformManager;
		}

		public static void setPlatformManager(IPlatformManager platformManager)
		{
			Live2DFramework.platformManager = platformManager;
		}
	}
}
