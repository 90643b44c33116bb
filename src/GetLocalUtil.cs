/*
 * Reads a local file synchronously through WWW, spinning the calling thread until the request is
 * done; an error or an exception gives an empty string. getInlayData tries up to five times and
 * stops at the first non-empty result, and readLocalVersionFile only logs that result.
 */
using System;
using UnityEngine;

public class GetLocalUtil {
    public static string inlaySign = string.Empty;

	public static string getStreamXml(string path_) {
		string value = string.Empty;
		try {
            WWW _wwwObject = new WWW(path_);
            while (!_wwwObject.isDone)
				;
            if (_wwwObject.error == null) {
                value = _wwwObject.text;
            }

			if (_wwwObject != null) { _wwwObject.Dispose(); _wwwObject = null; }
		}catch(Exception) {
		}
		return value;
	}

    public static string getInlayData(string path_) {
        string value = string.Empty;
        for (int i = 0; i < 5; i++) {
            value = getStreamXml(path_);
            if ((value != string.Empty) && (value != null)) break;
        }
        return value;
    }

    //读取本地version 文件
    public static void readLocalVersionFile(string path_) {
        string inlayData = GetLocalUtil.getInlayData(path_);
        MyDebug.Log("p_inlay_data===>" + inlayData);
    }
}
