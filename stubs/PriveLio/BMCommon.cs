// Stand-in for the maker's common helpers: Share.SendFeedback opens a feedback mail address
using UnityEngine;

namespace PriveLio
{
	public static class BMCommon
	{
		public static class Share
		{
			public static void SendFeedback()
			{
				Application.OpenURL("mailto:contact@helpdesk.example?subject=Feedback%20" + Context.BMPlatform.appID);
			}
		}
	}
}
