/// <summary>
/// Pair of methods for registering and unregistering event listeners.
/// </summary>
public interface EventListener
{
	void RegisterEvent();
	void UnRegisterEvent();
}
