// Plays the engine's part: builds the scene, presses its buttons and runs its frames.
using System.IO;
using Facebook.Unity;
using UnityEngine;

static class Example
{
    static void Main(string[] args)
    {
        var sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        // AddComponent runs SoundBase's Awake, so SoundBase.Instance is set before the scene is
        // built.
        sound.AddComponent<SoundBase>().click = new AudioClip { name = "click" };
        var scene = new GameObject("Scene").AddComponent<ChallengeModeScene>();
        var dialog = new GameObject("Dialog");

        scene.OnShowDialog(dialog);
        // Each Tick advances the clock and steps pending coroutines once.
        Time.Tick(1);
        scene.OnDialogClose(dialog);
        Time.Tick(1);
        // With no arguments, args[0] throws IndexOutOfRangeException.
        scene.ShowNotice(args[0]);
        Time.Tick(2);
        scene.Rate();
        for (int i = 1; i < args.Length; i++)
        {
            // Each later argument is a JSON file served as the answer to this query for one
            // Invite.
            FB.Graph["/me/invitable_friends"] = File.ReadAllText(args[i]);
            scene.Invite();
        }
    }
}
