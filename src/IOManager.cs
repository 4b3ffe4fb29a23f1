/*
 * Static helpers that write a string to a file and read a file back as text, bytes or an open
 * reader.
 */
using System.IO;
using System.Text;

public class IOManager
{
	public static void SaveFile(string path, string content)
	{
		// FileMode.Create overwrites any existing file. The text is written in the platform
		// default encoding.
		using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
		{
			byte[] info = System.Text.Encoding.Default.GetBytes(content);
			fs.Write(info, 0, info.Length);
		}
	}
	
	public static byte[] GetByte(string path)
	{
		byte[] bytes;
		using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			StreamReader sr = new StreamReader(fs);
			string source = sr.ReadToEnd();
			// Returns the text re-encoded as UTF-8 rather than the raw file bytes. A missing file
			// throws here, while GetTxt returns an empty string.
			bytes = Encoding.UTF8.GetBytes(source);
		}
		
		return bytes;
	}
	
	public static string GetTxt(string path)
	{
		
		if (File.Exists(path) == false)
		{
			return string.Empty;
			
		}
		string source = string.Empty;
		using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
		{
			StreamReader sr = new StreamReader(fs);
			source = sr.ReadToEnd();
		}
		return source;
	}

	public static TextReader GetTextReader(string path)
	{
		// The stream stays open, and the caller owns the returned reader and must dispose it to
		// release the file.
		FileStream aFile = new FileStream(path, FileMode.Open, FileAccess.Read);
		StreamReader reader = new StreamReader(aFile);
		return reader;
	}
}
