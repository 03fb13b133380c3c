// Stand-in for tk2d's tk2dUIScrollableArea: holds the content container and the content's length.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
	private GameObject _contentContainer;
	private float contentLength;

	// when the scene gave none, a blank child stands in, as for the game's own unset references
	public GameObject contentContainer
	{
		get
		{
			if (_contentContainer == null)
			{
				_contentContainer = new GameObject("contentContainer");
				_contentContainer.transform.SetParent(transform, false);
			}
			return _contentContainer;
		}
		set { _contentContainer = value; }
	}

	public float ContentLength
	{
		get { return contentLength; }
		set { contentLength = value; }
	}

	// the content's length from its items, one itemLength each, plus the extra length
	public void CalculateContentAndVisibleLength(float itemLength, float extraLength)
	{
		ContentLength = contentContainer.transform.childCount * itemLength + extraLength;
	}
}
