/*
 * Registers every scene with SceneManager under its name and build index, each with the method or
 * lambda that builds it. The lambdas fix the arguments: each story level gets its number, its own
 * name and the next scene's name. This chains StoryZorg through StoryNox to StoryFinal, which
 * leads to MainMenu. The two lose screens each get the scene their Retry reloads.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// The build settings: every scene by name and build index, with the code that builds it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("MainMenu", 0, MenuScenes.MainMenu);
        SceneManager.Register("Shop", 1, MenuScenes.Shop);
        SceneManager.Register("Help", 2, MenuScenes.Help);
        SceneManager.Register("Stats", 3, MenuScenes.Stats);
        SceneManager.Register("Highscores", 4, MenuScenes.Highscores);
        SceneManager.Register("LevelSelection", 5, MenuScenes.LevelSelection);
        SceneManager.Register("Loading", 6, MenuScenes.Loading);
        SceneManager.Register("Options", 7, MenuScenes.Options);
        SceneManager.Register("TestSelravex", 8, EndlessScene.Build);
        SceneManager.Register("GameOver", 9, MenuScenes.GameOver);
        SceneManager.Register("Leaderboard", 10, MenuScenes.Leaderboard);
        SceneManager.Register("Continue", 11, MenuScenes.Continue);
        // A story loss restarts at StoryZorg, whichever level was lost.
        SceneManager.Register("StoryLose", 12, () => MenuScenes.Lose("StoryZorg"));
        SceneManager.Register("TutoLose", 13, () => MenuScenes.Lose("Tutorial"));
        SceneManager.Register("Tutorial", 14, StoryScenes.BuildTutorial);
        SceneManager.Register("StoryZorg", 15, () => StoryScenes.Build(1, "StoryZorg", "StoryOccam"));
        SceneManager.Register("StoryOccam", 16, () => StoryScenes.Build(2, "StoryOccam", "StoryVeno"));
        SceneManager.Register("StoryVeno", 17, () => StoryScenes.Build(3, "StoryVeno", "StoryApex"));
        SceneManager.Register("StoryApex", 18, () => StoryScenes.Build(4, "StoryApex", "StoryLux"));
        SceneManager.Register("StoryLux", 19, () => StoryScenes.Build(5, "StoryLux", "StoryNox"));
        SceneManager.Register("StoryNox", 20, () => StoryScenes.Build(6, "StoryNox", "StoryFinal"));
        // The code names no scene after the last story level: it leads back to the menu.
        SceneManager.Register("StoryFinal", 21, () => StoryScenes.Build(7, "StoryFinal", "MainMenu"));
    }
}
