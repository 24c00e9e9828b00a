namespace Talrafen.SceneManagement
{
	/// <summary>
	/// Names of the scenes outside of the episodes.
	/// </summary>
	public static class SceneNames
	{
		public const string Menu = "Menu";
		public const string End = "End";
	}
}
