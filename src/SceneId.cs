namespace Assets.Scripts.App.Scene
{
    /// <summary>
    /// None is the default, meaning no scene is tracked yet.
    /// </summary>
    public enum SceneId
    {
        None,
        MainMenu,
        GameScene,
        UI
    }

    public static class SceneIdExtensions
    {
        /// <summary>
        /// The scene name is the id's own name, the same one SceneService loads it by.
        /// </summary>
        public static string ToSceneName(this SceneId sceneId)
        {
            return sceneId.ToString();
        }
    }
}
