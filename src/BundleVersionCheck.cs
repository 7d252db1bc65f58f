/*
 * Asks a version-check endpoint for the store's published version and opens the update board when
 * it is newer than the installed app. CheckAppVersionExec starts a coroutine that downloads the
 * endpoint text. A failed request goes to the error callback, which logs it. Otherwise the
 * comparison result goes to the update callback. Both versions become weighted integers so that
 * one integer comparison decides.
 */
using UnityEngine;
using System.Collections;
//iOSのStoreVersionチェック用

public class BundleVersionCheck : MonoBehaviour {

    public void CheckAppVersionExec()
    {
        StartCoroutine(CheckAppVersion(CheckApplicationError, CheckApplicationUpdate));
    }

    /// <summary>
    /// 現在のアプリのバンドルバージョンを返す
    /// </summary>
    /// <returns>The version.</returns>
    public string GetAppVersion()
    {
        //unity(any)
        return new AndroidVersionCheck().GetAppVersionName_Android();
    }
       /// <summary>
       /// プラットフォーム
       /// </summary>
       /// <returns></returns>
    public string GetPlatForm()
    {
        //unity(any)
        return "GooglePlay";
    }


    public bool CheckLatestVersion(string storeVersion)
    {
        // The quotes are added so the local version has the same shape as the downloaded text,
        // which must also arrive quoted for ConvertCompareInteger to find its parts at indices 1
        // to 3.
        string app_version_string = "\"" + GetAppVersion() + "\"";

        int app_version = ConvertCompareInteger (app_version_string);
        Debug.Log("[CURRENT_APP_VER]:" + app_version);

        int store_version = ConvertCompareInteger (storeVersion);
        Debug.Log("[UPDATED_APP_VER]:" + store_version);

        // 比較する
        if (app_version < store_version)
        {
            // 現在のアプリのバージョンより公開されているアプリのバージョンが大きい場合
            Debug.Log("[APP_UPDATE]:true");
            return true;
        }
        Debug.Log("[APP_UPDATE]:false");
        return false;
    }

    /// <summary>
    /// Expects a quoted three-part version, and weights the parts so that each counts below the one before:
    /// "\"1.2.3\"" splits to "", "1", "2", "3", "" and yields 1002003.
    /// </summary>
    private int ConvertCompareInteger(string bundleVersion){
        char[] delimiterChars = { '\"', '.' };	//StringのSplit用の区切り文字を用意
        string[] words = bundleVersion.Split(delimiterChars);

        // Each part must stay below 1000 to keep its weight distinct: 1.10.0 gives 1010000, which
        // is correctly above 1.2.3's 1002003.
        return int.Parse(words[1]) * 1000000 + int.Parse(words[2]) * 1000 + int.Parse(words[3]);
    }

    private IEnumerator CheckAppVersion(System.Action<string> errorCallback, System.Action<bool> checkedCallback)
    {
        WWW www = new WWW(GameManager.checkVersionURL);
        yield return www;

        if (www.error != null)
        {
            errorCallback("アプリのバージョンチェック中にエラーが発生しました");
            yield return false;
            yield break;
        }

        string storeVersion = www.text;

        // 公開されてるアプリと比較して、バージョンが違っていたらtrue
        checkedCallback(CheckLatestVersion(storeVersion));
    }

    private void CheckApplicationUpdate(bool needUpdate)
    {
        // A false result leaves the screen unchanged.
        if (needUpdate)
        {
            //アップデート画面表示
            GameTitleManager.AppVerUpdateBoardOpen();
        }
    }

    private void CheckApplicationError(string text)
    {
        if (text != null)
        {
            Debug.Log(text);
        }
    }
}
