// Stands in for the in-house social library's (ZendeNor, also called FFSocial) social service types.
namespace ZendeNor
{
	public enum eSocialType
	{
		SOCIAL_SELF,
		SOCIAL_FACEBOOK,
		SOCIAL_NATIVE,
	}
}
