/*
 * Adds no members to ButtonView; only its type sets it apart.
 */
using UnityEngine;

public class ShowLeaderboardsButtonView : ButtonView
{
}
