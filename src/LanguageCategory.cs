/// <summary>
/// 语言; the names are the columns of Data/TextData.json.
/// </summary>
public enum LanguageCategory
{
    ChineseSimplified,
    English
}
