/*
 * Empty subclass of GameScene; all behaviour comes from its base class.
 */
using DG.Tweening;
using Facebook.MiniJSON;
using Facebook.Unity;
using LOT.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChallengeModeScene : GameScene
{
}
