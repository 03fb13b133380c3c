// Stand-in for JsonFx's JsonReader: reads JSON text into objects through Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			if (string.IsNullOrEmpty(value))
				return default(T);
			try
			{
				T result = JsonConvert.DeserializeObject<T>(value, JsonFxSettings.Settings);
				return result;
			}
			catch (JsonReaderException ex)
			{
				throw new JsonDeserializationException(ex.Message, ex, ex.LineNumber, ex.LinePosition);
			}
			catch (JsonSerializationException ex)
			{
				throw new JsonDeserializationException(ex.Message, ex, ex.LineNumber, ex.LinePosition);
			}
			catch (JsonException ex)
			{
				throw new JsonDeserializationException(ex.Message, ex, 0, 0);
			}
		}
	}
}
