// Stand-in for an ad network's show options (UnityEngine.Advertisements.ShowOptions).
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}
}
