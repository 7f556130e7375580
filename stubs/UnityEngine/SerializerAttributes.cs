// Stand-in for the markers of the save-game serializer plug-in that the scripts use; it is not to
// be had here, so these attributes only mark what would be saved and change nothing.
using System;

[AttributeUsage(AttributeTargets.All)]
public class SerializeAll : Attribute
{
}

[AttributeUsage(AttributeTargets.All)]
public class SerializeThis : Attribute
{
}

[AttributeUsage(AttributeTargets.All)]
public class DoNotSerialize : Attribute
{
}
