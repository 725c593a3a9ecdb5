/// <summary>
/// Platform em que o código vai rodar.
/// Nunca retire e nem mude o valor de algum enum já existente.
/// Apenas adicione novos no final ou substitua enums obsoletos por novos.
/// </summary>
public enum PlatformTarget
{
    EDITOR = 0,
    IOS = 1,
    ANDROID = 2,
    /// <summary>
    /// END marks the count of real targets; new platforms go before it only if its numeric meaning
    /// is updated.
    /// </summary>
    END = 3
}
