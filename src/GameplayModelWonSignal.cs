public class GameplayModelWonSignal : strange.extensions.signal.impl.Signal
{
}
