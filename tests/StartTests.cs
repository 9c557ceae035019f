using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void The_start_reaches_the_title_menu()
    {
        StartGame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(ReaderXMLController.instance.is_ParsingDone, Printed);
    }
}
