/*
 * Asset, creatable from the editor menu, listing sprite sets that pair a base sprite with outline
 * and glow variants under a code.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ConnectionsContainer", menuName = "Puzzle Studio/ConnectionsContainer")]
public class ConnectionsContainer : ScriptableObject
{
    public List<ConnectionSpriteContainer> sprites;
}

[System.Serializable]
public class ConnectionSpriteContainer
{
    public Sprite sprite;
    public Sprite outline;
    public Sprite glow;
    public string code;
}
