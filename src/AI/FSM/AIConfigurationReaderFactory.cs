/*
 * Memoizes AIConfigurationReader instances per file name in a static cache, so each config file is
 * parsed once and every caller with that name gets the same Map object.
 */
using System.Collections.Generic;
namespace AI.FSM
{
    public class AIConfigurationReaderFactory
    {
        private static Dictionary<string , AIConfigurationReader> cache;
        static AIConfigurationReaderFactory()
        {
            cache = new Dictionary<string , AIConfigurationReader>();
        }
        public static Dictionary<string, Dictionary<string, string>> GetMap(string fileName)
        {
            if (!cache.ContainsKey(fileName))
            {
                cache.Add(fileName, new AIConfigurationReader(fileName));
            }
            return cache[fileName].Map;
        }

    }

}
