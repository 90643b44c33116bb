/*
 * Holds a version record that Unity's JsonUtility serializes. Version is a dotted "a.b.c" string
 * mirrored by three integer codes. ParseVersion fills the codes from the string, and WriteVersion
 * rebuilds the string and rewrites Version.txt under Util.DataPath.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LuaFramework
{
    [Serializable]
    public class VersionData
    {
        public string        AppName          = "huoshu";
        public string        Version          = "0.0.0";
        public int           UpdateTag        = 0;
        public int           IgnoreTag        = 0;
        public List<string>  IgnoreList;

        public int           VersionCode   = 0;
        public int           PlatformCode  = 0;
        public int           BoundleCode   = 0;
        public int           CheckVersionKey = 0;

        /// <summary>
        /// Needs exactly three dot-separated parts: "1.2.3" sets the codes 1, 2 and 3, while "1.2"
        /// returns false and leaves the codes unchanged.
        /// </summary>
        public bool ParseVersion()
        {
            string[] array = Version.Split(new char[] { '.' });
            if (array.Length != 3)
            {
                return false;
            }
            VersionCode = Utility.ParseInt(array[0]);
            PlatformCode = Utility.ParseInt(array[1]);
            BoundleCode = Utility.ParseInt(array[2]);
            return true;
        }

        public void WriteVersion()
        {
            // Version is rebuilt before serializing, so the JSON matches the codes; for example,
            // 1, 4 and 12 give "1.4.12". The old file is deleted before the new one is written.
            Version = VersionCode.ToString()+"."+PlatformCode.ToString() +"."+ BoundleCode.ToString();
            var result = JsonUtility.ToJson(this);
            Utility.DeleteFile(Util.DataPath + "Version.txt");
            Utility.WriteFile(Util.DataPath + "Version.txt", result);
        }
    }
}
