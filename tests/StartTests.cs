// The start: the Title scene launched as the engine would (example/), then a tap.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void ANewPlayerGetsTheFirstStartWindowAndAReturningOneTheMainMenu()
	{
		TitleGameGUI title = Program.Start();
		Program.Tap(title);
		// A new player stays in the Title scene, with the title hidden and GameGUI shown in its
		// place.
		Assert.Equal("Title", SceneManager.GetActiveScene().name);
		Assert.False(title.gameObject.activeSelf);
		Assert.True(GameObject.Find("GameGUI").activeSelf);

		// The tutorial skip saves a player who has been through the first start.
		Singleton<GameManager>.Instance.PlayerData.FirstStart = true;
		Singleton<GameManager>.Instance.AddPlayerMoney(700);
		Singleton<GameManager>.Instance.Save();
		// Reset acts as a restart; only what Save stored reaches the second start.
		StandInEngine.Reset();

		title = Program.Start();
		Program.Tap(title);
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("GameGUI"));
		Assert.Equal("700", GameObject.Find("GameGUIManager/MainMenuGUI/Coin").GetComponent<UnityEngine.UI.Text>().text);
	}
}
