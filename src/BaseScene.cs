/*
 * Scales dialogs in and out with DOTween, shows a short timed notice built from a prefab on first
 * use, and runs a Facebook invite flow. Invite asks for invitable friends.
 * GetInvitableFriendsCallback gathers their ids and opens an app request, and AppInviteCallback
 * handles the outcome. Errors at either step go through ShowNotice, whose object and text stay
 * cached in fields for reuse.
 */
using DG.Tweening;
using Facebook.MiniJSON;
using Facebook.Unity;
using LOT.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BaseScene : MonoBehaviour, IScene
{
    public string FriendSelectorTitle = string.Empty;
    public string FriendSelectorMessage = "Derp";
    public string FriendSelectorFilters = "[\"all\",\"app_users\",\"app_non_users\"]";
    public string FriendSelectorData = "{}";
    public string FriendSelectorExcludeIds = string.Empty;
    public string FriendSelectorMax = "10";

    public GameObject noticeGO;
    public Text noticeTxt;

    // Use this for initialization
    void Start()
    {
    }

    public void InitFbCallback()
    {
    }

    public void OnShowDialog(GameObject dialog)
    {
        StartCoroutine(ShowDialog(dialog));
    }

    public void OnDialogClose(GameObject dialog)
    {
        StartCoroutine(CloseDialog(dialog));
    }

    /// <summary>
    /// Deactivation waits for the half-second shrink to finish, so the dialog stays visible while
    /// it scales down; the callback runs only after it is deactivated.
    /// </summary>
    public IEnumerator CloseDialog(GameObject dialog, UnityEngine.Events.UnityAction callback = null)
    {
        var tween = dialog.transform.DOScale(Vector3.zero, 0.5f);
        tween.Play();
        yield return tween.WaitForCompletion();
        dialog.SetActive(false);
        if (callback != null)
            callback();
    }

    /// <summary>
    /// Scale is zeroed after activation and the grow tween starts one frame later; the coroutine
    /// ends without waiting for the tween.
    /// </summary>
    public IEnumerator ShowDialog(GameObject dialog)
    {
        dialog.SetActive(true);
        dialog.transform.localScale = Vector3.zero;
        yield return null;
        dialog.transform.DOScale(Vector3.one, 0.5f);
    }

    public void ShowNotice(string notice)
    {
        // If noticeGO is already set, no prefab is loaded and noticeTxt is used as it stands.
        if (noticeGO == null)
        {
            noticeGO = BaseUtils.Instantiate("Prefabs/Notice");
            noticeGO.transform.SetParent(transform);
            noticeGO.transform.localScale = Vector3.one;
            // Fixed offset of 282 units below this scene's origin.
            noticeGO.GetComponent<RectTransform>().localPosition = new Vector3(0, -282, 0);
            noticeTxt = noticeGO.transform.Find("Text").gameObject.GetComponent<Text>();
        }

        // Stopping first restarts the two-second timer, so a new notice replaces the old one and
        // isn't hidden early by the earlier coroutine; both calls must use the same name string.
        StopCoroutine("AppearMessage");
        StartCoroutine("AppearMessage", notice);

    }

    IEnumerator AppearMessage(string notice)
    {
        noticeTxt.text = notice;
        noticeGO.SetActive(true);
        yield return new WaitForSeconds(2);
        noticeGO.SetActive(false);
    }

    public void Rate()
    {
        // Calls a static method through Unity's Android Java bridge, then plays the click sound.
        AndroidJavaClass rateClass = new AndroidJavaClass("com.hatred.regret.Ryze");
        rateClass.CallStatic("oVoteGameStore", new object[0]);

        SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.click);
    }

    public void ShareIntent()
    {
    }

    public void Invite()
    {
        // The answer arrives asynchronously in GetInvitableFriendsCallback.
        FB.API("/me/invitable_friends", HttpMethod.GET, GetInvitableFriendsCallback);
    }

    private void LoginThenInvite()
    {
    }

    public void AuthCallback(IResult result)
    {
    }

    /// <summary>
    /// Expects a JSON object whose "data" array holds objects; an entry without "id" still adds an
    /// empty id. An error becomes a notice; an answer without "data" invites no one.
    /// </summary>
    private void GetInvitableFriendsCallback(IResult result)
    {
        Debug.LogError("rawdata: " + result.RawResult);
        if (result.Error != null)
        {
            ShowNotice(result.Error);
            return;
        }
        Dictionary<string, object> json =
                 Json.Deserialize(result.RawResult) as Dictionary<string, object>;
        if (json == null || !json.ContainsKey("data"))
        {
            return;
        }
        // Throws if "data" is not a list; each entry must likewise be a dictionary.
        List<object> friends = (List<object>)json["data"];
        int _friendCount = friends.Count;

        Debug.Log("Found friends on FB, _friendCount ... " + _friendCount);
        List<string> friendIds = new List<string>();

        for (int i = 0; i < _friendCount; ++i)
        {
            // Extract the friend id
            string friendId = getDataValueForKey((Dictionary<string, object>)friends[i],
                            "id");
            string friendName = getDataValueForKey((Dictionary<string, object>)friends[i],
                            "name");

            Debug.LogError(friendName);
            friendIds.Add(friendId);
        }

        // Every collected id, empty ones included, becomes a recipient; the null arguments leave
        // filters, exclusions, maximum and data unset.
        FB.AppRequest(
                    "Play Pikachu 2003",
                    friendIds,
                    null, //Filters
                    null, //ExcludeIds
                    null, //MaxRecipients
                    null, //Data
                    "Invite Friends", //Title
                    AppInviteCallback
                    );
    }

    protected virtual void AppInviteCallback(IResult result)
    {
        // A cancelled dialog ends here with no notice.
        if (result.Cancelled)
        {
            return;
        }

        if (result.Error != null)
        {
            ShowNotice(result.Error);
        }
        else
        {
            Debug.LogError("AppInviteCallback: " + result.RawResult);
        }
    }

    private string getDataValueForKey(Dictionary<string, object> dict, string key)
    {
        object objectValue;
        if (dict.TryGetValue(key, out objectValue))
        {
            // A value that is not a string throws here; a missing key gives an empty string.
            return (string)objectValue;
        }
        return string.Empty;
    }
}
