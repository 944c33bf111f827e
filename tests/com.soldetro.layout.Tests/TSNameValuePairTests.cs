/*
 * Checks that giving a name-value pair a new string value leaves its name unchanged.
 */
using com.soldetro.graph.events;
using Xunit;

public class TSNameValuePairTests
{
    [Fact]
    public void SettingAStringValueKeepsTheName()
    {
        TSNameValuePair pair = new TSNameValuePair("color", "red");

        pair.setValue("blue");

        Assert.Equal("color", pair.getName());
        Assert.Equal("blue", pair.getValue());
    }
}
