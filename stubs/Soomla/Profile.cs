// Stands in for Soomla Profile (Soomla.Profile): sign-in service; nobody is ever signed in.
namespace Soomla.Profile
{
	public enum Provider
	{
		FACEBOOK,
	}

	public static class SoomlaProfile
	{
		public static bool IsLoggedIn(Provider provider)
		{
			return false;
		}
	}
}
