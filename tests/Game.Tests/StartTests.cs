/*
 * Checks that starting the game leaves the lobby panel active.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheStartOpensTheLobby()
    {
        GameRun.Start();
        Assert.NotNull(GameRun.Active("UIRoot/MenuParent/NewLobbyUI").GetComponent<NewLobbyUIDev>());
    }
}
