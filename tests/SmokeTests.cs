using UnityEngine;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Loads()
    {
        SceneBuilder scene = SceneBuilder.Build();
        UnityHost.Load();
        UnityHost.Run(1);
        Assert.Equal(0, UnityHost.ExceptionCount);
    }
}
