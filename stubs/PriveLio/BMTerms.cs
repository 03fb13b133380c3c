// Stand-in for the maker's terms-of-service prompt: agreed, showing it logs a line
using UnityEngine;

namespace PriveLio
{
	public static class BMTerms
	{
		public static bool IsTermsAgree()
		{
			return true;
		}

		public static void ShowTerms()
		{
			Debug.Log("BMTerms: terms shown");
		}
	}
}
