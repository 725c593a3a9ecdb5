/// <summary>
/// Lists seven validation kinds, NONE through AGE, with implicit values zero through six.
/// </summary>
public enum FormValidatorType
{
    NONE,
    NOT_EMPTY,
    EMAIL,
    NUMBER_MONTH,
    NUMBER_YEAR,
    UF_BRAZIL,
    AGE
}
