/*
 * Checks two scripts that read PlayerPrefs on their first frame. material applies the texture at
 * the saved index, and privacy shows its consent panel until consent is saved. Each launch clears
 * the loop but keeps PlayerPrefs, so what one launch saves is what the next one reads.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The saved texture and the privacy consent, each across new scenes as later launches.
/// </summary>
public class SettingsTests : SceneTest
{
    [Fact]
    public void SavedIndexPicksTheTexture()
    {
        Texture[] textures = { new Texture(), new Texture() };
        // Index 1 is tried before 0, so a script that always took the first texture would fail.
        foreach (int index in new[] { 1, 0 })
        {
            PlayerLoop.Clear();
            PlayerPrefs.SetInt("mat", index);
            material script = Script<material>();
            script.txt = textures;
            script.mat = new Material();
            PlayerLoop.Frame();
            Assert.Same(textures[index], script.mat.mainTexture);
        }
    }

    [Fact]
    public void ConsentShowsUntilSavedWithTheToggleOn()
    {
        privacy first = Launch();
        Assert.True(first.cani.activeSelf);
        // Confirming without the toggle hides the consent panel and shows the menu, but the second
        // launch shows that nothing was saved.
        first.gameObject.SendMessage("showcani");
        Assert.False(first.cani.activeSelf);
        Assert.True(first.dani.activeSelf);

        privacy second = Launch();
        Assert.True(second.cani.activeSelf);
        // Calling toggleit before showcani is what makes the consent hold for the third launch.
        second.gameObject.SendMessage("toggleit");
        second.gameObject.SendMessage("showcani");

        privacy third = Launch();
        Assert.False(third.cani.activeSelf);
        Assert.True(third.dani.activeSelf);
        // privacypolicy passes its argument to OpenURL, which prints the line the test compares.
        Assert.Equal("OpenURL https://example.org/privacy", Output(() => third.gameObject.SendMessage("privacypolicy", "https://example.org/privacy")));
    }

    static privacy Launch()
    {
        PlayerLoop.Clear();
        privacy consent = Script<privacy>();
        consent.cani = new GameObject("Consent panel");
        consent.dani = new GameObject("Menu panel");
        // The menu starts hidden, so the assertions see privacy turning it on.
        consent.dani.SetActive(false);
        PlayerLoop.Frame();
        return consent;
    }
}
