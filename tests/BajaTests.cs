/*
 * Checks the baja script on its own: copies of a prefab carrying it fall frame by frame and stop
 * at a height of 0.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BajaTests
{
    /// <summary>
    /// This is not a GameTest, so it clears the static scene itself.
    /// </summary>
    public BajaTests() => Engine.Reset();

    GameObject Arrow(float height)
    {
        var prefab = Engine.Prefab(new GameObject("up"));
        prefab.transform.position = new Vector3(0, height, 0);
        prefab.AddComponent<baja>();
        return Object.Instantiate(prefab);
    }

    [Fact]
    public void AnArrowFallsATenthEvery15MillisecondsAndStopsAtZero()
    {
        var falling = Arrow(5);
        var stopping = Arrow(0.1f);
        // Nine frames of 1/60 s are expected to take 0.9 off the arrow that starts at 5.
        for (int i = 0; i < 9; i++) Engine.Frame(1 / 60f);
        Assert.Equal(4.1f, falling.transform.position.y, 0.0001f);
        Assert.Equal(0f, stopping.transform.position.y);
        for (int i = 0; i < 51; i++) Engine.Frame(1 / 60f);
        Assert.InRange(falling.transform.position.y, -0.1f, 0f);
    }
}
