/// <summary>
/// The map's lives in the game: the lives system the level takes its lives from when it starts and
/// refunds the rest to when it ends, with the refill countdown under the HUD's lives (the HUD's Lifes
/// shows the lives of the level).
/// </summary>
public static partial class GameScene
{
    static partial void AddLives()
    {
        MapScene.Lives(Ui.Rect(Hud, "MapLives", 290, 530, 120, 40), null, 0, 0);
    }
}
