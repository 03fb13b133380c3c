// Stand-in for JsonFx's serialization rules, handed to Newtonsoft.Json: public fields and read-write properties, enums by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
	internal static class JsonFxSettings
	{
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new Resolver(),
			NullValueHandling = NullValueHandling.Ignore,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			Formatting = Formatting.None,
			Converters = { new StringEnumConverter() }
		};

		class Resolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> members = new List<MemberInfo>();
				foreach (FieldInfo f in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (!f.IsDefined(typeof(JsonIgnoreAttribute), true))
						members.Add(f);
				foreach (PropertyInfo p in objectType.GetProperties(BindingFlags.Instance | BindingFlags.Public))
					if (p.GetGetMethod() != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
						&& !p.IsDefined(typeof(JsonIgnoreAttribute), true))
						members.Add(p);
				return members;
			}
		}
	}
}
