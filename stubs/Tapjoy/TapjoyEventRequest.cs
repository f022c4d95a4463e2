// Stands in for the Tapjoy SDK's request of an action from event content (ITapjoyEvent names it).
public class TapjoyEventRequest
{
}
