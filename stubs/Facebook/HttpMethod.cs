// Stand-in for the Facebook Unity SDK's Facebook.HttpMethod: the verb of a Graph API call.
namespace Facebook
{
	public enum HttpMethod
	{
		POST
	}
}
