// Stands in for the ChilliConnect SDK: a dictionary that keeps int, float and string values apart,
// so that a record comes back with each value of the type it was added as.
using System.Collections.Generic;

namespace SdkCore
{
    public class MultiTypeDictionary
    {
        public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
        public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
        public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();

        public int GetInt(string key) => Ints.GetValueOrDefault(key);

        public float GetFloat(string key) => Floats.GetValueOrDefault(key);

        public string GetString(string key) => Strings.GetValueOrDefault(key);

        public bool ContainsKey(string key) => Ints.ContainsKey(key) || Floats.ContainsKey(key) || Strings.ContainsKey(key);
    }

    public class MultiTypeDictionaryBuilder
    {
        readonly MultiTypeDictionary dictionary = new MultiTypeDictionary();

        public MultiTypeDictionaryBuilder Add(string key, int value)
        {
            dictionary.Ints[key] = value;
            return this;
        }

        public MultiTypeDictionaryBuilder Add(string key, float value)
        {
            dictionary.Floats[key] = value;
            return this;
        }

        public MultiTypeDictionaryBuilder Add(string key, string value)
        {
            dictionary.Strings[key] = value;
            return this;
        }

        public MultiTypeDictionary Build() => dictionary;
    }
}
