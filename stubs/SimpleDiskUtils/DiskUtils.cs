// Stand-in for the SimpleDiskUtils plug-in (SimpleDiskUtils.DiskUtils): the real free space of the data folder's disk.
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
	public static class DiskUtils
	{
		// Free megabytes on the disk holding Application.persistentDataPath (internal and external storage are the same disk here).
		public static int CheckAvailableSpace(bool isExternalStorage = true)
		{
			string path = Path.GetFullPath(Application.persistentDataPath);
			Directory.CreateDirectory(path);
			return (int)(new DriveInfo(path).AvailableFreeSpace / (1024 * 1024));
		}
	}
}
