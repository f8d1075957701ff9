/*
 * Data holders for patch file records, each with bundle version, version, path, file name and hash
 * value, collected in a list.
 */
using System.Collections.Generic;

//자동패치 파일을 위한 클래스
public class PatchFile
{
	public string BundleVersion { set; get; }
	public string Version { set; get; }
	public string Path { set; get; }
	public string FileName { set; get; }
	public string HashValue { set; get; }
}

public class PatchFiles
{
    public List<PatchFile> DataList { set; get; }
}
