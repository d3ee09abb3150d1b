/// <summary>
/// Scene ids, NONE being 0; CommonDefine.GetSceneString gives the name passed to
/// SceneManager.LoadScene.
/// </summary>
public enum SCENE
{
    NONE,
    GameStart,
    Dock,
    Main,
}
