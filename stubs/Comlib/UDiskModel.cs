// Stand-in for the vendor library's USB drive model (a device): each sub-folder of the folder named
// by the environment variable UDISK_FOLDER (default: "UDisk" beside the program) is an inserted
// drive whose id is the sub-folder's name; its files (sorted by name) are the drive's files.
using System;
using System.Collections.Generic;
using System.IO;

namespace Dorvilix.Commerce.UDiskModel
{
	public delegate void UserKeyDevEvent(object sender, UDiskEventArgs e);

	public class UDiskEventArgs : EventArgs
	{
		public UDiskEventArgs(bool status, string id)
		{
			UDiskStatus = status;
			UDiskID = id;
		}

		/// <summary>true: inserted, false: removed.</summary>
		public bool UDiskStatus { get; private set; }

		public string UDiskID { get; private set; }
	}

	public class UDiskCollection
	{
		private readonly List<string> _opened = new List<string>();

		public event UserKeyDevEvent UDiskDevEvent;

		private static string Root
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("UDISK_FOLDER");
				return string.IsNullOrEmpty(root) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UDisk") : root;
			}
		}

		/// <summary>Raises an insert event for every drive present.</summary>
		public void InitUserKey()
		{
			if (!Directory.Exists(Root)) return;
			string[] drives = Directory.GetDirectories(Root);
			Array.Sort(drives, StringComparer.Ordinal);
			foreach (string drive in drives)
			{
				if (UDiskDevEvent != null) UDiskDevEvent(this, new UDiskEventArgs(true, Path.GetFileName(drive)));
			}
		}

		public bool OpenAUDisk(string diskId)
		{
			if (string.IsNullOrEmpty(diskId) || !Directory.Exists(Path.Combine(Root, diskId))) return false;
			if (!_opened.Contains(diskId)) _opened.Add(diskId);
			return true;
		}

		public bool CloseAUDisk(string diskId)
		{
			return _opened.Remove(diskId);
		}

		public int GetFileCount(string diskId)
		{
			return Files(diskId).Length;
		}

		/// <summary>The file's name, or "" when there is no file at that index.</summary>
		public string GetFileNameAt(string diskId, int index)
		{
			string[] files = Files(diskId);
			return index >= 0 && index < files.Length ? Path.GetFileName(files[index]) : "";
		}

		public bool DeleteFile(string diskId, int index)
		{
			string[] files = Files(diskId);
			if (index < 0 || index >= files.Length) return false;
			File.Delete(files[index]);
			return true;
		}

		/// <summary>Copies a file of the drive to destFullPath (overwriting it), creating its folder.</summary>
		public bool ReadFromUDisk(string diskId, string fileName, string destFullPath)
		{
			if (!_opened.Contains(diskId)) return false;
			string source = Path.Combine(Path.Combine(Root, diskId), fileName);
			if (!File.Exists(source)) return false;
			string dest = Path.GetFullPath(destFullPath);
			Directory.CreateDirectory(Path.GetDirectoryName(dest));
			File.Copy(source, dest, true);
			return true;
		}

		private string[] Files(string diskId)
		{
			if (diskId == null || !_opened.Contains(diskId)) return new string[0];
			string[] files = Directory.GetFiles(Path.Combine(Root, diskId));
			Array.Sort(files, StringComparer.Ordinal);
			return files;
		}
	}
}
