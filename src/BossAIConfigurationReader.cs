/*
 * Turns a configuration file into a map of sections, each holding key>value pairs.
 * ConfigurationReader.Reader passes each line to BuildMap, which remembers the current section in
 * mainKey between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Enemy配置读取;
/// </summary>
public class BossAIConfigurationReader
{
    public Dictionary<string, Dictionary<string, string>> Map { get; private set; }
    public BossAIConfigurationReader(string fileName) {
        Map = new Dictionary<string, Dictionary<string, string>>();
        ConfigurationReader.Reader(ConfigurationReader.GetConfigFile(fileName), BuildMap);
    }
    private string mainKey;
    private string[] keyValue;
    private void BuildMap(string line) {
        //[Walk]
        //Idle>Arrive
        line = line.Trim();
        if (string.IsNullOrEmpty(line)) {
            return;
        }
        if (line.StartsWith("[")) {
            // Drops the first and last characters, so "[Walk]" gives "Walk"; a repeated section
            // name makes Dictionary.Add throw.
            mainKey = line.Substring(1, line.Length - 2);
            //定义主Key
            Map.Add(mainKey, new Dictionary<string, string>());
            return;
        }
        //将>左边分离
        keyValue = line.Split('>');
        //Map最终格式为Map<"Idle",<"Arrive","GotoTarget">>;
        Map[mainKey].Add(keyValue[0], keyValue[1]);
    }
    

}
