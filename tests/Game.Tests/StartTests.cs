using UnityEngine;
using Xunit;

public class StartTests : World
{
    [Fact]
    public void StartUpWritesDefaultsAndLoadsThem()
    {
        Assert.Equal(100, GameManager.instance.VarSaves[0]);
    }
}
