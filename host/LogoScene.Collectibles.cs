/// <summary>The manager of the characters that bricks drop, with a prefab for each character.</summary>
public static partial class LogoScene
{
    static partial void AddCollectibles()
    {
        Kept<CollectibleManager>("CollectibleManager").Set("m_collectiblePrefabs", Prefabs.Collectibles);
    }
}
