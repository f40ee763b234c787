/*
 * Shows or hides a tutorial marker depending on whether the account service reports its hint as
 * enabled, given a prerequisite. A static event links all instances: SetHint records the hint with
 * the service and raises the event so every subscribed marker rechecks itself. UpdateHint raises
 * the event without recording anything.
 */
using System;
using ViewModel;

public class UITutorialHint : UnityEngine.MonoBehaviour 
{

    public enum Hint {
        None,
        RecommendedQuest,
        Claim,
        SpeedUp,
        PaySpeedUp,
        Fight,
        DragShipToBattle,
        StartBattle,
        ZoomMotherShip,
        ChooseStage,
        ChooseFight,
        ChooseMiningFleet,
        DragShipToMining,
        StartMining,
        BattleshipTap,
        DragShipToBattle2,
        UltimateComboReady,
        UltimateHelp1,
        UltimateHelp2
    }

    [UnityEngine.SerializeField]
    private Hint preRequisite;
    [UnityEngine.SerializeField]
    private Hint hint;

    private static event Action onHintSet;

    private static Hint currentHint = Hint.None;

    void Start() { 
        // Subscribing here rather than in OnEnable keeps a marker listening after CheckEnable
        // deactivates it, so it can turn itself back on.
        onHintSet += CheckEnable;
        CheckEnable();
    }

    void CheckEnable() {
        bool enable = Service.GameAccountService.HintEnabled(hint, preRequisite);
        gameObject.SetActive(enable);
    }

    void OnDestroy() {
        onHintSet -= CheckEnable;
    }

    public static void SetHint(Hint kHint) {
        currentHint = kHint;
        if (!Service.GameAccountService.HintEnded(kHint)) {
            // Hints the service already reports as ended are neither sent nor broadcast.
            Service.GameAccountService.SetHint(kHint, SetHintCallback);
            if (onHintSet != null) {
                onHintSet();
            }
        }
    }

    static void SetHintCallback(bool status) {
        if (!status) {
            MessageVM.CreateMessage("Error", Service.GameAccountService.instance.status, "Retry", RetrySetHint);
        }
    }

    static void RetrySetHint() {
        // Resends currentHint, which is the latest hint set, not necessarily the one that failed.
        Service.GameAccountService.SetHint(currentHint, SetHintCallback);
    }

    public static bool IsHintEnded(Hint kHint) {
        return Service.GameAccountService.HintEnded(kHint);
    }

    public static void UpdateHint() {
        if (onHintSet != null) {
            onHintSet();
        }
    }
}
