/// <summary>
/// The scenes Game.LoadScene opens by name; each name must match a scene in the build.
/// </summary>
public enum Scene
{
    HomeScene,
    PlayScene,
    GameOverScene
}
