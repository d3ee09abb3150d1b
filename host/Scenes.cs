using UnityEngine;

// The three scenes Unity would load, each built by its builder (SceneGameStart.cs, SceneDock.cs, SceneMain.cs).
public static partial class Scenes
{
    public static void Register()
    {
        EngineLoop.RegisterScene(CommonDefine.GetSceneString(SCENE.GameStart), BuildGameStart);
        EngineLoop.RegisterScene(CommonDefine.GetSceneString(SCENE.Dock), BuildDock);
        EngineLoop.RegisterScene(CommonDefine.GetSceneString(SCENE.Main), BuildMain);
    }
}
