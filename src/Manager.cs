/// <summary>
/// Adds nothing to Base; LuaManager, SoundManager and GameManager derive from it.
/// </summary>
public class Manager : Base {
}
