namespace LanleVo
{
	/// <summary>
	/// How a part that the plug-in made joins the wall: First, into the wall's assembly;
	/// Custome, welded to it; Second, as a sub-assembly of it.
	/// </summary>
	public enum AssemblyMode
	{
		First,
		Custome,
		Second
	}
}
