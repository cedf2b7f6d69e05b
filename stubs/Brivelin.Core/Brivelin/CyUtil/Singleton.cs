// Stand-in for the program's missing core framework.
namespace Brivelin.CyUtil
{
	/// <summary>
	/// The one shared instance of <typeparamref name="T"/>.
	/// </summary>
	public static class Singleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}
}
