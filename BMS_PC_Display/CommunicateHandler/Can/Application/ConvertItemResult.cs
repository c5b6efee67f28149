/*
 * Pairs one protocol entry, a name with its string values, with one or more JSON field names and
 * values. The two constructors fill the JSON lists from a single pair or from two arrays, and each
 * static Build only forwards to the matching constructor. Names and values are appended in the
 * same order, so index i of one list matches index i of the other when both arrays have equal
 * length.
 */
using System.Collections.Generic;

namespace BMS_PC_Display.CommunicateHandler.Can.Application
{
    public class ConvertItemResult
    {
        public string ProtocolName;
        public string[] ProtocolValues;

        public List<string> JsonFieldName = new List<string>();
        public List<string> JsonFieldValue = new List<string>();

        public ConvertItemResult(string protocolNames, string[] protocolValues, string jsonFieldName, string jsonFieldValue)
        {
            ProtocolName = protocolNames;
            ProtocolValues = protocolValues;
            JsonFieldName.Add(jsonFieldName);
            JsonFieldValue.Add(jsonFieldValue);
        }

        public ConvertItemResult(string protocolName, string[] protocolValues, string[] jsonFieldNames, string[] jsonFieldValues)
        {
            ProtocolName = protocolName;
            ProtocolValues = protocolValues;
            // AddRange copies the array elements into the lists, so later changes to the passed
            // arrays do not reach them, while ProtocolValues keeps the caller's own array; a null
            // array makes AddRange throw.
            JsonFieldName.AddRange(jsonFieldNames);
            JsonFieldValue.AddRange(jsonFieldValues);
        }

        public static ConvertItemResult Build(string protocolName, string[] protocolValues, string jsonFieldName, string jsonFieldValue)
        {
            return new ConvertItemResult(protocolName, protocolValues, jsonFieldName, jsonFieldValue);
        }

        public static ConvertItemResult Build(string protocolName, string[] protocolValues, string[] jsonFieldNames, string[] jsonFieldValues)
        {
            return new ConvertItemResult(protocolName, protocolValues, jsonFieldNames, jsonFieldValues);
        }

    }
}
