/*
 * Parses an AI config file into a map of sections, each holding key/value pairs; parsing runs in
 * the constructor, so Map is complete once it returns.
 */
using System.Collections.Generic;
using UnityEngine;
namespace AI.FSM
{
    public class AIConfigurationReader
    {
        private  string mainKey;
        private  string[] keyValue;
        public Dictionary<string, Dictionary<string, string>> Map { get; private set; }
        public AIConfigurationReader(string fileName)
        {
            Map = new Dictionary<string, Dictionary<string, string>> ();
            ConfigurationReader.Reader(ConfigurationReader.GetConfigFile(fileName), BuildMap);   
        }
        void BuildMap(string line)
        {
            line = line.Trim();
            if (string.IsNullOrEmpty(line))
            {
                return;
            }
            if (line.StartsWith("["))
            {
                // Drops the first and last characters, so "[Idle]" becomes the section key "Idle";
                // a repeated section name makes Map.Add throw.
                mainKey = line.Substring(1, line.Length - 2);
                Map.Add(mainKey, new Dictionary<string, string>());
                return;
            }
            keyValue = line.Split('>');
            Map[mainKey].Add(keyValue[0], keyValue[1]); 
        }
    }
}
