/*
 * Shows a game piece's operator and value as text on its child TextMesh, and shows an asterisk in
 * place of the value while the game is paused.
 */
using UnityEngine;

public class AdjustSortingLayer : MonoBehaviour {
    private string cellValue = string.Empty;

    void Start () 
	{
		GetComponentInChildren<MeshRenderer> ().sortingOrder = 1;

		// The text is built once, here, and Update reuses it, so later changes to the GamePiece do
		// not appear.
		cellValue = GetComponentInChildren<GamePiece> ().pieceOperator + GetComponentInChildren<GamePiece> ().pieceValue;
		
		cellValue = cellValue.Replace ("+", string.Empty);
		// The plus sign is always dropped, and for a zero value the other signs are dropped too,
		// so "+5" shows as "5" and "-0" shows as "0".
		if (GetComponentInChildren<GamePiece> ().pieceValue.Equals (0)) {
			cellValue = cellValue.Replace ("*", string.Empty);
			cellValue = cellValue.Replace ("-", string.Empty);
		}

		GetComponentInChildren<TextMesh> ().text = cellValue;

	}

	private void GenerateNumbers(){
		
	}

    void Update () 
	{
        if (GamePlayControllerScript.instance.GetGameState() == GamePlayControllerScript.GameState.IS_PLAYING.ToString())
        {
			GetComponentInChildren<TextMesh>().text = cellValue;

        } else if (GamePlayControllerScript.instance.GetGameState() == GamePlayControllerScript.GameState.IS_PAUSED.ToString()){

            GetComponentInChildren<TextMesh>().text = "*";
        }


    }
}
