using UnityEngine;

/// <summary>
/// One CrossShock ad, built by csCrossShock from one record of the GetList reply
/// ("1|record|record|...", records separated by '|').
/// Record format: AppKey;Name;IconName;Introduce
///   AppKey    the advertised app's key, sent back by Get_Click
///   Name      the app's name
///   IconName  the icon's file name, under BaseIconUrl and in persistentDataPath
///   Introduce the app's description, last so that it may itself contain ';'
/// e.g. "APP0042;Hero Run;hero_run.png;Run, jump; collect the stars!"
/// </summary>
public class adItem {
	public string Name;
	public string Introduce;
	public string AppKey;
	public string IconName;
	// Set by csCrossShock from the download or the cached file.
	public Texture2D Texture;

	public adItem(string record)
	{
		string[] field = record.Trim().Split(new char[] { ';' }, 4);
		AppKey = field[0];
		Name = field[1];
		IconName = field[2];
		Introduce = field[3];
	}
}
