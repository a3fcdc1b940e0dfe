namespace BE
{
	public static class MainMenuWindowsManager
	{
		/// <summary>
		/// The window the main menu opens when it loads (e.g. "levels").
		/// </summary>
		public static string NeedWindowOpen;
	}
}
