/*
 * Resolves a data path under the user's documents folder in Awake and offers whole-file string and
 * byte reads and writes on it. itsFileAvailFlag gates every I/O call, and every exception is
 * swallowed: writes fail silently, ReadString returns an empty string and ReadBytes returns null.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Reads and writes one file under Documents/fenrilix/itsFolderName. When the folder cannot be
/// created, the path is empty and all I/O becomes a no-op.
/// </summary>
public class UserDataManager : MonoBehaviour
{
	[SerializeField]
	private string itsFolderName;
	[SerializeField]
	private string itsFileName;

	private string itsFolderPath;
	private string itsFilePath;
	private bool itsFileAvailFlag;
	void Awake()
	{
		string theFolderBase = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
		bool platformIsMac = Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor;
		string theDocumentsPath;
		// On macOS, a Documents subfolder under the special-folder result is used when it exists;
		// otherwise the base folder itself is used.
		if(platformIsMac)
		{
			theDocumentsPath = Path.Combine(theFolderBase, "Documents");
			if(!Directory.Exists(theDocumentsPath))
			{
				theDocumentsPath = theFolderBase;
			}
		}
		else
		{
			theDocumentsPath = theFolderBase;
		}
		itsFolderPath = Path.Combine(Path.Combine(theDocumentsPath, "fenrilix"), itsFolderName);
		if(!Directory.Exists(itsFolderPath))
		{
			try
			{
				Directory.CreateDirectory(itsFolderPath);
			}
			catch(System.Exception)
			{
				itsFolderPath = string.Empty;
			}
		}
		// Without a configured file name, itsFileAvailFlag stays false until SetFileName supplies
		// one.
		if(itsFolderPath != string.Empty && itsFileName != string.Empty)
		{
			itsFilePath = Path.Combine(itsFolderPath, itsFileName);
			itsFileAvailFlag = true;
			// On macOS, a file found under the base folder's fenrilix path is copied to the new
			// location, but only when no file exists there yet. Copy failures are ignored.
			if(platformIsMac && !File.Exists(itsFilePath))
			{
				string srcFolderBase = Path.Combine(theFolderBase, "fenrilix");
				string srcFolderPath = Path.Combine(srcFolderBase, itsFolderName);
				string srcFilePath = Path.Combine(srcFolderPath, itsFileName);
				if(File.Exists(srcFilePath))
				{
					try
					{
						File.Copy(srcFilePath, itsFilePath);
					}
					catch(System.Exception)
					{
					}
				}
			}
		}
	}
	public void SetFileName(string theFileName)
	{
		// Does nothing once the folder path is empty, so I/O stays disabled. An empty name turns
		// I/O off for a valid folder.
		if(itsFolderPath != string.Empty)
		{
			itsFileName = theFileName;
			if(itsFileName == string.Empty)
			{
				itsFilePath = string.Empty;
				itsFileAvailFlag = false;
			}
			else
			{
				itsFilePath = Path.Combine(itsFolderPath, itsFileName);
				itsFileAvailFlag = true;
			}
		}
	}
	public void WriteString(string theData)
	{
		if(itsFileAvailFlag)
		{
			try
			{
				File.WriteAllText(itsFilePath, theData);
			}
			catch(System.Exception)
			{
			}
		}
	}
	public string ReadString()
	{
		string theData = string.Empty;
		if(itsFileAvailFlag)
		{
			try
			{
				theData = File.ReadAllText(itsFilePath);
			}
			catch(System.Exception)
			{
			}
		}
		return(theData);
	}
	public void WriteBytes(byte[] theData)
	{
		if(itsFileAvailFlag)
		{
			try
			{
				File.WriteAllBytes(itsFilePath, theData);
			}
			catch(System.Exception)
			{
			}
		}
	}
	public byte[] ReadBytes()
	{
		byte[] theData = null;
		if(itsFileAvailFlag)
		{
			try
			{
				theData = File.ReadAllBytes(itsFilePath);
			}
			catch(System.Exception)
			{
			}
		}
		return(theData);
	}
}
