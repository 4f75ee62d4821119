using System.Collections.Generic;

/// <summary>
/// The plug-in's string table: profile format and default names, classes and materials.
/// </summary>
static class ResourceStrings
{
	static readonly Dictionary<int, string> strings = new Dictionary<int, string>
	{
		{ 28938, "{0}*{1}" }, //rectangular profile: width*height
		{ 28959, "BEAM" }, //lintel name
		{ 28964, "B" }, //part prefix
		{ 28966, "3" }, //lintel class
		{ 28969, "C25/30" }, //material
		{ 28976, "A" }, //assembly prefix
		{ 28978, "200*200" }, //split parts' profile
		{ 28984, "SPLIT" }, //split parts' name
		{ 28990, "4" }, //split parts' class
	};

	public static string GetString( int id )
	{
		return strings[ id ];
	}
}
