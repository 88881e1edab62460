/*
 * Holds the enums shared across the game; GameScreen names match the strings passed to LoadScreen.
 */
using UnityEngine;

public enum GameScreen
{
    MainMenu,
    GameOver,
    GameArea,
    GamePause,
    SettingPage,
    ShopPage,
}

public enum RotationDirection
{
    Straight,
    Left,
    Right,
    UniDir,
}

public enum Lane
{
    Left,
    Right,
    Middle,
 }

public enum Direction
{
    P,
    N,
}

public enum PathLevelType
{
    Easy,
    EasyMedium,
    Medium,
    MediumHard,
    Hard,
}

public enum ButtonName
{
    A, 
    B, 
}

public enum BikeType
{
    Blitzer,
    Roadster,
    Beamer,
}

public static class ScreenData
{
    /// <summary>
    /// Static state that other screens set and that back buttons read to choose their target.
    /// </summary>
    public static GameScreen LASTSELECTEDSCREEN;
}
