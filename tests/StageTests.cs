/*
 * Registers small scenes built from a few objects, then checks three things: the stage-end script
 * pauses when the player or the enemy is gone and a key loads the named scene, the stage menu
 * loads a scene by number, and the cursor script sets the cursor from its texture.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StageTests : World
{
    [Theory]
    [InlineData("Player", KeyCode.R, "main1", 1)]
    [InlineData("Player", KeyCode.Q, "Start", 1)]
    [InlineData("Player", KeyCode.N, "main1", 0)]
    [InlineData("chara", KeyCode.N, "main2", 1)]
    [InlineData("chara", KeyCode.Q, "Start", 1)]
    [InlineData("chara", KeyCode.R, "main1", 0)]
    public void End_PausesWhenTheStageIsLostOrWonAndLoadsTheSceneItsKeyNames(string gone, KeyCode key, string scene, float timeScale)
    {
        SceneManager.AddScene("Start", () => new GameObject("title"));
        SceneManager.AddScene("main1", () =>
        {
            new GameObject("Player") { tag = "p" };
            new GameObject("enemy") { tag = "chara" };
            new GameObject("end").AddComponent<End>();
        });
        SceneManager.AddScene("main2", () => new GameObject("stage2"));
        SceneManager.LoadScene("main1");
        // With both sides present, two steps must leave time running.
        Engine.Step(2);
        Assert.Equal(1, Time.timeScale);

        // The player is found by its name and the enemy by its tag "chara", since the player
        // carries the tag "p".
        GameObject.Destroy(gone == "Player" ? GameObject.Find("Player") : GameObject.FindGameObjectWithTag("chara"));
        Engine.Step(2);
        Assert.Equal(0, Time.timeScale);
        // Only R after a loss and N after a win lead on, and Q goes to Start in both cases; the
        // other key leaves main1 loaded with time still at 0.
        Input.SetKey(key, true);
        Engine.Step();

        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Equal(timeScale, Time.timeScale);
    }

    [Fact]
    public void StageSelect_LoadsMainPlusTheStageNumber()
    {
        SceneManager.AddScene("main1", () => new GameObject("stage1"));
        SceneManager.AddScene("main2", () => new GameObject("stage2"));
        StageSelect select = new GameObject("menu").AddComponent<StageSelect>();

        // Stage 2 maps to "main" followed by the number, here "main2".
        select.Select(2);
        Engine.Step();

        Assert.Equal("main2", SceneManager.GetActiveScene().name);
        Assert.False(GameObject.Find("stage2") == null);
    }

    [Fact]
    public void Pointer_SetsTheCursorWithItsHotspotAtTheCentre()
    {
        Texture2D texture = new Texture2D(32, 16);
        new GameObject("pointer").AddComponent<Pointer>().cursor = texture;

        Engine.Step();

        Assert.Same(texture, Cursor.texture);
        // The hotspot is half of the texture's 32 by 16 size, its centre.
        Assert.Equal(new Vector2(16, 8), Cursor.hotspot);
        Assert.Equal(CursorMode.ForceSoftware, Cursor.mode);
    }
}
