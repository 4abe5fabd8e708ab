public class EmergencyInstantiateTipSignal : strange.extensions.signal.impl.Signal<int>
{
}
