/*
 * Plain data holders for application info records: app and obb versions, server stop and
 * maintenance values, timeout and retry limits, language and permission values, and zip file
 * details.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppInfoFile
{
	public string AppVersion { set; get; }
	public int ObbVersion { set; get; }
	public int ServerStop { set; get; }
	public string MaintenanceEndTime { set; get; }
	public int SpecServer { set; get; }
	public int SpecServerOnly { set; get; }
	public int MaxTimeout { set; get; }
	public int RetryCnt { set; get; }
	public int CMaxTimeout { set; get; }
	public int CRetryCnt { set; get; }
	public int MsgMaxTimeout { set; get; }
	public string IgnoreLang { set; get; }
	public int Permission { set; get; }
	public float ZipFileVersion { set; get; }
	public int ZipFileCount { set; get; }
}

/// <summary>
/// Wraps the records as a list in DataList.
/// </summary>
public class AppInfoFiles
{
    public List<AppInfoFile> DataList { set; get; }
}
