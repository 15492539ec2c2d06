/*
 * Reads a JSON string into T through Json.NET.
 */
using Newtonsoft.Json;

namespace LogoPayrollApp.LogoApp.Common
{
    public static class JsonSerializer<T>
    {
        public static T DeSerialize(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
