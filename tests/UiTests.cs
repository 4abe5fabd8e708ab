using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UTNotifications;
using Xunit;

[Collection("Engine")]
public class UiTests
{
    public UiTests()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        EngineHost.Reset();
    }

    public class PointerRecorder : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public List<string> seen = new List<string>();
        public void OnPointerDown(PointerEventData e) { seen.Add("down " + e.button); }
        public void OnPointerUp(PointerEventData e) { seen.Add("up " + e.button); }
        public void OnPointerClick(PointerEventData e) { seen.Add("click " + e.button); }
    }

    [Fact]
    public void PointerEventsGoToTheHandlersOfTheTargetOnly()
    {
        var target = new GameObject("target").AddComponent<PointerRecorder>();
        var other = new GameObject("other").AddComponent<PointerRecorder>();
        var disabled = target.gameObject.AddComponent<PointerRecorder>();
        disabled.enabled = false;

        PointerHost.Down(target.gameObject, PointerEventData.InputButton.Right);
        PointerHost.Up(target.gameObject, PointerEventData.InputButton.Right);
        PointerHost.Click(target.gameObject, PointerEventData.InputButton.Right);

        Assert.Equal(new[] { "down Right", "up Right", "click Right" }, target.seen);
        Assert.Empty(other.seen);
        Assert.Empty(disabled.seen);
    }

    [Fact]
    public void PointerIsStoppedByGraphicsThatAreNoRaycastTargetAndByBlockingGroups()
    {
        var parent = new GameObject("menu");
        var group = parent.AddComponent<CanvasGroup>();
        var panel = new GameObject("panel");
        panel.transform.SetParent(parent.transform);
        var recorder = panel.AddComponent<PointerRecorder>();
        var image = panel.AddComponent<Image>();

        image.raycastTarget = false;
        Assert.False(PointerHost.Down(panel));
        image.raycastTarget = true;
        group.blocksRaycasts = false;
        Assert.False(PointerHost.Down(panel));
        Assert.Empty(recorder.seen);
        group.blocksRaycasts = true;
        Assert.True(PointerHost.Down(panel));
        Assert.Equal(new[] { "down Left" }, recorder.seen);
    }

    static (Button, List<string>) BuyButton(string productId)
    {
        var go = new GameObject("buy");
        var button = go.AddComponent<Button>();
        var iap = go.AddComponent<IAPButton>();
        iap.productId = productId;
        var answers = new List<string>();
        iap.onPurchaseComplete.AddListener(p => answers.Add("complete " + p.definition.id));
        iap.onPurchaseFailed.AddListener((p, reason) => answers.Add(reason + " " + p.definition.id));
        EngineHost.Frame();
        return (button, answers);
    }

    [Fact]
    public void TheStoreAnswersUnpaid()
    {
        var (button, answers) = BuyButton("noads");
        button.onClick.Invoke();
        Assert.Equal(new[] { "PaymentDeclined noads" }, answers);
    }

    [Fact]
    public void TestsCanSwitchTheStoreToPaid()
    {
        var (button, answers) = BuyButton("noads");
        StandInStore.paid = true;
        try { button.onClick.Invoke(); }
        finally { StandInStore.paid = false; }
        Assert.Equal(new[] { "complete noads" }, answers);
    }

    [Fact]
    public void EditedTextRevalidatesTheField()
    {
        var go = new GameObject("field");
        go.SetActive(false);
        var field = go.AddComponent<InputField>();
        var incorrect = new GameObject("Incorrect");
        incorrect.transform.SetParent(go.transform);
        go.AddComponent<ValidatedInputField>().RequiredPattern = "^[0-9]+$";
        go.SetActive(true);
        EngineHost.Frame();
        Assert.True(incorrect.activeSelf);

        field.text = "42";
        Assert.False(incorrect.activeSelf);
    }
}
