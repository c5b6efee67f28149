/*
 * Parses multi-line text where each line may hold a flat JSON object mixed with other text. The
 * properties of every object are merged into one string-to-string dictionary, and later lines
 * overwrite earlier values for the same key. Lines that fail to parse are logged to the console
 * and skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BMS_PC_Display.utils
{
    class JsonUtil
    {

        // 将接收到的数据，一行一行解析成 json ,解析出每行的值并存放在值对     
        public static Dictionary<string, string> deserializeStringToDictionary(string jsonStr)
        {
            // Null or empty input returns an empty dictionary, not null.
            if (string.IsNullOrEmpty(jsonStr))
            {
                return new Dictionary<string, string>();
            }
            StringReader stringReader = new StringReader(jsonStr);
            string stringData = string.Empty;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            while ((stringData = stringReader.ReadLine()) != null)
            {
                if (!string.IsNullOrEmpty(stringData) && stringData.Trim().Contains("{"))
                {
                    try
                    {
                        // 去掉干扰符消息 [0000]//[ERROR] logger.log               
                        int objBeginIndex = stringData.IndexOf("{");
                        int objEndIndex = stringData.IndexOf("}");
                        // Only the text from the first '{' to the first '}' is kept, so "[0000]
                        // {"a":1}" becomes {"a":1}. A nested object is cut at its first closing
                        // brace and fails to parse. A line with no '}', or with '}' before '{',
                        // gives a negative length and ends in the general catch.
                        stringData = stringData.Substring(objBeginIndex, (objEndIndex - objBeginIndex) + 1);
                        JObject jObject = (JObject)JsonConvert.DeserializeObject(stringData);
                        if (jObject == null)
                        {
                            continue;   // 解析异常, 非 json 结构数据,跳过....
                        }
                        foreach (var itemContent in jObject)
                        {
                            if (!dictionary.ContainsKey(itemContent.Key))
                            {
                                // Values are stored as JToken text, so a number 1 becomes "1".
                                dictionary.Add(itemContent.Key, itemContent.Value.ToString());
                            }
                            else
                            {
                                dictionary[itemContent.Key] = itemContent.Value.ToString();
                            }
                        }
                    }
                    catch (JsonReaderException jsonExp)
                    {
                        Console.WriteLine("解析异常, 非 json 结构数据,跳过...." + jsonExp.ToString());
                        continue;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("特殊情况异常: " + ex.Message);
                        continue;
                    }
                }
            }
            stringReader.Close();

            return dictionary;
        }

    }
}
