/*
 * Maps the device's system language to a LanguageCategory: the three Chinese variants give
 * ChineseSimplified, and every other language, unknown included, gives English.
 */
using UnityEngine;

public static class LanguageUtils
{
    public static LanguageCategory GetSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                return LanguageCategory.ChineseSimplified;
            default:
                return LanguageCategory.English;
        }
    }
}
