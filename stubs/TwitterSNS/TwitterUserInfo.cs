// Stand-in for the NeatPlug TwitterSNS plugin's TwitterUserInfo: a user's id and screen name.
public class TwitterUserInfo
{
	public string id;
	public string screenName;
}
