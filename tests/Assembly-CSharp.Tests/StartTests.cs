using Xunit;

// Job 2, the start screen: a new account is registered and the player continues to Home, whose top bar shows the account's resources.
public class StartTests
{
    [Fact]
    public void RegistersAndContinuesToHomeWithTheAccountsResources()
    {
        var r = PlayerSession.Play("Vega", "screen");
        Assert.Contains("== screen: scene \"Home\"", r.LastScreen);
        Assert.Contains("panel main top(Clone)/anMoney: label \"5000\"", r.LastScreen);
        Assert.Contains(PlayerSession.Server.Requests, q => q.line.StartsWith("POST /account ") && q.line.Contains("Vega"));
        Assert.NotEmpty(r.Requests);
    }
}
