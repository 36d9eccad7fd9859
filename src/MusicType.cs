public enum MusicType
{
	/// <summary>
	/// The member name is the file name under Music/, so renaming it changes the loaded path.
	/// </summary>
	Music_MainInterface,
}
