// Stand-in for System.IO.DriveInfo, compiled only off Windows, where Mono's DriveInfo knows no
// drive letters. The card is a device these machines lack: the letters listed in the environment
// variable SD_CARD_DRIVES (e.g. "E") are ready removable drives, every other letter has no root.
using System;
using System.IO;

namespace SotaRec_Photo
{
    public class DriveInfo
    {
        private readonly string letter;

        public DriveInfo(string driveName)
        {
            letter = driveName.Substring(0, 1).ToUpperInvariant();
        }

        public string Name { get { return letter + @":\"; } }

        public bool IsReady { get { return DriveType == DriveType.Removable; } }

        public DriveType DriveType
        {
            get
            {
                string drives = (Environment.GetEnvironmentVariable("SD_CARD_DRIVES") ?? "").ToUpperInvariant();
                return drives.Contains(letter) ? DriveType.Removable : DriveType.NoRootDirectory;
            }
        }

        public string VolumeLabel { get { return "SD_CARD"; } }

        public string DriveFormat { get { return "FAT32"; } }

        public DirectoryInfo RootDirectory { get { return new DirectoryInfo(Name); } }
    }
}
