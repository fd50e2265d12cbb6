/*
 * Extension methods that flatten vectors, colors and string lists into '|'-separated text for save
 * files. Each number is formatted with the default float ToString, which follows the current
 * culture. The two rotation methods turn a Vector3 about the Y axis within the XZ plane in
 * opposite directions and keep y unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ExpandMethod
{
    /// <summary>
    /// Vector3转化为保存文件时所需要的数据格式的字符串
    /// </summary>
    /// <param name="v3"></param>
    /// <returns></returns>
    public static string ToSaveString(this Vector3 v3)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Components are written in x, y, z order, so Vector3(1.5, 2, -3) becomes "1.5|2|-3".
        sb.Append(v3.x.ToString());
        sb.Append("|");
        sb.Append(v3.y.ToString());
        sb.Append("|");
        sb.Append(v3.z.ToString());
        return sb.ToString();
    }

    /// <summary>
    /// Vector2转化为保存文件时所需要的数据格式的字符串
    /// </summary>
    /// <param name="v2"></param>
    /// <returns></returns>
    public static string ToSaveString(this Vector2 v2)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(v2.x.ToString());
        sb.Append("|");
        sb.Append(v2.y.ToString());
        return sb.ToString();
    }


    /// <summary>
    /// Color转化为保存文件时所需要的数据格式的字符串
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static string ToSaveString(this Color color)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Channels are floats in the 0–1 range, so Color.red becomes "1|0|0|1".
        sb.Append(color.r.ToString());
        sb.Append("|");
        sb.Append(color.g.ToString());
        sb.Append("|");
        sb.Append(color.b.ToString());
        sb.Append("|");
        sb.Append(color.a.ToString());
        return sb.ToString();
    }

    /// <summary>
    /// 转化List字符串格式保存文件时所需要的数据格式的字符串
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static string ToSaveString(this List<string> list)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The separator goes only between items, so an empty list yields an empty string and a
        // single item is written with no '|'.
        for (int i = 0; i < list.Count; i++)
        {
            sb.Append(list[i]);
            if (i != list.Count - 1)
            {
                sb.Append("|");
            }
        }

        return sb.ToString();
    }

    /// <summary>
    /// 实现Vector3的旋转
    /// XZ平面上
    /// </summary>
    /// <param name="dir">vector3类型向量</param>
    /// <param name="angle">角度</param>
    /// <returns></returns>
    public static Vector3 Vector3RotateInXZ(this Vector3 dir, float angle)
    {
        angle *= Mathf.Deg2Rad;
        // This is the standard 2D rotation applied to (x, z) with the angle given in degrees. For
        // example, (1, 0, 0) rotated by 90 gives x = cos 90 ≈ 0 and z = sin 90 = 1, so the result
        // is (0, 0, 1).
        float x = dir.x * Mathf.Cos(angle) - dir.z * Mathf.Sin(angle);
        float z = dir.x * Mathf.Sin(angle) + dir.z * Mathf.Cos(angle);
        return new Vector3(x, dir.y, z);

    }

    /// <summary>
    /// 实现Vector3的旋转
    /// XZ平面上
    /// </summary>
    /// <param name="dir">vector3类型向量</param>
    /// <param name="angle">角度</param>
    /// <returns></returns>
    public static Vector3 Vector3RotateInXZ2(this Vector3 dir, float angle)
    {
        angle *= Mathf.Deg2Rad;
        // This is the transposed matrix, so the result equals Vector3RotateInXZ with the negated
        // angle. For example, (1, 0, 0) rotated by 90 gives (0, 0, -1).
        float x = dir.x * Mathf.Cos(angle) + dir.z * Mathf.Sin(angle);
        float z = -dir.x * Mathf.Sin(angle) + dir.z * Mathf.Cos(angle);
        return new Vector3(x, dir.y, z);

    }

}
