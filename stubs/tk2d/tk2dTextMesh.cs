// Stand-in for tk2d's tk2dTextMesh: keeps its text and color for the host to show.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField]
	private string _text = string.Empty;
	[SerializeField]
	private Color _color = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public void Commit()
	{
	}
}
