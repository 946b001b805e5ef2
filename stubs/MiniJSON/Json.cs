// Stand-in for MiniJSON: Json.Serialize hands the object to System.Text.Json.
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType());
		}
	}
}
