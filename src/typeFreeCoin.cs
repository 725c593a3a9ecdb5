#region Using_Statements
#endregion

/// <summary>
/// Define os tipos de ações que premiam jogadores com moedas.
/// </summary>
public enum typeFreeCoin
{
    /// <summary>
    /// Values follow declaration order; append new reward actions to keep stored ones stable.
    /// </summary>
    Like,
    Post,
    Twitter,
    ViewVideo,
    ViewVideoFree,
    AddFriend,
    Formulary
}
