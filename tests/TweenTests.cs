using DG.Tweening;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class TweenTests
{
    static void Run(float seconds)
    {
        for (int i = 0; i < (int)System.Math.Round(seconds / 0.1f); i++)
            DOTween.Tick(0.1f);
    }

    [Fact]
    public void ToReachesEndAfterItsDurationAndCompletesOnce()
    {
        float x = 2f;
        int completed = 0;
        var t = DOTween.To(() => x, v => x = v, 10f, 0.5f).SetEase(Ease.InQuad).OnComplete(() => completed++);

        Run(0.2f);
        Assert.Equal(2f + 8f * 0.16f, x, 4);
        Assert.True(t.IsPlaying());
        Run(0.3f);
        Assert.Equal(10f, x);
        Assert.Equal(1, completed);
        Assert.False(t.IsPlaying());
        Run(0.5f);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void StartValueIsTakenWhenTheDelayEnds()
    {
        float x = 0f;
        DOTween.To(() => x, v => x = v, 10f, 0.2f).SetDelay(0.3f);
        Run(0.2f);
        x = 6f;
        Run(0.2f);
        Assert.Equal(6f + 4f * 0.75f, x, 4);
    }

    [Fact]
    public void YoyoLoopsGoBackAndForth()
    {
        float x = 0f;
        var t = DOTween.To(() => x, v => x = v, 1f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        Run(0.5f);
        Assert.Equal(1f, x, 4);
        Run(0.5f);
        Assert.Equal(0f, x, 4);
        Run(0.5f);
        Assert.Equal(1f, x, 4);
        Assert.True(t.IsPlaying());
        t.Kill(true);
        Assert.False(t.IsPlaying());
    }

    [Fact]
    public void SequenceRunsAppendsInOrderAndJoinsTogether()
    {
        float x = 0f, y = 0f;
        var inner = DOTween.Sequence();
        inner.Append(DOTween.To(() => x, v => x = v, 3f, 0.5f));
        inner.Join(DOTween.To(() => y, v => y = v, 5f, 0.5f));
        var s = DOTween.Sequence();
        s.Append(DOTween.To(() => x, v => x = v, 1f, 0.5f));
        s.AppendInterval(0.2f);
        s.Append(inner);

        Run(0.5f);
        Assert.Equal((1f, 0f), (x, y));
        Run(0.3f);
        Assert.True(x > 1f && x < 3f && y > 0f && y < 5f);
        Run(0.4f);
        Assert.Equal((3f, 5f), (x, y));
        Assert.False(s.IsPlaying());
        Assert.False(inner.IsPlaying());
    }

    [Fact]
    public void SequenceLoopsRestartFromTheFirstTween()
    {
        float x = 0f;
        var s = DOTween.Sequence();
        s.Append(DOTween.To(() => x, v => x = v, 2f, 0.2f));
        s.Append(DOTween.To(() => x, v => x = v, 1f, 0.2f));
        s.SetLoops(2);
        Run(0.3f);
        Assert.Equal(2f - 0.75f, x, 4);
        Run(0.2f);
        Assert.Equal(2f * 0.75f, x, 4);
        Run(0.3f);
        Assert.Equal(1f, x, 4);
        Assert.False(s.IsPlaying());
    }

    [Fact]
    public void KillWithCompleteJumpsToTheEndAndCallsOnComplete()
    {
        EngineHost.Reset();
        var material = new Material();
        int completed = 0;
        material.DOFloat(1f, "_Fill", 0.5f).OnComplete(() => completed++);
        Run(0.1f);
        Assert.True(material.GetFloat("_Fill") < 1f);

        Assert.Equal(1, material.DOKill(true));
        Assert.Equal(1f, material.GetFloat("_Fill"));
        Assert.Equal(1, completed);
        Run(0.5f);
        Assert.Equal(1, completed);

        material.DOFloat(0f, "_Fill", 0.5f).OnComplete(() => completed++);
        Assert.Equal(1, DOTween.Kill(material));
        Run(0.5f);
        Assert.Equal((1f, 1), (material.GetFloat("_Fill"), completed));
    }

    [Fact]
    public void TweenOfADestroyedTargetIsKilledSilently()
    {
        EngineHost.Reset();
        var material = new Material();
        int completed = 0;
        material.DOFloat(1f, "_Fill", 0.2f).OnComplete(() => completed++);
        Object.DestroyImmediate(material);
        Run(0.5f);
        Assert.Equal((0f, 0), (material.GetFloat("_Fill"), completed));
        Assert.Equal(0, DOTween.Kill(material, true));
    }
}
