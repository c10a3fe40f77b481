// Stand-in for the utility-AI library's attribute marking fields that its AI data sets (Apex.Serialization.ApexSerializationAttribute).
using System;

namespace Apex.Serialization
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class ApexSerializationAttribute : Attribute { }
}
