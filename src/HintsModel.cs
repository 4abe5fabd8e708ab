using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Picks the next hint by comparing the moves played so far with the map's hint sequence. A wrong
/// or extra move yields a hint back to a source node. Otherwise the next expected move from the
/// sequence is returned, or null when the sequence is complete.
/// </summary>
public class HintsModel {
    private GameplayModel gameplayModel;

    public HintsModel(GameplayModel gameplayModel) {
        this.gameplayModel = gameplayModel;
    }

    public HintData GetNextHint(bool explicitTutorial = false) {
        HintData hintData = ValidateOneTipMoves();
        if (hintData != null) {
            return hintData;
        }
        return FindOneTipMove(explicitTutorial);
    }

    private HintData ValidateOneTipMoves() {

        List<MoveData> moves = gameplayModel.moves;
        List<MoveData> hintData = gameplayModel.mapModel.hintData;

        for (int i = 0; i < moves.Count; i++) {
            if (hintData.Count < i + 1 || moves[i].destination.id != hintData[i].destination.id || moves[i].source.id != hintData[i].source.id) {

                // if we fail second move in the wrong move logic
                if (i > 0 && gameplayModel.mapModel.tip == moves[i].source.id) {
                    // Example: with hints A→B, C→D and moves A→B, X→Y, the check fails at i 1. If
                    // the map's tip is X, the hint points at A instead of X.
                    i--;
                }

                return new HintData(-1, moves[i].source.id, true);
            }
        }

        return null;
    }

    private HintData FindOneTipMove(bool explicitTutorial) {
        List<MoveData> moves = gameplayModel.moves;
        List<MoveData> hintData = gameplayModel.mapModel.hintData;

        // Equal counts mean every hinted move has been made.
        if (moves.Count == hintData.Count) {
            return null;
        }

        return new HintData(hintData[moves.Count].source.id, hintData[moves.Count].destination.id);
    }
}
