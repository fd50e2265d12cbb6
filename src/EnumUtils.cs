/*
 * Returns the text of the DescriptionAttribute declared in this file when it is placed on an enum
 * member, and otherwise falls back to the member's name.
 */
using System;

public static class EnumUtils
{

    /// <summary>
    /// 获取枚举类子项描述信息
    /// </summary>
    /// <param name="en">枚举类子项</param>
    /// <returns></returns>
    public static string GetEnumDes(this Enum en)
    {
        Type type = en.GetType();////获取类型
        // A flags combination or an undefined value has no single member name, so GetMember finds
        // nothing and the plain ToString text is returned.
        System.Reflection.MemberInfo[] memInfos = type.GetMember(en.ToString());//获取成员
        if (memInfos != null && memInfos.Length > 0)
        {
            // Passing false skips inherited attributes, and only the first match is used.
            object[] attrs = memInfos[0].GetCustomAttributes(typeof(DescriptionAttribute), false);//获取描述属性
            if (attrs != null && attrs.Length > 0)
            {
                return ((DescriptionAttribute)attrs[0]).Description;//返回当前描述
            }
        }
        return en.ToString();
    }

}



//--------------------自定义属性类-----------------------
public class DescriptionAttribute : Attribute
{
    private string m_strDescription;
    public DescriptionAttribute(string strPrinterName)
    {
        m_strDescription = strPrinterName;
    }
    public string Description
    {
        get
        {
            return m_strDescription;
        }
    }
}
