/*
 * Keeps the level data in the persistent data folder up to date. On first launch, Start copies the
 * bundled Resources text files there. Then, once the network is reachable or network time arrives,
 * DownLoadLevels compares the server's LevelInfo version with the local one and hands the changed
 * file names to BeginToDownLoad. The static levelCount carries the level count to LevelMap, which
 * reads it in its Awake. All file writes go through PersistentWrite, which refuses paths that
 * resolve outside the persistent folder.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;


public class LevelDataDownloader : MonoBehaviour {

    /// <summary>
    /// This is static so that scenes loaded later see the count set here. The 300 stays in place
    /// until a LevelInfo file sets a count.
    /// </summary>
    public static int levelCount = 300;

    const string HasCopyLevelToPersistentKey = "HasCopyLevelToPersistent";

    [SerializeField]
    string downLoadPath = "http://gamedata.example/levels/";

    int totalCount = 0;
    int nowCount = 0;

    void Start() {
        // An existing LevelInfo.txt marks an earlier copy, so the bundled files are copied only
        // when it is absent.
        if (!File.Exists(Application.persistentDataPath + "/LevelInfo.txt"))
            CopyToPersistent();
        if (NetTime.NetReachable)
            StartCoroutine(DownLoadLevels());
        else{
            Hashtable htLocalPersistent = PersistentRead("LevelInfo").hashtableFromJson();
            levelCount = Convert.ToInt32(htLocalPersistent["Count"]);
            // At launch the network time answers later; the update runs once it has.
            NetTime.Instance.onGetTimeComplete += ok => { if (ok) StartCoroutine(DownLoadLevels()); };
        }
    }

    IEnumerator DownLoadLevels(){
        //读取服务器的LevelData信息
        WWW infoServer = new WWW(downLoadPath + "LevelInfo.txt");
        yield return infoServer;
        if (string.IsNullOrEmpty(infoServer.error) && infoServer != null && !string.IsNullOrEmpty(infoServer.text)){
            Hashtable htServer = infoServer.text.hashtableFromJson();
            float versionServer = Convert.ToSingle(htServer["Version"]);
            Hashtable htLocalPersistent = PersistentRead("LevelInfo").hashtableFromJson();
            float versionLocal = Convert.ToSingle(htLocalPersistent["Version"]);

            // Only a newer server version starts downloads. The changed names arrive as one
            // '+'-joined string, so "LevelData_004+LevelData_005" gives totalCount 2.
            if (versionLocal < versionServer){
                levelCount = Convert.ToInt32(htServer["Count"]);
                if (htServer.ContainsKey("Changed")){
                    string change = htServer["Changed"].ToString();
                    string[] changes = change.Split('+');
                    totalCount = changes.Length;
                    StartCoroutine(BeginToDownLoad(changes));
                    AsyncLoading.Instance.Show("更新数据(00%)");
                    levelCount = Convert.ToInt32(htServer["Count"]);
                }
            }
            else{
                levelCount = Convert.ToInt32(htLocalPersistent["Count"]);
            }
        }
    }

    /// <summary>
    /// The files are downloaded one at a time, each coroutine starting the next on the rest of the
    /// array. LevelInfo is written only after the last file, so a run that stops partway, or whose
    /// download fails, keeps the old version and is retried next launch.
    /// </summary>
    IEnumerator BeginToDownLoad(string[] files){
        if (files != null && files.Length > 0){
            WWW www = new WWW(downLoadPath + files[0] + ".txt");
            yield return www;
            if (!string.IsNullOrEmpty(www.error)){
                // A failed file ends the chain. The count falls back to the persistent LevelInfo,
                // which has not been rewritten yet, and the loading panel is hidden.
                levelCount = Convert.ToInt32(PersistentRead("LevelInfo").hashtableFromJson()["Count"]);
                AsyncLoading.Instance.Hide();
                yield break;
            }
            nowCount++;
            // nowCount and totalCount are fields shared by all the chained coroutines. With 1 of 4
            // files done the label shows "25", and after the last file it shows "100".
            AsyncLoading.Instance.SetLabel("更新数据(" + ((float)nowCount / totalCount * 100f).ToString("00") + "%)");
            PersistentWrite(files[0], www.text);
            if(files.Length > 1){
                // Passing a copy without the first element means each coroutine only ever handles
                // files[0].
                string[] remainingFiles = new string[files.Length - 1];
                for (int i = 0; i < remainingFiles.Length; i++)
                    remainingFiles[i] = files[i + 1];
                StartCoroutine(BeginToDownLoad(remainingFiles));
            }
            else{
                WWW wwwInfo = new WWW(downLoadPath + "LevelInfo.txt");
                yield return wwwInfo;
                if (string.IsNullOrEmpty(wwwInfo.error))
                    PersistentWrite("LevelInfo", wwwInfo.text);
                AsyncLoading.Instance.Hide();
            }
        }
    }

    private void PersistentWrite(string fileName,string contents){
        string path = Application.persistentDataPath + "/" + fileName + ".txt";
        // Names from the server's list can contain path parts. A name that resolves outside the
        // persistent folder is skipped without a write.
        if (!IsInsidePersistent(path))
            return;
        if (File.Exists(path))
            File.Delete(path);
        File.WriteAllText(path, contents);
    }

    private string PersistentRead(string fileName){
        string path = Application.persistentDataPath + "/" + fileName + ".txt";
        if (!IsInsidePersistent(path) || !File.Exists(path))
            return null;
        return File.ReadAllText(path);
    }

    private static bool IsInsidePersistent(string path){
        // The root gets one trailing separator so the prefix test matches whole folder names. With
        // root "/data/app/", the path "/data/app2/x.txt" is rejected.
        string root = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
    }

    void CopyToPersistent(){
        TextAsset taInfo = Resources.Load<TextAsset>("LevelInfo");
        Hashtable htLocal = taInfo.text.hashtableFromJson();
        int count = Convert.ToInt32(htLocal["Count"]);

        CopyToPersistent("LevelInfo", "LevelInfo");
        // Level files are numbered from 1, so i = 0 copies LevelData_001.
        for (int i = 0; i < count; i++)
            CopyToPersistent("LevelData/LevelData_" + (i + 1).ToString("000"), "LevelData_" + (i + 1).ToString("000"));
        CopyToPersistent("LoadingTips/LoadingTips", "LoadingTips");
        CopyToPersistent("GuideInfos/GuideInfos", "GuideInfos");
        CopyToPersistent("LevelData/ItemSkillLimits", "ItemSkillLimits");
    }

    void CopyToPersistent(string fileName,string targetFileName){
        TextAsset ta = Resources.Load<TextAsset>(fileName);
        // Missing assets are skipped without error.
        if (ta){
            PersistentWrite(targetFileName, ta.text);
        }
    }

}
