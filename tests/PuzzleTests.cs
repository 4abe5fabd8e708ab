/*
 * Checks the puzzle's input, undo, win and hint rules on small hand-built maps, as well as the
 * level generator and the level container. Play builds a fresh InjectionBinder with singleton
 * signals and binds HandlePlayerInputSignal to its command. Each Dispatch therefore runs the
 * game's own command against the GameplayWrapper playing the map, and listeners on the singleton
 * signals record the outcomes. The generator checks rely on MapGenerated being raised only on
 * later host frames. The hint-button checks run HintsButtonClickedCommand with a stub ad service
 * whose reward can be switched on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using strange.extensions.command.impl;
using strange.extensions.injector.impl;
using TeldaLix.Helpers;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PuzzleTests
{
    /// <summary>
    /// Set by Play; every later lookup of a signal or of the wrapper goes through it, so Play must
    /// run first.
    /// </summary>
    InjectionBinder binder;

    public PuzzleTests()
    {
        // Each test gets its own empty data directory before the host resets.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        EngineHost.Reset();
    }

    // 0 - 1 - 2, the way back from 2 to 1 one-sided; the tip on 0
    static MapModel Line()
    {
        MapModel map = MapFactory.CreateMap(false);
        // The second ConnectionModel argument is the one-sided flag, and only tile 2's link back
        // to 1 sets it.
        map.AddTile(TileFactory.CreateTile(0, new Vector2(0, 0), map, new List<ConnectionModel> { new ConnectionModel(1, false, false) }));
        map.AddTile(TileFactory.CreateTile(1, new Vector2(1, 1), map, new List<ConnectionModel> { new ConnectionModel(0, false, false), new ConnectionModel(2, false, false) }));
        map.AddTile(TileFactory.CreateTile(2, new Vector2(2, 0), map, new List<ConnectionModel> { new ConnectionModel(1, true, false) }));
        // The tip starts on tile 0; later checks show -1 means no tip.
        map.tip = 0;
        return map;
    }

    // the game's input path: HandlePlayerInputSignal bound to its command, over a wrapper playing the map
    HandlePlayerInputSignal Play(MapModel map)
    {
        // A new binder on every call keeps signals and listeners from an earlier Play out of this
        // one.
        binder = new InjectionBinder();
        binder.Bind<GameplayWrapper>().ToSingleton();
        binder.Bind<MoveCompletedSignal>().ToSingleton();
        binder.Bind<GameplayModelWonSignal>().ToSingleton();
        binder.Bind<MovePossibleSignal>().ToSingleton();
        // Binding the signal to the command makes every Dispatch create and run
        // HandlePlayerInputCommand with injection from this binder.
        new CommandBinder(binder).Bind<HandlePlayerInputSignal>().To<HandlePlayerInputCommand>();
        // The map goes to the singleton wrapper, which the command receives through injection.
        binder.GetInstance<GameplayWrapper>().InitializeGameplay(map);
        return binder.GetInstance<HandlePlayerInputSignal>();
    }

    /// <summary>
    /// With probe set, the command only answers whether the move is possible and doesn't make it.
    /// </summary>
    static PlayerInputData Move(int target, bool probe = false) => new PlayerInputData { targetTileID = target, probe = probe };

    static PlayerInputData ChainUndo(int tile) => new PlayerInputData { chainUndo = true, chainUndoTileID = tile };

    /// <summary>
    /// Flattens a map into tiles written as id@x,y with their targets, where s marks a one-sided
    /// link, followed by the hint moves, so two maps can be compared by value.
    /// </summary>
    static string Describe(MapModel map) => string.Join(" ", map.tiles.Values.Select(t => t.id + "@" + t.position.x + "," + t.position.y + ":"
        + string.Join(",", t.connections.Select(c => c.targetID + (c.disabledDueToOneSide ? "s" : ""))))) + " hints "
        + string.Join(",", map.hintData.Select(h => h.source.id + ">" + h.destination.id));

    /// <summary>
    /// Loads a generator parameters asset from Resources by appending the id to PARAMETERS_DIR.
    /// </summary>
    static MapGeneratorParameters Parameters(int id) => (MapGeneratorParameters)Resources.Load(MapGeneratorWrapper.PARAMETERS_DIR + id, typeof(MapGeneratorParameters));

    /// <summary>
    /// A map counts as accepted when its hints win it and its connection counts stay within the
    /// limits of the parameters.
    /// </summary>
    static bool Accepted(MapModel map, MapGeneratorParameters p) => new MapWinnableValidator().Validate(map)
        && new ConnectionsValidator(p.minMultiConnectionTiles, p.maxSingleConnectionTiles, p.maxConnectionsPerTile, p.minPathLenght).Validate(map);

    [Fact]
    public void ProbeAnswersMovePossibleAndMovesNothing()
    {
        MapModel map = Line();
        HandlePlayerInputSignal input = Play(map);
        List<MovePossibleData> answers = new List<MovePossibleData>();
        binder.GetInstance<MovePossibleSignal>().AddListener(answers.Add);

        // Tile 1 is reachable from tip 0, tile 2 isn't linked to 0, and 99 isn't a tile. None of
        // these probes may move the tip or fill a link.
        input.Dispatch(Move(1, true));
        input.Dispatch(Move(2, true));
        input.Dispatch(Move(99, true));

        // The second flag is false for all three; it becomes true for a probe back to the tile
        // just left, which the next test checks.
        Assert.Equal(new[] { new MovePossibleData(true, false, 1), new MovePossibleData(false, false, 2), new MovePossibleData(false, false, 99) }, answers);
        Assert.Equal(0, map.tip);
        Assert.False(map.GetTile(0).IsConnectionFilled(1));
    }

    [Fact]
    public void MoveFillsBothWaysMovesTheTipAndMovingBackUndoes()
    {
        MapModel map = Line();
        HandlePlayerInputSignal input = Play(map);
        List<MovePossibleData> answers = new List<MovePossibleData>();
        binder.GetInstance<MovePossibleSignal>().AddListener(answers.Add);

        // Tile 2 isn't linked to tip 0, so this move is ignored.
        input.Dispatch(Move(2));
        Assert.Equal(0, map.tip);

        input.Dispatch(Move(1));
        Assert.Equal(1, map.tip);
        // A move fills the link in both directions and moves the tip to the target.
        Assert.True(map.GetTile(0).IsConnectionFilled(1) && map.GetTile(1).IsConnectionFilled(0));

        input.Dispatch(Move(0, true));
        Assert.Equal(new MovePossibleData(true, true, 0), answers.Single());

        // Moving back to the previous tile undoes the move. Both sides empty and no moves remain,
        // and the tip becomes -1 rather than returning to 0.
        input.Dispatch(Move(0));
        Assert.False(map.GetTile(0).IsConnectionFilled(1) || map.GetTile(1).IsConnectionFilled(0));
        Assert.Empty(binder.GetInstance<GameplayWrapper>().gameplayModel.moves);
        Assert.Equal(-1, map.tip);
    }

    [Fact]
    public void ChainUndoGoesBackToTheTappedTileOrToTheStart()
    {
        MapModel map = Line();
        HandlePlayerInputSignal input = Play(map);
        GameplayModel model = binder.GetInstance<GameplayWrapper>().gameplayModel;
        // Builds the chain 0-1-2 before the undos.
        input.Dispatch(Move(1));
        input.Dispatch(Move(2));

        // A chain undo to tile 1 removes every move after it, leaving one move with the tip on 1.
        input.Dispatch(ChainUndo(1));
        Assert.Single(model.moves);
        Assert.Equal(1, map.tip);
        Assert.False(map.GetTile(1).IsConnectionFilled(2));

        input.Dispatch(Move(2));
        // -1 undoes the whole chain, which clears every move and the tip.
        input.Dispatch(ChainUndo(-1));
        Assert.Empty(model.moves);
        Assert.Equal(-1, map.tip);
        Assert.False(map.GetTile(0).IsConnectionFilled(1));
    }

    [Fact]
    public void TheLastFilledConnectionWinsLeavingOneSidedOnesEmpty()
    {
        HandlePlayerInputSignal input = Play(Line());
        int won = 0;
        binder.GetInstance<GameplayModelWonSignal>().AddListener(() => won++);

        input.Dispatch(Move(1));
        Assert.Equal(0, won);
        // After 0-1-2 every two-way link is filled; the 2-to-1 side is one-sided and may stay
        // empty, so this second move wins exactly once.
        input.Dispatch(Move(2));
        Assert.Equal(1, won);
    }

    // UserTapOnTileCommand: a press on a tile while there is no tip puts the tip there (a tap, or a tip already
    // there, is a chain undo instead)
    [Fact]
    public void APressWithNoTipPutsTheTipThere()
    {
        MapModel map = Line();
        // With no tip, a press on a tile should place the tip instead of making a move.
        map.tip = -1;
        HandlePlayerInputSignal input = Play(map);
        binder.Bind<EmergencyInstantiateTipSignal>().ToSingleton();
        // UserTapOnTileCommand is bound on the same binder, so it shares the wrapper and the map
        // with the move command.
        new CommandBinder(binder).Bind<UserTapOnTileSignal>().To<UserTapOnTileCommand>();
        List<int> placed = new List<int>();
        binder.GetInstance<EmergencyInstantiateTipSignal>().AddListener(placed.Add);
        UserTapOnTileSignal press = binder.GetInstance<UserTapOnTileSignal>();

        // The tap leaves the tip at -1, and nothing is placed.
        press.Dispatch(true, 0);
        Assert.Equal(-1, map.tip);
        press.Dispatch(false, 0);
        press.Dispatch(false, 2);
        // Only the press on tile 0 reaches EmergencyInstantiateTipSignal.
        Assert.Equal(new[] { 0 }, placed);
        // The move from 0 to 1 succeeds, which shows the press also set the model's tip.
        input.Dispatch(Move(1));
        Assert.Equal(1, map.tip);
    }

    // The first move leaves the solution and the tip comes back to its source: the hint points at that source.
    [Fact]
    public void HintPointsAtTheSourceOfAFirstWrongMoveBackAtTheTip()
    {
        MapModel map = MapFactory.CreateMap(false);
        // Three tiles that link to one another in a triangle; the only hint is the move from 0 to
        // 2.
        for (int id = 0; id < 3; id++)
            map.AddTile(TileFactory.CreateTile(id, new Vector2(id, id % 2), map, new List<ConnectionModel> { new ConnectionModel((id + 1) % 3, false, false), new ConnectionModel((id + 2) % 3, false, false) }));
        map.tip = 0;
        map.hintData.Add(new MoveData { source = map.GetTile(0), destination = map.GetTile(2), tipPositionTile = map.GetTile(2) });
        HandlePlayerInputSignal input = Play(map);
        foreach (int target in new[] { 1, 2, 0 }) input.Dispatch(Move(target));
        HintData hint = new HintsModel(binder.GetInstance<GameplayWrapper>().gameplayModel).GetNextHint();
        // The hint has source -1 with simpleUndo set, and it targets tile 0, where the wrong first
        // move began.
        Assert.Equal((-1, 0, true), (hint.sourceTileID, hint.targetTileID, hint.simpleUndo));
    }

    [Fact]
    public void WinnableValidatorPlaysTheHintsOnAClone()
    {
        MapModel map = Line();
        map.hintData.Add(new MoveData { source = map.GetTile(0), destination = map.GetTile(1), tipPositionTile = map.GetTile(1) });
        // A single hint move leaves the 1-2 link empty, so the map isn't won.
        Assert.False(new MapWinnableValidator().Validate(map));

        map.hintData.Add(new MoveData { source = map.GetTile(1), destination = map.GetTile(2), tipPositionTile = map.GetTile(2) });
        // Both hints win the map, and the map itself is left untouched: the tip is still 0 and the
        // links are empty.
        Assert.True(new MapWinnableValidator().Validate(map));
        Assert.Equal(0, map.tip);
        Assert.False(map.GetTile(0).IsConnectionFilled(1));
    }

    [Fact]
    public void TheSameLevelGivesTheSameAcceptedMapRaisedAfterGenerateMapReturns()
    {
        MapGeneratorWrapper wrapper = new MapGeneratorWrapper();
        List<Tuple<MapModel, int>> generated = new List<Tuple<MapModel, int>>();
        wrapper.MapGenerated += (map, seed) => generated.Add(new Tuple<MapModel, int>(map, seed));

        // Queues three requests, two for 7 and one for 8, and no event fires during the calls.
        wrapper.GenerateMap(7, -1, 0);
        wrapper.GenerateMap(7, -1, 0);
        wrapper.GenerateMap(8, -1, 0);
        Assert.Empty(generated);
        // Two host frames are enough for all three results to arrive.
        EngineHost.Frame();
        EngineHost.Frame();

        Assert.Equal(3, generated.Count);
        // The same level gives the same map and seed, and a different level gives a different map.
        Assert.Equal(Describe(generated[0].first), Describe(generated[1].first));
        Assert.Equal(generated[0].second, generated[1].second);
        Assert.NotEqual(Describe(generated[0].first), Describe(generated[2].first));
        // Generated maps come without a tip.
        Assert.Equal(-1, generated[0].first.tip);
        Assert.True(Accepted(generated[0].first, Parameters(0)));
        MapModel first = generated[0].first; // tiles in one row or one column connect too
        Assert.Contains(first.tiles.Values, t => t.connections.Any(c => first.GetTile(c.targetID).position.x == t.position.x || first.GetTile(c.targetID).position.y == t.position.y));
    }

    [Fact]
    public void ARefusedSeedMakesTheWrapperTryTheNext()
    {
        MapGeneratorWrapper wrapper = new MapGeneratorWrapper();
        List<int> seeds = new List<int>();
        wrapper.MapGenerated += (map, seed) => seeds.Add(seed);
        wrapper.GenerateMap(7, -1, 0);
        EngineHost.Frame();
        EngineHost.Frame();

        // Banning the first seed makes the next request for the same level move on to a larger
        // seed.
        NotBannedSeedValidator.bannedSeeds.Add(seeds[0]);
        try
        {
            wrapper.GenerateMap(7, -1, 0);
            EngineHost.Frame();
            EngineHost.Frame();
        }
        finally
        {
            // bannedSeeds is static, so it is cleared in finally to keep the ban out of other
            // tests.
            NotBannedSeedValidator.bannedSeeds.Clear();
        }
        Assert.True(seeds[1] > seeds[0]);
    }

    [Fact]
    public void LevelContainerHasTheCustomLevelTheBakedRangeAndNothingElse()
    {
        LevelContainer levels = new LevelContainer();

        // Level 1 is a hand-made tutorial stored as serialized data; it must have a tip and be
        // winnable.
        Assert.True(levels.HasCustomLevel(1));
        Assert.False(levels.HasBakedLevel(1));
        MapModel tutorial = MapSerializer.Deserialize(levels.GetCustomLevel(1));
        Assert.True(tutorial.tutorial);
        Assert.NotEqual(-1, tutorial.tip);
        Assert.True(new MapWinnableValidator().Validate(tutorial));

        Assert.False(levels.HasCustomLevel(3));
        Assert.True(levels.HasBakedLevel(3));
        // Level 3 is baked as a pair: the first value and parameters id 1.
        Tuple<int, int> baked = levels.GetBakedLevelDataAndParametersID(3);
        Assert.Equal(1, baked.second);
        MapGeneratorWrapper wrapper = new MapGeneratorWrapper();
        List<Tuple<MapModel, int>> generated = new List<Tuple<MapModel, int>>();
        wrapper.MapGenerated += (map, seed) => generated.Add(new Tuple<MapModel, int>(map, seed));
        // Passing -1 with the baked pair makes the wrapper report the baked first value back as
        // the seed, and the map must pass the checks for parameters 1.
        wrapper.GenerateMap(-1, baked.first, baked.second);
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal(baked.first, generated.Single().second);
        Assert.True(Accepted(generated.Single().first, Parameters(1)));

        // Levels 0 and 100 fall outside both the custom and the baked ranges.
        Assert.False(levels.HasCustomLevel(100) || levels.HasBakedLevel(100));
        Assert.False(levels.HasCustomLevel(0) || levels.HasBakedLevel(0));
    }

    /// <summary>
    /// Stub that runs the rewarded flow synchronously. It counts calls, fires OnRewardedFinish only
    /// when reward is set and then always fires OnAdClose, while hooked tells whether any handler
    /// is still subscribed.
    /// </summary>
    class RewardingAds : BI.Ads.IAdService
    {
        public bool reward;
        public int shown;
        public bool isAdReady => true;
        public event Action OnRewardedFinish;
        public event Action OnAdClose;
        public bool hooked => OnRewardedFinish != null || OnAdClose != null;
        public void ShowInterstitial() { }

        public void ShowRewarded()
        {
            shown++;
            if (reward) OnRewardedFinish?.Invoke();
            OnAdClose?.Invoke();
        }
    }

    /// <summary>
    /// Builds the command with its dependencies assigned directly, without injection.
    /// </summary>
    static HintsButtonClickedCommand HintsButton(HintsService hints, RewardingAds ads, EnableDisableHintsSignal switchedSignal) => new HintsButtonClickedCommand
    {
        hintsService = hints,
        mainAdService = ads,
        analyticsService = new BI.Analytics.AnalyticsService(),
        enableDisableHintsSignal = switchedSignal,
    };

    [Fact]
    public void HintsButtonSwitchesHintsWithRightsElseAsksForARewardedAd()
    {
        MapModel tutorial = Line();
        HintsService hints = new HintsService();
        RewardingAds ads = new RewardingAds();
        // With this tutorial copy and 1, hints start enabled, and the button just toggles them
        // without any ad, twice here.
        hints.Initialize(new GameplayModel(MapSerializer.Deserialize(MapSerializer.SerializeTiles(tutorial.tiles, 0), null, true)), 1);
        EnableDisableHintsSignal switchedSignal = new EnableDisableHintsSignal();
        int switched = 0;
        switchedSignal.AddListener(() => switched++);

        Assert.True(hints.enabled);
        HintsButton(hints, ads, switchedSignal).Execute();
        Assert.False(hints.enabled);
        HintsButton(hints, ads, switchedSignal).Execute();
        Assert.True(hints.enabled);
        Assert.Equal(2, switched);
        Assert.Equal(0, ads.shown);

        // After re-initializing on the original map with 5, hints start without rights, so the
        // button shows a rewarded ad instead.
        hints.Initialize(new GameplayModel(tutorial), 5);
        HintsButton(hints, ads, switchedSignal).Execute();
        Assert.Equal(1, ads.shown);
        // Without a reward nothing is granted, and the command must have unsubscribed from both ad
        // events.
        Assert.False(hints.hintRightsAcquired || hints.enabled || ads.hooked);

        ads.reward = true;
        // With a reward, rights are granted and hints enabled, raising the switch signal a third
        // time, and the handlers are removed again.
        HintsButton(hints, ads, switchedSignal).Execute();
        Assert.True(hints.hintRightsAcquired && hints.enabled && !ads.hooked);
        Assert.Equal(3, switched);
    }
}
