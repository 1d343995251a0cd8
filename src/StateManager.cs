/// <summary>
/// The scene's state manager that the gui screens look up (GenericGuiScreen.Init).
/// </summary>
public class StateManager : ManagerBase<StateManager>
{
}
