using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void FirstRunOpensTutorialLevelOneAndItClears()
	{
		string boot = Boot();
		Assert.Contains("Scene: PlayScene", boot);
		Assert.Contains("Popup: TutorialPopup", boot);
		Do("click okBtn");
		string played = Solve(Level(0, 1)) + Do("wait 3");
		Assert.Contains("Popup: ClearPopup", played);
	}
}
