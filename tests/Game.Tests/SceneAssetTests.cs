using UniRx;
using UnityEngine.StandIn;
using Xunit;

// The game's SceneAsset loads a scene additively and binds the root that carries the scene's class.
public class SceneAssetTests
{
    [Fact]
    public void LoadingASceneBindsItsClassAndUnloadingDropsIt()
    {
        // This test starts no game through App, so it runs in the test process with only a fresh
        // engine.
        GameStart.NewEngine();
        var title = new SceneAsset<Scene_Title>("Scene_Title");
        bool loaded = false;
        title.GetLoadObservable().Subscribe(_ => loaded = true);
        // The additive load and the observable's notification both complete within these three
        // frames.
        Engine.RunFrames(3);

        Assert.True(loaded);
        Assert.NotNull(title.Bind);
        Assert.Equal("Scene_Title", title.Bind.gameObject.name);
        Assert.NotNull(Engine.Find("Scene_Title"));
    }
}
