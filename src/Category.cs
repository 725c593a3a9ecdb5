/*
 * Declares three serializable categories with fixed integer values zero through two.
 */
using System;

[Serializable]
public enum Category
{
    GamesAndroid = 0,
    GameIOS = 1,
    Debug = 2,
}
