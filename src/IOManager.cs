/*
 * Stores named integers and booleans. On desktop it uses PlayerPrefs, and PlayerPrefsX for
 * booleans. On mobile it uses one text line in the persistent data folder. There, SetInt appends
 * each key and its digits with no separator, StartSave clears that buffer and EndSave writes it,
 * so a save must run StartSave, then the Set calls, then EndSave. StartLoad must run before any
 * Get.
 */
using UnityEngine;
using System.IO;


public class IOManager : MonoBehaviour
{
	private static readonly string MAIN_FILE_CONTENT_FILENAME = "Main_File.txt";
	
	private static string mainFileOutputContent;
	private static string mainFileInputContent;
	
	public static void StartSave()
	{
		if (GameControlScript.isMobile) {
			mainFileOutputContent = string.Empty;
		}
	}
	
	public static void EndSave()
	{
		if (GameControlScript.isMobile) {
			// Written to the same path StartLoad reads, as the one line SetInt built.
			StreamWriter file = File.CreateText(Application.persistentDataPath + "/" + MAIN_FILE_CONTENT_FILENAME);
			file.WriteLine(mainFileOutputContent);
			file.Close();
		}
	}
	
	public static void StartLoad()
	{
		if (GameControlScript.isMobile) {
			// It throws if the file does not exist.
			StreamReader file = File.OpenText(Application.persistentDataPath + "/" + MAIN_FILE_CONTENT_FILENAME);
			mainFileInputContent = file.ReadLine();
			file.Close();
		}
	}
	
	public static void SetInt(string name, int value)
	{
		if (GameControlScript.isMobile) {
			mainFileOutputContent += name + value;
		} else {
			PlayerPrefs.SetInt(name, value);
		}
	}
	
	/// <summary>
	/// On mobile the value is the text between the end of the key and the next '&lt;'. For example,
	/// "&lt;Coins&gt;250&lt;DoorHealth&gt;3" gives 250 for "&lt;Coins&gt;". A key that is not
	/// present gives 0.
	/// </summary>
	public static int GetInt(string name)
	{
		int value = 0;
		if (GameControlScript.isMobile) {
			int startOfFind = mainFileInputContent.IndexOf(name);
			if (startOfFind == -1)
				return 0;
			startOfFind += name.Length;
			int endOfFind = mainFileInputContent.IndexOf('<', startOfFind);
			// The last key's value runs to the end of the line.
			if (endOfFind == -1)
				endOfFind = mainFileInputContent.Length;
			if (startOfFind == endOfFind) {
				value = (int)char.GetNumericValue(mainFileInputContent[startOfFind]);
			} else {
				value = int.Parse(mainFileInputContent.Substring(startOfFind, endOfFind - startOfFind));			
			}
		} else {
			value = PlayerPrefs.GetInt(name);
		}
		return value;
	}
	
	public static void SetBool(string name, bool value)
	{
		if (GameControlScript.isMobile) {
			if (value)
				SetInt(name, 1);
			else {
				SetInt(name, 0);
			}
		} else {
			PlayerPrefsX.SetBool(name, value);
		}
	}
	
	/// <summary>
	/// On mobile, only a stored 1 reads as true.
	/// </summary>
	public static bool GetBool(string name)
	{
		bool value = false;
		if (GameControlScript.isMobile) {
			int badValue = GetInt(name);
			if (badValue == 1) {
				value = true;
			}
		} else {
			value = PlayerPrefsX.GetBool(name);
		}
		return value;
	}
}
