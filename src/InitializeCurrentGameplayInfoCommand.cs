/*
 * A parameterless strange signal and a command that receives the player save and current gameplay
 * info; its Execute body is empty.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class InitializeCurrentGameplayInfoSignal : strange.extensions.signal.impl.Signal
{
}


public class InitializeCurrentGameplayInfoCommand : Command
{
    [Inject]
    public IPlayerSave playerSave { get; set; }
    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    public override void Execute()
    {
    }
}
