/*
 * Caches one BossAIConfigurationReader per file name, so each configuration file is parsed only on
 * its first GetMap request and later calls return the same Map instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置读取器工厂;
/// </summary>
public class BossAIConfigurationReaderFactory
{
    static Dictionary<string, BossAIConfigurationReader> cache;
    static BossAIConfigurationReaderFactory() {
        cache = new Dictionary<string, BossAIConfigurationReader>();
    }
    public static Dictionary<string,Dictionary<string,string>> GetMap(string fileName) {
        if (!cache.ContainsKey(fileName)) {
            cache.Add(fileName, new BossAIConfigurationReader(fileName));
        }
        return cache[fileName].Map;
    }
}
