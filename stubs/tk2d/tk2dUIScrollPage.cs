// Stand-in for the tk2d scroll page: keeps the page count and current page and tells its IScrollPage listener of a change.
using System.Reflection;
using UnityEngine;

public class tk2dUIScrollPage : MonoBehaviour
{
	[SerializeField]
	private int pageCount = 1;
	[SerializeField]
	private int currentPage;

	public int PageCount
	{
		get { return pageCount; }
		set { pageCount = value; }
	}

	public void ChangePage(int index, bool animate, float time)
	{
		currentPage = System.Math.Max(System.Math.Min(index, pageCount - 1), 0);
		GameObject page = null;
		tk2dUIScrollableArea area = GetComponent<tk2dUIScrollableArea>();
		if (area != null && area.contentContainer != null && currentPage < area.contentContainer.transform.childCount)
			page = area.contentContainer.transform.GetChild(currentPage).gameObject;
		MethodInfo method;
		MonoBehaviour listener = FindListener(out method);
		if (listener != null)
			method.Invoke(listener, new object[] { this, page, currentPage });
	}

	// the IScrollPage told of changes: the first behaviour on this object or its parents that has OnChangedPage
	MonoBehaviour FindListener(out MethodInfo method)
	{
		method = null;
		for (Transform t = transform; t != null; t = t.parent)
		{
			foreach (MonoBehaviour b in t.GetComponents<MonoBehaviour>())
			{
				if (b == null)
					continue;
				method = ChangedPageMethod(b);
				if (method != null)
					return b;
			}
		}
		return null;
	}

	static MethodInfo ChangedPageMethod(MonoBehaviour b)
	{
		MethodInfo m = b.GetType().GetMethod("OnChangedPage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
			new[] { typeof(tk2dUIScrollPage), typeof(GameObject), typeof(int) }, null);
		return m;
	}
}
