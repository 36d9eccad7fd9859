/// <summary>
/// Lazily created singleton that holds the single EventManager used for game events.
/// </summary>
public class EventDispatcher
{
	private static EventDispatcher instance;

	public static EventDispatcher GetInstance()
	{
		if (instance == null)
			instance = new EventDispatcher();
		return instance;
	}

	public EventManager GetEventManagerInstance { get; } = new EventManager();
}
