/*
 * Loads a text file from StreamingAssets and feeds it, line by line, to a callback.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 配置文件工具
/// </summary>
public class ConfigurationReader
{
    /// <summary>
    /// 获取file
    /// </summary>
    public static string GetConfigFile(string fileName)
    {
        WWW configurationFile = new WWW("file://" + Application.dataPath + "/StreamingAssets/" + fileName + ".txt");
        // Busy-waits on the request, blocking the calling thread until the file has been read.
        while (!configurationFile.isDone) { }

        return configurationFile.text;
    }

    /// <summary>
    /// 读取器
    /// </summary>
    public static void Reader(string fileContent, Action<string> handler)
    {
        using (StringReader configurationData = new StringReader(fileContent))
        {
            string fileData;

            // The handler gets each line without its newline; empty content calls it zero times.
            while ((fileData = configurationData.ReadLine()) != null)
            {
                handler(fileData);
            }
        }
    }
}
