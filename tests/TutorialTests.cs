using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

public class TutorialTests : GameTest
{
    readonly ITestOutputHelper o;
    public TutorialTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Explore()
    {
        Load("Menu");
        Tap("Menu", "OnclickStart");
        UnityHost.Run(3f);
        for (int k = 0; k < 40; k++)
        {
            GameObject t = Find("Tutorial");
            string tgt = t == null ? "-" : t.GetComponent<TutorialController>()._target?.name;
            o.WriteLine($"{k} {SceneManager.GetActiveScene().name} T={GameManager.Tutorial} N={GameManager.TutorialNoSave} tut={(t != null)} target={tgt} win={(Find("systemWin") != null)}");
            if (t != null) Tap("Tutorial", "OnclickHandtutorial");
            else if (Find("systemWin") != null) { Tap("systemWin", "OnclickHome"); UnityHost.Run(3f, 0.1f); }
            else UnityHost.Run(10f, 0.1f);
            if (GameManager.Tutorial >= 10) break;
        }
        o.WriteLine($"end {SceneManager.GetActiveScene().name} T={GameManager.Tutorial} N={GameManager.TutorialNoSave}");
    }
}
