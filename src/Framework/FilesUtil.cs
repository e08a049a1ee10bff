using UnityEngine;

/// <summary>
/// Reads the Resources text files.
/// </summary>
public static class FilesUtil {

	/// <summary>
	/// The Resources text asset split by the separator; null when it is missing.
	/// </summary>
	public static string[] getLinesFromFile(string fileName, char separator){
		TextAsset asset = Resources.Load<TextAsset> (fileName);
		return asset ? getItemsFromContent (asset.text, separator) : null;
	}

	public static string[] getItemsFromContent(string content, char separator){
		return content.Split (separator);
	}
}
