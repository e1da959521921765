/*
 * Runs the program with a Stone and checks what the mod left behind: a resource amount on the
 * ItemBinPlatformMod piece, the stone destroyed, and a small explosion at x 4 with a mixer group.
 */
using UnityEngine;
using Xunit;

public class ProgramTests
{
    [Fact]
    public void StoneThrownIntoTheBinRunsEveryJob()
    {
        Program.Main(new[] { "Stone" });
        Assert.Equal(2, ZNetScene.instance.GetPrefab("ItemBinPlatformMod").GetComponent<Piece>().m_resources[1].m_amount);
        Assert.False(GameObject.Find("Stone(Clone)"));
        var explosion = GameObject.Find("Explosion_Small(Clone)");
        Assert.Equal(4, explosion.transform.position.x);
        Assert.NotNull(explosion.GetComponent<AudioSource>().outputAudioMixerGroup);
    }
}
