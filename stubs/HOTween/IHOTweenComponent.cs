// Stand-in for HOTween's IHOTweenComponent: a tweener or a sequence.
namespace Holoville.HOTween
{
	public interface IHOTweenComponent
	{
		int loops { get; set; }
		void Play();
	}
}
