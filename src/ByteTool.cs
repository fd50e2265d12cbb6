/*
 * Turns any object graph into a byte array with BinaryFormatter, writing into a memory stream that
 * is disposed once its bytes are copied out.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

public class ByteTool
{
    /// <summary>
    /// 序列化对象为字节流
    /// </summary>
    /// <param name="obj">要序列化的对象</param>
    /// <returns></returns>
    public static byte[] Object2Bytes(object obj)
    {
        byte[] buff;
        using (MemoryStream ms = new MemoryStream())
        {
            IFormatter iFormatter = new BinaryFormatter();
            // Serialize throws if a type in the graph is not marked serializable.
            iFormatter.Serialize(ms, obj);
            buff = ms.ToArray();
        }
        return buff;
    }
}
