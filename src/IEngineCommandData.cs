/// <summary>
/// A message on the CommandManager bus; its type picks the listeners.
/// </summary>
public interface IEngineCommandData
{
    CommandType VGetCommandType();
}
