// Stand-in for the NeatPlug TwitterSNS plugin's TwitterTimelineStatus: one status of a user's timeline.
public class TwitterTimelineStatus
{
	public string id;
	public string dateCreated;
	public string text;
}
